/*
 * Matchmaking outcomes sent by the matching-progress command: success or cancelled.
 */
namespace Assets.Scripts.Billiards.App.Analytics.Helper
{
	public enum MatchingProgress
	{
		Success,
		Cancelled
	}
}
