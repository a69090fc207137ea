/*
 * Two parameterless signals for the start and the end of loading.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.TextFormaters
{
    public class LoadingStartedSignal : Signal { }
    public class LoadingFinishedSignal : Signal { }
}
