/*
 * Button handler that opens the shop on its own shopType, or switches tabs when the shop window is
 * already active. The button is disabled between the shop's content-switching and content-switched
 * signals. When the login flow finishes, the controller re-injects itself to refresh its injected
 * references.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Shop;
using Assets.Scripts.Billiards.App.Models;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.TopBar
{
	public class TopBarShopController : Common.Helpers.StrangeBehaviour
	{
		[Inject]
		public ShowShopSignal showShopSignal { get; set; }

		[Inject]
		public ShopStateModel shopStateModel { get; set; }

		[Inject]
		public ShopSelectedFromTopbarSignal shopSelectedSingal { get; set; }

		[Inject]
		public ShopContentSwitchingSignal ShopContentSwitchingSignal { get; set; }

		[Inject]
		public ShopContentSwitchedSignal ShopContentSwitchedSignal { get; set; }

		[Inject]
		public LoginFlowFinishedSignal ConnectedToServer { get; set; }

		[Inject]
		public WindowManagerModel WindowManager { get; set; }

		[Inject]
		public strange.extensions.injector.api.IInjector Injector { get; set; }

		public ShopType shopType;

		private Button button;

		public Button Button
		{
			get
			{
				// The Button component is looked up lazily and then cached.
				if (button == null)
				{
					button = GetComponent<Button>();
				}
				return button;
			}
		}


		private bool initialized = false;

		[PostConstruct]
		public void OnPostConstruct()
		{
			// Injector.Inject(this) in OnConnectedToServer runs PostConstruct again. This flag
			// keeps the listeners from being added twice.
			if (!initialized)
			{
				initialized = true;
				ShopContentSwitchingSignal.AddListener(OnShopSwitching);
				ShopContentSwitchedSignal.AddListener(OnShopSwitched);
				ConnectedToServer.AddListener(OnConnectedToServer);
			}
		}

		private void OnConnectedToServer()
		{
			Injector.Inject(this);
		}

		protected override void OnDestroy()
		{
			ShopContentSwitchingSignal.RemoveListener(OnShopSwitching);
			ShopContentSwitchedSignal.RemoveListener(OnShopSwitched);
			ConnectedToServer.RemoveListener(OnConnectedToServer);
		}

		public void OnGoToShopButtonClicked()
		{
			// If the shop is already open on this tab, nothing happens. If it is open on another
			// tab, the selection signal switches it. Otherwise the tab state is set before the
			// show signal, so the shop opens on this tab.
			if (WindowManager.CurrentActiveWindow().Equals(Window.SHOP))
			{
				if (shopStateModel.GetShopState() != shopType)
				{
					shopSelectedSingal.Dispatch(shopType);
				}
			}
			else
			{
				shopStateModel.SetShopState(shopType);
				showShopSignal.Dispatch();
			}
		}

		private void OnShopSwitching()
		{
			Button.enabled = false;
		}

		private void OnShopSwitched()
		{
			Button.enabled = true;
		}
	}
}
