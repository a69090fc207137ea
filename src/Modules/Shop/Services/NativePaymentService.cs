/*
 * Pays through the native store by passing the item's ShopSku to the injected INativeShopService
 * Buy call.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.Modules.Shop.Models;

namespace Assets.Scripts.Billiards.Modules.Shop.Services
{
	public class NativePaymentService : PaymentService
	{
        [Inject]
        public INativeShopService shopModel { get; set; }


        public override void MakePayment(ShopItemVO item, PurchasePlaces purchasePlace) {
            shopModel.Buy(item.ShopSku);
        }
	}
}
