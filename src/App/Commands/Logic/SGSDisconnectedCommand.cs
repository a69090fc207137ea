/*
 * Handles connector disconnections by marking the affected service as DISCONNECTED. For the
 * gamestate service, and for some table drops, it also raises a lost-connection signal.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Lobby.ErrorWindow;

namespace Assets.Scripts.Billiards.App.Commands.Logic
{
    public class SGSDisconnectedCommand : SGSAbstractCommand
    {
        [Inject]
        public PlayerServiceConnectionIssueSignal PlayerServiceConnectionIssueSignal { get; set; }
        [Inject]
        public TableConnectionIssueSignal TableConnectionIssueSignal { get; set; }

        protected override void OnGamestateConnectorAction()
        {
            // A gamestate drop always raises the lost-connection issue, whatever reason the event
            // carries.
            PlayerServiceConnectionIssueSignal.Dispatch(ErrorTypes.LOST_SERVER_CONNECTION);
            LogicConnectionStatusModel.PlayerServiceConnectionStatus = Gamedesire.SGS.Applogic.SimpleConnectionStatuses.DISCONNECTED;
        }

        protected override void OnTableConnectorAction()
        {
            // Only these two exact reason strings clear the reconnection notice flag and raise the
            // table issue; any other reason only records the disconnected status.
            if (ConnectionStatusArgs.Reason == "ReconnectionTimeout" || ConnectionStatusArgs.Reason == "Connection dropped")
            {
                LogicConnectionStatusModel.ReconnectionNotificationActive = false;
                TableConnectionIssueSignal.Dispatch(ErrorTypes.LOST_SERVER_CONNECTION);
            }

            LogicConnectionStatusModel.TableServiceConnectionStatus = Gamedesire.SGS.Applogic.SimpleConnectionStatuses.DISCONNECTED;
        }

        protected override void OnCupConnectorAction()
        {
            LogicConnectionStatusModel.TournamentServiceConnectionStatus = Gamedesire.SGS.Applogic.SimpleConnectionStatuses.DISCONNECTED;
        }
    }
}
