/*
 * Config for one achievement: it builds localisation key strings from its Id and a level, and
 * decides completion from a progress value.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.App.Models
{
	public class AchievementConfigData
	{
		public int Id;
		public string RawName;
		
		public List<GameTypes> gameTypes;
		public List<int> levels; 
		public bool showInProfile;

		public string GetTitleIds(int level)
		{
			return "IDS_ACHIEVEMENT_" + Id + "_" + level + "_TITLE";
		}
		
		public string GetDescriptionIds(int level)
		{
			return "IDS_ACHIEVEMENT_" + Id + "_" + level + "_DESC";
		}
		
		public bool IsCompleted(int progress, int level)
		{
			var result = false;

			// With no levels any positive progress counts; otherwise progress must reach
			// levels[level], and an out-of-range level throws.
			if (levels.Count == 0)
			{
				if (progress > 0)
				{
					result = true;
				}
			}
			else
			{
				if (progress >= levels[level])
				{
					result = true;
				}	
			}
			
			return result;
		}
	}
}
