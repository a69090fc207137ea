/*
 * Handles a completed galsaro purchase. It reads the server's JSON reply, adds the returned coin
 * amount to the player's Galsaro balance, and then reports the purchase to AppsFlyer with the
 * matching galsaro shop item's SKU, price and currency. The balance is updated even when no shop
 * item matches, in which case no event is sent.
 */
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Payments;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using strange.extensions.command.impl;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;


namespace Assets.Scripts.Billiards.Modules.Shop.Commands
{
    public class GalsaroPurchasedCommand : Command
	{	
		[Inject]
		public string JsonData{get;set;}

		[Inject]
		public PlayerGamestateModel PlayerGamestateModel{ get; set; }

		[Inject]
		public AppsFlyerService AppsFlyerService { get; set; }

		[Inject]
		public ShopModel ShopModel{get;set;}

		public override void Execute()
		{
            JSON processResult = new JSON(JsonData);

            // Converts the numeric JSON value to a whole number, rounding any fraction to the
            // nearest integer.
            long galsaroAdded = Convert.ToInt64(processResult["coins_added"].n);
            PlayerGamestateModel.PlayerInventoryModel.Galsaro.Value += galsaroAdded;

			SendAppsFlyerPurchaseCompleted(processResult["item_id"].str);
		}

		private void SendAppsFlyerPurchaseCompleted(string itemID)
		{
			// On iPhone the returned id is mapped back through SkuIosMapping before the catalogue
			// lookup.
			if (Application.platform == RuntimePlatform.IPhonePlayer)
				itemID = SkuIosMapping.GetReverseMapping(itemID);
			
			ShopItemVO shopItem = GetShopItem(itemID);

			if (shopItem == null)
				return;

			// A fixed en-US culture keeps the revenue in a form like "4.50", with a period and two
			// decimals, on any device locale.
			CultureInfo format = new CultureInfo("en-US");
			Dictionary<string, string> values = new Dictionary<string, string>();
			values.Add("af_content_id",	shopItem.ShopSku);
			values.Add("af_content_type", "inapp");
			values.Add("af_revenue", string.Format(format, "{0:0.00}", shopItem.NativeShopPrice));
			values.Add("af_currency", shopItem.NativeShopCurrency);
			AppsFlyerService.TrackEvent("af_purchase", values);			
		}

		/// <summary>
		/// Case-insensitive linear search on Item; returns the first match or null.
		/// </summary>
		private ShopItemVO GetShopItem(string id)
		{
			List<ShopItemVO> shopItems = ShopModel.galsaroShopItemsModel.ShopItems;
			
			ShopItemVO shopItem = null;
			foreach (ShopItemVO item in shopItems)
			{
				if (item.Item.ToLower() == id.ToLower())
				{
					shopItem = item;
					break;
				}
			}
			return shopItem;
		}
	}
}
