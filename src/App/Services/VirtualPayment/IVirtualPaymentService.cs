/*
 * Contract for buying items and cues by ID. Each purchase is tagged with the PurchasePlaces value
 * where it began.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;

namespace Assets.Scripts.Billiards.App.Services.VirtualPayment
{
    public interface IVirtualPaymentService
    {
        void BuyItem(string itemId, PurchasePlaces purchasePlace);
        void BuyCue(string cueId, PurchasePlaces purchasePlace);
    }
}
