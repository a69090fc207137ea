/*
 * Connects the shared in/out behaviour to UpdateAvatarStateSignal, so dispatching true animates
 * this avatar element in and false animates it out.
 */
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Lobby.TopBar.Animations.Controllers
{
    public class TopBarAvatarSlideDownAnimationController : TopBarInOutAnimationController
    {
        [Inject]
        public UpdateAvatarStateSignal UpdateAvatarStateSignal { get; set; }

        protected override Signal<bool> TopBarUpdateSignal { get { return UpdateAvatarStateSignal; } }
    }
}
