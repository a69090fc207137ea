/*
 * Ties the top bar's in/out animation to level-state updates by giving the injected
 * UpdateLevelStateSignal to the base controller's TopBarUpdateSignal hook.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Lobby.TopBar.Animations;

namespace Assets.Scripts.Billiards.Modules.Lobby.TopBar.Animations.Controllers
{
    public class TopBarLevelSlideDownAnimationController : TopBarInOutAnimationController
    {
        [Inject]
        public UpdateLevelStateSignal UpdateLevelStateSignal { get; set; }

        protected override strange.extensions.signal.impl.Signal<bool> TopBarUpdateSignal
        {
            get { return UpdateLevelStateSignal; }
        }
    }
}
