/*
 * Groups one game's rankings by period. Each Ranking is created on the first position added for
 * its period, and positions are appended in arrival order.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Rankings.Models
{
	public class GameRankingsModel
	{
		public Dictionary<RankingTypes, Ranking> Rankings;

		public GameRankingsModel()
		{
			Rankings = new Dictionary<RankingTypes, Ranking>();

		}

		public void AddPossition(RankingTypes rankingType, RankingPosition possition)
		{
			if(!Rankings.ContainsKey(rankingType))
			{
				Rankings.Add(rankingType, new Ranking());
			}

			Rankings[rankingType].AddPossition(possition);
		}
	}
}
