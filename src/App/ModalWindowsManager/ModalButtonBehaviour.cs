/*
 * Runs the shared part of a modal button click. Unless told not to, it closes the top window, then
 * opens or switches the shop for each shop option. ButtonFactory sets Options, injects the
 * component and calls OnClick before the caller's own action. OpenShop either switches an already
 * active shop window to the requested type through ShopSelectedFromTopbarSignal, or stores the
 * requested type in ShopStateModel and dispatches ShowShopSignal.
 */
using System;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Shop;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.App.ModalWindowsManager
{
    public class ModalButtonBehaviour : StrangeBehaviour
    {
        [Inject]
        public CloseTopWindowSignal CloseTopWindowSignal { get; set; }

        [Inject]
        public ShowShopSignal ShowShopSignal { get; set; }

        [Inject]
        public ShopStateModel ShopStateModel { get; set; }

        [Inject]
        public WindowManagerModel WindowManager { get; set; }

        [Inject]
        public ShopSelectedFromTopbarSignal ShopSelectedSignal { get; set; }

        /// <summary>
        /// ButtonFactory sets this from its params array. When the caller passes no options the
        /// array is empty rather than null, so IndexOf and foreach see zero items.
        /// </summary>
        public AdditionalButtonOption[] Options { get; set; }

        public void OnClick()
        {
            // Closing is the default; only an explicit DISABLE_CLOSE_ON_CLICK keeps the window up,
            // as the reconnect Yes button does.
            if (Array.IndexOf(Options, AdditionalButtonOption.DISABLE_CLOSE_ON_CLICK) < 0)
            {
                CloseTopWindowSignal.Dispatch();
            }

            // Each shop option present is handled in array order. Other values, including
            // DISABLE_CLOSE_ON_CLICK, match no case and fall through the switch.
            foreach (var option in Options)
            {
                switch (option)
                {
                    case AdditionalButtonOption.GO_TO_GOLD_SHOP:
                        OpenShop(ShopType.GOLD);
                        break;
                    case AdditionalButtonOption.GO_TO_GALSARO_SHOP:
                        OpenShop(ShopType.GALSARO);
                        break;
                    case AdditionalButtonOption.GO_TO_LOBBY_SHOP:
                        OpenShop(ShopType.LOBBY);
                        break;
                }
            }
        }

        private void OpenShop(ShopType shop)
        {
            // If the shop window is already active, only a different shop type triggers a switch;
            // asking for the type already shown does nothing.
            if (WindowManager.CurrentActiveWindow().Equals(Window.SHOP))
            {
                if (ShopStateModel.GetShopState() != shop)
                {
                    ShopSelectedSignal.Dispatch(shop);
                }
            }
            else
            {
                // The state is stored before ShowShopSignal fires, so whatever reacts to the
                // signal finds the requested shop already set.
                ShopStateModel.SetShopState(shop);
                ShowShopSignal.Dispatch();
            }
        }
    }
}
