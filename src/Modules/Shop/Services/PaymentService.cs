/*
 * Base for payment back ends. Subclasses implement MakePayment, while InitHandlers takes the
 * gamestate service and maps the gift_points_purchased and coins_purchased messages to the gold
 * and galsaro purchase signals.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Shop.Models;

namespace Assets.Scripts.Billiards.Modules.Shop.Services {
	public abstract class PaymentService : IGamestateServiceHandler
	{
	    private IMessageHandler messageHandler { get; set; }

	    [Inject]
	    public OnGoldPurchasedMessageSignal OnGoldPurchased { get; set; }

	    [Inject]
	    public OnGalsaroPurchasedMessageSignal OnGalsaroPurchased { get; set; }

		public abstract void MakePayment( ShopItemVO item, PurchasePlaces purchasePlace );

		public void InitHandlers(GamestateService gamestateService) {
			// InitHandlers must run before those messages arrive, or the signals will not fire.
			messageHandler = gamestateService;
		    messageHandler.AddMessageHandler("gift_points_purchased", OnGoldPurchased);
		    messageHandler.AddMessageHandler("coins_purchased", OnGalsaroPurchased);
		}
	}
}
