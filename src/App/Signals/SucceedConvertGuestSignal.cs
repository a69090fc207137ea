/*
 * Outcome signals for converting a guest account, each carrying a LoginTypes value.
 */
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.App.Signals
{
    public class SucceedConvertGuestSignal : strange.extensions.signal.impl.Signal<LoginTypes> { }

    public class FailConvertGuestSignal : strange.extensions.signal.impl.Signal<LoginTypes> { }
}
