/*
 * Plain profile data for a player: identity, coins, cues, an observable avatar texture and
 * per-game statistics. No field is initialised, so the collections and AvatarTexture start null.
 */
using System.Collections.Generic;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models
{
    public class PlayerProfileModel
    {
		public int UserID;
		public int Coins;
		public int TotalWonCoins;
		public string Nick;
        public NotifiableValue<Texture> AvatarTexture;
		public string AvatarUrl;
        public string ActuallCue;
        public int HighestBreak;
        public List<string> Cues;
        public string Country;
        public Dictionary<GameTypes, PlayerProfileGameStatisticsModel> gamesStatistics;
    }
}
