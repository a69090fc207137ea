/*
 * Enumerates three table subtypes, numbered zero to two in declaration order.
 */
namespace Assets.Scripts.Billiards.App.Helpers
{
	public enum GameSubTypes
	{
		Table7,
		Table9,
		Table9Snooker
	}
}
