/*
 * Settings button. On a click it sends a tooltip-status analytics event if the tutorial tooltip is
 * visible, always sends a button-clicked event, destroys the tooltip and then dispatches the
 * settings-button-clicked signal. If a ButtonTooltipController is on the same object, Start
 * subscribes its ShowTooltipWithTimeout to the first-lobby-seen signal and OnDestroy removes it.
 */
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.Tooltip;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;

namespace Assets.Scripts.Billiards.Modules.Settings
{
    public class SettingsButton : StrangeBehaviour
    {
        [Inject]
        public SettingsButtonClickedSignal clickedSignal { get; set; }

        [Inject]
        public FirstTimeLobbySeenSignal FirstTimeLobbySeenSignal { get; set; }

        [Inject]
        public AnalyticsService AnalyticsService { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        private ButtonTooltipController buttonTooltipController;

        protected override void Start()
        {
            base.Start();
            // The tooltip controller is optional, and when it is null every tooltip step is
            // skipped.
            buttonTooltipController = GetComponent<ButtonTooltipController>();
            if (buttonTooltipController != null)
            {
                FirstTimeLobbySeenSignal.AddListener(buttonTooltipController.ShowTooltipWithTimeout);
            }
        }
        
        protected override void OnDestroy()
        {
            // Kills any tweens whose target is this component.
            DOTween.Kill(this);
            if (buttonTooltipController != null)
            {
                FirstTimeLobbySeenSignal.RemoveListener(buttonTooltipController.ShowTooltipWithTimeout);
            }

            base.OnDestroy();
        }

        public void OnClick()
        {
            // Must run before DestroyTutorialTooltip, because it reads TooltipVisible from the
            // tooltip that the next step removes.
            SendTooltipAnalyticsEvent();
            SendButtonClickedAnalyticsEvent();
            DestroyTutorialTooltip();
            // Dispatched last, after analytics and tooltip removal. Listeners such as the
            // outside-field toggle react only after those steps.
            clickedSignal.Dispatch();
        }

        private void DestroyTutorialTooltip()
        {
            if (buttonTooltipController != null)
            {
                buttonTooltipController.DestroyTooltip();
            }
        }

        private void SendTooltipAnalyticsEvent()
        {
            // If tutorial-tooltip exists and is visible, then the click is a result of a tutorial - send event.
            if (buttonTooltipController != null && buttonTooltipController.TooltipVisible)
            {
                JSON analyticsData = AnalyticsEvents.PrepareTooltipStatusEvent(TooltipID.Start_Tutorial_Settings_Button);
                AnalyticsService.SendEvent(analyticsData);
            }
        }

        private void SendButtonClickedAnalyticsEvent()
        {
            // Sent on every click, whether or not a tooltip was shown.
            JSON analyticsData = AnalyticsEvents.PrepareButtonClickedEvent(ButtonID.Settings);
            AnalyticsService.SendEvent(analyticsData);
        }
    }
}
