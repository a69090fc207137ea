using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Models
{
	// Promotion ids of the offers already shown in this session.
	public class ShowedSpecialOffersModel
	{
		/// <summary>
		/// The setter is private, but the list itself can be changed, and nothing stops an id
		/// appearing twice.
		/// </summary>
		public List<int> Promotions { get; private set; }

		public ShowedSpecialOffersModel()
		{
			Promotions = new List<int>();
		}
	}
}
