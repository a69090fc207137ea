/*
 * Maps SKU base names to App Store product suffixes through a fixed table. GetMapping tries an
 * exact match, then the lower-cased value, and otherwise returns its input unchanged.
 * GetReverseMapping finds the key for a mapped value, and otherwise upper-cases its input.
 */
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Billiards.App.Payments
{
    public static class SkuIosMapping
    {
        private static Dictionary<string, string> mapping;

        static SkuIosMapping()
        {
            mapping = new Dictionary<string, string>();
            mapping["coins_item_1"] = "COINS_PACK_1";
            mapping["coins_item_2"] = "COINS_PACK_2";
            mapping["coins_item_3"] = "COINS_PACK_3";
            mapping["coins_item_4"] = "COINS_PACK_4";
            mapping["coins_item_5"] = "COINS_PACK_5";
            mapping["coins_item_6"] = "COINS_PACK_6";
            mapping["gold_item_1"] = "GOLD_PACK_1";
            mapping["gold_item_2"] = "GOLD_PACK_2";
            mapping["gold_item_3"] = "GOLD_PACK_3";
            mapping["gold_item_4"] = "GOLD_PACK_4";
            mapping["gold_item_5"] = "GOLD_PACK_5";
            mapping["gold_item_6"] = "GOLD_PACK_6";
            mapping["crm_offer_01_item_01"] = "crm_offer_01_item_01";
            mapping["crm_offer_01_item_02"] = "crm_offer_01_item_02";
            mapping["crm_offer_01_item_03"] = "crm_offer_01_item_03";
            mapping["crm_offer_01_item_04"] = "crm_offer_01_item_04";
            mapping["crm_offer_01_item_05"] = "crm_offer_01_item_05";
            mapping["crm_offer_01_item_06"] = "crm_offer_01_item_06";
        }

        public static string GetMapping(string value)
        {
            // For example, "GOLD_ITEM_2" misses the exact lookup but matches "gold_item_2" after
            // lower-casing, which returns "GOLD_PACK_2".
            if (mapping.ContainsKey(value))
            {
                return mapping[value];
            }
            else if (mapping.ContainsKey(value.ToLower()))
            {
                return mapping[value.ToLower()];
            }
            // Unknown names pass through unchanged, like the crm entries, which map to themselves.
            return value;
        }

        public static string GetReverseMapping(string value)
        {
            if (mapping.ContainsValue(value))
            {
                // Every value in the table is distinct, so the first match is the only key for it.
                return mapping.First(x => x.Value == value).Key;
            }

            // For example, an unmapped "coins_item_9" comes back as "COINS_ITEM_9".
            return value.ToUpper();
        }
    }
}
