/*
 * Tracks the connection status of the player, table and tournament services, plus a flag for
 * whether a reconnection notification is active.
 */
using Gamedesire.SGS.Applogic;

namespace Assets.Scripts.Billiards.App.Logic.Models
{
    public class LogicConnectionStatusModel
    {
        public SimpleConnectionStatuses PlayerServiceConnectionStatus;
        public SimpleConnectionStatuses TableServiceConnectionStatus;
        public SimpleConnectionStatuses TournamentServiceConnectionStatus;
        public bool ReconnectionNotificationActive;

        /// <summary>
        /// True as soon as any one of the three services is Reconnecting; for example, Player
        /// Connected and Table Reconnecting gives true.
        /// </summary>
        public bool IsReconnecting
        {
            get
            {
                return PlayerServiceConnectionStatus == SimpleConnectionStatuses.Reconnecting ||
                       TableServiceConnectionStatus == SimpleConnectionStatuses.Reconnecting ||
                       TournamentServiceConnectionStatus == SimpleConnectionStatuses.Reconnecting;
            }
        }

        /// <summary>
        /// Resets all three service statuses to NotConnected; ReconnectionNotificationActive is
        /// left unchanged.
        /// </summary>
        public void Clear()
        {
            PlayerServiceConnectionStatus = SimpleConnectionStatuses.NotConnected;
            TableServiceConnectionStatus = SimpleConnectionStatuses.NotConnected;
            TournamentServiceConnectionStatus = SimpleConnectionStatuses.NotConnected;
        }
    }
}
