/*
 * Copies a full player gamestate JSON into the shared PlayerGamestateModel, DailyBonusModel and
 * ServerTimeModel. Execute runs the section parsers in a fixed order: inventory, social, gameplay,
 * per-game statistics, then daily bonus. It dispatches PlayerInfoUpdatedSignal after they finish,
 * and only then updates the server time if one is present. player_info is read without checks by
 * three parsers. The social, player_cues, player_table_items, games, server_timestamp and
 * progressive bonus fields are optional; when absent, the previous model values stay.
 */
using System.Collections.Generic;
using strange.extensions.command.impl;
using Assets.Scripts.Common.Services.Communication;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Enums;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.Billiards.App.Commands
{
	public class ParsePlayerInfoCommand : Command
	{
		[Inject]
		public JSON gamestateJSON { get; set; }

		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		[Inject]
		public PlayerInfoUpdatedSignal PlayerInfoUpdated { get; set; }

		[Inject]
		public ServerTimeModel ServerTimeModel { get; set; }

		[Inject]
		public DailyBonusModel DailyBonusModel { get; set; }

		public override void Execute()
		{
			ParsePlayerInventory();
			ParsePlayerSocial();
			ParsePlayerGameplay();
			ParsePlayerGamesStatics();
			ParseDailyBonus();

			// Listeners are called before the server timestamp below is written, so during
			// dispatch ServerTimeModel still holds the previous value.
			PlayerInfoUpdated.Dispatch();

            if(gamestateJSON.HasField("server_timestamp"))
            {
			    ServerTimeModel.Timestamp = (long)gamestateJSON.GetField("server_timestamp").n;
            }
		}

		private void ParsePlayerSocial()
		{
			if (gamestateJSON.HasField("social"))
			{
				JSON socialJSON = gamestateJSON["social"];

				// Only country is read from social; a missing country keeps the old value.
				if (socialJSON.HasField("country"))
				{
					PlayerGamestateModel.PlayerSocialModel.Country = socialJSON.GetField("country").str;
				}
			}
		}
		
		private void ParsePlayerGameplay()
		{
            // Every field is read without a presence check and cast from the JSON number to long,
            // so fractions are truncated, e.g. 12.9 becomes 12.
            JSON player_info = gamestateJSON["player_info"];

			PlayerGamestateModel.PlayerGameplayModel.BallsPotted = (long)player_info.GetField("balls_potted").n;
			PlayerGamestateModel.PlayerGameplayModel.HighestBreak = (long)player_info.GetField("highest_break").n;
			PlayerGamestateModel.PlayerGameplayModel.TotalPlayTime = (long)player_info.GetField("total_play_time").n;
			PlayerGamestateModel.PlayerGameplayModel.TotalCoinsWon = (long)player_info.GetField("total_won_coins").n;
			PlayerGamestateModel.PlayerGameplayModel.LastCoinsBonusTimestamp = (long)player_info.GetField("last_coins_bonus_awarded_timestamp").n;
			PlayerGamestateModel.PlayerGameplayModel.GamesPlayed = (long)player_info.GetField("games_played").n;
		}

		private void ParsePlayerInventory()
		{
			JSON player_info = gamestateJSON["player_info"];

			// The coin, gold, scratch card and power-up counts are written into the Value of the
			// existing holders rather than replacing the holders themselves.
			PlayerGamestateModel.PlayerInventoryModel.ActiveCue = player_info.GetField("active_cue").str;
			PlayerGamestateModel.PlayerInventoryModel.ActiveTableItems = CreateActiveTableItems(player_info["active_table_items"]);
			PlayerGamestateModel.PlayerInventoryModel.Galsaro.Value = (long)player_info.GetField("coins").n;
			PlayerGamestateModel.PlayerInventoryModel.Gold.Value = (long)player_info.GetField("gift_points").n;
			PlayerGamestateModel.PlayerInventoryModel.ScratchCards.Value = (long)player_info.GetField("scratch_cards_amount").n;
			PlayerGamestateModel.PlayerInventoryModel.PowerUps.Value = (long)player_info.GetField("tricks").n;


            // Cues and table items are replaced as whole lists only when their arrays are present;
            // otherwise the previous lists stay.
            if (gamestateJSON.HasField("player_cues"))
            {
                PlayerGamestateModel.PlayerInventoryModel.Cues = GetItemsAsStringList(gamestateJSON.GetField("player_cues").list);
            }

            if (gamestateJSON.HasField("player_table_items"))
            {
                PlayerGamestateModel.PlayerInventoryModel.TableItems = GetItemsAsStringList(gamestateJSON.GetField("player_table_items").list);
            }
		}

        /// <summary>
        /// Keeps only string entries, in array order, and skips numbers, objects and nulls. For
        /// example, ["a", 3, "b"] yields "a" and "b", and an empty array yields an empty list.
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

		/// <summary>
		/// Reads the four active_* keys of the active_table_items object into a new
		/// ActiveTableItems, which replaces the previous one as a whole.
		/// </summary>
		private ActiveTableItems CreateActiveTableItems(JSON activeTableItemsJSON)
		{
			ActiveTableItems activeTableItems = new ActiveTableItems()
			{
				Cloth = activeTableItemsJSON.GetField("active_cloth").str,
				Frame = activeTableItemsJSON.GetField("active_frame").str,
				Print = activeTableItemsJSON.GetField("active_print").str,
				Set = activeTableItemsJSON.GetField("active_set").str
			};

			return activeTableItems;
		}
		
		private void ParsePlayerGamesStatics()
		{
            // The statistics are cleared only when a games field exists, so a reply without it
            // keeps the old per-game entries.
            if (gamestateJSON.HasField("games")) {
                PlayerGamestateModel.GameStatisticsModel.Clear();

                List<JSON> games = null;

                // The games list may arrive either as an object wrapping its own games array or as
                // a bare array; both shapes are accepted.
                if (gamestateJSON["games"].IsObject && gamestateJSON["games"].HasField("games")) {
                    games = gamestateJSON["games"]["games"].list;
                } else {
                    games = gamestateJSON["games"].list;
                }

                foreach (JSON game in games) {
                    GameTypes gameType = GameTypesHelper.GetTypeEnum(game.GetField("game_id").str);
                    PlayerGamestateModel.GameStatisticsModel.Add(gameType, ParseGames(game));
                }
            }
		}
		
		/// <summary>
		/// Builds a fresh statistics object per game from xp, level, locked, the tables_available
		/// numbers, the user_achievements entries and the nested stats block, all read without
		/// presence checks.
		/// </summary>
		private GameStatisticsModel ParseGames(JSON game)
		{
			GameStatisticsModel gameStatisticsModel = new GameStatisticsModel();
			gameStatisticsModel.Xp = (int)game.GetField("xp").n;
			gameStatisticsModel.Level = (int)game.GetField("level").n;
			gameStatisticsModel.Locked = game.GetField ("locked").b;

			gameStatisticsModel.TablesAvailable = new List<int>();


			foreach(JSON table in game.GetField("tables_available").list){
				gameStatisticsModel.TablesAvailable.Add ((int)table.n);
			}

			gameStatisticsModel.UserAchievements = new List<AchievementModel>() ;

			foreach(JSON achievement in game.GetField("user_achievements").list){
				AchievementModel achievementModelInfo = new AchievementModel (achievement);
				gameStatisticsModel.UserAchievements.Add (achievementModelInfo);
			}

			
			JSON gameStatisticsJson = game.GetField("stats");

			gameStatisticsModel.GamesWon = (int)gameStatisticsJson.GetField("games_won").n;
			gameStatisticsModel.GamesPlayed = (int)gameStatisticsJson.GetField("games_played").n;
			gameStatisticsModel.TournamentsWon = (int)gameStatisticsJson.GetField("tournaments_won").n;
			gameStatisticsModel.TournamentsPlayed = (int)gameStatisticsJson.GetField("tournaments_played").n;
			gameStatisticsModel.DailyWonCoins = (int)gameStatisticsJson.GetField("daily_won_coins").n;

			return gameStatisticsModel;
		}

		private void ParseDailyBonus()
		{
			JSON player_info = gamestateJSON["player_info"];

            // Both the local and the server copies of the last progressive bonus timestamp get the
            // same value, so they agree right after parsing.
            if (player_info.HasField("last_progressive_bonus_awarded_timestamp")) {
                DailyBonusModel.LocalLastProgressiveBonusAwardedTimestamp = (long)player_info["last_progressive_bonus_awarded_timestamp"].n;
                DailyBonusModel.LastProgressiveBonusAwardedTimestamp = (long)player_info["last_progressive_bonus_awarded_timestamp"].n;
            }
		}
	}
}
