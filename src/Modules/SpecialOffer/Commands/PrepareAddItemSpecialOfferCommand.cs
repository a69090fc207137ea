/*
 * Builds an inactive special-offer window for an add-item offer and hands it, with the offer, to
 * the show-window signal. The window's back button is disabled and its action callback does
 * nothing. Any exception while loading, instantiating or preparing the prefab is logged, and then
 * no window is dispatched.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Controllers;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Commands
{
	public class PrepareAddItemSpecialOfferCommand : Command
	{
		[Inject]
		public SpecialOfferData Offer { get; set; }

		[Inject]
		public Texture2D Background { get; set; }

		[Inject]
		public IInjector Injector { get; set; }

		[Inject]
		public ShowSpecialOfferWindowSignal ShowSpecialOfferWindowSignal { get; set; }

		public override void Execute()
		{
			try
			{
				var window = CreateWindow();
				ShowSpecialOfferWindowSignal.Dispatch(window, Offer);
			}
			catch
			{
				Debug.LogError("Error PrepareAddItemSpecialOfferCommand");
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
			controller.PrepareSpecialOffer(Background, () => { }, Offer, "add_item");

			// The window stays inactive here. Making it appear is left to whatever handles the
			// show-window signal.
			instance.SetActive(false);

			return instance;
		}
	}
}
