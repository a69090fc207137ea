/*
 * Fills the player and opponent result models from a game-results JSON object. winner_id decides
 * who won, and each key under stats is routed by comparing it with the local player's ID.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Table.Model;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
	public class ParseGameResultsCommand : Command
	{
		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { set; get; }

		[Inject]
		public GameResultsModel GameResultsModel { set; get; }

		[Inject]
		public JSON Data { get; set; }

		public override void Execute ()
		{
			ParseGameResults(Data);
		}

		private void ParseGameResults(JSON data)
		{
			var PlayerId = PlayerGamestateModel.PlayerSocialModel.ID;
			var winner_id = (int)data["winner_id"].n;
			// Any winner_id other than the local player's ID counts as an opponent win.
			var didPlayerWin = ((winner_id == PlayerId) ? true : false);

			GameResultsModel.PlayerResultsModel.IsWinner = didPlayerWin;
			GameResultsModel.OpponentResultsModel.IsWinner = !didPlayerWin;

			foreach (string id in data["stats"].keys)
			{
				// Keys are compared as strings against PlayerId.ToString(). Every key that does
				// not match writes into the opponent model, so a later non-matching key overwrites
				// an earlier one.
				var playerGameResultsModel = (id == PlayerId.ToString()) ? GameResultsModel.PlayerResultsModel : GameResultsModel.OpponentResultsModel;
				ParsePlayerStats(playerGameResultsModel, data["stats"][id]);
			}
		}

		private void ParsePlayerStats(PlayerGameResultsModel playerGameResultsModel, JSON playerStats)
		{
			playerGameResultsModel.BallsPocketed = ParseInt(playerStats["balls_potted"]);
			playerGameResultsModel.LongestRun = ParseInt(playerStats["longest_run"]);
			playerGameResultsModel.Fouls = ParseInt(playerStats["faults_count"]);
			// Only a value of exactly 1 marks the player as conceded, and a null field parses to
			// 0, so it reads as false.
			playerGameResultsModel.PlayerConceded = (ParseInt(playerStats["resigned"]) == 1) ? true : false;
			playerGameResultsModel.Points = ParseInt(playerStats["points"]);
			playerGameResultsModel.MaxBreak = ParseInt(playerStats["max_break"]);
		}

		private int ParseInt(JSON objectToCheck)
		{
			// Returns 0 when the field is null. Otherwise the JSON number is cast to int, which
			// truncates, so 12.9 becomes 12.
			return (objectToCheck == null) ? 0 : (int)objectToCheck.n;
		}
	}
}
