/*
 * Player gameplay counters and bonus timestamps, with the time left until the next coin bonus
 * derived from the injected server time and bonus config.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
    public class PlayerGameplayModel
    {
        public PlayerGameplayModel(){}

        [Inject]
        public ServerTimeModel ServerTimeModel { get; set; }

        [Inject]
        public BonusConfigModel BonusConfigModel { get; set; }

        public long BallsPotted { get; set; }
        public long HighestBreak { get; set; }
        public long TotalPlayTime { get; set; }
        public long TotalCoinsWon { get; set; }
        public long LastCoinsBonusTimestamp { get; set; }
        public long LastScratchBonusTimestamp { get; set; }
        public long GamesPlayed { get; set; }
        public int UseCount { get; set; }

        /// <summary>
        /// Time elapsed between the last coin bonus and the current server timestamp;
        /// ServerTimeModel must be injected before this is read.
        /// </summary>
        private long TimeSinceLastCoinBonus
        {
            get { return ServerTimeModel.Timestamp - LastCoinsBonusTimestamp; }
        }

        /// <summary>
        /// For example, delay 3600, server time 10000 and last bonus 8000 give 3600 − 2000 = 1600;
        /// the value goes negative once the delay has passed.
        /// </summary>
        public long CoinBonusTimeRemaining
        {
            get { return BonusConfigModel.CoinsBonusDelay - TimeSinceLastCoinBonus; }
        }
    }
}
