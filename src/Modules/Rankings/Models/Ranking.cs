/*
 * Positions for one game and period, kept in the order they are added.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Rankings.Models
{
	public class Ranking
	{
		public List<RankingPosition> RankingPossitions;

		public Ranking()
		{
			RankingPossitions = new List<RankingPosition>();
		}

		public void AddPossition(RankingPosition possition)
		{
			RankingPossitions.Add(possition);
		}
	}
}
