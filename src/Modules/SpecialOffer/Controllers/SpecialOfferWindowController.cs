/*
 * PrepareSpecialOffer sets the banner, stores the action, offer and window type, and hooks both
 * buttons. Accepting sends an accepted analytics event, closes the top window and then runs the
 * action. Back sends a closed event and only closes. Both events carry the offer's PromotionID and
 * the window type.
 */
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Controllers
{
	// The offer window: its banner, the button that takes the offer and the back button.
	public class SpecialOfferWindowController : StrangeBehaviour
	{
		[Inject]
		public CloseTopWindowSignal CloseTopWindowSignal { get; set; }

		[Inject]
		public AnalyticsService AnalyticsService { get; set; }

		[Inject]
		public AnalyticsEvents AnalyticsEvents { get; set; }

		[SerializeField]
		private RawImage banner;

		[SerializeField]
		private Button actionButton;

		[SerializeField]
		private Button backButton;

		private UnityAction action;
		private SpecialOfferData offer;
		private string windowType;

		public void PrepareSpecialOffer(Texture2D background, UnityAction action, SpecialOfferData offer, string windowType)
		{
			banner.texture = background;
			this.action = action;
			this.offer = offer;
			this.windowType = windowType;
			// Listeners are added, not replaced, so preparing the same window twice makes each
			// click run twice.
			actionButton.onClick.AddListener(OnAction);
			backButton.onClick.AddListener(OnBack);
		}

		public void DisableBackButton()
		{
			backButton.gameObject.SetActive(false);
		}

		private void OnAction()
		{
			SendAnalyticsEvent("accepted");
			CloseTopWindowSignal.Dispatch();
			action();
		}

		private void OnBack()
		{
			SendAnalyticsEvent("closed");
			CloseTopWindowSignal.Dispatch();
		}

		private void SendAnalyticsEvent(string actionType)
		{
			// offer must first be set by PrepareSpecialOffer, because its PromotionID is read
			// here.
			AnalyticsService.SendEvent(AnalyticsEvents.PrepareSpecialOfferWindow(offer.PromotionID, actionType, windowType));
		}
	}
}
