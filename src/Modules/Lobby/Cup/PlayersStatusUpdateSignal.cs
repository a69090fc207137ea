/*
 * Declares a parameterless StrangeIoC signal whose constructor adds nothing.
 */
using Assets.Scripts.Billiards.Modules.Lobby.Cup.Data;
using strange.extensions.signal.impl;


namespace Assets.Scripts.Billiards.Modules.Lobby.Cup {
	public class PlayersStatusUpdateSignal : Signal {
		public PlayersStatusUpdateSignal() {

		}
	}
}
