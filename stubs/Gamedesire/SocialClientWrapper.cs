// Stand-in for the Gamedesire SGS client SDK's SocialClientWrapper (the game-server connection).
// Not a server and no network: it "connects" at once (OnConnect from the next ProcessMessageQueue), records
// every logic message the game sends (Sent, MessageSent) and delivers only what its caller feeds it
// (Feed, FeedDisconnect, FeedReconnection*), naming the service: "gamestate", "table" or "cup".
// A wrapper serves the service named after the SgsService that owns it (GamestateService -> "gamestate").
// Fed items wait until a wrapper of that service is connected and are delivered from its ProcessMessageQueue.
using System;
using System.Collections.Generic;
using Gamedesire.SGS.Applogic;
using Gamedesire.SGS.Events;

namespace Gamedesire.SGS
{
	public class SocialClientWrapper
	{
		public class SentMessage
		{
			public string Service, MessageId, Json;

			public override string ToString()
			{
				return Service + " " + MessageId + " " + Json;
			}
		}

		public static readonly List<SentMessage> Sent = new List<SentMessage>();
		public static event Action<SentMessage> MessageSent;
		static readonly Dictionary<string, Queue<Action<SocialClientWrapper>>> fed = new Dictionary<string, Queue<Action<SocialClientWrapper>>>();

		public event EventHandler<ConnectionStatusArgs> OnConnect;
		public event EventHandler<ConnectionStatusArgs> OnDisconnect;
		public event EventHandler<ConnectionStatusArgs> OnReconnectionBegin;
		public event EventHandler<ConnectionStatusArgs> OnReconnectionSuccess;
		public event EventHandler<ConnectionStatusArgs> OnReconnectionTimeout;
		public event EventHandler<LogicMsgArgs> OnLogicMessageRecived;

		public ConnectionStatuses ConnectionStatus { get; private set; }
		public SimpleConnectionStatuses SimpleConnectionStatus { get; private set; }
		public string Service { get; private set; }

		readonly ILoggerChannel logger;
		readonly Queue<Action<SocialClientWrapper>> own = new Queue<Action<SocialClientWrapper>>();

		public SocialClientWrapper(ILoggerChannel logger)
		{
			this.logger = logger;
		}

		public static void Feed(string service, string messageId, string json)
		{
			Enqueue(service, w => w.Raise(w.OnLogicMessageRecived, new LogicMsgArgs(messageId, json)));
		}

		public static void FeedDisconnect(string service, string reason, SimpleConnectionStatuses status = SimpleConnectionStatuses.DISCONNECTED)
		{
			Enqueue(service, w => w.SetStatus(ConnectionStatuses.NONE, status, w.OnDisconnect, reason));
		}

		public static void FeedReconnectionBegin(string service, string reason)
		{
			Enqueue(service, w => w.SetStatus(ConnectionStatuses.RECONNECTING, SimpleConnectionStatuses.RECONNECTING, w.OnReconnectionBegin, reason));
		}

		public static void FeedReconnectionSuccess(string service, string reason)
		{
			Enqueue(service, w => w.SetStatus(ConnectionStatuses.CONNECTED, SimpleConnectionStatuses.STATUS_CONNECTED_TO_PROXY, w.OnReconnectionSuccess, reason));
		}

		public static void FeedReconnectionTimeout(string service, string reason)
		{
			Enqueue(service, w => w.SetStatus(ConnectionStatuses.NONE, SimpleConnectionStatuses.NONE, w.OnReconnectionTimeout, reason));
		}

		public static void Reset()
		{
			lock (fed)
			{
				fed.Clear();
				Sent.Clear();
			}
		}

		static void Enqueue(string service, Action<SocialClientWrapper> item)
		{
			lock (fed)
			{
				Queue<Action<SocialClientWrapper>> queue;
				if (!fed.TryGetValue(service, out queue))
				{
					fed[service] = queue = new Queue<Action<SocialClientWrapper>>();
				}
				queue.Enqueue(item);
			}
		}

		public void Init(string host, string ports, int userId, int gamestateId, string sid, int groupId)
		{
			Init(host, ports, userId, "gamestate." + gamestateId, sid, groupId);
		}

		public void Init(string host, string ports, int userId, string location, string sid, int groupId)
		{
			Service = location;
			foreach (Delegate handler in OnConnect != null ? OnConnect.GetInvocationList() : new Delegate[0])
			{
				if (handler.Target != null && !handler.Target.GetType().Name.StartsWith("<"))
				{
					Service = handler.Target.GetType().Name.Replace("Service", "").ToLowerInvariant();
				}
			}
			logger.Print(string.Format("SGS init {0} {1}:{2} user {3} location {4}", Service, host, ports, userId, location));
			own.Clear();
			own.Enqueue(w => w.SetStatus(ConnectionStatuses.CONNECTED, SimpleConnectionStatuses.STATUS_CONNECTED_TO_PROXY, w.OnConnect, "Connected"));
		}

		public void Disconnect()
		{
			own.Clear();
			if (Serving)
			{
				ConnectionStatus = ConnectionStatuses.DISCONNECTING;
				SimpleConnectionStatus = SimpleConnectionStatuses.DISCONNECTING;
				own.Enqueue(w => w.SetStatus(ConnectionStatuses.NONE, SimpleConnectionStatuses.DISCONNECTED, w.OnDisconnect, "Client disconnect"));
			}
		}

		public void SendLogicMessage(string messageId, string data)
		{
			logger.Print("SGS send " + messageId + " " + data);
			var message = new SentMessage { Service = Service, MessageId = messageId, Json = data };
			lock (fed)
			{
				Sent.Add(message);
			}
			if (MessageSent != null)
			{
				MessageSent(message);
			}
		}

		public void ProcessMessageQueue()
		{
			while (own.Count > 0)
			{
				own.Dequeue()(this);
			}
			Action<SocialClientWrapper> item;
			for (int n = GetRemainingMessagesCount(); n > 0 && (item = Take()) != null; n--)
			{
				item(this);
			}
		}

		Action<SocialClientWrapper> Take()
		{
			Queue<Action<SocialClientWrapper>> queue;
			lock (fed)
			{
				return Serving && fed.TryGetValue(Service, out queue) && queue.Count > 0 ? queue.Dequeue() : null;
			}
		}

		public int GetRemainingMessagesCount()
		{
			Queue<Action<SocialClientWrapper>> queue;
			lock (fed)
			{
				return own.Count + (Serving && fed.TryGetValue(Service, out queue) ? queue.Count : 0);
			}
		}

		public void SuspendInactivityDetector()
		{
		}

		public void ResumeInactivityDetector()
		{
		}

		bool Serving
		{
			get { return ConnectionStatus == ConnectionStatuses.CONNECTED || ConnectionStatus == ConnectionStatuses.RECONNECTING; }
		}

		void SetStatus(ConnectionStatuses status, SimpleConnectionStatuses simple, EventHandler<ConnectionStatusArgs> handler, string reason)
		{
			ConnectionStatus = status;
			SimpleConnectionStatus = simple;
			Raise(handler, new ConnectionStatusArgs(reason, simple));
		}

		void Raise<T>(EventHandler<T> handler, T args)
		{
			if (handler != null)
			{
				handler(this, args);
			}
		}
	}
}
