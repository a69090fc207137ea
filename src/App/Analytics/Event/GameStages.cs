/*
 * Stage of a match, started or ended, used in analytics events.
 */
namespace Assets.Scripts.Billiards.App.Analytics.Event
{
	public enum GameStages
	{
		Started,
		Ended
	}
}
