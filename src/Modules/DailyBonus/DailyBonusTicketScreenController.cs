/*
 * Controls the window that hosts the daily bonus tickets. Start sets the title and subtitle keys
 * from the week and records whether a bonus is waiting (normal mode). In normal mode, hiding the
 * tickets dispatches LoadDailyBonusSignal. Otherwise the window waits for DailyBonusReadySignal,
 * then hides the tickets, closes the top window and flags itself to dispatch
 * ShowDailyBonusTicketScreenSignal from OnDestroy, so the screen opens again. The back button
 * starts the hide only while the window is active in the hierarchy.
 */
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.TextFormaters;
using Assets.Scripts.Billiards.App.WindowManager.Controllers;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Common.Constants;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Billiards.App.WindowManager;
using Text = UnityEngine.UI.Text;

namespace Assets.Scripts.Billiards.Modules.DailyBonus
{
	public class DailyBonusTicketScreenController : WindowController
    {
        /// <summary>
        /// Each prefix is followed by the 1-based week number: ActiveWeek 0 gives the key ending in
        /// "_WEEK_1".
        /// </summary>
        private const string PROGRESSIVE_BONUS_TITLE_PREFIX = "IDS_PROGRESSIVE_BONUS_TITLE_WEEK_";
        private const string PROGRESSIVE_BONUS_SUBTITLE_PREFIX = "IDS_PROGRESSIVE_BONUS_SUBTITLE_WEEK_";
        
        [SerializeField]
        private UnityEngine.UI.Text title;

        [SerializeField]
        private UnityEngine.UI.Text description;

        /// <summary>
        /// Read once in Start from HasBonusToCollect. Later model changes do not switch modes, and
        /// OnDestroy uses the same value to remove exactly the listeners Start added.
        /// </summary>
        private bool isNormalMode;
        /// <summary>
        /// Set only by ShowDailyBonusReady and read in OnDestroy.
        /// </summary>
        private bool showWindowAgainAfterDestroy;
        /// <summary>
        /// Set when the ready signal arrives while the window is inactive; OnEnable acts on it and
        /// ShowDailyBonusReady clears it.
        /// </summary>
        private bool shouldShowDailyBonusReady;

        [Inject]
        public DailyBonusModel DailyBonusModel { get; set; }

        [Inject]
        public DailyBonusAnimationModel DailyBonusAnimationModel { get; set; }

        [Inject]
        public BackButtonPressedSignal BackButtonPressed { get; set; }

        [Inject]
        public HideDailyBonusTicketsSignal HideDailyBonusTicketsSignal { get; set; }

        [Inject]
        public CloseTopWindowSignal CloseTopWindowSignal { get; set; }

        [Inject]
        public ShowDailyBonusTicketScreenSignal ShowDailyBonusTicketScreenSignal { get; set; }

        [Inject]
        public LoadDailyBonusSignal LoadDailyBonusSignal { get; set; }

        [Inject]
        public DailyBonusReadySignal DailyBonusReadySignal { get; set; }

        
        protected override void Start()
        {
            base.Start();

            SetupTitle();
            SetupDescription();

            isNormalMode = DailyBonusModel.HasBonusToCollect;
            showWindowAgainAfterDestroy = false;
            shouldShowDailyBonusReady = false;

            BackButtonPressed.AddListener(OnBackButtonPressed);
            HideDailyBonusTicketsSignal.AddListener(OnDailyBonusHide);
            if (!isNormalMode)
            {
                DailyBonusReadySignal.AddListener(OnDailyBonusReady);
            }

            DailyBonusAnimationModel.AnimationState = DailyBonusAnimationState.ENTRY;
        }


        protected override void OnDestroy()
        {
            BackButtonPressed.RemoveListener(OnBackButtonPressed);
            HideDailyBonusTicketsSignal.RemoveListener(OnDailyBonusHide);
            if (!isNormalMode)
            {
                DailyBonusReadySignal.RemoveListener(OnDailyBonusReady);
            }
            // The flag is reset on every destroy, before the show signal below may be dispatched.
            DailyBonusModel.WindowAlreadyShown = false;

            if (showWindowAgainAfterDestroy)
            {
                ShowDailyBonusTicketScreenSignal.Dispatch();
            }
            // This also cancels the delayed call from OnEnable if the window is destroyed within
            // 0.3 s.
            DOTween.Kill(this);
            base.OnDestroy();
        }


        private void OnEnable()
        {
            if (shouldShowDailyBonusReady)
            {
                // Runs 0.3 s after re-enabling. It is targeted at this so the Kill in OnDestroy
                // can cancel it.
                DOVirtual.DelayedCall(0.3f, ShowDailyBonusReady).SetTarget(this);
            }
        }


	    private void SetupTitle()
	    {
            VocabularyTextSetter vocabularyTextSetter = title.gameObject.GetComponent<VocabularyTextSetter>();
	        vocabularyTextSetter.TextFormater = new ToUpperFormater();
	        vocabularyTextSetter.IDS = PROGRESSIVE_BONUS_TITLE_PREFIX + (DailyBonusModel.ActiveWeek + 1).ToString();
	    }


	    private void SetupDescription()
	    {
	        VocabularyTextSetter vocabularyTextSetter = description.gameObject.GetComponent<VocabularyTextSetter>();
	        vocabularyTextSetter.IDS = PROGRESSIVE_BONUS_SUBTITLE_PREFIX + (DailyBonusModel.ActiveWeek + 1).ToString();
	    }


        private void OnBackButtonPressed()
        {
            // Back presses while the window exists but is hidden are ignored.
            if (gameObject.activeInHierarchy)
            {
                HideDailyBonusTicketsSignal.Dispatch();
            }
        }


        private void OnDailyBonusHide()
        {
            // Outside normal mode, the hide only plays the ticket fade-outs and nothing is loaded.
            if(isNormalMode)
            {
                LoadDailyBonusSignal.Dispatch();
            }
        }


        private void OnDailyBonusReady()
        {
            if (gameObject.activeInHierarchy)
            {
                ShowDailyBonusReady();
            }
            else
            {
                shouldShowDailyBonusReady = true;
            }
        }


        private void ShowDailyBonusReady()
        {
            // The flag is set before the window is closed, so the OnDestroy that follows re-opens
            // the screen. The flag is cleared last, so a later OnEnable does not run this again.
            showWindowAgainAfterDestroy = true;
            HideDailyBonusTicketsSignal.Dispatch();
            CloseTopWindowSignal.Dispatch();
            shouldShowDailyBonusReady = false;
        }
    }
}
