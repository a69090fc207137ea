/*
 * Turns the server's offer response into SpecialOfferData entries and stores them in
 * SpecialOffersModel, highest priority first, doing nothing when the special-offers feature is
 * off. Each crm_offers item supplies an action type, a language-chosen banner URL, a priority, a
 * promotion ID and optional payload fields. Place and condition names are matched to enum values
 * case-insensitively, and unknown names are logged and skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Models;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Commands
{
	public class ParseSpecialOfferCommand : Command
	{
		[Inject]
		public string Response { get; set; }

		[Inject]
		public FeaturesAvailabilityModel FeaturesAvailabilityModel { get; set; }

		[Inject]
		public SpecialOffersModel SpecialOffersModel { get; set; }

		[Inject]
		public ApplicationModel ApplicationModel { get; set; }

		public override void Execute()
		{
			var isFeatureAvailable = FeaturesAvailabilityModel.IsFeatureAvailable(FeatureType.SPECIAL_OFFERS);
			if (!isFeatureAvailable)
			{
				return;
			}

			try
			{
				var Json = new JSON(Response);
				var offerts = Json["crm_offers"];

				// The model is cleared only when the response holds at least one offer, so an
				// empty list keeps the previous offers.
				if (offerts.Count > 0)
				{
					SpecialOffersModel.Clear();
					var offertsData = new List<SpecialOfferData>();

					for (var i = 0; i < offerts.Count; i++)
					{
						var offert = new SpecialOfferData();
						offert.ActionType = offerts[i]["action_type"].str;

						var bannerUrls = offerts[i]["banner_urls"];
						offert.Banner = GetLanguage(bannerUrls);

						offert.Priority = (int)offerts[i]["priority"].n;
						offert.PromotionID = (int)offerts[i]["promotion_id"].n;

						if (offerts[i].HasField("payload") && offerts[i]["payload"].HasField("payment_item_id"))
						{
							offert.Data = offerts[i]["payload"]["payment_item_id"].str;
						}

						if (offerts[i].HasField("payload") && offerts[i]["payload"].HasField("delay"))
						{
							offert.Delay = (float)offerts[i]["payload"]["delay"].n;
						}

						// Data holds either the payment item ID or the URL. When a payload has
						// both, url wins because it is read later.
						if (offerts[i].HasField("payload") && offerts[i]["payload"].HasField("url"))
						{
							offert.Data = offerts[i]["payload"]["url"].str;
						}

						if (offerts[i].HasField("payload") && offerts[i]["payload"].HasField("places"))
						{
							var pt = offerts[i]["payload"]["places"];
							if (pt.IsArray)
							{
								// Clearing first means the list ends up holding only the names
								// parsed from this payload.
								offert.Places.Clear();
								for (int k = 0; k < pt.Count; k++)
								{
									var val = pt[k].str;
									try
									{
										var enumValue = (AppStates) Enum.Parse(typeof (AppStates), val, true);
										offert.Places.Add(enumValue);
									}
									catch
									{
									    Debug.LogError("ParseSpecialOfferCommand -> Enum.Parse -> " + val);
									}
								}
							}
						}

						if (offerts[i].HasField("payload") && offerts[i]["payload"].HasField("conditions"))
						{
							var conditions = offerts[i]["payload"]["conditions"];
							if (conditions.IsArray)
							{
								offert.Conditions.Clear();
								for (int k = 0; k < conditions.Count; k++)
								{
									var val = conditions[k].str;
									try
									{
										var enumValue = (ShowSpecialOfferConditions) Enum.Parse(typeof (ShowSpecialOfferConditions), val, true);
										offert.Conditions.Add(enumValue);
									}
									catch
									{
										Debug.LogError("ParseSpecialOfferCommand -> Enum.Parse -> " + val);
									}
								}
							}
						}
						offertsData.Add(offert);
					}
					// OrderByDescending is stable, so offers with equal priority keep response
					// order. For example, priorities 1, 5, 5 become 5, 5, 1.
					SpecialOffersModel.AddOfferts(offertsData.OrderByDescending(o => o.Priority).ToList());
				}
			}
			catch
			{
				// Any failure, such as a missing required field, drops the whole response after
				// logging it. If the model was already cleared, it stays empty.
				Debug.LogError("ParseSpecialOfferCommand -> parse request -> " + Response);
			}
		}

		/// <summary>
		/// Returns the banner URL for the app language prefix, falls back to en, and otherwise
		/// returns an empty string. For example, de_DE with only an en entry gives the en URL.
		/// </summary>
		private string GetLanguage(JSON url)
		{
			var lang = ApplicationModel.Language.Split('_')[0];
			if (url.HasField(lang))
			{
				return url[lang].str;
			}
			if (url.HasField("en"))
			{
				return url["en"].str;
			}
			return string.Empty;
		}
	}
}
