/*
 * Steps of the app-update notification that analytics can report.
 */
namespace Assets.Scripts.Billiards.App.Analytics.Event
{
	public enum UpdateStatus
	{
		Notification_Displayed,
		Update_Click,
		Discard_notification
	}
}
