/*
 * Refreshes a screenshot-based content replacement whenever the shop state changes, subscribing in
 * Start and unsubscribing in OnDestroy.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers;
using Assets.Scripts.Common.Helpers;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Shop.CueShop {
	public class ShopReplaceContent : StrangeBehaviour { 

		[SerializeField] private ReplaceContentWithScreenShot ContentReplacer;

		[Inject] public ShopStateChangedSignal shopStateChangedSignal { get; set; }

		protected override void Start() {
			base.Start();
			shopStateChangedSignal.AddListener(replaceContent);
		}

		protected override void OnDestroy() {
			shopStateChangedSignal.RemoveListener(replaceContent);
			base.OnDestroy();
		}

		private void replaceContent(ShopType obj) {
			// Changes that arrive while this object is inactive in the hierarchy are ignored.
			if(gameObject.activeInHierarchy) {
				ContentReplacer.ReplaceContent();
			}
		}
	}
}
