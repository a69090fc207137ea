/*
 * Connects the shared in/out behaviour to UpdateBackButtonStateSignal, so dispatching true
 * animates the back button in and false animates it out.
 */
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Lobby.TopBar.Animations.Controllers
{
    public class TopBarBackButtonAnimationController : TopBarInOutAnimationController
    {
        [Inject]
        public UpdateBackButtonStateSignal UpdateBackButtonStateSignal { get; set; }

        protected override Signal<bool> TopBarUpdateSignal { get { return UpdateBackButtonStateSignal; } }
    }
}
