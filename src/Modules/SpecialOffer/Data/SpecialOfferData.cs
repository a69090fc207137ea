/*
 * One special offer as plain settable values plus two lists, the app places it may appear in and
 * the conditions for showing it, which the constructor creates empty so they are never null.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Data
{
	public class SpecialOfferData
	{
		public int PromotionID { get; set; }
		public int Priority { get; set; }
		public string ActionType { get; set; }
		public string Banner { get; set; }
		public string Data { get; set; }
		public float Delay { get; set; }
		public List<AppStates> Places { get; private set; }
		public List<ShowSpecialOfferConditions> Conditions { get; private set; }

		public SpecialOfferData()
		{
			Places = new List<AppStates>();
			Conditions = new List<ShowSpecialOfferConditions>();
		}
	}
}
