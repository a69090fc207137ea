/*
 * Buttons that analytics events can identify by id.
 */
namespace Assets.Scripts.Billiards.App.Analytics.Helper
{
	public enum ButtonID
	{
		Shop,
		Settings
	}
}
