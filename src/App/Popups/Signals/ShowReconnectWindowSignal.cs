/*
 * Carries a reconnect prompt's text key and its accept action.
 */
using System;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Popups.Signals
{
    public class ShowReconnectWindowSignal : Signal<string, Action> { }
}
