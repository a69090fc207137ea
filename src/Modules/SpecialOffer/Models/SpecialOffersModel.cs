using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Models
{
	// The offers sent by the server, highest priority first.
	public class SpecialOffersModel
	{
		[Inject]
		public ShowedSpecialOffersModel ShowedSpecialOffersModel { get; set; }

		private readonly List<SpecialOfferData> offers = new List<SpecialOfferData>();

		public void AddOfferts(List<SpecialOfferData> newOffers)
		{
			offers.AddRange(newOffers);
		}

		public void Clear()
		{
			offers.Clear();
		}

		public void RemoveOffer(SpecialOfferData offer)
		{
			offers.Remove(offer);
		}

		// The first offer for the given place that has not been shown yet, or null.
		public SpecialOfferData GetSpecialOffer(AppStates place)
		{
			return offers.Find(o => o.Places.Contains(place) && !ShowedSpecialOffersModel.Promotions.Contains(o.PromotionID));
		}
	}
}
