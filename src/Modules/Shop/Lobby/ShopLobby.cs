/*
 * Builds the shop lobby's five shop buttons from one prefab once injection is done. The buttons go
 * into a dictionary keyed by shop type. Three are parented to the upper row and two to the bottom
 * row, and each is told its shop type. The scratches button is then switched to a coming-soon
 * state when that feature is unavailable.
 */
using System.Collections.Generic;
using strange.extensions.injector.api;
using UnityEngine;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Shop.Lobby {

    public class ShopLobby : StrangeBehaviour {

        public GameObject shopLobbyButton;

        public GameObject UpperRow;
        public GameObject BottomRow;

        public Dictionary<ShopType, ShopLobbyButton> buttons = new Dictionary<ShopType, ShopLobbyButton>();

        [Inject] public Assets.Scripts.Billiards.App.Models.FeaturesAvailabilityModel FeaturesAvailabilityModel { get; set; }

        /// <summary>
        /// The order matters because each later step reads the buttons dictionary filled by
        /// InstantiateButtons; a second call would throw on the duplicate keys.
        /// </summary>
        [PostConstruct]
        public void OnPostConstruct() {
            InstantiateButtons();
            SetButtonsInRows();
            PushShopTypesToButtons();
            
            CheckAvailability();
        }

        private void InstantiateButtons() {
            buttons.Add(ShopType.GOLD, GetShopLobbyButtonInstance());
            buttons.Add(ShopType.GALSARO, GetShopLobbyButtonInstance());
            buttons.Add(ShopType.SCRATCHES, GetShopLobbyButtonInstance());
            buttons.Add(ShopType.POWER_UP, GetShopLobbyButtonInstance());
            buttons.Add(ShopType.CUE, GetShopLobbyButtonInstance());
        }

        private ShopLobbyButton GetShopLobbyButtonInstance() {
            return Instantiate(shopLobbyButton).GetComponent<ShopLobbyButton>();
        }

        private void SetButtonsInRows() {
            SetShopAsChildOf(ShopType.GOLD, UpperRow);
            SetShopAsChildOf(ShopType.GALSARO, UpperRow);
            SetShopAsChildOf(ShopType.SCRATCHES, UpperRow);
            SetShopAsChildOf(ShopType.POWER_UP, BottomRow);
            SetShopAsChildOf(ShopType.CUE, BottomRow);
        }

        private void SetShopAsChildOf(ShopType shop, GameObject parent) {
            // Passing false keeps the button's local position, rotation and scale relative to the
            // new row.
            buttons[shop].transform.SetParent(parent.transform, false);
        }

        private void PushShopTypesToButtons() {
            foreach (var button in buttons) {
                button.Value.SetShopType(button.Key);
            }
        }

        public void ShowSpecialOffers() {
            foreach (var button in buttons) {
                button.Value.ShowSpecialOffer();
            }
        }

        private void CheckAvailability() {
            var scrachesButton = buttons[ShopType.SCRATCHES];
            // The coming-soon flag is the inverse of the scratch_cards availability check.
            scrachesButton.SetComingSoonState(!FeaturesAvailabilityModel.IsFeatureAvailable("scratch_cards"));
        }
    }
}
