/*
 * Item categories that a purchase analytics event can report.
 */
namespace Assets.Scripts.Billiards.App.Analytics.Helper
{
	public enum PurchasedItems
	{
		Coins,
		Gold,
		Cue,
		Tricks,
		Scratchcards,
		SpecialOffer
	}
}
