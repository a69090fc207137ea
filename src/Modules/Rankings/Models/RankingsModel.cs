/*
 * Holds downloaded rankings by game and then by period, plus the time of the last refresh and
 * whether a download is running. ShouldUpdateRankings combines these two to decide whether to
 * request again.
 */
using Assets.Scripts.Billiards.App.Models;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Rankings.Models
{
	public class RankingsModel
	{
		public const int UPDATE_INTERVAL_MINUTES = 15;

		public Dictionary<GameTypes, GameRankingsModel> GameRankings;
		public DateTime LastUpdate;

		private bool isDownloading;
		public bool IsDownloading
		{
			get { return isDownloading; }
			set { isDownloading = value; }
		}

		public RankingsModel()
		{
			GameRankings = new Dictionary<GameTypes, GameRankingsModel>();

			// Every game type gets an empty entry up front, so lookups by game do not miss.
			foreach(GameTypes gameType in GameTypes.GetValues(typeof(GameTypes)))
			{
				GameRankings[gameType] = new GameRankingsModel();
			}

			// MinValue makes the first freshness check always report stale data.
			LastUpdate = DateTime.MinValue;
		}

		public void AddPossition(GameTypes gameType, RankingTypes rankingType, RankingPosition possition)
		{
			if(!GameRankings.ContainsKey(gameType))
			{
				GameRankings.Add(gameType, new GameRankingsModel());
			}

			GameRankings[gameType].AddPossition(rankingType, possition);
		}

		public bool ShouldUpdateRankings()
		{
			var delta = DateTime.Now - LastUpdate;
			// The comparison is strictly greater: at exactly 15 minutes the data is still fresh,
			// and at 15.5 it is stale. A running download blocks a new request either way.
			return delta.TotalMinutes > UPDATE_INTERVAL_MINUTES && !isDownloading;
		}
	}
}
