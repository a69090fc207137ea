/*
 * Sends a shop entry's click down one of two purchase paths, depending on the item's currency.
 * Gift-point items request an in-game purchase confirmation by item id. Every other currency
 * starts a payment with the whole item. Both paths tag the request with the current window's
 * analytics purchase place.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Shop.Common
{
    public class PaymentButton : StrangeBehaviour
    {
        #region Injections

        [Inject]
        public StartPaymentSignal StartPaymentSignal { get; set; }

        [Inject]
        public ConfirmBuyInGameItemSignal BuyInGameItemSignal { get; set; }

        [Inject]
        public WindowManagerModel WindowManagerModel { get; set; }
        #endregion

        #region Serialized Fields

        [SerializeField]
        private Button button;
        #endregion

        #region Unity Methods

        protected override void Start()
        {
            base.Start();

            button.onClick.AddListener(OnButtonPressed);
        }

        protected override void OnDestroy()
        {
            button.onClick.RemoveListener(OnButtonPressed);

            base.OnDestroy();
        }
        #endregion

        #region Event Handlers

        private void OnButtonPressed()
        {
            GeneralShopItem shopItem = GetComponent<GeneralShopItem>();

            // Only the exact currency string gift_points takes the in-game path. It passes just
            // the item id, while the payment path needs the full ShopItemVO. This check must stay
            // in line with the currency icon rule in GeneralShopItem.
            if (shopItem.Item.Currency == "gift_points")
            {
                BuyInGameItemSignal.Dispatch(shopItem.Item.Item, WindowManagerModel.GetCurrentWindow().GetAnalyticsPurchasePlace());
            }
            else
            {
                StartPaymentSignal.Dispatch(shopItem.Item, WindowManagerModel.GetCurrentWindow().GetAnalyticsPurchasePlace());
            }
        }
        #endregion
    }
}
