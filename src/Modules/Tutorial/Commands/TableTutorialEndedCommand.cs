/*
 * Handles the end of the table tutorial. It first sends a tutorial-ended analytics event. On a
 * first completion with a daily bonus pending, it shows the bonus ticket screen and waits for the
 * progressive-bonus claim before ending; otherwise it ends at once. Ending clears the ready flag,
 * moves the app state machine and then marks the tutorial finished. A player who had already
 * finished goes back, and a first-time player is sent to eight-ball pool matching with no stake.
 */
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Analytics.Model;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Commands
{
    public class TableTutorialEndedCommand : Command
    {
        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public AppTutorialModel AppTutorialModel { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public ShowDailyBonusTicketScreenSignal ShowDailyBonusTicketScreenSignal { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        [Inject]
        public AnalyticsService AnalyticsService { get; set; }

        [Inject]
        public ICoroutineRunner RoutineRunner { get; set; }

        [Inject]
        public DailyBonusModel DailyBonusModel { get; set; }

        [Inject]
        public ProgressiveBonusCollectedSignal ProgressiveBonusCollectedSignal { get; set; }

        [Inject]
        public ABTestModel ABTestModel { get; set; }

        public override void Execute()
        {
            SendAnalyticsTutorialEndEvent();

            // Replaying a finished tutorial, or having no bonus to collect, skips the bonus screen
            // and ends the tutorial straight away.
            if (!AppTutorialModel.TutorialFinished && DailyBonusModel.HasBonusToCollect)
            {
                ShowDailyBonusTicketScreenSignal.Dispatch();
                // AddOnce drops the listener after its first dispatch, so one claim ends the
                // tutorial at most once through this command.
                ProgressiveBonusCollectedSignal.AddOnce(onClaimed);
            }
            else
            {
                EndTutorial();
            }
        }

        void onClaimed(System.Collections.Generic.List<IDailyBonusReward> rewards)
        {
            // A claim ends the tutorial only while the app is still in the tutorial state; if the
            // player has already left that state, nothing changes.
            if (AppStateModel.FSM.CurrentState == AppStates.TUTORIAL)
            {
                EndTutorial();
            }
        }

        void EndTutorial()
        {
            AppTutorialModel.TutorialReady = false;
            // The state choice reads TutorialFinished before FinishTutorial is called, so it can
            // tell a first completion from a replay; calling FinishTutorial first could change
            // which branch runs.
            ManageAfterTutorialState();
            AppTutorialModel.FinishTutorial();
        }

        private void ManageAfterTutorialState()
        {
            if (AppTutorialModel.TutorialFinished)
            {
                AppStateModel.FSM.ChangeState(AppTransitions.GO_BACK);
            }
            else
            {
                ProcedeToMatching();
            }
        }

        /// <summary>
        /// Matching after the tutorial always goes to pool here.
        /// </summary>
        private void ProcedeToMatching()
        {            
            ProcedeToMatchingPool();
        }

        /// <summary>
        /// Players in group A or B of the matching_after_tutorial test go to snooker matching, and
        /// every other group goes back.
        /// </summary>
        private void CheckShouldProcedeToMatchingSnooker()
        {
            var isMatchingAfterTutorialGroup = ABTestModel.GetGroup(ABTest.matching_after_tutorial.ToString());
            if (isMatchingAfterTutorialGroup == ABTestGroup.A.ToString() || isMatchingAfterTutorialGroup == ABTestGroup.B.ToString())
            {
                ProcedeToMatchingSnooker();
            }
            else
            {
                AppStateModel.FSM.ChangeState(AppTransitions.GO_BACK);
            }
        }

        private void ProcedeToMatchingPool()
        {
            AppStateModel.CurrentStake = 0;
            AppStateModel.CurrentGame = GameTypes.Billiard8;
            // The real game type is derived from the chosen game type, so it stays consistent with
            // Billiard8.
            AppStateModel.RealGameType = GameTypesHelper.ConvertToRealGameType(AppStateModel.CurrentGame.Value);
            AppStateModel.FSM.ChangeState(AppTransitions.PROCEED_TO_MATCHING);
        }

        private void ProcedeToMatchingSnooker()
        {
            var isMatchingAfterTutorialGroup = ABTestModel.GetGroup(ABTest.matching_after_tutorial.ToString());
            // Group B gets the six-ball snooker variant with no stake; any other group that
            // reaches this point gets standard snooker with a stake of 14.
            if (isMatchingAfterTutorialGroup == ABTestGroup.B.ToString())
            {
                AppStateModel.CurrentStake = 0;
                AppStateModel.CurrentGame = GameTypes.Snooker;
                AppStateModel.RealGameType = RealGameTypes.SnookerSix;
            }
            else
            {
                AppStateModel.CurrentStake = 14;
                AppStateModel.CurrentGame = GameTypes.Snooker;
                AppStateModel.RealGameType = RealGameTypes.Snooker;
            }

            AppStateModel.FSM.ChangeState(AppTransitions.PROCEED_TO_MATCHING);
        }

        private void SendAnalyticsTutorialEndEvent()
        {
            // The ended event reports step 0 and the first-session start type.
            var eventJson = AnalyticsEvents.PrepareTutorialStatusEvent(TutorialStatus.Ended, 0, TutorialStartType.First_Session);
            AnalyticsService.SendEvent(eventJson);
        }
    }
}
