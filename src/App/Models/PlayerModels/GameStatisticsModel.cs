/*
 * Per-game statistics record with experience, level, lock flag, available tables, achievements,
 * game and tournament totals and daily coins; the lists start null.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
    public class GameStatisticsModel
    {
        public int Xp;
        public int Level;
        public bool Locked;
		public List<int> TablesAvailable;
		public List<AchievementModel> UserAchievements;
		public int GamesWon;
		public int GamesPlayed;
        public int TournamentsWon;
        public int TournamentsPlayed;
        public int DailyWonCoins;
    }
}
