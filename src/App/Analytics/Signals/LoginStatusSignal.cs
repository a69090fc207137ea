/*
 * Signal carrying a LoginStatuses value together with a string argument.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Analytics.Signals
{
    public class LoginStatusSignal: Signal<LoginStatuses, string> { }
}
