// Stand-in for the Gamedesire SGS client SDK: connection statuses of SocialClientWrapper.
// The game names the simple statuses in two spellings; here each pair is one status.
namespace Gamedesire.SGS.Applogic
{
	public enum ConnectionStatuses
	{
		NONE,
		CONNECTED,
		DISCONNECTING,
		RECONNECTING
	}

	public enum SimpleConnectionStatuses
	{
		NONE,
		STATUS_CONNECTED_TO_PROXY,
		RECONNECTING,
		DISCONNECTING,
		ERROR,
		DISCONNECTED = NONE,
		NotConnected = NONE,
		Disconnected = NONE,
		Connected = STATUS_CONNECTED_TO_PROXY,
		Reconnecting = RECONNECTING
	}
}
