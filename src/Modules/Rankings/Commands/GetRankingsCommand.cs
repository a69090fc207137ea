/*
 * Fetches and stores the global rankings. GetRankingsCommand only asks the rankings service.
 * OnGetRankingsCommand receives the server reply as a JSON string whose top-level keys are game
 * names; each game holds period keys, and each period holds a list of player entries. Parsing runs
 * as a coroutine that yields once per entry, which spreads the work over frames. Only after every
 * entry is added does it stamp the update time, clear the downloading flag and dispatch
 * RankingsReadySignal.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Rankings.Models;
using Assets.Scripts.Billiards.Modules.Rankings.Services;
using Assets.Scripts.Common.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Rankings.Commands
{
	public class GetRankingsCommand : strange.extensions.command.impl.Command
	{
		[Inject]
		public IRankingsService RankingsService { get; set; }

		public override void Execute()
		{
			RankingsService.GetRankings();
		}
	}

	public class OnGetRankingsCommand : strange.extensions.command.impl.Command
	{
		[Inject]
		public string messageParams { get; set; }

		[Inject]
		public RankingsModel RankingsModel { get; set; }

		[Inject]
		public RankingsReadySignal RankingsReadySignal { get; set; }

		[Inject]
		public ICoroutineRunner CoroutineRunner { get; set; }

		public override void Execute()
		{
			var data = JSON.Create(messageParams, -2, false, false);
			CoroutineRunner.StartCoroutine(ParseGames(data));
		}

		private IEnumerator ParseGames(JSON data)
		{
			foreach(string gameName in data.keys)
			{
				GameTypes gameType = gameName.GetGameTypeEnum();
				// The nested enumerator is stepped by hand, so each of its yields becomes one
				// frame here.
				IEnumerator enumerator = ParsePeriods(gameType, data[gameName]);
				while(enumerator.MoveNext())
					yield return null;
			}
			SetUpdateData();
			RankingsReadySignal.Dispatch();
		}

		private IEnumerator ParsePeriods(GameTypes gameType, JSON data)
		{
			foreach(string periodName in data.keys)
			{
				RankingTypes rankingType = periodName.GetRankingTypeEnum();
				IEnumerator enumerator = ParseRanking(gameType, rankingType, data[periodName]);
				while(enumerator.MoveNext())
					yield return null;
			}
		}

		private IEnumerator ParseRanking(GameTypes gameType, RankingTypes rankingType, JSON data)
		{
			// Period keys that map to UNDEFINED are skipped whole.
			if(rankingType != RankingTypes.UNDEFINED)
			{
				for(int i = 0; i < data.list.Count; i++)
				{
					ParsePossition(gameType, rankingType, data.list[i]);
					yield return null;
				}
			}
		}

		private void ParsePossition(GameTypes gameType, RankingTypes rankingType, JSON data)
		{
			// user_id and coins are read directly, while the three text fields fall back to an
			// empty string when absent.
			int userId = (int)data["user_id"].n;
			int coins = (int)data["coins"].n;
			string imgUrl = data.HasField("img_url") ? data["img_url"].str : String.Empty;
			string nick = data.HasField("nick") ? data["nick"].str : String.Empty;
			string country = data.HasField("country") ? data["country"].str : String.Empty;

			// Entries with a missing or empty nick are dropped and never reach the model.
			if(nick == String.Empty)
			{
				return;
			}

			RankingPosition possition = new RankingPosition()
			{
				UserId = userId,
				Coins = coins,
				ImgUrl = imgUrl,
				Nick = nick,
				Country = country
			};

			// The position is appended after any positions already stored for this game and
			// period.
			RankingsModel.AddPossition(gameType, rankingType, possition);
		}

		private void SetUpdateData()
		{
			// This runs only after the whole loop, so ShouldUpdateRankings keeps returning false
			// while parsing is still under way.
			RankingsModel.LastUpdate = DateTime.Now;
			RankingsModel.IsDownloading = false;
		}
	}
}
