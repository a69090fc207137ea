/*
 * Contract for the server connection. It connects and disconnects, and sends messages by ID with
 * string parameters. It registers one signal per incoming message ID and polls queued messages. It
 * also reports detailed or simple connection status.
 */
using Gamedesire.SGS.Applogic;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Services
{
    public interface IMessageHandler
    {
        SgsService.SgsIdentities Identity { get; }
        /// <summary>
        /// The game ID defaults to 1 when callers omit it.
        /// </summary>
        void Connect(string host, string ports, int id, string sid, int gid = 1);
        void Disconnect();
        void AddMessageHandler(string messageId, Signal<string> handlingSignal);
        void SendMessage(string msg_id, string parameters);
        void PollMessages();
        ConnectionStatuses GetCurrentConnectionStatus();
        SimpleConnectionStatuses GetCurrentSimpleConnectionStatus();
        bool AreRemainingMessagesInQueue();
    }
}
