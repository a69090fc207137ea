/*
 * Builds a gameplay status report for the cup service and sends it, but only when the local player
 * holds the turn. Both players' IDs with their ball sides always go in. The ids of balls still on
 * the table are listed only for normal pool or snooker, and point totals only for snooker, so
 * other game types send those lists empty.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Cup;
using Assets.Scripts.Billiards.Modules.Lobby.Cup.Data;
using Assets.Scripts.Billiards.Modules.Table.Model;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Commands
{
	public class RaportGameplayStatusUpdateCommand : Command {
		[Inject]
		public AppStateModel AppStateModel { get; set; }

		[Inject]
		public PlayerGamestateModel GamestateModel { get; set; }

		[Inject]
		public TableConnectionModel ConnectionModel { get; set; }

		[Inject]
		public TableModel TableModel { get; set; }

		[Inject]
		public PhysicsEngine PhysicsEngine { get; set; }

		[Inject]
		public CupService CupService { get; set; }

		public override void Execute() {
			// Nothing is sent unless TableModel says it is this client's turn.
			if (!TableModel.IsMyTurn())
				return;

			List<int> remainingBallIds = new List<int>();
			List<CupReportPlayerInfo> players = new List<CupReportPlayerInfo>();

			players.Add(new CupReportPlayerInfo { PlayerID = GamestateModel.PlayerSocialModel.ID, PlayerSide = (int)TableModel.PlayerBalls });
			players.Add(new CupReportPlayerInfo { PlayerID = ConnectionModel.OpponentUserID, PlayerSide = (int)TableModel.OpponentBalls });

			if (IsCupAvailable()) {
				// The loop starts at index 1, so the ball at index 0 is never listed, and the
				// index itself is the id sent. For example, with 16 balls and only indices 3 and 9
				// under the table, ids 1-2, 4-8 and 10-15 are reported.
				for (int ballId = 1; ballId < PhysicsEngine.Balls.Count; ballId++) {
					bool ballOnTable = !PhysicsEngine.Balls[ballId].IsUnderTable;
					if (ballOnTable) {
						remainingBallIds.Add(ballId);
					}
				}
			}

			List<GameplayPoints> points = new List<GameplayPoints>();
			if (AppStateModel.CurrentGame != null) {
				if (AppStateModel.CurrentGame.Value == GameTypes.Snooker) {
					points.Add(new GameplayPoints { PlayerId = GamestateModel.PlayerSocialModel.ID, Points = (int)TableModel.UserPoints });
					points.Add(new GameplayPoints { PlayerId = ConnectionModel.OpponentUserID, Points = (int)TableModel.OpponentPoints });
				}
			}

			CupService.SendGameplayRaport(ConnectionModel.Location, (int)TableModel.PlayerTurnID, remainingBallIds, players, points);
		}

		/// <summary>
		/// True only when the current game is set and is either normal pool or snooker.
		/// </summary>
		public bool IsCupAvailable()
		{
			bool isNormalPool = AppStateModel.CurrentGame != null && AppStateModel.CurrentGame == GameTypes.Normal;
			bool isSnooker = AppStateModel.CurrentGame != null && AppStateModel.CurrentGame == GameTypes.Snooker;

			bool isAppropriateGame = isNormalPool || isSnooker;

			return isAppropriateGame;
		}
	}
}
