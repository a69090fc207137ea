/*
 * Claims an ad-type special offer and plays an ad, but only if an ad is ready when the command
 * executes. The claim goes to the player service by promotion ID, and the offer leaves
 * SpecialOffersModel before ShowAd is called. Both therefore happen however the ad ends, and the
 * completion and result callbacks do nothing.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.Modules.Shop;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Controllers;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Models;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine.Events;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using UnityEngine.Advertisements;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Commands
{
	public class PrepareShowAdsSpecialOfferCommand : Command
	{
		[Inject]
		public SpecialOfferData Offer { get; set; }

		[Inject]
		public IPlayerService PlayerService { get; set; }

		[Inject]
		public SpecialOffersModel SpecialOffersModel { get; set; }
		
		[Inject]
		public AdsService AdsService { get; set; }

		public override void Execute()
		{
			// If no ad is ready, the offer is neither claimed nor removed.
			if (AdsService.IsAdReady())
			{
				PlayerService.ClaimSpecialOffer(Offer.PromotionID);
				SpecialOffersModel.RemoveOffer(Offer);

				AdsService.ShowAd(()=> {},
							      (res) => {});
			}
		}
	}
}
