/*
 * Periods and scopes a ranking can cover, with UNDEFINED first.
 */
namespace Assets.Scripts.Billiards.Modules.Rankings.Models
{
	public enum RankingTypes
	{
		UNDEFINED,
		DAILY,
		WEEKLY,
		MONTHLY,
		YEARLY,
		FRIENDS
	}
}
