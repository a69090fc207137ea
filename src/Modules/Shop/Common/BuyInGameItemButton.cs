/*
 * Turns a click on a shop entry into an in-game purchase confirmation request. It reads the item
 * id from the GeneralShopItem on the same GameObject and sends it with the current window's
 * analytics purchase place. The listener is added in Start and removed in OnDestroy.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Shop.Common
{
    internal class BuyInGameItemButton : StrangeBehaviour
    {
        #region Injected

        [Inject]
        public ConfirmBuyInGameItemSignal BuyInGameItemSignal { get; set; }

        [Inject]
        public WindowManagerModel WindowManagerModel { get; set; }
        #endregion

        #region Serialized fields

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
            base.OnDestroy();

            button.onClick.RemoveListener(OnButtonPressed);
        }
        #endregion

        #region Event Handlers

        private void OnButtonPressed()
        {
            // This requires a GeneralShopItem on this GameObject with its item already filled. The
            // item is looked up at click time, so a later FillWithItem call is reflected.
            GeneralShopItem shopItem = GetComponent<GeneralShopItem>();
            string itemId = shopItem.Item.Item;

            BuyInGameItemSignal.Dispatch(itemId, WindowManagerModel.GetCurrentWindow().GetAnalyticsPurchasePlace());
        }
        #endregion
    }
}
