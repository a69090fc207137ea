/*
 * Runs on each app state change. Entering MATCHING_PLAYERS starts a matchmaking request for the
 * current game and stake. Leaving MATCHING_PLAYERS for any state other than CONNECTING_TO_TABLE
 * cancels that request.
 */
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.Commands
{
    // Asks the server for an opponent while the lobby is in MATCHING_PLAYERS, and stops asking when the player leaves it
    public class FindGameCommand : Command
    {
        [Inject]
        public FSMStateChangedArgs<AppStates, AppTransitions> FSMStateChanged { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public MatchmakingService MatchmakingService { get; set; }

        public override void Execute()
        {
            if (FSMStateChanged.CurrentState == AppStates.MATCHING_PLAYERS)
            {
                // The game type is sent in the string form that GameTypesHelper gives it, and the
                // stake id is sent as it stands.
                MatchmakingService.FindGame(GameTypesHelper.GetTypeString(AppStateModel.CurrentGame.Value), AppStateModel.CurrentStake);
            }
            else if (FSMStateChanged.PreviousState == AppStates.MATCHING_PLAYERS && FSMStateChanged.CurrentState != AppStates.CONNECTING_TO_TABLE)
            {
                // A move on to CONNECTING_TO_TABLE is left alone, because the table is being
                // joined; any other exit sends the cancel.
                MatchmakingService.ExitFindGame();
            }
        }
    }
}
