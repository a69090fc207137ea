// Stand-in for the Gamedesire SGS client SDK: event arguments of the connection and logic-message events.
using System;
using Gamedesire.SGS.Applogic;

namespace Gamedesire.SGS.Events
{
	public class ConnectionStatusArgs : EventArgs
	{
		public string Reason { get; private set; }
		public SimpleConnectionStatuses SimpleStatus { get; private set; }

		public ConnectionStatusArgs(string reason, SimpleConnectionStatuses simpleStatus)
		{
			Reason = reason;
			SimpleStatus = simpleStatus;
		}
	}

	public class LogicMsgArgs : EventArgs
	{
		public string MessageId { get; private set; }
		public string Data { get; private set; }

		public LogicMsgArgs(string messageId, string data)
		{
			MessageId = messageId;
			Data = data;
		}
	}
}
