/*
 * Feeds the power-ups view. It returns the power-ups catalogue in ascending price, the same
 * argument PRICE_UP passes for cues, and names the power-ups prepared-data signal for the base
 * command.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;
using Assets.Scripts.Billiards.Modules.Shop.Models;

namespace Assets.Scripts.Billiards.Modules.Shop.Commands
{
	public class PreparePowerUpsShopViewDataCommand : PrepareShopViewDataCommand<ShopItemVO>
	{
		[Inject]
		public ShopModel shopModel { get; set; }
		
		protected override Signal<List<ShopItemVO>> DataPreparedSignal
		{
			get { return dataPreparedSignal; }
		}
		
		[Inject]
		public PowerUpsShopViewDataPreparedSignal dataPreparedSignal { get; set; }

		protected override List<ShopItemVO> GetShopData()
		{
			return shopModel.powerUpsShopItemsModel.PriceSortedShopItems(true);
		}
	}
}
