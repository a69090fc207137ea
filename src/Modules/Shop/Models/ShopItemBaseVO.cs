/*
 * Gives shop entries a shared shape: identity, price and currency, plus SortValue, which puts gold
 * and galsaro prices on one scale using ShopModel's conversion rate. Subclasses decide which field
 * acts as the purchase id.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Shop.Models
{
    public static class CurrencyType
    {
        /// <summary>
        /// These hold the same strings as the GALSARO_TYPE and GOLD_TYPE constants; IsGold compares
        /// Currency against GOLD here.
        /// </summary>
        public static string GALSARO = "coins";
        public static string GOLD = "gift_points";
    }

    public abstract class ShopItemBaseVO
    {
        public const string GALSARO_TYPE = "coins";
        public const string GOLD_TYPE = "gift_points";
        public const string POWERUPS_TYPE = "tricks";
        public const string SCRATCH_CARDS_TYPE = "scratch_cards";
        public const string CUES_TYPE = "cues";
        public const string SPECIAL_OFFER_TYPE = "null_item";

        public uint Quantity { get; set; }
        public string ItemInGame { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }

        public string Currency { get; set; }

        public double Price { get; set; }

        public abstract string PurchaseId { get; }

        public double SortValue
        {
            // Gold prices are scaled by the conversion rate: 2 gold sorts as 370, which places it
            // above a 300 galsaro item.
            get { return IsGold ? ShopModel.GoldToGalsaroConversion * Price : Price; }
        }

        public bool IsGold
        {
            get { return Currency == CurrencyType.GOLD; }
        }

        /// <summary>
        /// Defaults to Id, and subclasses may key items on another field.
        /// </summary>
        public virtual string DistinctiveValue
        {
            get { return Id; }
        }

        public class ShopItemPriceComparer : Comparer<ShopItemBaseVO>
        {
            public override int Compare(ShopItemBaseVO shopItem1, ShopItemBaseVO shopItem2)
            {
                return shopItem1.SortValue.CompareTo(shopItem2.SortValue);
            }
        }

    }
}
