/*
 * Connects the Galsaro shop list view to its data signals: it listens for prepared data, then
 * requests it, and stops listening on remove.
 */
using Assets.Scripts.Billiards.Modules.Shop.Models;

namespace Assets.Scripts.Billiards.Modules.Shop.BaseShop
{
    public class GalsaroShopItemsListMediator : ItemsListMediator<ShopItemVO>
    {
        [Inject]
        public GalsaroShopItemsList view { get; set; }

        [Inject]
        public GalsaroShopViewDataRequestedSignal DataRequestedSignal { get; set; }

        [Inject]
        public GalsaroShopViewDataPreparedSignal DataPreparedSignal { get; set; }


        protected override ItemsList<ShopItemVO> GetView()
        {
            return view;
        }

        public override void OnRegister()
        {
            // Plain AddListener, so every prepared-data dispatch goes to OnInitialDataPrepared;
            // subscribing before the request catches an immediate reply.
            DataPreparedSignal.AddListener(OnInitialDataPrepared);
            DataRequestedSignal.Dispatch();
        }

        public override void OnRemove()
        {
            DataPreparedSignal.RemoveListener(OnInitialDataPrepared);
        }
    }
}
