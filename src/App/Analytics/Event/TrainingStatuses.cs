/*
 * Stages of a training session reported in analytics events.
 */
namespace Assets.Scripts.Billiards.App.Analytics.Event
{
	public enum TrainingStatuses
	{
		Started,
		Ongoing,
		Ended
	}
}
