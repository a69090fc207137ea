/*
 * Buys a shop item through the virtual payment service, passing the item's PurchaseId and the
 * place the purchase came from.
 */
using UnityEngine;
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Services.VirtualPayment;
using Assets.Scripts.Billiards.Modules.Shop.Models;

namespace Assets.Scripts.Billiards.Modules.Shop.Commands
{
	public class PerformInGamePurchaseCommand : Command
	{
		[Inject]
		public ShopItemBaseVO Item{ get; set; }

		[Inject]
		public PurchasePlaces PurchasePlace{ get; set; }

		[Inject]
		public IVirtualPaymentService VirtualPaymentService{ get; set; }

		[Inject]
		public AppsFlyerService AppsFlyerService { get; set; }

		public override void Execute()
		{
			// Only the exact, case-sensitive value "cues" goes to BuyCue; every other item goes to
			// BuyItem.
			if (Item.ItemInGame == "cues")
			{
				VirtualPaymentService.BuyCue(Item.PurchaseId, PurchasePlace);
			}
			else
			{
				VirtualPaymentService.BuyItem(Item.PurchaseId, PurchasePlace);
			}
		}
	}
}
