/*
 * Displays one shop offer: its quantities, bonus percentage, best-value or most-popular badge,
 * sprite and price. FillWithItem stores the item and fills the widgets only once injection has
 * provided AssetManager. Otherwise the PostConstruct Init call fills them after injection, so
 * either order of filling and injecting ends with a filled view. Quantity is the total amount and
 * WasValue the bonus part, so the base amount shown is their difference.
 */
using Assets.Scripts.Billiards.App.TextFormaters;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Billiards.Modules.Shop.BaseShop;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Billiards.App.Components;

namespace Assets.Scripts.Billiards.Modules.Shop.Common
{
    public class GeneralShopItem : IShopItem
    {
        #region Fields

        private ShopItemVO item;

        public GDBitmapFont offer;
        public GDBitmapFont offerFree;
        public GDBitmapFont baseOffer;
        public Text price;

        public GameObject CurrencyIcon;
        public GameObject distinction;
        public VocabularyTextSetter distinctionText;
        public Image itemGraphic;
        public Image background;

        private const int CLAMPING_FACTOR = 5;

        private static readonly Color FREE_COLOR_OFF = new Color(0.654f, 0.721f, 0.768f);
        private static readonly Color FREE_COLOR_ON = new Color(1f, 0.807f, 0.090f);
        #endregion

        #region Injections

        [Inject]
        public BilliardsAssetManager AssetManager { get; set; }

        public ShopItemVO Item { get { return item; } }
        #endregion

        #region Public Methods

        [PostConstruct]
        public void Init()
        {
            Fill();
        }

        public override void FillWithItem(ShopItemBaseVO itemBase)
        {
            item = (ShopItemVO)itemBase;

            // A null AssetManager means injection has not happened yet. In that case filling is
            // deferred to Init, because SetItemImage needs the asset manager's sprite dictionary.
            if (AssetManager != null)
            {
                Fill();
            }
        }

        public override void SetOdd(bool odd)
        {
            background.enabled = odd;
        }
        #endregion

        #region Private Methods

        private void Fill()
        {
            SetOfferText();
            SetDistinction();
            SetItemImage();
            SetPriceText();
        }

        private void SetOfferText()
        {
            baseOffer.text = GetBaseOfferValueText(item.Quantity, item.WasValue);

            offerFree.text = GetOfferFreeText(item.Quantity, item.WasValue);

            offer.text = GalsaroHelpers.Shorthand((int)item.Quantity);

            // A WasValue of zero means no bonus. That case also gets "+ 0%" from GetOfferFreeText
            // and the muted colour.
            offerFree.color = item.WasValue == 0 ? FREE_COLOR_OFF : FREE_COLOR_ON;
        }

        private void SetDistinction()
        {
            if (item.BestValue || item.Preselected)
            {
                distinction.SetActive(true);

                // BestValue wins when both flags are set. Either badge hides the item graphic,
                // since the badge takes its place.
                string text = item.BestValue ? 
                    "IDS_BEST_VALUE" :
                    "IDS_MOST_POPULAR";

                distinctionText.Set(text, new ToUpperFormater());

                itemGraphic.gameObject.SetActive(false);
            }
            else
            {
                distinction.SetActive(false);

                itemGraphic.gameObject.SetActive(true);
            }
        }

        private void SetItemImage()
        {
            Sprite sprite = AssetManager.ShopSpriteDictionary[item.Item];

            // Unity's bool conversion is false for a null or destroyed sprite. In that case the
            // image keeps whatever sprite it had before.
            if (sprite)
            {
                itemGraphic.sprite = sprite;
            }
        }

        private string GetOfferFreeText(double value, double wasValue)
        {
            // The bonus is expressed as a percentage of the base amount and truncated down to a
            // multiple of five. For example, Quantity 1230 and WasValue 230 give a base of 1000
            // and a factor of 23. Integer division then turns 23 into 4 and multiplying gives 20,
            // so the text is "+ 20%".
            double actualValue = value - wasValue;
            double factor = (wasValue / actualValue) * 100;
            int factorInt = Mathf.FloorToInt((float)factor);

            // clamp to nearest multiple of 5
            factorInt /= CLAMPING_FACTOR;
            factorInt *= CLAMPING_FACTOR;

            return string.Format("+ {0}%", factorInt);
        }

        private string GetBaseOfferValueText(double value, double wasValue)
        {
            // The base amount is Quantity minus WasValue, truncated to int before shorthand
            // formatting. For example, 1230 and 230 give 1000.
            return (GalsaroHelpers.Shorthand((int)(value - wasValue)));
        }

        private void SetPriceText()
        {
            price.text = item.DisplayPrice;

            // The currency icon appears only for gift_points prices. Other currencies show
            // DisplayPrice alone.
            CurrencyIcon.SetActive(item.Currency == "gift_points");
        }
        #endregion
    }
}
