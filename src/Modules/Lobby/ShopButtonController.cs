/*
 * Drives a lobby shop button. A click plays the click sound, reports analytics and hides any
 * tooltip. It then either opens the shop on this component's ShopType or, if the shop window is
 * already active, switches tabs only when the shown type differs. A separate path decides whether
 * to show a hint tooltip on the button, checking at Start and again on every app state change
 * while a ButtonTooltipController sits on the same object. The one-time tooltip flag is kept in
 * PlayerPrefs, so it persists across sessions.
 */
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.Tooltip;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Shop;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
    public class ShopButtonController : StrangeBehaviour
    {
        [Inject]
        public ShowShopSignal showShopSignal { get; set; }

        [Inject]
        public ShopStateModel shopStateModel { get; set; }

        [Inject]
        public PlayButtonClickSoundSignal PlayButtonClickSoundSignal { get; set; }

        [Inject]
        public WindowManagerModel WindowManager { get; set; }

        [Inject]
        public ShopSelectedFromTopbarSignal shopSelectedSingal { get; set; }

        [Inject]
        public AnalyticsService AnalyticsService { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public ShopModel ShopModel { get; set; }

        [Inject]
        public PlayerGamestateModel playerGamestateModel { get; set; }

        [Inject]
        public ChangeStateSignal ChangeStateSignal { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public FeaturesAvailabilityModel FeaturesAvailabilityModel { get; set; }

        [SerializeField]
        private Button button;

        public ShopType ShopType;

        ButtonTooltipController buttonTooltipController;

        /// <summary>
        /// PlayerPrefs key that holds 1 once the timed first-time tooltip has been shown; a missing
        /// key reads as 0.
        /// </summary>
        private const string FIRST_TIME_SHOP_TOOLTIP_SEEN = "first_time_shop_tooltip_seen";
        /// <summary>
        /// Games-played thresholds: from the first game the timed tooltip appears once, and from
        /// the tenth the persistent tooltip appears on every qualifying check.
        /// </summary>
        private const int GAMES_TO_FIRST_TIME_TOOLTIP = 1;
        private const int GAMES_TO_PERSISTING_TOOLTIP = 10;

        protected override void Start()
        {
            base.Start();

            buttonTooltipController = GetComponent<ButtonTooltipController>();

            button.onClick.AddListener(OnButtonPressed);
            SetupTooltipShowing();
        }

        private void SetupTooltipShowing()
        {
            // Without a tooltip component there is nothing to show, so state changes are not
            // listened to; OnDestroy mirrors this condition when it removes the listener.
            if(buttonTooltipController != null)
            {
                ChangeStateSignal.AddListener(OnAppStateChanged);
            }
            CheckShouldShowTooltip();
        }

        private void OnAppStateChanged(FSMStateChangedArgs<AppStates, AppTransitions> obj)
        {
            CheckShouldShowTooltip();
        }

        private void CheckShouldShowTooltip()
        {
            if (!FeaturesAvailabilityModel.IsFeatureAvailable(FeatureType.SHOP_TOOLTIP))
            {
                return;
            }
            // Nothing is shown unless the app is on a lobby selection screen, no tooltip is
            // already visible, and the player has never opened the shop.
            if (IsInCorrectState() && buttonTooltipController != null && !buttonTooltipController.TooltipVisible
                && !ShopModel.ShopWasSeenByPlayer)
            {
                // For example, with 1 game played and no flag, the timed tooltip shows and the
                // flag is stored. With 5 games and the flag set, nothing happens. With 10 or more
                // games, the persistent tooltip shows.
                if (playerGamestateModel.PlayerGameplayModel.GamesPlayed >= GAMES_TO_FIRST_TIME_TOOLTIP
                    && !HasSeenFirstTimeTooltip())
                {
                    ShowFirstTimeTooltip();
                }
                else if (playerGamestateModel.PlayerGameplayModel.GamesPlayed >= GAMES_TO_PERSISTING_TOOLTIP)
                {
                    buttonTooltipController.ShowTooltip();
                }
            }
        }

        private bool IsInCorrectState()
        {
            AppStates state = AppStateModel.FSM.CurrentState;
            return state == AppStates.GAME_SELECT
                || state == AppStates.GAME_MODE_SELECT
                || state == AppStates.TABLE_SELECT
                || state == AppStates.CUP_TABLE_SELECT;
        }

        private void ShowFirstTimeTooltip()
        {
            // Saving at once writes the flag to disk, so the timed tooltip stays one-time even
            // across restarts.
            PlayerPrefs.SetInt(FIRST_TIME_SHOP_TOOLTIP_SEEN, 1);
            PlayerPrefs.Save();
            buttonTooltipController.ShowTooltipWithTimeout();
        }

        private static bool HasSeenFirstTimeTooltip()
        {
            return PlayerPrefs.GetInt(FIRST_TIME_SHOP_TOOLTIP_SEEN, 0) == 1;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            button.onClick.RemoveListener(OnButtonPressed);
            if (buttonTooltipController != null)
            {
                ChangeStateSignal.RemoveListener(OnAppStateChanged);
            }
        }

        private void OnButtonPressed()
        {
            PlayButtonClickSoundSignal.Dispatch();
            // Runs before DestroyTooltip because it reads TooltipVisible, so the tooltip event
            // reports a tooltip that was showing at the moment of the click.
            SendTooltipAnalyticsEvent();
            SendButtonClickedAnalyticsEvent();
            DestroyTooltip();

            // When the shop is already open, only a different ShopType is forwarded as a tab
            // switch. Otherwise the state is set before the show signal so the shop opens on this
            // type.
            if(WindowManager.CurrentActiveWindow().Equals(Window.SHOP))
            {
                if (shopStateModel.GetShopState() != ShopType)
                {
                    shopSelectedSingal.Dispatch(ShopType);
                }
            }
            else
            {
                shopStateModel.SetShopState(ShopType);
                showShopSignal.Dispatch();
            }
        }

        private void DestroyTooltip()
        {
            if(buttonTooltipController != null)
            {
                buttonTooltipController.HideTooltip();
            }
        }

        private void SendTooltipAnalyticsEvent()
        {
            if (buttonTooltipController != null && buttonTooltipController.TooltipVisible)
            {
                JSON tooltipEvent = AnalyticsEvents.PrepareTooltipStatusEvent(TooltipID.Shop_Button);
                AnalyticsService.SendEvent(tooltipEvent);
            }
        }

        private void SendButtonClickedAnalyticsEvent()
        {
            JSON buttonClickEvent = AnalyticsEvents.PrepareButtonClickedEvent(ButtonID.Shop);
            AnalyticsService.SendEvent(buttonClickEvent);
        }
    }
}
