/*
 * Shop tile for one power-up bundle. FillWithItem delivers the item, and Fill draws it: the
 * best-value badge, the count, the price, the sprite from the asset manager and an optional bonus
 * line. A click dispatches a buy confirmation for the item's Item key along with the current
 * window's analytics purchase place. Until AssetManager is injected, FillWithItem only stores the
 * item, and OnPostConstruct draws it later.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Billiards.Modules.Shop.BaseShop;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Shop.PowerUps
{
    public class PowerUpsShopItem : IShopItem
    {
        [Inject]
        public ConfirmBuyInGameItemSignal BuyInGameItemSignal { get; set; }

        [Inject]
        public BilliardsAssetManager AssetManager { get; set; }

        [Inject]
        public WindowManagerModel WindowManagerModel { get; set; }

        [SerializeField]
        private Image trickImage;
        [SerializeField]
        private GameObject itemsCount;
        [SerializeField]
        private GameObject bestValue;
        [SerializeField]
        private GameObject bonus;
        [SerializeField]
        private GameObject price;

        private ShopItemVO item;
        private Button button;

        [PostConstruct]
        public void OnPostConstruct()
        {
            // FillWithItem must already have stored an item, because Fill throws when item is
            // null.
            Fill();
            button = GetComponent<Button>();
            button.onClick.AddListener(OnPowerUpClicked);
        }

        override protected void OnDestroy()
        {
            if (button != null)
            {
                button.onClick.RemoveListener(OnPowerUpClicked);
            }
            base.OnDestroy();
        }

        public override void FillWithItem(ShopItemBaseVO itemBase)
        {
            item = (ShopItemVO)itemBase;
            Debug.LogError(item.Item);

            // The object is not yet injected, and OnPostConstruct calls Fill once AssetManager is
            // available.
            if (AssetManager == null)
            {
                return;
            }

            Fill();
        }

        private void Fill()
        {
            bestValue.SetActive(item.BestValue);
            itemsCount.GetComponent<Text>().text = "x " + item.Quantity;
            price.GetComponent<Text>().text = item.Price.ToString();

            Sprite sprite = GetSprite();
            if (sprite)
            {
                trickImage.sprite = sprite;
            }

            // Bonus example: Quantity 10 with WasValue 2 shows "8 + 2 FREE", and WasValue 0 hides
            // the line.
            if (item.WasValue == 0)
            {
                bonus.SetActive(false);
            }
            else 
            {
                bonus.SetActive(true);
                bonus.GetComponent<Text>().text = (item.Quantity - item.WasValue) + " + " + item.WasValue + " FREE";
            }
        }

        private Sprite GetSprite()
        {
            // The dictionary indexer throws KeyNotFoundException for an Item with no entry, so the
            // check in Fill only catches a null sprite stored under an existing key.
            return AssetManager.ShopSpriteDictionary[item.Item];
        }

        private void OnPowerUpClicked()
        {
            BuyInGameItemSignal.Dispatch(item.Item, WindowManagerModel.GetCurrentWindow().GetAnalyticsPurchasePlace());
        }
    }
}
