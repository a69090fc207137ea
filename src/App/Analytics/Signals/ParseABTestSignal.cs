/*
 * Signal carrying a single string argument to its bound listeners.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Analytics.Signals
{
    public class ParseABTestSignal : Signal<string>
    {

    }
}
