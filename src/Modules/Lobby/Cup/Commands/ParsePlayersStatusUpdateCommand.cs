/*
 * Merges a JSON cup status update into the shared cup model and then notifies listeners. Execute
 * parses winners, then players, then bracket slots, each updating the model's player-status
 * collections in place. The signal is dispatched only if all three steps finish without throwing.
 * Any exception is logged with the full payload and swallowed, so sections parsed before the
 * failure stay applied while no signal is sent.
 */
using System;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Cup;
using Assets.Scripts.Billiards.Modules.Lobby.Cup.Data;
using Assets.Scripts.Billiards.Modules.Table.Model;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Commands
{
	internal class ParsePlayersStatusUpdateCommand : Command {
		[Inject]
		public JSON Data { get; set; }

		[Inject]
		public CupModel CupModel { get; set; }

		[Inject]
		public PlayersStatusUpdateSignal PlayersStatusUpdateSignal { get; set; }

		[Inject]
		public ConfigModel ConfigModel { get; set; }

		[Inject]
		public AppStateModel AppStateModel { get; set; }

		public override void Execute() {
			try {
				ParseWinnersInCup(Data["winners"]);
				ParsePlayersInCup(Data["players"]);
				ParseSlotInCup(Data["cup"]);
				PlayersStatusUpdateSignal.Dispatch();
			} catch (Exception e) {
				Debug.LogWarningFormat("Exception: {0} \nData: {1}", e.Message, Data.Print(true));
			}
		}

		private void ParseWinnersInCup(JSON data) {
			foreach (var winner in data.list) {
				// Numeric JSON fields are read as numbers and cast to int, so a value like 3.7
				// becomes 3.
				int winnerId = (int) winner["winner_id"].n;
				int roundId = (int) winner["round_id"].n;

				WinnersInCup winnerData = new WinnersInCup(winnerId, roundId);
				// Whether a winner entry is added or skipped is decided by CheckAddWinners on the
				// model.
				CupModel.PlayersStatus.CheckAddWinners(winnerData);
			}
		}

		private void ParsePlayersInCup(JSON data) {
			foreach (var player in data.list) {
				PlayerInCup playerRes;
				int userId = (int) player["user_id"].n;
				// Players are keyed by user id, and a known player's existing object is updated in
				// place rather than replaced.
				if (CupModel.PlayersStatus.Players.ContainsKey(userId)) {
					playerRes = CupModel.PlayersStatus.Players[userId];
				}
				else {
					playerRes = new PlayerInCup();
					playerRes.UserId = userId;
					CupModel.PlayersStatus.Players.Add(playerRes.UserId, playerRes);

					playerRes = CupModel.PlayersStatus.Players[userId];
				}

				int userXP = (int) player["user_xp"].n;
				// Level is derived from the raw XP using the XP requirements for the game
				// currently set in the app state.
				int userLevel = LevelHelper.CalculateLevel(userXP, ConfigModel.TableXPRequired[AppStateModel.CurrentGame.Value]);
				playerRes.UserLevel = userLevel;
				playerRes.UserXP = userXP;

				playerRes.UserGamesWon = (int) player["user_games_won"].n;
				playerRes.UserGamesPlayed = (int) player["user_games_played"].n;
				playerRes.UserTotalWonCoins = (int) player["user_total_won_coins"].n;
				playerRes.ImgUrl = player["img_url"].str;
				playerRes.UserName = player["user_name"].str;
				playerRes.Country = player["country"].str;
				playerRes.Connected = player["connected"].b;
			}
		}

		private void ParseSlotInCup(JSON data) {
			foreach (var slot in data.list) {
				int round = (int)slot["round"].n;
				int row = (int)slot["row"].n;

				// Slots are identified by the pair of round and row; an unmatched pair gets a new
				// slot appended before its player ids are set.
				SlotInCup slotRes = GetSlot(round, row);

				if (slotRes == null) {
					slotRes = new SlotInCup();
					slotRes.Round = round;
					slotRes.Row = row;
					CupModel.PlayersStatus.Cups.Add(slotRes);
				}

				slotRes.LeftPlayerId = (int)slot["left_player_id"].n;
				slotRes.RightPlayerId = (int)slot["right_player_id"].n;
			}
		}

		/// <summary>
		/// Linear search that returns the first slot matching both round and row, or null when none
		/// does.
		/// </summary>
		private SlotInCup GetSlot(int round, int row) {
			foreach (SlotInCup elementSlot in CupModel.PlayersStatus.Cups) {
				if (elementSlot.Round == round && elementSlot.Row == row)
					return elementSlot;
			}

			return null;
		}
	}
}
