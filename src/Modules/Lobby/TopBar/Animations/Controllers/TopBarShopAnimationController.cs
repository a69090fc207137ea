/*
 * Ties the top bar's in/out animation to shop-counter updates by giving the base controller the
 * injected UpdateShopCountersStateSignal. It also slides the bar out at fast speed once all
 * windows have closed.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Lobby.TopBar.Animations;

namespace Assets.Scripts.Billiards.Modules.Lobby.TopBar.Animations.Controllers
{
	public class TopBarShopAnimationController : TopBarInOutAnimationController
	{
		[Inject]
		public UpdateShopCountersStateSignal UpdateShopCountersStateSignal { get; set; }

		protected override strange.extensions.signal.impl.Signal<bool> TopBarUpdateSignal
		{
			get { return UpdateShopCountersStateSignal; }
		}

		protected override void OnAllWindowsClosed()
		{
			topbarAnimation.AnimateOut(WindowAnimationModel.AnimationSpeed.Fast);
		}
	}
}
