/*
 * Strange signal with no payload; dispatching it passes no data.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile
{
	public class OpenMyCuesInPlayerProfileSignal : Signal{}
}
