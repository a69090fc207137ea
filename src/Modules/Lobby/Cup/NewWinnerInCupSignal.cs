using Assets.Scripts.Billiards.Modules.Lobby.Cup.Data;
using strange.extensions.signal.impl;


namespace Assets.Scripts.Billiards.Modules.Lobby.Cup
	{
	/// <summary>
	/// Emited when new winner id was found via "play_ended" sgs method
	/// WinnerId  - id of player who won match
	/// </summary>

	public class NewWinnerInCupSignal : Signal <WinnersInCup>
		{
		}
	}
