using strange.extensions.signal.impl;


namespace Assets.Scripts.Billiards.Modules.Lobby.Cup
	{
	/// <summary>
	/// Signal with JSON data connected with new players status
	/// </summary>

	public class ParsePlayersStatusUpdateSignal : Signal <JSON>
		{
		}
	}
