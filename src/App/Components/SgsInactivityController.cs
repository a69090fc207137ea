/*
 * Pauses the gamestate service's inactivity timer when a payment starts and resumes it when the
 * application regains focus, so the timer is held from the payment start until the app is focused
 * again.
 */
using UnityEngine;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.App.Analytics.Helper;

namespace Assets.Scripts.Billiards.App.Components {
	public class SgsInactivityController : StrangeBehaviour {
		[Inject]
		public GamestateService Sgs { get; set; }
		[Inject]
		public StartPaymentSignal StartPaymentSignal { get; set; }

		protected override void Start() {
			base.Start();
			StartPaymentSignal.AddListener(onStartPayment);
		}

		protected override void OnDestroy () {
			StartPaymentSignal.RemoveListener(onStartPayment);
			base.OnDestroy();
		}

		/// <summary>
		/// The shop item and purchase place are not used; any payment start suspends the timer.
		/// </summary>
		private void onStartPayment(ShopItemBaseVO arg1, PurchasePlaces arg2) {
			if (Sgs != null) {
				Debug.Log ("InactivityTimer Suspend");
				Sgs.SuspendInactivityTimer ();
			}
		}

		void OnApplicationFocus(bool focusStatus) {
			// Losing focus does nothing, and regaining focus resumes the timer even when no
			// payment suspended it.
			if (Sgs != null && focusStatus) {
				Debug.Log ("InactivityTimer Resumed");
				Sgs.ResumeInactivityTimer ();
			}
		}
	}
}
