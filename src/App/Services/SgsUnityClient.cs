/*
 * Wraps one SocialClientWrapper connection to the SGS server per service instance and exposes
 * connect, send and poll calls. The constructor creates the client and subscribes its connection
 * events. Each event is logged and re-dispatched as an injected signal with this service as
 * sender, so listeners can tell which service changed state. Connect subscribes the logic-message
 * handler before Init, and Disconnect removes it after processing the queue, so the two calls must
 * be paired. Unity3dSGSLogger forwards library output to the Unity log when enabled.
 */
using Assets.Scripts.Billiards.App.Signals;
using Gamedesire.SGS;
using Gamedesire.SGS.Applogic;
using Gamedesire.SGS.Events;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Services
{
    public abstract class SgsService
    {
        [Inject]
        public SGSConnectedSignal SGSConnectedSignal { get; set; }
        [Inject]
        public SGSDisonnectedSignal SGSDisonnectedSignal { get; set; }
        [Inject]
        public SGSReconnectionBeginSignal SGSReconnectionBeginSignal { get; set; }
        [Inject]
        public SGSReconnectionSuccessSignal SGSReconnectionSuccessSignal { get; set; }
        [Inject]
        public SGSReconnectionTimeoutSignal SGSReconnectionTimeoutSignal { get; set; }

        /// <summary>
        /// Labels each concrete service in log lines through the abstract Identity property.
        /// </summary>
        public enum SgsIdentities
        {
            GamestateService = 0,
            TableService = 1,
            CupService = 2
        }

        private SocialClientWrapper socialClient;
        public abstract SgsIdentities Identity { get; }

        public SgsService()
        {
            // The logger is constructed disabled and no reference to it is kept here, so its Print
            // output stays suppressed unless the client enables it.
            socialClient = new SocialClientWrapper(new Unity3dSGSLogger(false));
            socialClient.OnConnect += HandleOnConnect;
            socialClient.OnDisconnect += HandleOnDisconnect;
            socialClient.OnReconnectionBegin += HandleOnReconnectionBegin;
            socialClient.OnReconnectionSuccess += HandleOnReconnectionSuccess;
            socialClient.OnReconnectionTimeout += HandleOnReconnectionTimeout;
        }

        ~SgsService()
        {
            socialClient.OnLogicMessageRecived -= HandleOnLogicMessageRecived;
            socialClient.OnConnect -= HandleOnConnect;
            socialClient.OnDisconnect -= HandleOnDisconnect;
            socialClient.OnReconnectionBegin -= HandleOnReconnectionBegin;
            socialClient.OnReconnectionSuccess -= HandleOnReconnectionSuccess;
            socialClient.OnReconnectionTimeout -= HandleOnReconnectionTimeout;
        }

        public virtual void Connect(string host, string ports, int id, string sid, int gid = 1)
        {
            Debug.LogFormat("{0} connect to: gamestate.{1}", Identity, id);
            // Subscribing on each Connect means a second Connect without a Disconnect in between
            // adds the handler twice, and each received message would then be handled twice.
            socialClient.OnLogicMessageRecived += HandleOnLogicMessageRecived;
            // The id fills two argument positions here; the location overload puts the location
            // string in the second one instead.
            socialClient.Init(host, ports, id, id, sid, gid);
        }

        public virtual void Connect(string host, string ports, int id, string location, string sid, int gid = 1)
        {
            Debug.LogFormat("{0} connect to: location.{1}", Identity, location);
            socialClient.OnLogicMessageRecived += HandleOnLogicMessageRecived;
            socialClient.Init(host, ports, id, location, sid, gid);
        }

        public virtual void Disconnect()
        {
            Debug.LogFormat("{0} disconnect", Identity);
            socialClient.Disconnect();
            // Processing the queue before removing the handler lets whatever ProcessMessageQueue
            // delivers still reach HandleOnLogicMessageRecived.
            socialClient.ProcessMessageQueue();
            socialClient.OnLogicMessageRecived -= HandleOnLogicMessageRecived;
        }

        public void SuspendInactivityTimer()
        {
            socialClient.SuspendInactivityDetector();
        }

        public void ResumeInactivityTimer()
        {
            socialClient.ResumeInactivityDetector();
        }

        public void PollMessages()
        {
            socialClient.ProcessMessageQueue();
        }

        public void SendMessage(string messageName, JSON jsonObject = null)
        {
            // A null jsonObject sends "{}". The string overload below sends its argument
            // unchanged, so string.Empty there goes out as an empty string, not as "{}".
            string data = "{}";
            if (jsonObject != null)
            {
                data = jsonObject.Print();
            }

            Debug.Log("Sending:  " + messageName + " " + data);
            socialClient.SendLogicMessage(messageName, data);
        }

        public void SendMessage(string messageName, string stringParams)
        {
            // Unlike the JSON overload, nothing is logged for these sends.
            socialClient.SendLogicMessage(messageName, stringParams);
        }

        public ConnectionStatuses GetCurrentConnectionStatus()
        {
            return socialClient.ConnectionStatus;
        }

        public SimpleConnectionStatuses GetCurrentSimpleConnectionStatus()
        {
            return socialClient.SimpleConnectionStatus;
        }

        public bool AreRemainingMessagesInQueue()
        {
            return socialClient.GetRemainingMessagesCount() > 0;
        }

        protected virtual void HandleOnReconnectionTimeout(object sender, ConnectionStatusArgs e)
        {
            // Each connection handler logs a warning and dispatches this service, not the raw
            // sender, together with the status arguments, so listeners can read Identity from it.
            Debug.LogWarningFormat("{0}: {1}", "ReconnectionTimeout", Identity);
            SGSReconnectionTimeoutSignal.Dispatch(this, e);
        }

        protected virtual void HandleOnReconnectionSuccess(object sender, ConnectionStatusArgs e)
        {
            Debug.LogWarningFormat("{0}: {1}", "ReconnectionSuccess", Identity);
            SGSReconnectionSuccessSignal.Dispatch(this, e);
        }

        protected virtual void HandleOnReconnectionBegin(object sender, ConnectionStatusArgs e)
        {
            Debug.LogWarningFormat("{0}: {1}", "ReconnectionBegin", Identity);
            SGSReconnectionBeginSignal.Dispatch(this, e);
        }

        protected virtual void HandleOnDisconnect(object sender, ConnectionStatusArgs e)
        {
            Debug.LogWarningFormat("{0}: {1}", "Disconnect", Identity);
            SGSDisonnectedSignal.Dispatch(this, e);
        }

        protected virtual void HandleOnConnect(object sender, ConnectionStatusArgs e)
        {
            Debug.LogWarningFormat("{0}: {1}", "Connect", Identity);
            SGSConnectedSignal.Dispatch(this, e);
        }

        /// <summary>
        /// The base version only logs the id and data; it is virtual so a derived service can act
        /// on messages.
        /// </summary>
        protected virtual void HandleOnLogicMessageRecived(object sender, LogicMsgArgs e)
        {
            Debug.Log("Recieved: " + e.MessageId + " : " + e.Data);
        }
    }

    public class Unity3dSGSLogger : ILoggerChannel
    {
        /// <summary>
        /// Enabled can be changed later through the property, and Print checks it on every call.
        /// </summary>
        public Unity3dSGSLogger(bool enabled)
        {
            this.Enabled = enabled;
        }

        #region ILoggerChannel implementation
        public bool Enabled { get; set; }

        public void Print(string msg)
        {
            if (Enabled) {
                Debug.Log(msg);
            }
        }
        #endregion
    }

    /// <summary>
    /// Constants matching the "gamestate" and "location" words used in the two Connect log lines.
    /// </summary>
    public class SgsConnectionType
    {
        public const string GAMESTATE = "gamestate";
        public const string LOCATION = "location";
    }
}
