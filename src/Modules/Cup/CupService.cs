/*
 * Runs the tournament (cup) channel of the logic server. Incoming messages are routed by ID to
 * handlers that update CupModel and dispatch signals, and outgoing ready, leave and
 * gameplay-report messages are sent from here. A found game is stored on CupModel as a pending
 * location, opponent and round. StartNextMatch uses that pending match only while the app FSM is
 * in MATCHING_CUP_PLAYERS and the table service is fully Connected or Disconnected; it then copies
 * the data into TableConnectionModel, moves the FSM to CONNECT_TO_TABLE and clears the pending
 * fields. CupModel.mainPlayerStillInPlay is set on Connect and cleared when the local player loses
 * a play or the tournament ends.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Logic.Models;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Analytics.Signals;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.Modules.Lobby.Cup;
using Assets.Scripts.Billiards.Modules.Lobby.Cup.Commands;
using Assets.Scripts.Billiards.Modules.Lobby.Cup.Data;
using Assets.Scripts.Common.Helpers;
using Gamedesire.SGS.Applogic;
using Gamedesire.SGS.Events;
using UnityEngine;
using Assets.Scripts.Billiards.App.Helpers;


namespace Assets.Scripts.Billiards.Modules.Cup {
	public class CupService : SgsService {

		#region [Injects]
		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		[Inject]
		public CupModel CupModel { get; set; }

		[Inject]
		public ParsePlayersStatusUpdateSignal ParsePlayersStatusUpdateSignal { get; set; }

		[Inject]
		public NewWinnerInCupSignal NewWinnerInCupSignal { get; set; }
		[Inject]
		public CupGameplayUpdateSignal CupGameplayUpdateSignal { get; set; }
		[Inject]
		public TableConnectionModel TableConnectionModel { get; set; }

		[Inject]
		public AppStateModel AppStateModel { get; set; }

		[Inject]
		public ConfigModel ConfigModel { get; set; }

		[Inject]
		public ShowCupWinnerScreenSignal ShowCupWinnerScreenSignal { get; set; }

		[Inject]
		public TournamentProgressSignal TournamentProgressSignal {get; set;}

		[Inject]
		public LogicConnectionStatusModel LogicConnectionStatusModel { get; set; }

		[Inject]
		public AppsFlyerService AppsFlyerService {get; set;}
		#endregion injects
		/// <summary>
		/// After the base connect, this marks the local player as still in play and reports
		/// Signed_In. OnPlayEnded and OnTournamentEnded clear the flag later.
		/// </summary>
		public override void Connect (string host, string ports, int id, string location, string sid, int gid = 1) {
			Debug.Log("Connect to: " + location);
			base.Connect(host, ports, id, location, sid, gid);
			CupModel.mainPlayerStillInPlay = true;
			TournamentProgressSignal.Dispatch(TournamentProgress.Signed_In);
		}

		public override void Disconnect () {
			base.Disconnect ();
			TournamentProgressSignal.Dispatch(TournamentProgress.Signed_Out);
		}

		/// <summary>
		/// The payload is parsed into JSON once and handed to the handler for its message ID.
		/// Unknown IDs are only logged as a warning.
		/// </summary>
		protected override void HandleOnLogicMessageRecived (object sender, LogicMsgArgs e) {
			String messageId = e.MessageId;
			string dataString = e.Data;

			JSON data = new JSON(dataString);
			Debug.Log ("Cup: " + messageId + " : " + dataString);
			switch(messageId) {
				case "players_status_update":
					OnPlayersStatusUpdate (data);
					break;
				case "tournament_are_you_ready":
					OnTournamentReady (data);
					break;
				case "tournament_game_found":
					OnTournamentGameFound (data);
					break;
				case "play_ended":
					OnPlayEnded (data);
					break;
				case "tournament_gameplay_status_update":
					TournamentGameplayStatusUpdate (data);
					break;
				case "tournament_ended":
					OnTournamentEnded (data);
					break;
				default:
					Debug.LogWarning ("Cup service not hanlded message: " + messageId + " : " + data.Print ());
					break;
			}
		}

		/// <summary>
		/// The match is stored as pending before StartNextMatch is tried. If that call returns
		/// early, the data stays on CupModel so a later StartNextMatch call can still start the
		/// match.
		/// </summary>
		private void OnTournamentGameFound (JSON data) {
			CupModel.nextLocationID = data ["location_id"].str;
			CupModel.nextOpponentID = (int)data ["opponent_id"].n;
			CupModel.round = (int)data ["round"].n;

			StartNextMatch ();

		}
		public void StartNextMatch()
		{
			// An empty nextLocationID means no match is pending, because a started match resets it
			// to string.Empty below.
			if (AppStateModel.FSM.CurrentState != AppStates.MATCHING_CUP_PLAYERS || this.CupModel.nextLocationID == string.Empty)
			{
				return;
			}

			// Any other table-service status leaves the pending match untouched, so a later
			// StartNextMatch call can start it once the status settles.
			if (LogicConnectionStatusModel.TableServiceConnectionStatus == SimpleConnectionStatuses.Disconnected || LogicConnectionStatusModel.TableServiceConnectionStatus == SimpleConnectionStatuses.Connected)
			{
				// The order matters here. TournamentStartEvent reads round, and
				// PrepareTableConnection reads the opponent, location and round; all three are
				// reset to empty or -1 right after.
				TournamentStartEvent();
				PrepareTableConnection();
				AppStateModel.FSM.ChangeState(AppTransitions.CONNECT_TO_TABLE);
				
				this.CupModel.nextLocationID = string.Empty;
				this.CupModel.nextOpponentID = -1;
				this.CupModel.round = -1;
			}
		}

		private void PrepareTableConnection()
		{
			
			TableConnectionModel.OpponentUserID = CupModel.nextOpponentID;
			TableConnectionModel.Location = CupModel.nextLocationID;

			TableConnectionModel.GameType = AppStateModel.RealGameType;

			// The table config is looked up first by the current game and then by the current
			// stake.
			TableConnectionModel.TableConfig = ConfigModel.TableConfigs [AppStateModel.CurrentGame.Value].TableConfigs [AppStateModel.CurrentStake];
			// This is a dictionary indexer, so the opponent must already be in
			// PlayersStatus.Players or a KeyNotFoundException is thrown.
			PlayerInCup op = CupModel.PlayersStatus.Players[CupModel.nextOpponentID];
			TableConnectionModel.OpponentAvatarTexture = op.Avatar;
			TableConnectionModel.OpponentXp = op.UserXP;
			TableConnectionModel.OpponentNick = op.UserName;
			TableConnectionModel.OpponentCountry = op.Country;
			
			TableConnectionModel.TournamentRound = CupModel.round;
			TableConnectionModel.MatchType = MatchTypes.Tournament;
			TableConnectionModel.Reconnect = false;
		}




		private void OnTournamentReady (JSON data) {
			// The server's token is echoed back unchanged through ConfirmReady.
			var token = data.GetField ("token").str;
			ConfirmReady (token);
		}

		/// <summary>
		/// Builds table_location_id, current_player_id and a nested balls object holding balls,
		/// players (player_id, side) and points (player_id, points). Empty lists add no entries.
		/// </summary>
		public void SendGameplayRaport (string tableLocationID, int currentPlayerID, List<int> balls, List<CupReportPlayerInfo> players, List<GameplayPoints> scoreInfo) {
			JSON jBalls = new JSON ();
			foreach (var ball in balls) jBalls.Add (ball);

			JSON jPlayers = new JSON ();
			JSON jPoints = new JSON();

			foreach (var player in players) {
				JSON jp = new JSON ();
				jp.AddField ("player_id", player.PlayerID);
				jp.AddField ("side", player.PlayerSide);
				jPlayers.Add (jp);
			}

			foreach (var score in scoreInfo) {
				JSON points = new JSON();
				points.AddField("player_id", score.PlayerId);
				points.AddField("points", score.Points );
				jPoints.Add(points);
			}
			
			JSON jballs = new JSON ();
			jballs.AddField ("balls", jBalls);
			jballs.AddField ("players", jPlayers);
			jballs.AddField("points", jPoints);

			JSON data = new JSON ();
			data.AddField ("table_location_id", tableLocationID);
			data.AddField ("balls", jballs);
			data.AddField ("current_player_id", currentPlayerID);

			SendMessage ("tournament_gameplay_status_update", data);

		}


		public void SendLeaveMessage () {
			SendMessage ("tournament_user_left", (JSON)null);
		}

		public void ConfirmReady (string token) {
			JSON data = new JSON ();
			data.AddField ("token", token);
			SendMessage ("tournament_user_ready", data);
		}

		#region [LogicEvents]

		private void OnPlayersStatusUpdate (JSON data) {
			//we dispatch PlayersStatus directly
	

			ParsePlayersStatusUpdateSignal.Dispatch (data);

		}

		/// <summary>
		/// Finds the winner's slot for this round; the other player in that slot is the loser.
		/// </summary>
		private void OnPlayEnded (JSON data) {
			int winnerId = (int)data ["winner_id"].n;
			int round = (int)data ["round"].n;
			var ws = new WinnersInCup (winnerId, round);

			SlotInCup slot = CupModel.PlayersStatus.GetSlotWithPlayerID(winnerId, round);
			if (slot != null) {
				
				// Example: a slot with Left 5 and Right 9 and winner 9 gives currentPlayerId 5. If
				// 5 is the local player, the local player is out.
				int currentPlayerId = (slot.LeftPlayerId == winnerId) ? slot.RightPlayerId : slot.LeftPlayerId;
			
				if (currentPlayerId == PlayerGamestateModel.PlayerSocialModel.ID)
				{
					CupModel.mainPlayerStillInPlay = false;
				}
			}
      
			// The winner is recorded and broadcast even when no matching slot is found.
			CupModel.PlayersStatus.Winners.Add (ws);
			NewWinnerInCupSignal.Dispatch (ws);
		}

		private void TournamentGameplayStatusUpdate (JSON data) {
			var id = (int)data ["current_player_id"].n;
			var round = (int)data ["round"].n;
			List<int> sides = new List<int>();
			List<int> players = new List<int>();

			// balls.players is read directly, while balls.balls and balls.points fall back to
			// empty lists when absent.
			foreach (var x in data["balls"]["players"].list)
			{
				sides.Add((int)x["side"].n);
				players.Add((int)x["player_id"].n);
			}
			
			List<int> balls = new List<int>();
			if (data ["balls"].HasField("balls") && data["balls"]["balls"].list != null ) foreach ( var x in data["balls"]["balls"].list) balls.Add((int)x.n);



			List<GameplayPoints> scores = new List<GameplayPoints>();

			if (data["balls"]["points"] != null && data["balls"]["points"].list != null)
			{
				foreach (var x in data["balls"]["points"].list) { 
					var p = new GameplayPoints();
					p.PlayerId = (int)x["player_id"].n;
					p.Points = (int)x["points"].n;
					scores.Add(p);
				}
			}

			GameplayInCup gameplayStatus;
			// For snooker the subclass remaps ball numbers in its constructor; every other game
			// keeps the numbers as sent.
			if(AppStateModel.CurrentGame == GameTypes.Snooker) {
				gameplayStatus = new SnookerGameplayInCup(id, round, balls.ToArray(), players.ToArray(), sides.ToArray(), scores.ToArray());
			} else {
				gameplayStatus =  new GameplayInCup(id, round, balls.ToArray(), players.ToArray(), sides.ToArray(), scores.ToArray());
			}
			//dispatching gameplay state to update cup tree ui
			CupGameplayUpdateSignal.Dispatch (gameplayStatus);

			// The status is stored after the UI dispatch. It is dropped if no slot in that round
			// holds current_player_id.
			CupModel.PlayersStatus.SetStatusForSlot (gameplayStatus);


		}

		private void OnTournamentEnded (JSON data) {
			// Any tournament end takes the local player out of play. The winner screen is shown
			// only when the winner ID is the local player's.
			CupModel.mainPlayerStillInPlay = false;

			int winnerId = (int)data ["winner_id"].n;

			if (PlayerGamestateModel.PlayerSocialModel.ID == winnerId) {
				ShowCupWinnerScreenSignal.Dispatch ();
			}
		}
		#endregion [LogicEvents]

		public override SgsIdentities Identity {
			get {
				return SgsIdentities.CupService;
			}
		}

		private void TournamentStartEvent() {
			// Only round 0 reports Started. This runs before StartNextMatch resets round to -1.
			if(CupModel.round == 0) {
				TournamentProgressSignal.Dispatch(TournamentProgress.Started);
			}
		}
	}
}
