/*
 * Rebuilds the cue shop catalogue from the "cue_items" array of the injected JSON. The model is
 * cleared first. Each entry is then parsed into a ShopCueItemVO, given a filter category, has its
 * galsaro price scaled, is added to the model, and is finally flagged available or not.
 */
using System;
using System.Linq;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Preloader;
using strange.extensions.command.impl;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Shop.SortNFiltr;

namespace Assets.Scripts.Billiards.Modules.Shop.Commands
{
	public class ParseShopCueItemsCommand : Command
	{

		[Inject]
		public JSON jsonData{ get; set; }

		[Inject]
		public ShopModel shopModel{ get; set; }

		[Inject]
		public PlayerGamestateModel PlayerGamestateModel{ get; set; }

		[Inject]
		public IVocabularyService Vocabulary{ get; set; }

		[Inject]
		public BilliardsAssetManager AssetManager{ get; set; }

		[Inject]
		public ICoroutineRunner CoroutineRunner{ get; set; }

		public override void Execute ()
		{
			ParseShopCueItems( jsonData );
		}

		private void ParseShopCueItems( JSON data )
		{
			// Clearing first keeps a repeated parse from duplicating cues.
			shopModel.cueShopItemsModel.Clear ();

			JSONList items = data["cue_items"].list;

			foreach ( JSON item in items)
			{
				ShopCueItemVO cueVO = ParseShopCueItem( item );

				PostParseShopCueItem( cueVO );

				shopModel.cueShopItemsModel.Add( cueVO );

				// A cue counts as available only when both its name key exists in the vocabulary
				// and the asset manager holds its cue asset.
				cueVO.IsAvailable = Vocabulary.HasIDS( "IDS_" + cueVO.Id + "_NAME" ) && AssetManager.ContainsCueAsset( cueVO.Id );
			}
		}

		private ShopCueItemVO ParseShopCueItem( JSON item )
		{
			ShopCueItemVO cueItemVO = new ShopCueItemVO();

			cueItemVO.Id = item.GetField ( "id" ).str;
			// Stores the vocabulary key, e.g. "IDS_7_NAME", rather than display text.
			cueItemVO.Name = GetItemName ( cueItemVO.Id );
			cueItemVO.Currency = item.GetField ( "currency" ).str;
			cueItemVO.Price = item.GetField ( "price" ).n;

			cueItemVO.PowerBonus = item.GetField( "power_bonus" ).n;
			cueItemVO.SpinBonus = item.GetField( "spin_bonus" ).n;
			cueItemVO.RulerBonus = item.GetField( "ruler_bonus" ).n;
			// Missing optional status or extras become an empty string, and an empty extras value
			// makes the cue EPIC in ParseFilter.
			cueItemVO.Status = item.HasField( "status" ) ? item.GetField( "status" ).str : string.Empty;
			cueItemVO.Extras = item.HasField("extras") ? item.GetField("extras").str : string.Empty;

			ParseFilter(cueItemVO);

			return cueItemVO;
		}

		private string GetItemName(string id)
		{
			return "IDS_" + id + "_NAME";
		}

		private void ParseFilter(ShopCueItemVO cueItemVO)
		{
			FilterType filterType = FilterType.NONE;

			// "pro" gives PRO, "national" gives NATIONAL, an empty string gives EPIC, and any
			// other value stays NONE.
			switch (cueItemVO.Extras)
			{
				case "pro": filterType = FilterType.PRO; break;
				case "national": filterType = FilterType.NATIONAL; break;
				case "": filterType = FilterType.EPIC; break;
			}

			cueItemVO.Filter = filterType;
		}

		private void PostParseShopCueItem( ShopCueItemVO item )
		{
			// Update the price for galsaro items after parsing from API to convert typed price to new galsaro value.
			if ( item.Currency.Equals(CurrencyType.GALSARO) )
			{
				// For example, a galsaro price of 25 becomes 250, the same tenfold scaling applied
				// to coin quantities in ParseShopItemsCommand.
				item.Price *= 10;
			}
		}
	}
}
