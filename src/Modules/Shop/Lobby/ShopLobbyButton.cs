/*
 * Drives one lobby tile that opens a shop category. SetShopType stores the ShopType, picks the
 * matching sprite and makes the tile available again. Start wires the Unity click to
 * OnButtonClicked and sets the localized label key from the same ShopType. Each click is re-sent
 * through clickSignal carrying that ShopType, and ShopLobbyMediator listens to it.
 * SetComingSoonState switches the tile between playable and a non-interactive state that uses the
 * disabled material, and ShowSpecialOffer adds a badge instance under the tile.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Logic.Models.Newsfeed;
using Assets.Scripts.Common.Helpers;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Shop.Lobby
{
    public class ShopLobbyButton : StrangeBehaviour
    {
        /// <summary>
        /// Caches the Button on first use, so SetComingSoonState can run before Start has assigned
        /// the field.
        /// </summary>
        private Button Button
        {
            get
            {
                button = button == null ? GetComponent<Button>() : button;
                return button;
            }
        }

        public GameObject specialOffer;
        public VocabularyTextSetter label;
        public GameObject comingSoonLabel;

        [SerializeField]
        private Material disabledMaterial;
        [SerializeField]
        private Sprite goldShopSprite;
        [SerializeField]
        private Sprite galsaroShopSprite;
        [SerializeField]
        private Sprite cuesShopSprite;
        [SerializeField]
        private Sprite tricksShopSprite;
        [SerializeField]
        private Sprite workshopSprite;
        [SerializeField]
        private Sprite scratchcardShopSprite;
        [SerializeField]
        private Image image;

        private ShopType shop;
        private Button button;
        private OnTouchScalerController touchScaler;

        /// <summary>
        /// Each tile exposes its own signal, and listeners receive the ShopType stored by
        /// SetShopType.
        /// </summary>
        public ShopButtonClicked clickSignal = new ShopButtonClicked();

        protected override void Start() {
            base.Start();
            button = GetComponent<Button>();
            touchScaler = touchScaler == null ? GetComponent<OnTouchScalerController>() : touchScaler;
            button.onClick.AddListener(OnButtonClicked);
            // The label key comes from the ShopType held when Start runs; a later SetShopType call
            // changes the sprite but not the label.
            ChangeLabel();
        }

        /// <summary>
        /// Keeps the press-scaling effect in step with interactability, so a disabled tile does not
        /// animate on touch.
        /// </summary>
        private void SetTouchScalerState() {
            touchScaler = GetComponent<OnTouchScalerController>();
            touchScaler.enabled = Button.interactable;
        }

        public void SetShopType(ShopType shop) {
            this.shop = shop;
            SetImage();
            // A newly assigned shop type starts as available, and callers mark it as coming soon
            // afterwards.
            SetComingSoonState(false);
        }

        public void SetComingSoonState(bool state) {
            comingSoonLabel.SetActive(state);
            // Only the true case swaps the material; false leaves whatever material the image
            // already has.
            if (state) {
                image.material = disabledMaterial;
            }

            Button.interactable = !state;
            SetTouchScalerState();
        }

        private void SetImage() {
            image.sprite = GetShopImage();
        }

        /// <summary>
        /// Maps each handled ShopType to its serialized sprite; any other value, such as
        /// POWER_UP_HELP, returns null and clears the image sprite.
        /// </summary>
        private Sprite GetShopImage() {
            switch (shop) {
                case ShopType.CUE: {
                    return cuesShopSprite;
                }
                case ShopType.GALSARO: {
                    return galsaroShopSprite;
                }
                case ShopType.GOLD: {
                    return goldShopSprite;
                }
                case ShopType.POWER_UP: {
                    return tricksShopSprite;
                }
                case ShopType.SCRATCHES: {
                    return scratchcardShopSprite;
                }
            }

            return null;
        }

        private void ChangeLabel() {
            label.IDS = GetShopName();
        }

        /// <summary>
        /// Returns a vocabulary key for the label, and types without a case fall back to the
        /// generic shop key.
        /// </summary>
        private string GetShopName() {
            switch (shop) {
                case ShopType.CUE: {
                    return "IDS_SHOP_CUES";
                }
                case ShopType.GALSARO: {
                    return "IDS_SHOP_LOBBY_GALSARO";
                }
                case ShopType.GOLD: {
                    return "IDS_SHOP_LOBBY_GOLD";
                }
                case ShopType.POWER_UP: {
                    return "IDS_TRICKS";
                }
                case ShopType.SCRATCHES: {
                    return "IDS_SHOP_SCRATCH_CARDS";
                }
            }

            return "IDS_EARNMORE_SHOP";
        }

        public void ShowSpecialOffer() {
            // Each call creates another copy, parented with worldPositionStays false so the prefab
            // keeps its local layout; a null prefab makes the call do nothing.
            if (specialOffer != null) {
                var o = GameObject.Instantiate(specialOffer);
                o.transform.SetParent(transform, false);
            }
        }

        public void OnButtonClicked() {
            clickSignal.Dispatch(shop);
        }
    }
}
