/*
 * Connects ShopContainer to shop-related signals. ShowShopSignal shows the shop stored in
 * ShopStateModel immediately. ShopStateChangedSignal shows the newly selected shop with the
 * sliding transition. The listeners are added on register and removed on remove.
 */
using strange.extensions.mediation.impl;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.Modules.Shop.Container
{
    public class ShopContainerMediator : Mediator
    {
        [Inject]
        public ShopContainer view { get; set; }

        [Inject]
        public ShopStateChangedSignal shopStateChangedSignal { get; set; }
        
        [Inject]
        public ShowShopSignal ShowShopSignal { get; set; }

        [Inject] 
        public ShopStateModel shopStateModel { get; set; }
        
        

        public override void OnRegister()
        {
            // The type-to-prefab map is built before the listeners are attached, so the first
            // signal can already find its shop.
            view.createShopStatesMap();
            shopStateChangedSignal.AddListener(OnShopSelected);
            ShowShopSignal.AddListener(OnShowShop);
        }

        public override void OnRemove()
        {
            shopStateChangedSignal.RemoveListener(OnShopSelected);
            ShowShopSignal.RemoveListener(OnShowShop);
        }

        private void OnShowShop()
        {
            view.ShowImmediate(shopStateModel.GetShopState());
        }

        private void OnShopSelected(ShopType selected)
        {
            view.Show(selected);
        }
    }
}
