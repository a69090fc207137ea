using Assets.Scripts.Billiards.Modules.Lobby.Cup.Commands;
using Assets.Scripts.Billiards.Modules.Lobby.Cup.Data;
using strange.extensions.signal.impl;


namespace Assets.Scripts.Billiards.Modules.Lobby.Cup
	{
	/// <summary>
	/// Cup gameplay update send data about current Player match.
	/// </summary>

	public class CupGameplayUpdateSignal : Signal <GameplayInCup>
		{
		}
	}
