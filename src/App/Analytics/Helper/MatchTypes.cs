/*
 * Match kinds for analytics. Cup shares Tournament's value, so the two compare equal.
 */
namespace Assets.Scripts.Billiards.App.Analytics.Helper
{
	public enum MatchTypes
	{
		Regular,
		Challenge,
		Tournament,
		Cup = Tournament
	}
}
