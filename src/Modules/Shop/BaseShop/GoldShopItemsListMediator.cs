/*
 * Connects the gold shop list view to its data signals: it subscribes to prepared data, requests
 * the data, and unsubscribes on remove.
 */
using Assets.Scripts.Billiards.Modules.Shop.Models;

namespace Assets.Scripts.Billiards.Modules.Shop.BaseShop
{
    public class GoldShopItemsListMediator : ItemsListMediator<ShopItemVO>
    {
        [Inject]
        public GoldShopItemsList view { get; set; }

        [Inject]
        public GoldShopViewDataRequestedSignal DataRequestedSignal { get; set; }

        [Inject]
        public GoldShopViewDataPreparedSignal DataPreparedSignal { get; set; }


        protected override ItemsList<ShopItemVO> GetView()
        {
            return view;
        }

        public override void OnRegister()
        {
            // Every prepared-data dispatch, not only the first, goes to OnInitialDataPrepared; the
            // listener is added before the request so an immediate reply is caught.
            DataPreparedSignal.AddListener(OnInitialDataPrepared);
            DataRequestedSignal.Dispatch();
        }

        public override void OnRemove()
        {
            DataPreparedSignal.RemoveListener(OnInitialDataPrepared);
        }
    }
}
