/*
 * A signal that carries no value to its listeners.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Preloader.Signals
{
	public class MapRootSoundSignal : Signal { }
}
