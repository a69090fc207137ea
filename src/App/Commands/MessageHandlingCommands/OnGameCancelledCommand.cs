/*
 * Handles a cancelled game by reporting the cancelled matching progress and then moving the app
 * state machine.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Analytics.Signals;
using Assets.Scripts.Billiards.App.Models;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands
{
    public class OnGameCancelledCommand : Command
    {
        [Inject]
        public AppStateModel AppStateModel { get; set; }
        [Inject]
        public MatchingProgressSignal MatchingProgressSignal { get; set; }
        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        public override void Execute()
        {
            MatchingProgressSignal.Dispatch(MatchingProgress.Cancelled);

            // A cancelled challenge returns to the lobby, while any other match type goes back to
            // matching.
            if (TableConnectionModel.MatchType == MatchTypes.Challenge)
            {
                AppStateModel.FSM.ChangeState(AppTransitions.GO_TO_LOBBY);
            }
            else
            {
                AppStateModel.FSM.ChangeState(AppTransitions.PROCEED_TO_MATCHING);
            }
        }
    }
}
