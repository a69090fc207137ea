/*
 * Tooltips that analytics events can identify by name.
 */
namespace Assets.Scripts.Billiards.App.Analytics.Event
{
	public enum TooltipID
	{
		Shop_Button,
		Start_Tutorial_Settings_Button
	}
}
