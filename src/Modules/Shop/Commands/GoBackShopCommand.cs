/*
 * Command that asks the injected ShopStateModel to go back one step; the navigation rules live in
 * that model.
 */
using UnityEngine;
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.Modules.Shop;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.Modules.Shop.Commands
{
	public class GoBackShopCommand : Command
	{

		[Inject]
		public ShopStateModel shopStateModel{ get; set; }

		public override void Execute()
		{
			shopStateModel.GoBack();
		}
	}
}
