/*
 * Parameterless signal for a suitcase click; its dispatch carries no data.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.DefsApi.Events
{
    public class SuitcaseClickedSignal : Signal { }
}
