/*
 * Maps an in-game item identifier string onto the PurchasedItems enum used for purchase analytics;
 * it is an extension method on string, so callers can write itemId.ToPurchasedItemsEnum().
 */
using Assets.Scripts.Billiards.App.Logic.Models;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Lobby.MessageBox;
using Assets.Scripts.Billiards.Modules.Store.Api;
using Assets.Scripts.Billiards.Modules.Store;
using Assets.Scripts.Common;
using Assets.Scripts.Common.Tools.Extensions;
using Gamedesire.Core.Required.FSM;
using Gamedesire.SGS;
using Gamedesire.SGS.Api;
using System;
using Assets.Scripts.Billiards.Modules.Social.Helpers;
using Assets.Scripts.Billiards.Modules.PlayerShared.Helpers;
using Assets.Scripts.Billiards.Modules.Matching.Models;
using Assets.Scripts.Billiards.Modules.Matching;
using Assets.Scripts.Billiards.Modules.Shop.Models;

namespace Assets.Scripts.Billiards.App.Analytics.Helper
{
    public static class AnalyticsStatusHelper
    {
        /// <summary>
        /// Matching is exact and case-sensitive, so "Coins" or " coins" falls through to the
        /// default branch.
        /// </summary>
        public static PurchasedItems ToPurchasedItemsEnum(this string itemInGame)
        {
            switch (itemInGame)
            {
                case "cues": return PurchasedItems.Cue;
                case "coins": return PurchasedItems.Coins;
                case "gift_points": return PurchasedItems.Gold;
                case "tricks": return PurchasedItems.Tricks;
                case "scratch_cards": return PurchasedItems.Scratchcards;
                case "null_item": return PurchasedItems.SpecialOffer;
                // Any other value, including null or empty, throws instead of returning a
                // fallback, so callers must pass only the six identifiers listed above.
                default: throw new Exception(string.Format("Unable to parse. Unexpected item id: {0}", itemInGame));
            }
        }
    }
}
