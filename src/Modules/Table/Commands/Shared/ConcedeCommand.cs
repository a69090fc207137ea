/*
 * Sends the player's concession to the table server and, when instant concede is enabled, also
 * leaves the game at once: it disconnects from the table, disconnects the cup service if its
 * connection is still live, and sends the app back to the lobby.
 */
using Assets.Scripts.Billiards.App.Logic.Models;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Cup;
using Assets.Scripts.Billiards.Modules.Table.Services;
using Gamedesire.SGS.Applogic;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Shared
{
    public class ConcedeCommand : Command
    {   
        [Inject]
        public TableService TableService { get; set; }
        [Inject]
        public AppStateModel AppStateModel { get; set; }
        [Inject]
        public CupService CupService { get; set; }
        [Inject]
        public LogicConnectionStatusModel LogicConnectionStatusModel { get; set; }
        [Inject]
        public FeaturesAvailabilityModel FeaturesAvailabilityModel { get; set; }
        public ConcedeCommand() { }
        
        public override void Execute()
        {
            TableService.SendPlayerConcede(0);

            // Without this feature only the concession message is sent; connections and app state
            // are left untouched.
            if (!FeaturesAvailabilityModel.IsFeatureAvailable(FeatureType.INSTANT_CONCEDE))
            {
                return;
            }

            TableService.Disconnect();
            // Skips the cup disconnect when the tournament connection is already DISCONNECTED or
            // DISCONNECTING, so it is not closed a second time.
            if (LogicConnectionStatusModel.TournamentServiceConnectionStatus !=
                SimpleConnectionStatuses.DISCONNECTED &&
                LogicConnectionStatusModel.TournamentServiceConnectionStatus !=
                SimpleConnectionStatuses.DISCONNECTING)
            {
                CupService.Disconnect();
            }
            AppStateModel.FSM.ChangeState(AppTransitions.GO_TO_LOBBY);
        }
    }
}
