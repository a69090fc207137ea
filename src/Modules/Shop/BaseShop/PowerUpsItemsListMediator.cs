/*
 * Connects the power-ups list view to its data. On register it listens for prepared data and then
 * asks for it, and on removal it stops listening.
 */
using strange.extensions.signal.impl;
using Assets.Scripts.Billiards.Modules.Shop.Models;

namespace Assets.Scripts.Billiards.Modules.Shop.BaseShop
{
	public class PowerUpsItemsListMediator : ItemsListMediator<ShopItemVO>
	{
		[Inject]
		public PowerUpsItemsList view{get;set;}
		protected override ItemsList<ShopItemVO> GetView()
		{
			return view;
		}

		[Inject]
		public PowerUpsShopViewDataRequestedSignal DataRequestedSignal{get;set;}
		
		[Inject]
		public PowerUpsShopViewDataPreparedSignal DataPreparedSignal{get;set;}
		public override void OnRegister()
		{
			// The listener is added before the request is dispatched, so an answer that arrives
			// during Dispatch still reaches the view.
			DataPreparedSignal.AddListener(OnInitialDataPrepared);
			DataRequestedSignal.Dispatch();
		}
		
		public override void OnRemove()
		{
			DataPreparedSignal.RemoveListener(OnInitialDataPrepared);
		}
	}
}
