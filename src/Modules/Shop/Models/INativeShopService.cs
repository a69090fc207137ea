/*
 * A shop contract: it takes a sequence of item data, and buys by a SKU string, returning nothing.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Shop.Models
{
    public interface INativeShopService
    {
        void InitPaymentsInfo(IEnumerable<NativeShopItemData> items);

        void Buy(string sku);
    }
}
