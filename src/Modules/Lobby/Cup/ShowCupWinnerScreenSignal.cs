/*
 * Parameterless signal. CupService dispatches it when the tournament's winner ID matches the local
 * player.
 */
using strange.extensions.signal.impl;
using Assets.Scripts.Billiards.Modules.Lobby.Cup.Data;

namespace Assets.Scripts.Billiards.Modules.Lobby.Cup
	{
	public class ShowCupWinnerScreenSignal : Signal
		{
		public ShowCupWinnerScreenSignal()
			{

			}
		}
	}
