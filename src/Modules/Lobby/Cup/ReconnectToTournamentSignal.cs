/*
 * StrangeIoC signal that carries one ReconnectToTournamentVO to its listeners.
 */
using strange.extensions.signal.impl;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.Modules.Lobby.Cup
	{
	public class ReconnectToTournamentSignal : Signal<ReconnectToTournamentVO>
		{
		}
	}
