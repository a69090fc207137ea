/*
 * Wraps a prepared offer window in a ShowSpecialOffer host. It instantiates the host prefab, adds
 * a no-open-windows condition component when the offer lists NO_WINDOWS, and binds and injects the
 * host. A zero-delay DOTween call then hands the window to ShowSpecialOfferController.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Shop;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Controllers;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Commands
{
	public class ShowSpecialOfferWindowCommand : Command
	{
		[Inject]
		public GameObject Window { get; set; }

		[Inject]
		public SpecialOfferData Offer { get; set; }

		[Inject]
		public IInjector Injector { get; set; }

		public override void Execute()
		{
			var prefab = Resources.Load<GameObject>("Prefabs/SpecialOffer/ShowSpecialOffer");
			var instance = Object.Instantiate(prefab);

			// Added before binding and injection run on the instance, so those steps see the
			// condition component.
			CheckAddCondition(instance);

			GameObjectHelper.BindInstances(instance);
			GameObjectHelper.InjectAndSpawnSubPrefabs(instance, Injector);

			// The zero-delay call defers PrepareWindow until after Execute returns.
			DOVirtual.DelayedCall(0, () =>
			{
				instance.GetComponent<ShowSpecialOfferController>().PrepareWindow(Window);
			});
		}

		private void CheckAddCondition(GameObject obj)
		{
			foreach (var condition in Offer.Conditions)
			{
				if (condition == ShowSpecialOfferConditions.NO_WINDOWS)
				{
					obj.AddComponent<CanShowNoWindowConditon>();
				}
			}
		}
	}
}
