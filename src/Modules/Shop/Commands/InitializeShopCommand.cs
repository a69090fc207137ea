/*
 * Reads the shop type currently stored in ShopStateModel and dispatches ShopSelectedSignal with
 * it, so its listeners open whichever shop the model records.
 */
using UnityEngine;
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.Modules.Shop;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.Modules.Shop.Commands
{
	public class InitializeShopCommand : Command
	{
		[Inject]
		public ShopStateModel shopStateModel{ get; set; }

		[Inject]
		public ShopSelectedSignal shopSelectedSignal{ get; set; }

		public override void Execute()
		{
			ShopType shopType = shopStateModel.GetShopState();
			shopSelectedSignal.Dispatch(shopType);
		}
	}
}
