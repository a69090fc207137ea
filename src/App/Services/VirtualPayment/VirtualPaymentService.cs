/*
 * Sends item and cue purchase requests to the game-state server and pairs its purchase messages
 * with injected signals. InitHandlers must run first because it sets the private messageHandler
 * that BuyItem and BuyCue use; before that both throw NullReferenceException. Both requests attach
 * a client_data object naming the purchase place.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.Billiards.App.Services.VirtualPayment
{
    public class VirtualPaymentService : IGamestateServiceHandler, IVirtualPaymentService
    {
        /// <summary>
        /// Sent as paid_action; BuyCue always sends PAID_ACTION.
        /// </summary>
        private const int PAID_ACTION = 1;
        private const int NON_PAID_ACTION = 0;

        [Inject]
        public OnBuyItemMessageSignal OnBuyItem { get; set; }
        [Inject]
        public OnScratchCardsPurchasedMessageSignal OnScratchCardsPurchased { get; set; }
        [Inject]
        public OnTricksPurchasedMessageSignal OnTricksPurchased { get; set; }
        [Inject]
        public OnBuyCueMessageSignal OnBuyCue { get; set; }

        IMessageHandler messageHandler { get; set; }

        public void InitHandlers(GamestateService gamestateService)
        {
            messageHandler = gamestateService;
            messageHandler.AddMessageHandler("buy_item", OnBuyItem);
            messageHandler.AddMessageHandler("buy_cue", OnBuyCue);
            // scratch_cards_purchased and tricks_purchased are only received here; this class
            // sends buy_item and buy_cue.
            messageHandler.AddMessageHandler("scratch_cards_purchased", OnScratchCardsPurchased);
            messageHandler.AddMessageHandler("tricks_purchased", OnTricksPurchased);
        }

        public void BuyItem(string itemId, PurchasePlaces purchasePlace)
        {
            JSON data = new JSON();
            data.AddField("item", itemId);

            data.AddField("client_data", CreateClientData(purchasePlace));
            messageHandler.SendMessage("buy_item", data.Print());
        }

        public void BuyCue(string cueId, PurchasePlaces purchasePlace)
        {
            JSON data = new JSON();
            data.AddField("cue_id", cueId);
            data.AddField("paid_action", PAID_ACTION);

            data.AddField("client_data", CreateClientData(purchasePlace));
            messageHandler.SendMessage("buy_cue", data.Print());
        }

        private JSON CreateClientData(PurchasePlaces purchasePlace)
        {
            JSON clientData = new JSON();
            // The enum name is only lowercased, with no separator inserted, so a member named
            // MainShop is sent as "mainshop".
            clientData.AddField("purchase_place", purchasePlace.ToString().ToLower());
            return clientData;
        }
    }
}
