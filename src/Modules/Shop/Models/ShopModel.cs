/*
 * Gathers the per-category item models and routes a purchase id to the right one by its prefix,
 * the text before the first underscore. The constructor builds that prefix table once from the
 * readonly model fields, so GetShopItemByPurchaseId searches the same model instances that callers
 * fill. It also stores a seen-by-player flag in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Shop.Models
{
    public class ShopModel
    {
        /// <summary>
        /// ShopItemBaseVO.SortValue multiplies gold prices by this rate to compare them with
        /// galsaro prices.
        /// </summary>
        private static readonly double goldToGalsaroConversion = 185d;
        private const string SHOP_WAS_SEEN_BY_PLAYER_KEY = "shop_was_seen_by_player";

        public static double GoldToGalsaroConversion
        {
            get { return goldToGalsaroConversion; }
        }

        public readonly CueShopItemsModel cueShopItemsModel = new CueShopItemsModel();
        public readonly PowerUpsShopItemsModel powerUpsShopItemsModel = new PowerUpsShopItemsModel();
        public readonly ScratchcardsShopItemsModel scratchcardsShopItemsModel = new ScratchcardsShopItemsModel();
        public readonly GoldShopItemsModel goldShopItemsModel = new GoldShopItemsModel();
        public readonly GalsaroShopItemsModel galsaroShopItemsModel = new GalsaroShopItemsModel();
        public readonly SpecialOfferItemsModel specialOfferItemsModel = new SpecialOfferItemsModel();

        private Dictionary<string, Func<string, ShopItemBaseVO>> purchaseIdItemGetters = new Dictionary<string, Func<string, ShopItemBaseVO>>();

        public ShopModel()
        {
            purchaseIdItemGetters.Add("CUE", cueShopItemsModel.GetByPurchaseId);
            purchaseIdItemGetters.Add("SCRATCH", scratchcardsShopItemsModel.GetByPurchaseId);
            purchaseIdItemGetters.Add("GOLD", goldShopItemsModel.GetByPurchaseId);
            purchaseIdItemGetters.Add("COINS", galsaroShopItemsModel.GetByPurchaseId);
            purchaseIdItemGetters.Add("TRICKS", powerUpsShopItemsModel.GetByPurchaseId);
            purchaseIdItemGetters.Add("SPECIAL_OFFER", specialOfferItemsModel.GetByPurchaseId);
        }

        public ShopItemBaseVO GetShopItemByPurchaseId(string itemId)
        {
            // Prefix example: "SCRATCH_CARD_5" gives "SCRATCH"; an id without an underscore uses
            // the whole id as the prefix.
            string itemPrefix = itemId.Split('_')[0];
            // Keys are matched case-insensitively. First throws InvalidOperationException when no
            // prefix matches, and the chosen model returns null if it lacks the item.
            var func = purchaseIdItemGetters.First(x => x.Key.ToLower() == itemPrefix.ToLower());
            return func.Value(itemId);
        }

        public bool ShopWasSeenByPlayer
        {
            get
            {
                // The flag is stored as 1 or 0, and a missing key reads as 0, meaning not seen.
                return PlayerPrefs.GetInt(SHOP_WAS_SEEN_BY_PLAYER_KEY, 0) != 0;
            }
            set
            {
                PlayerPrefs.SetInt(SHOP_WAS_SEEN_BY_PLAYER_KEY, value? 1: 0);
            }
        }
    }
}
