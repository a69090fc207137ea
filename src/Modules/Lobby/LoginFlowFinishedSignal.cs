/*
 * Defines an argument-free StrangeIoC signal; its distinct type lets bindings target it
 * separately.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
    #region SignalClasses

    public class LoginFlowFinishedSignal : Signal { }

    #endregion
}
