/*
 * Cup progress stages sent by the tournament-progress command.
 */
namespace Assets.Scripts.Billiards.App.Analytics.Helper
{
	public enum TournamentProgress
	{
		Signed_In,
		Signed_Out,
		Started,
		WIN_MY,
		LOSE_LOSER,
		Eliminated,
		Won
	}
}
