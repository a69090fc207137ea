/*
 * Names the two currencies an analytics event can report.
 */
namespace Assets.Scripts.Billiards.App.Analytics.Event
{
	public enum CurrencyTypes
	{
		Coins,
		Gold
	}
}
