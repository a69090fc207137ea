/*
 * Builds a new PlayerProfileModel from a profile gamestate JSON and hands it to
 * LoadedPlayerProfileSignal listeners, without touching any shared model. Execute reads user_id,
 * then fills coin and cue data, the nested social block and per-game statistics in turn. It
 * dispatches only after every section is parsed. Most keys are read without presence checks, and
 * social and games are expected in their nested object form.
 */
using System.Collections.Generic;
using strange.extensions.command.impl;
using Assets.Scripts.Common.Services.Communication;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.PlayerProfile;
using Assets.Scripts.Billiards.App.Helpers;

namespace Assets.Scripts.Billiards.App.Commands
{
	public class ParsePlayerProfileCommand : Command
	{
		[Inject]
		public JSON gamestateJSON { get; set; }

		[Inject]
		public LoadedPlayerProfileSignal LoadedPlayerProfileSignal{ get; set; }

		public override void Execute()
		{
			PlayerProfileModel playerProfileModel = new PlayerProfileModel ();
			playerProfileModel.UserID = (int)gamestateJSON ["user_id"].n;
			ParsePlayerInfo (playerProfileModel);
			ParsePlayerSocial (playerProfileModel);
			ParsePlayerGamesStatics(playerProfileModel);

			LoadedPlayerProfileSignal.Dispatch (playerProfileModel);
		}

		private void ParsePlayerInfo(PlayerProfileModel playerProfileModel)
		{
			JSON playerInfo = gamestateJSON["player_info"];
			playerProfileModel.Coins = (int)playerInfo.GetField("coins").n;
			playerProfileModel.TotalWonCoins = (int)playerInfo.GetField("total_won_coins").n;
			playerProfileModel.ActuallCue =  playerInfo.GetField("active_cue").str;
			playerProfileModel.HighestBreak =  (int)playerInfo.GetField("highest_break").n;
			// Cues fall back to an empty list when player_cues is absent, so this assignment does
			// not leave Cues null.
			playerProfileModel.Cues = gamestateJSON.HasField ("player_cues") ? GetItemsAsStringList (gamestateJSON.GetField ("player_cues").list) : new List<string>();
		}

		private void ParsePlayerSocial(PlayerProfileModel playerProfileModel)
		{
			// Social data is read from the inner object at the path social.social.
			JSON player_socialJSON = gamestateJSON["social"]["social"];
			playerProfileModel.Nick =  player_socialJSON.GetField("nick").str;
			playerProfileModel.AvatarUrl = player_socialJSON.GetField("img_url").str;
			playerProfileModel.Country = player_socialJSON.GetField("country").str;
		}

		private void ParsePlayerGamesStatics(PlayerProfileModel playerProfileModel)
		{
			List<JSON> games = gamestateJSON["games"]["games"].list;
			// A new dictionary is built for each profile; if two games map to the same GameTypes
			// value, Dictionary.Add throws.
			playerProfileModel.gamesStatistics = new Dictionary<GameTypes, PlayerProfileGameStatisticsModel>();
			foreach(JSON game in games)
			{
				GameTypes gameType = GameTypesHelper.GetTypeEnum(game.GetField("game_id").str);
				playerProfileModel.gamesStatistics.Add(gameType, ParseGames(game) );
			}
		}

		/// <summary>
		/// Copies stats into fields with different names: tournaments become CupsWon and
		/// CupsPlayed, and daily_won_coins becomes DailyWinnings. Level and xp come from the game
		/// object itself.
		/// </summary>
		private PlayerProfileGameStatisticsModel ParseGames(JSON game)
		{
			PlayerProfileGameStatisticsModel PlayerProfileGameStatisticsModel = new PlayerProfileGameStatisticsModel();
			JSON statsGameJSON = game.GetField("stats");
			PlayerProfileGameStatisticsModel.GamesWon = (int)statsGameJSON.GetField("games_won").n;
			PlayerProfileGameStatisticsModel.GamesPlayed  = (int)statsGameJSON.GetField("games_played").n;
			PlayerProfileGameStatisticsModel.CupsWon = (int)statsGameJSON.GetField("tournaments_won").n;
			PlayerProfileGameStatisticsModel.CupsPlayed = (int)statsGameJSON.GetField("tournaments_played").n;
			PlayerProfileGameStatisticsModel.DailyWinnings = (int)statsGameJSON.GetField("daily_won_coins").n;
			PlayerProfileGameStatisticsModel.Level = (int)game.GetField("level").n;
			PlayerProfileGameStatisticsModel.Xp = (int)game.GetField ("xp").n;
			PlayerProfileGameStatisticsModel.UserAchievements = ParseAchievements(game.GetField("user_achievements").list);

			return PlayerProfileGameStatisticsModel;
		}

		private List<AchievementModel> ParseAchievements(List<JSON> achievements)
		{
			List<AchievementModel> achievementsList = new List<AchievementModel> ();

			foreach(JSON achievement in achievements)
			{
				AchievementModel achievementModel = new AchievementModel (achievement);
				achievementsList.Add (achievementModel);
			}

			return achievementsList;
		}

		/// <summary>
		/// Drops non-string entries and keeps the order of the rest; an empty array gives an empty
		/// list.
		/// </summary>
		private List<string> GetItemsAsStringList(List<JSON> list)
		{
			List<string> result = new List<string>();

			foreach (JSON item in list)
			{
				if (item.IsString == true)
				{
					result.Add(item.str);
				}
			}

			return result;
		}
	}
}
