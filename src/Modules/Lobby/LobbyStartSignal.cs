/*
 * Declares a parameterless StrangeIoC signal, so dispatching it passes listeners no data.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
	#region SignalClasses
	
	public class LobbyStartSignal : Signal {}

	#endregion
}
