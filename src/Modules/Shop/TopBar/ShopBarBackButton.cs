/*
 * Receives the shop content-switching and content-switched signals by injection, and exposes a
 * public OnClick entry point alongside lifecycle and switch handlers.
 */
using Assets.Scripts.Common.Helpers;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Billiards.Modules.Shop.TopBar
{
	public class ShopBarBackButton : StrangeBehaviour
	{
		[Inject]
		public ShopContentSwitchingSignal ShopContentSwitchingSignal { get; set; }

		[Inject]
		public ShopContentSwitchedSignal ShopContentSwitchedSignal { get; set; }

		[PostConstruct]
		public void Init()
		{
		}

		protected override void OnDestroy()
		{
		}

		public void OnClick()
		{
		}

		private void OnShopSwitching()
		{
		}

		private void OnShopSwitched()
		{
		}
	}
}
