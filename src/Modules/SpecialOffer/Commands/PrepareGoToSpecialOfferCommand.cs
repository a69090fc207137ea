/*
 * Builds an inactive special-offer window for an open-shop offer and dispatches it, with the
 * offer, to the show-window signal. The back button is disabled. The window's action maps the
 * offer's Data to a shop type, stores it in ShopStateModel and then dispatches ShowShopSignal.
 * Build errors are logged and nothing is dispatched.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Shop;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Controllers;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Commands
{
	public class PrepareGoToSpecialOfferCommand : Command
	{
		[Inject]
		public SpecialOfferData Offer { get; set; }
		
		[Inject]
		public Texture2D Background { get; set; }
		
		[Inject]
		public IInjector Injector { get; set; }

		[Inject]
		public ShowSpecialOfferWindowSignal ShowSpecialOfferWindowSignal { get; set; }

		[Inject]
		public ShopStateModel ShopStateModel { get; set; }

		[Inject]
		public ShowShopSignal ShowShopSignal { get; set; }

		public override void Execute()
		{
			try
			{
				var window = CreateWindow();
				ShowSpecialOfferWindowSignal.Dispatch(window, Offer);
			}
			catch
			{
				Debug.LogError("Error PrepareGoToSpecialOfferCommand");
			}
		}

		private GameObject CreateWindow()
		{
			var prefab = Resources.Load<GameObject>("Prefabs/SpecialOffer/SpecialOfferWindow");
			var instance = Object.Instantiate(prefab);

			GameObjectHelper.BindInstances(instance);
			GameObjectHelper.InjectAndSpawnSubPrefabs(instance, Injector);

			var controller = instance.GetComponent<SpecialOfferWindowController>();
			controller.DisableBackButton();
			controller.PrepareSpecialOffer(Background,
										   () =>
										   {
											   // The state is written before ShowShopSignal is
											   // dispatched, so anything reacting to the signal
											   // already sees the chosen shop type.
											   ShopStateModel.SetShopState(GetShopType(Offer.Data));
											   ShowShopSignal.Dispatch();
										   },
										   Offer,
										   "shop_open");

			instance.SetActive(false);

			return instance;
		}

		/// <summary>
		/// Maps offer kinds to shop types, with COINS and any unmatched or null kind falling back
		/// to GALSARO. For example, TRICKS gives POWER_UP and an unexpected value gives GALSARO.
		/// </summary>
		private ShopType GetShopType(string kind)
		{
			switch (kind)
			{
				case "COINS":
					return ShopType.GALSARO;

				case "CUE_ITEMS":
					return ShopType.CUE;

				case "GIFT_POINTS":
					return ShopType.GOLD;

				case "SCRATCH_CARDS":
					return ShopType.SCRATCHES;

				case "TRICKS":
					return ShopType.POWER_UP;

				default:
					return ShopType.GALSARO;
			}
		}
	}
}
