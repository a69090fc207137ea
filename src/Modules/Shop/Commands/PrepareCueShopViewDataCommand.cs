/*
 * Supplies the cue shop view's data to its base command through GetShopData and
 * DataPreparedSignal. It takes the cue catalogue in the user's chosen order, marks cues the player
 * owns or has active, and keeps only available cues that pass the selected filters.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Shop.SortNFiltr;

namespace Assets.Scripts.Billiards.Modules.Shop.Commands
{
	public class PrepareCueShopViewDataCommand : PrepareShopViewDataCommand<ShopCueItemVO>
	{
		[Inject]
		public ShopModel shopModel { get; set; }

		[Inject]
		public PlayerGamestateModel playerGamestateModel { get; set; }

		protected override Signal<List<ShopCueItemVO>> DataPreparedSignal
		{
			get { return dataPreparedSignal; }
		}

		[Inject]
		public CueShopViewDataPreparedSignal dataPreparedSignal { get; set; }

		[Inject]
		public FiltersModel filtersModel { get; set; }

		[Inject]
		public SortingModel SortingModel { get; set; }

		protected override List<ShopCueItemVO> GetShopData()
		{
			List<ShopCueItemVO> result = new List<ShopCueItemVO>();
			PlayerInventoryModel inventory = playerGamestateModel.PlayerInventoryModel;
			List<ShopCueItemVO> items = GetSortedList();

			foreach (ShopCueItemVO item in items)
			{
				// Only owned cues get a status here; other cues keep whatever CueItemStatus they
				// already hold.
				if (inventory.Cues.Contains(item.Id))
					item.CueItemStatus = (inventory.ActiveCue == item.Id) ? CueItemStatus.USE : CueItemStatus.POSSESSION;

				if (item.IsAvailable && CueFilterIsSelected(item))
				{
					result.Add(item);
				}

			}

			return result;
		}

		private List<ShopCueItemVO> GetSortedList()
		{
			CueShopItemsModel cueShopItemsModel = shopModel.cueShopItemsModel;

			switch (SortingModel.CurrentSorting)
			{
				case SortingType.PRICE_UP: return cueShopItemsModel.PriceSortedShopItems(true);
				case SortingType.PRICE_DOWN: return cueShopItemsModel.PriceSortedShopItems(false);
				case SortingType.NAME_UP: return cueShopItemsModel.NameSortedShopItems(true);
				case SortingType.NAME_DOWN: return cueShopItemsModel.NameSortedShopItems(false);
			}

			// Any sorting not listed above falls back to ascending price.
			return cueShopItemsModel.PriceSortedShopItems(true);
		}

		private bool CueFilterIsSelected(ShopCueItemVO shopItem)
		{
			bool owned = shopItem.CueItemStatus == CueItemStatus.POSSESSION || shopItem.CueItemStatus == CueItemStatus.USE;
			bool promo = shopItem.Status == CueStatusTypesHelper.GetStatus(CueStatusTypes.PROMOTED);

			// This check runs first, so an owned cue is hidden whenever the OWNED filter is off,
			// even if its own category is selected.
			if (!filtersModel.Contains(FilterType.OWNED) && owned)
				return false;

			// If its category is selected, the cue shows unless it is not for sale and not owned;
			// for example, an unowned not-for-sale EPIC cue stays hidden.
			if (filtersModel.Contains(shopItem.Filter))
			{
				bool result = !(shopItem.Status == CueStatusTypesHelper.GetStatus(CueStatusTypes.NOT_FOR_SALE) && !owned);
				return result;
			}

			// With its category unselected, a cue can still show as owned under OWNED or as
			// promoted under PROMO.
			if (filtersModel.Contains(FilterType.OWNED) && owned)
				return true;

			if (filtersModel.Contains(FilterType.PROMO) && promo)
				return true;

			return false;
		}

	}
}
