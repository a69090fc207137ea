/*
 * Signal with no payload, used to request the guest conversion window.
 */
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Lobby.Models
{
    public class ShowConvertGuestWindowSignal : Signal { }
}
