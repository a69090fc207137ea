/*
 * Parameterless signal for the first time the lobby is seen.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Tooltip
{
    public class FirstTimeLobbySeenSignal : Signal { }
}
