/*
 * Names the kinds of bonus an analytics event can report.
 */
namespace Assets.Scripts.Billiards.App.Analytics.Event
{
	public enum BonusTypes
	{
		Daily_Bonus,
		Retention_Bonus,
		Warmup_Bonus,
		Coins_Bonus
	}
}
