/*
 * Per-game statistics shown in a player profile, with a lookup of one achievement's progress.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models.PlayerModels;

namespace Assets.Scripts.Billiards.App.Models
{
    public class PlayerProfileGameStatisticsModel
    {
        public int DailyWinnings;
        public int GamesWon;
        public int GamesPlayed;
        public int CupsWon;
        public int CupsPlayed;
        public int Level;
        public int Xp;
        public List<AchievementModel> UserAchievements;
        public List<AchievementModel> PendingAchievements;

        /// <summary>
        /// Returns the progress of the first achievement with that id, or 0 when none matches;
        /// UserAchievements must not be null, because Find is called on it directly.
        /// </summary>
        public int GetAchievementProgress(int achievementId)
        {
            var achievement = UserAchievements.Find(x => x.Id == achievementId);

            if (achievement == null)
                return 0;

            return achievement.Progress;
        }
    }
}
