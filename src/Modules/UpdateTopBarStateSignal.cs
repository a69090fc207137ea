/*
 * StrangeIoC signal that carries a single bool to its listeners when dispatched.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules
{
	public class UpdateTopBarStateSignal : Signal<bool> { }
}
