/*
 * Acts as the Unity IAP store listener for the shop. InitPaymentsInfo registers each item's Google
 * Play and App Store IDs and calls UnityPurchasing.Initialize. That call reports back through
 * OnInitialized, which stores the controller and extensions, copies localized prices into the gold
 * and galsaro shop models, and initializes the payment verifier. Buy works only after that
 * callback, and it looks up the stored item data to build a developer payload. ProcessPurchase
 * hands each purchase to the verifier and returns Pending unless Verify reports true, so the
 * verifier confirms the purchase later.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.BootScene.Models;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.StrangeIoC.extensions.implicitBind;
using Assets.Scripts.Common.Extensions;
using Assets.Scripts.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Purchasing = UnityEngine.Purchasing;

namespace Assets.Scripts.Billiards.App.Payments
{
    public class NativeShopService : IStoreListener, INativeShopService
    {
        [Inject]
        public ShopModel ShopModel { get; set; }

        [Inject]
        public IPaymentVerifier PaymentVerifier { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        /// <summary>
        /// Null until OnInitialized runs. Buy and InitPaymentsInfo both branch on it to tell
        /// whether the store is ready.
        /// </summary>
        private Purchasing.IStoreController controller;
        private Purchasing.IExtensionProvider extensions;
        /// <summary>
        /// Set only by the first InitPaymentsInfo call that runs while the controller is null. Buy
        /// searches this list by SKU.
        /// </summary>
        private IEnumerable<NativeShopItemData> nativeShopItems;

        public void OnInitialized(Purchasing.IStoreController controller, Purchasing.IExtensionProvider extensions)
        {
            this.controller = controller;
            this.extensions = extensions;
            Debug.Log("StoreListener: Initialized");

            // Prices are read from controller.products, so this must come after the controller is
            // stored.
            UpdatePrices();
            // Intialize the PaymentVerifier with the controller and extensions.
            // This is required to confirm payments with the StoreController
            PaymentVerifier.Initialize(controller, extensions);
        }

        private void UpdatePrices()
        {
            foreach (ShopItemVO item in ShopModel.goldShopItemsModel.ShopItems)
            {
                // Looks up the store product by the shop item's SKU. The SKU must match one
                // registered in InitPaymentsInfo.
                Product product = controller.products.WithID(item.ShopSku);
                item.DisplayPrice = product.metadata.localizedPriceString;
                // localizedPrice is a decimal and is converted to double for the shop item; for
                // example, 0.99m becomes 0.99.
                item.NativeShopPrice = Convert.ToDouble(product.metadata.localizedPrice);
                item.NativeShopCurrency = product.metadata.isoCurrencyCode;
                Debug.Log(String.Format("==== SKU: {0} | PRICE: {1} | CURRENCY: {2}", item.ShopSku, item.NativeShopPrice, item.NativeShopCurrency));
            }

            // Same price copy for the second shop list.
            foreach (ShopItemVO item in ShopModel.galsaroShopItemsModel.ShopItems)
            {
                Product product = controller.products.WithID(item.ShopSku);
                item.DisplayPrice = product.metadata.localizedPriceString;
                item.NativeShopPrice = Convert.ToDouble(product.metadata.localizedPrice);
                item.NativeShopCurrency = product.metadata.isoCurrencyCode;
                Debug.Log(String.Format("==== SKU: {0} | PRICE: {1} | CURRENCY: {2}", item.ShopSku, item.NativeShopPrice, item.NativeShopCurrency));
            }
        }

        public void OnInitializeFailed(Purchasing.InitializationFailureReason error)
        {
            Debug.Log("StoreListener: Initialize Failed " + error);
        }

        public void OnPurchaseFailed(Product i, Purchasing.PurchaseFailureReason p)
        {
            Debug.Log("StoreListener: Purchase Failed: " + p);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            Debug.Log("StoreListener: Process Purchase");

            // The Verify process will confirm the purchase in the controller if it is verified
            bool wasVerified = PaymentVerifier.Verify(controller, e.purchasedProduct);
            // Pending tells Unity IAP to keep the transaction open until ConfirmPendingPurchase is
            // called. Both verifiers here return false, so completion waits for the server reply.
            return wasVerified
                ? Purchasing.PurchaseProcessingResult.Complete
                : Purchasing.PurchaseProcessingResult.Pending;
        }

        public void InitPaymentsInfo(IEnumerable<NativeShopItemData> items)
        {
            // Only the first call builds the configuration. Later calls ignore items, refresh
            // prices and re-initialize the verifier with the existing controller.
            if (controller == null)
            { 
                nativeShopItems = items;

                // initialize confguration builder
                var standardPurchasingModule = StandardPurchasingModule.Instance();
                var configurationBuilder = ConfigurationBuilder.Instance(standardPurchasingModule);

                foreach (var item in items)
                {
                    // Registers the SKU for Google Play and bundleIdentifier.mappedSku for Apple.
                    // For example, bundle "a.b" with base "coins_item_1" becomes
                    // "a.b.COINS_PACK_1".
                    configurationBuilder.AddProduct(
                        item.sku,
                        item.consumable ? Purchasing.ProductType.Consumable : Purchasing.ProductType.NonConsumable,
                        new IDs
                        {
                            {item.sku, "GooglePlay"},
                            {string.Format("{0}.{1}", item.bundleIdentifier, SkuIosMapping.GetMapping(item.itemSkuBase)), "AppleAppStore"}
                        });
                }

                // Injects the listener and triggers the OnInitialized call once it has been properly
                // setup with the specified IDs
                UnityPurchasing.Initialize(this, configurationBuilder);
            }
            else
            {
                // Repeats what OnInitialized does, for calls made after the store is already up.
                UpdatePrices();
                // Intialize the PaymentVerifier with the controller and extensions.
                // This is required to confirm payments with the StoreController
                PaymentVerifier.Initialize(controller, extensions);
            }
        }

        public void Buy(string sku)
        {
            if (controller != null)
            {
                // Sends a purchase request to the Unity Purchase in-app service
                // Waits for a response in either ProcessPurchase or OnPurchaseFailed
                NativeShopItemData item = nativeShopItems.FirstOrDefault(x => x.sku == sku);

                // The developer payload is compact JSON holding the player ID, social UID and item
                // ID, and it is sent with the purchase request.
                JSONObject developerInfo = new JSONObject();
                developerInfo.AddField("uid", PlayerGamestateModel.PlayerSocialModel.ID.ToString());
                developerInfo.AddField("googleID", PlayerGamestateModel.PlayerSocialModel.UID);
                developerInfo.AddField("itemID", item.itemId.ToString());
                controller.InitiatePurchase(sku, developerInfo.Print(false));
            }
            else
            {
                // Calls made before initialization are only logged, and no purchase starts.
                Debug.Log("StoreListener: Is Not Initialized");
            }
        }

    }
}
