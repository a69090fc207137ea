/*
 * Parameterless signal for a logout from Sgs; its dispatch carries no data.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Callbacks
{
    public class LoggedOutFromSgsSignal : Signal { }
}
