/*
 * Tutorial stages, from start through progress to end or cancel.
 */
namespace Assets.Scripts.Billiards.App.Analytics.Event
{
	public enum TutorialStatus
	{
		Start,
		Started,
		Progress,
		Ended,
		Cancelled
	}
}
