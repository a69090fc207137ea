/*
 * Decides what the shop's back button does, based on the shop state in ShopStateModel: either
 * close the shop window entirely or dispatch a single back signal.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Shop.Commands
{
    public class ShopBackButtonActionCommand : Command
    {
        #region Injections

        [Inject]
        public ShopStateModel ShopStateModel { get; set; }

        [Inject]
        public EnableMultitouchSignal EnableMultitouchSignal { get; set; }

        [Inject]
        public CloseShopSignal CloseSignal { get; set; }

        [Inject]
        public CloseTopWindowSignal CloseWindowSignal { get; set; }

        [Inject]
        public ShopBarBackSignal BackSignal { get; set; }
        #endregion

        #region Command

        public override void Execute()
        {
            // In the GALSARO state the shop is left completely. Multitouch is re-enabled, then the
            // shop-close and top-window-close signals fire in that order. Every other state only
            // dispatches ShopBarBackSignal.
            if (ShopStateModel.GetShopState() == ShopType.GALSARO)
            {
                EnableMultitouchSignal.Dispatch();
                CloseSignal.Dispatch();
                CloseWindowSignal.Dispatch();
            }
            else
            {
                BackSignal.Dispatch();
            }
        }
        #endregion
    }
}
