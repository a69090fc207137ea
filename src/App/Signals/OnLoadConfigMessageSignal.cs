/*
 * Carries a string payload; PlayerService pairs it with load_config messages.
 */
namespace Assets.Scripts.Billiards.App.Signals
{
    public class OnLoadConfigMessageSignal : strange.extensions.signal.impl.Signal<string> { }
}
