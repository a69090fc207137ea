/*
 * Win or loss outcome of a match, used in analytics events.
 */
namespace Assets.Scripts.Billiards.App.Analytics.Event
{
	public enum GameResults
	{
		Won,
		Lost
	}
}
