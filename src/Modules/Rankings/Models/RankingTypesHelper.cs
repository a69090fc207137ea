/*
 * Extension methods that convert between RankingTypes and the period keys used in rankings data.
 * For the five named types, the two switches are exact inverses of each other.
 */
using System;

namespace Assets.Scripts.Billiards.Modules.Rankings.Models
{
	//********************************** LEADERBOARD TYPE **************************

	static class RankingTypesHelper
	{
		// Returns the online key for the given ranking type.
		public static string GetRankingTypeString(this RankingTypes type)
		{
			switch(type)
			{
				case RankingTypes.DAILY:
					return "daily_ranking";
				case RankingTypes.WEEKLY:
					return "weekly_ranking";
				case RankingTypes.MONTHLY:
					return "monthly_ranking";
				case RankingTypes.YEARLY:
					return "yearly_ranking";
				case RankingTypes.FRIENDS:
					return "friends";
				// Any other value, including UNDEFINED, has no key and gives an empty string.
				default:
					return String.Empty;
			}
		}

		// Returns the ranking type for the given online key.
		public static RankingTypes GetRankingTypeEnum(this string type)
		{
			switch(type)
			{
				case "daily_ranking":
					return RankingTypes.DAILY;
				case "weekly_ranking":
					return RankingTypes.WEEKLY;
				case "monthly_ranking":
					return RankingTypes.MONTHLY;
				case "yearly_ranking":
					return RankingTypes.YEARLY;
				case "friends":
					return RankingTypes.FRIENDS;
				// Unknown keys map to UNDEFINED, which OnGetRankingsCommand skips. Matching is
				// exact and case-sensitive.
				default:
					return RankingTypes.UNDEFINED;
			}
		}
	}
}
