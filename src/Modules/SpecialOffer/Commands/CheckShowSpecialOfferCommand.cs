/*
 * Picks the special offer for the app's current FSM state and presents it, after the offer's delay
 * if it has one. Ad offers go straight to the ads signal when an ad is ready. Every other type
 * first downloads the banner descriptor, reads an image URL from it, downloads that image and then
 * dispatches the signal for its action type. The promotion ID goes into ShowedSpecialOffersModel
 * before the dispatch or download starts, so it is recorded even if a later step fails.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Models;
using DG.Tweening;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Commands
{
	public class CheckShowSpecialOfferCommand : Command
	{
		[Inject]
		public AppStateModel AppStateModel { get; set; }

		[Inject]
		public BilliardsAssetManager AssetManager { get; set; }

		[Inject]
		public SpecialOffersModel SpecialOffersModel { get; set; }

		[Inject]
		public ShowedSpecialOffersModel ShowedSpecialOffersModel { get; set; }

		[Inject]
		public AdsService AdsService { get; set; }

		[Inject]
		public PrepareGoToSpecialOfferSignal PrepareGoToSpecialOfferSignal { get; set; }

		[Inject]
		public PrepareBuyItemSpecialOfferSignal PrepareBuyItemSpecialOfferSignal { get; set; }

		[Inject]
		public PrepareShowAdsSpecialOfferSignal PrepareShowAdsSpecialOfferSignal { get; set; }

		[Inject]
		public PrepareAddItemSpecialOfferSignal PrepareAddItemSpecialOfferSignal { get; set; }

		[Inject]
		public PrepareOpenUrlSpecialOfferSignal PrepareOpenUrlSpecialOfferSignal { get; set; }

		[Inject]
		public PrepareDisplayMessageSpecialOfferSignal PrepareDisplayMessageSpecialOfferSignal { get; set; }

		public override void Execute()
		{
			// When the model returns null there is nothing to present, and the command ends.
			var offer = SpecialOffersModel.GetSpecialOffer(AppStateModel.FSM.CurrentState);

			if (offer == null)
			{
				return;
			}

			// A positive Delay defers preparation through a DOTween delayed call, and zero or
			// negative runs it at once. The lambda captures offer and runs after Execute has
			// returned.
			if (offer.Delay > 0)
			{
				DOVirtual.DelayedCall(offer.Delay, () =>
				{
					PrepareOffert(offer);
				});
			}
			else
			{
				PrepareOffert(offer);
			}
		}

		private void PrepareOffert(SpecialOfferData offer)
		{
			// For SHOW_ADS with no ad ready, nothing is recorded or dispatched, and the offer is
			// dropped without a message.
			if (offer.ActionType == "SHOW_ADS")
			{
				if (AdsService.IsAdReady())
				{
					ShowedSpecialOffersModel.Promotions.Add(offer.PromotionID);
					PrepareShowAdsSpecialOfferSignal.Dispatch(offer);
				}
			}
			else
			{
				ShowedSpecialOffersModel.Promotions.Add(offer.PromotionID);
				ParseOfferWithBanner(offer);
			}
		}

		private void ParseOfferWithBanner(SpecialOfferData offer)
		{
			// Two downloads are chained, first the banner text and then the image it names.
			// ParseWindowType runs only inside the image callback.
			AssetManager.DownloadText(offer.Banner, (text) =>
			{
				var textureUrl = GetBannerUrl(text);
				AssetManager.DownloadImage(textureUrl, (texture) =>
				{
					ParseWindowType(offer.ActionType, texture, offer);
				});	
			});
		}

		private string GetBannerUrl(string html)
		{
			// The banner file is parsed as JSON, and only its hdpi_normal field is read as the
			// image URL.
			var bannerJson = new JSON(html);
			return bannerJson["hdpi_normal"].str;
		}

		private void ParseWindowType(string actionType, Texture2D texture, SpecialOfferData offert)
		{
			switch (actionType)
			{
				case "OPEN_SHOP":
					PrepareGoToSpecialOfferSignal.Dispatch(offert, texture);
					break;

				case "BUY_ITEM":
					PrepareBuyItemSpecialOfferSignal.Dispatch(offert, texture);
					break;

				case "ADD_ITEM":
					PrepareAddItemSpecialOfferSignal.Dispatch(offert, texture);
					break;

				case "OPEN_URL":
					PrepareOpenUrlSpecialOfferSignal.Dispatch(offert, texture);
					break;

				case "DISPLAY_MESSAGE":
					PrepareDisplayMessageSpecialOfferSignal.Dispatch(offert, texture);
					break;

				// Unknown action types are only logged. No window is built, although the promotion
				// ID was already recorded.
				default:
					Debug.LogError("ParseSpecialOfferCommand -> ParseWindowType -> " + actionType);
					break;
			}
		}
	}
}
