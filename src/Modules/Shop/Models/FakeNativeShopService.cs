/*
 * Provides a shop service whose methods do nothing, so no store is set up and Buy starts no
 * purchase. NativeShopItemData carries each item's ID, SKU base, bundle identifier, store SKU and
 * consumable flag, used when registering products and building purchase payloads.
 */
using System.Collections.Generic;


namespace Assets.Scripts.Billiards.Modules.Shop.Models
{
    public class FakeNativeShopService : INativeShopService
    {
        public void InitPaymentsInfo(IEnumerable<NativeShopItemData> items)
        {
        }

        public void Buy(string sku)
        {
        }
    }

    public struct NativeShopItemData
    {
        /// <summary>
        /// consumable defaults to true, so items register as Consumable unless false is passed.
        /// </summary>
        public NativeShopItemData(string itemId, string itemSkuBase, string bundleIdentifier, string sku, bool consumable = true)
        {
            this.itemId = itemId;
            this.sku = sku;
            this.bundleIdentifier = bundleIdentifier;
            this.itemSkuBase = itemSkuBase;
            this.consumable = consumable;
        }

        public string itemId;
        public string sku;
        public string itemSkuBase;
        public string bundleIdentifier;
        public bool consumable;
    }
}
