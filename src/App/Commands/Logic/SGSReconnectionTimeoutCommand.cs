/*
 * Handles a reconnection timeout through the connector hooks of SGSAbstractCommand. Each hook does
 * the same three steps for its own service: it clears the reconnection-notification flag, reports
 * LOST_SERVER_CONNECTION on that service's issue signal, and sets that service's status to NONE.
 */
namespace Assets.Scripts.Billiards.App.Commands.Logic
{
    using Assets.Scripts.Billiards.App.Logic.Models;
    using Assets.Scripts.Billiards.App.Signals;

    using Assets.Scripts.Billiards.Modules.Lobby.ErrorWindow;
    using Gamedesire.SGS.Applogic;

    public class SGSReconnectionTimeoutCommand : SGSAbstractCommand
    {
        [Inject]
        public PlayerServiceConnectionIssueSignal PlayerServiceConnectionIssueSignal {get;set;}

        [Inject]
        public TableConnectionIssueSignal TableConnectionIssueSignal { get; set; }

        [Inject]
        public CupConnectionIssueSignal CupConnectionIssueSignal { get; set; }

        protected override void OnGamestateConnectorAction()
        {
            // The flag is cleared before the dispatch, so listeners of the issue signal already
            // see no reconnection notice pending.
            LogicConnectionStatusModel.ReconnectionNotificationActive = false;
            PlayerServiceConnectionIssueSignal.Dispatch(ErrorTypes.LOST_SERVER_CONNECTION);
            // The status is set only after the dispatch, so listeners still read the previous
            // status while they run.
            LogicConnectionStatusModel.PlayerServiceConnectionStatus = SimpleConnectionStatuses.NONE;
        }

        protected override void OnTableConnectorAction()
        {
            LogicConnectionStatusModel.ReconnectionNotificationActive = false;
            TableConnectionIssueSignal.Dispatch(ErrorTypes.LOST_SERVER_CONNECTION);
            LogicConnectionStatusModel.TableServiceConnectionStatus = SimpleConnectionStatuses.NONE;
        }

        protected override void OnCupConnectorAction()
        {
            LogicConnectionStatusModel.ReconnectionNotificationActive = false;
            CupConnectionIssueSignal.Dispatch(ErrorTypes.LOST_SERVER_CONNECTION);
            // With the tournament status at NONE, SgsLogoutAndCleanupCommand later skips
            // CupService.Disconnect.
            LogicConnectionStatusModel.TournamentServiceConnectionStatus = SimpleConnectionStatuses.NONE;
        }
    }
}
