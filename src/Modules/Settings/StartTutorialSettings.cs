/*
 * Starts the tutorial from the settings screen: a click moves the app state machine to the
 * tutorial state, dispatches the signals that close all windows and the settings panel, and
 * reports a manual tutorial start to analytics.
 */
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Settings
{
    public class StartTutorialSettings : StrangeBehaviour
    {
        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public CloseSettingsSignal CloseSettingsSignal { get; set; }

        [Inject]
        public CloseAllWindowsSignal CloseAllWindowsSignal { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public AnalyticsService AnalyticsService { get; set; }

        [Inject]
        public ICoroutineRunner RoutineRunner { get; set; }

        public void OnClick()
        {
            // The state change comes before the close signals are dispatched, so their listeners
            // run with the FSM already in the tutorial state.
            this.AppStateModel.FSM.ChangeState(AppTransitions.START_TUTORIAL);

            this.CloseAllWindowsSignal.Dispatch();
            this.CloseSettingsSignal.Dispatch();

            SendAnalyticsTutorialStartEvent();
        }

        private void SendAnalyticsTutorialStartEvent()
        {
            // Builds the event with status Started, the value 0 and start type Manual, then hands
            // the JSON to the analytics service to send.
            JSON analyticsData = this.AnalyticsEvents.PrepareTutorialStatusEvent(TutorialStatus.Started, 0, TutorialStartType.Manual);
            this.AnalyticsService.SendEvent(analyticsData);
        }
    }
}
