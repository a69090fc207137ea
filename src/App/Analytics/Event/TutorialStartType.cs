/*
 * How a tutorial was started, used in tutorial analytics events.
 */
namespace Assets.Scripts.Billiards.App.Analytics.Event
{
	public enum TutorialStartType
	{
		First_Session,
		Regular,
		Manual
	}
}
