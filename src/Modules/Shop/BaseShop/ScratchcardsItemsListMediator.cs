/*
 * Mediator for the scratchcards list: OnRegister subscribes to the prepared-data signal and then
 * dispatches the request, and OnRemove unsubscribes so the view receives no data after removal.
 */
using Assets.Scripts.Billiards.Modules.Shop.Models;

namespace Assets.Scripts.Billiards.Modules.Shop.BaseShop
{
	public class ScratchcardsItemsListMediator : ItemsListMediator<ShopItemVO>
	{
		[Inject]
		public ScratchcardsItemsList view{get;set;}

		[Inject]
		public ScratchcardsShopViewDataRequestedSignal DataRequestedSignal{get;set;}

		[Inject]
		public ScratchcardsShopViewDataPreparedSignal DataPreparedSignal{get;set;}

		protected override ItemsList<ShopItemVO> GetView()
		{
			return view;
		}

		public override void OnRegister()
		{
			DataPreparedSignal.AddListener(OnInitialDataPrepared);
			DataRequestedSignal.Dispatch();
		}

		public override void OnRemove()
		{
			DataPreparedSignal.RemoveListener(OnInitialDataPrepared);
		}
	}
}
