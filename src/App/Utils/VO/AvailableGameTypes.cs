/*
 * Game variants, each pinned to an explicit numeric value.
 */
namespace Assets.Scripts.Billiards.App.Utils.VO
{
	public enum AvailableGameTypes
	{
		Billiard8 = 0,
		Billiard9 = 1,
		Billiard8UK = 2,
		Snooker = 3
	}
}
