/*
 * Drives lobby side effects from the application state machine. Start subscribes to state changes
 * and applies the current state once: it clears the current game on login or game selection, and
 * offers the daily bonus screen in the three selection states. Later state changes dispatch table
 * creation, practice, tutorial or tournament entry, mostly after a window-animation delay. They
 * also run a friend-matching flow with a 5 second timeout. Delayed calls target this object so
 * DOKill in OnDestroy cancels them.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
    public class LobbyController : StrangeBehaviour
    {
        #region Properties
        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public CreateTableSignal CreateTableSignal { get; set; }

        [Inject]
        public OpenPracticeSignal OpenPractice { get; set; }

        [Inject]
        public OpenTutorialSignal OpenTutorial { get; set; }

        [Inject]
        public EnterTournamentSignal EnterTournamentSignal { get; set; }

        [Inject]
        public ShowDailyBonusTicketScreenSignal ShowDailyBonusTicketScreenSignal { get; set; }

        [Inject]
        public DailyBonusModel DailyBonusModel { get; set; }

        #endregion

        #region Fields

        [SerializeField]
        private CanvasGroup CanvasGroup;

        /// <summary>
        /// Friend-matching timeout; it has no target, so it is killed separately on destroy or when
        /// play starts.
        /// </summary>
        private Tween friendMatchingControlTween;

        #endregion

        #region PublicMethods

        protected override void Start()
        {
            base.Start();

            AppStateModel.FSM.StateChanged += onStateChanged;

            var currentState = AppStateModel.FSM.CurrentState;
            SetCurrentGame(currentState);
            CheckProgressiveBonusScreen(currentState);
        }
        
        #endregion

        #region PrivateMethods

        private void SetCurrentGame(AppStates currentState)
        {
            // Other states keep CurrentGame, so a game chosen in GAME_SELECT stays set through
            // mode and table selection.
            if (currentState == AppStates.LOGIN || currentState == AppStates.GAME_SELECT)
                AppStateModel.CurrentGame = null;
        }

        private void CheckProgressiveBonusScreen(AppStates currentState)
        {
            switch (currentState)
            {
                case AppStates.GAME_SELECT:
                case AppStates.GAME_MODE_SELECT:
                case AppStates.TABLE_SELECT:
                    HandleProgressiveBonusScreen();
                    break;
                default:
                    break;
            }
        }
       

        protected override void OnDestroy()
        {
            base.OnDestroy();

            AppStateModel.FSM.StateChanged -= onStateChanged;
            // Cancels pending delayed signals and the friend-matching transition, which use this
            // as tween target.
            this.DOKill();
            if (friendMatchingControlTween != null)
                friendMatchingControlTween.Kill();
        }

        private void onStateChanged(object sender, FSMStateChangedArgs<AppStates, AppTransitions> e)
        {
            if (e.CurrentState == AppStates.MATCHING_FRIENDS)
            {
                // After 0.3 s the FSM moves on with CONNECT_TO_TABLE; if it is still in
                // MATCHING_FRIENDS at 5 s, the timeout returns to the lobby.
                DOVirtual.DelayedCall(0.3f, BeginPlayWithFriend).SetTarget(this);

                friendMatchingControlTween = DOVirtual.DelayedCall(5, OnMatchingWithFriendFailed);
            }

            if (e.CurrentState == AppStates.CONNECTING_TO_TABLE)
                DispatchSignalDelayed(CreateTableSignal);

            if (e.CurrentState == AppStates.TRAINING)
                DispatchSignalDelayed(OpenPractice);

            if (e.CurrentState == AppStates.TUTORIAL)
                DispatchSignalDelayed(OpenTutorial);

            SetCurrentGame(e.CurrentState);
            CheckProgressiveBonusScreen(e.CurrentState);

            // Tournament entry is dispatched at once and only when coming from cup table
            // selection, not on other routes into MATCHING_CUP_PLAYERS.
            if (e.CurrentState == AppStates.MATCHING_CUP_PLAYERS &&
                e.PreviousState == AppStates.CUP_TABLE_SELECT)
                EnterTournamentSignal.Dispatch();

            if (e.CurrentState == AppStates.PLAYING_GAME &&
                friendMatchingControlTween != null)
                friendMatchingControlTween.Kill();
        }

        private void HandleProgressiveBonusScreen()
        {
            // The bonus screen is requested, after the slow animation delay, only when a bonus is
            // waiting.
            if (DailyBonusModel.HasBonusToCollect)
                DispatchSignalDelayed(ShowDailyBonusTicketScreenSignal);
        }

        private void DispatchSignalDelayed(Signal signal)
        {
            // The delay equals WindowAnimationModel.AnimationSpeed.Slow, so the dispatch follows
            // the slow window animation time; targeting this lets OnDestroy cancel it.
            DOVirtual.DelayedCall(WindowAnimationModel.AnimationSpeed.Slow, signal.Dispatch).SetTarget(this);
        }

        void BeginPlayWithFriend()
        {
            AppStateModel.FSM.ChangeState(AppTransitions.CONNECT_TO_TABLE);
        }

        void OnMatchingWithFriendFailed()
        {
            // Acts only while the FSM is still in MATCHING_FRIENDS; in any other state the timeout
            // does nothing.
            if (AppStateModel.FSM.CurrentState == AppStates.MATCHING_FRIENDS)
            {
                AppStateModel.FSM.ChangeState(AppTransitions.GO_TO_LOBBY);
            }
        }

        #endregion
    }
}
