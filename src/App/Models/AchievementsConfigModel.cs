/*
 * Holds achievement configs and checks whether one applies to a game type.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.App.Models
{
	public class AchievementsConfigModel
	{
		public List<AchievementConfigData> achievements = new List<AchievementConfigData>();
		public List<int> achievementsIndexes = new List<int>();
		
		public bool AchievementIsActiveForGame(int achievementId, GameTypes gameType)
		{
			// achievementId is used as a list index, not matched against the Id field.
			return achievements[achievementId].gameTypes.Contains(gameType);
		}
	}
}
