/*
 * Forwards the injected shop type to ShopStateModel.SelectShop when executed, so the model records
 * which shop is selected.
 */
using Assets.Scripts.Billiards.App.Models;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Shop.Commands
{
    public class SelectShopCommand : Command
    {
        [Inject]
        public ShopStateModel shopStateModel { get; set; }

        [Inject]
        public ShopType shopType { get; set; }

        public override void Execute()
        {
            shopStateModel.SelectShop(shopType);
        }
    }
}
