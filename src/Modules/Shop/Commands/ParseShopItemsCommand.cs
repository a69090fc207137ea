/*
 * Rebuilds the gold, galsaro, power-ups, scratchcards and special-offer catalogues from the
 * "payments_items" array. Each entry becomes a ShopItemVO, has its coin values scaled, and is
 * routed to a model by its item_in_game value. ShopItemsParsedSignal is dispatched once, after all
 * entries are stored.
 */
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Shop.Models;

namespace Assets.Scripts.Billiards.Modules.Shop.Commands
{
	public class ParseShopItemsCommand : Command
	{
		[Inject]
		public JSON jsonData { get; set; }

		[Inject]
		public ShopModel shopModel{ get; set; }

		[Inject]
		public ShopItemsParsedSignal ShopItemsParsedSignal { get; set; }

		public override void Execute()
		{
			ParseShopItems (jsonData);
			// Dispatching after parsing means listeners only ever see complete catalogues.
			ShopItemsParsedSignal.Dispatch();
		}

		void ParseShopItems(JSON data)
		{
			ClearShopModels();
			foreach (JSON paymentItem in data["payments_items"].list)
			{
				ShopItemVO SVO = ParseItem(paymentItem);

				AdjustValuesAfterParse(SVO);
				AddToShopItems(SVO);
			}
		}

		ShopItemVO ParseItem(JSON paymentItem)
		{
			string itemInGame = paymentItem.GetField ("item_in_game").str;

			// Scratch card entries get the ShopScratchItemVO subtype; every other entry gets a
			// plain ShopItemVO.
			ShopItemVO SVO = GetShopItemVO (itemInGame);
			// The numeric id becomes a string, e.g. 12 becomes "12", and Name becomes the
			// vocabulary key "IDS_12_NAME".
			SVO.Id = paymentItem.GetField ("id").n.ToString();
			SVO.Name = GetItemName(SVO.Id);
			SVO.Item = GetItemImageName (paymentItem.GetField ("item").str);
			SVO.Price = paymentItem.GetField ("value").n;
			// These flags are true only for a value of exactly 1.
			SVO.Preselected = paymentItem.GetField ("preselect").n == 1.0f ? true : false;
			SVO.BestValue = paymentItem.GetField ("best_value").n == 1.0f ? true : false;
			// The cast drops any fraction of the quantity.
			SVO.Quantity = (uint)paymentItem.GetField ("quantity").n;
			SVO.Currency = paymentItem.GetField ("currency").str;
			SVO.WasValue = paymentItem.GetField ("was_value").n;
			SVO.ItemInGame = itemInGame;

			return SVO;
		}

		private string GetItemName(string id)
		{
			return "IDS_" + id + "_NAME";
		}

		private string GetItemImageName(string name)
		{
			return name;
		}

		/// <summary>
		/// Pairs keys[i] with list[i] into a map; a repeated key makes Dictionary.Add throw.
		/// </summary>
		Dictionary<string, double> ParsePrices(JSON pricesItems)
		{
			Dictionary<string,double> prices = new Dictionary<string, double>();

			for(int i=0; i!=pricesItems.list.Count; i++)
			{
				prices.Add(pricesItems.keys[i], pricesItems.list[i].n);
			}
			return prices;
		}

		void AddToShopItems(ShopItemVO shopItemVO)
		{
			// An item_in_game value that matches no case is parsed but stored nowhere.
			switch (shopItemVO.ItemInGame)
			{
				case "gift_points":
					shopModel.goldShopItemsModel.Add(shopItemVO);
					break;
				case "coins":
					shopModel.galsaroShopItemsModel.Add(shopItemVO);
					break;
				case "tricks":
					shopModel.powerUpsShopItemsModel.Add(shopItemVO);
					break;
				case "scratch_cards":
					shopModel.scratchcardsShopItemsModel.Add(shopItemVO);
					break;
				case "null_item":
					shopModel.specialOfferItemsModel.Add(shopItemVO);
					break;
			}
		}

		void AdjustValuesAfterParse(ShopItemVO shopItemVO)
		{
			switch (shopItemVO.ItemInGame)
			{
				case "coins":
					// Coins map to galsaro, so a quantity of 50 becomes 500 and the was-value is
					// scaled the same way.
					shopItemVO.Quantity *= 10;
					shopItemVO.WasValue *= 10;
					break;
				default: 
					break;
			}
		}

		void ClearShopModels()
		{
			shopModel.goldShopItemsModel.Clear();
			shopModel.galsaroShopItemsModel.Clear();
			shopModel.powerUpsShopItemsModel.Clear();
			shopModel.scratchcardsShopItemsModel.Clear();
			shopModel.specialOfferItemsModel.Clear();
		}

		ShopItemVO GetShopItemVO(string itemInGame)
		{
			switch (itemInGame)
			{
				case "scratch_cards":
					return new ShopScratchItemVO();
				default:
					return new ShopItemVO();
			}
		}
	}
}
