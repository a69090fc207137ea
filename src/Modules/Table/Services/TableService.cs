/*
 * Bridges the billiards table and the game server. Outgoing Send methods pack cue, answer, chat
 * and ball data with the current game and move ids and send them under fixed message names.
 * HandleOnLogicMessageRecived routes each incoming message id to a handler that updates the
 * injected models, feeds the physics engine or dispatches a signal. TableModel.GameMoveId is
 * shared state: incoming ball_positions and ball_logic messages set it, outgoing messages stamp
 * it, and cue_position updates apply aiming details only when they match it. The first
 * ball_positions message also sets a private flag that gates turn signals.
 */
using Assets.Scripts.Billiards.App.GenericRequest;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Billiards.Modules.Table.SignalsData;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using DG.Tweening.Core;
using Gamedesire.SGS.Events;
using Gamedesire.SGS.MessageParameters;
using UnityEngine;
using UnityEngine.Networking.Match;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Billiards.Modules.Table.Services
{
    public class TableService : SgsService
    {
        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }

        [Inject]
        public CueModel CueModel { get; set; }

        [Inject]
        public TableModel TableModel { get; set; }

        [Inject]
        public EndTurnSignal EndPreviousTurn { get; set; }

        [Inject]
        public StartTurnSignal PlayerTurn { get; set; }

        [Inject]
        public AfterShootSignal AfterShootSignal { get; set; }

        [Inject]
        public BallsPositionImportedSignal BallsPositionImported{ get; set; }

        [Inject]
        public DragModel DragModel { get; set; }

        [Inject]
        public PowerUpModel PowerUpModel { get; set; }

        [Inject]
        public PositionBallSignal PositionBall { get; set; }

        [Inject]
        public LogicStatusSignal LogicStatusSignal { get; set; }

        [Inject]
        public BallsPositionSignal BallsPositionSignal{ get; set; }

        [Inject]
        public PlayerProfileUpdatedSignal PlayerProfileUpdatedSignal { get; set; }

        [Inject]
        public RematchResponseSignal RematchResponseSignal { get; set; }

        [Inject]
        public ParseGameResultsSignal ParseGameResultsSignal { get; set; }

        [Inject]
        public PlayerConcedeSignal PlayerConcede { get; set; }

        [Inject]
        public DisplayChatMessage DisplayChatMessage { get; set; }

        /// <summary>
        /// Stays false until the first ball_positions message arrives. While it is false, OnStatus
        /// records the turn owner but dispatches neither the end-turn nor the start-turn signal.
        /// Nothing in this class sets it back to false.
        /// </summary>
        private bool IsPhysicsInitialized;

        /// <summary>
        /// Sends the current aim as table_cue_move. Alpha and the hit offsets are negated here and
        /// negated again in OnCuePostion, so a value round-trips unchanged; for example DesiredX
        /// 0.3 goes out as ball_hit_x -0.3 and comes back as 0.3. Force is sent under both force
        /// and spin_force, and OnCuePostion reads spin_force back into Force.
        /// </summary>
        public void SendCueAlpha()
        {
            JSON data = new JSON();
            data.AddField("game_id", TableModel.GameId);
            data.AddField("game_move_id", TableModel.GameMoveId);
            data.AddField("alpha", -CueModel.Alpha);
            data.AddField("force", (double)CueModel.Force);
            data.AddField("spin_force", (double)CueModel.Force);
            data.AddField("ang", CueModel.Angle);
            data.AddField("ball_hit_x", -(double)CueModel.DesiredX);
            data.AddField("ball_hit_y", -(double)CueModel.DesiredY);

            // Power-up keys are added only when active. OnCuePostion treats the mere presence of a
            // key as true, so an inactive power-up must be left out rather than sent as false.
            if ((bool)PowerUpModel.LaserSightActive)
            {
                data.AddField("extra_ruler", (bool)PowerUpModel.LaserSightActive);
            }
            if ((bool)PowerUpModel.MegaspinActive)
            {
                data.AddField("extra_spin", (bool)PowerUpModel.MegaspinActive);
            }
            if ((bool)PowerUpModel.PowerShotActive)
            {
                data.AddField("extra_power", (bool)PowerUpModel.PowerShotActive);
            }

            SendMessage("table_cue_move", data);
        }

        public void SendPlayerProfileUpdated()
        {
            SendMessage("player_profile_updated", (JSON)null);
        }

        public void SendChatMessage(int sender_id, string message_id)
        {
            JSON data = new JSON();
            data.AddField("sender_id", sender_id);
            data.AddField("message_id", message_id);
            SendMessage("chat_message", data);
        }

        /// <summary>
        /// A string payload cannot take AddField, so the physics engine merges the game and move
        /// ids into it before sending. SendShoot and SendBallLogic do the same.
        /// </summary>
        public void SendBallPosition(string rawPosition)
        {
            rawPosition = PhysicsEngine.AddExternalParams(rawPosition, TableModel.GameId, TableModel.GameMoveId);
            SendMessage("ball_position", rawPosition);
        }

        public void SendShoot(string strikeParams)
        {
            strikeParams = PhysicsEngine.AddExternalParams(strikeParams, TableModel.GameId, TableModel.GameMoveId);
            SendMessage("table_cue_hit", strikeParams);
        }

        public void SendBallLogic(string descriptionJson)
        {
            descriptionJson = PhysicsEngine.AddExternalParams(descriptionJson, TableModel.GameId, TableModel.GameMoveId);
            SendMessage("ball_logic", descriptionJson);
        }
        public void SendTimeout()
        {
            SendMessage("timeout", (JSON)null);
        }

        /// <summary>
        /// Sends the same answer message as SendAnswer with group fixed at 0, so SendSelectHole(3)
        /// equals SendAnswer(0, 3).
        /// </summary>
        public void SendSelectHole(int pocketID)
        {
            JSON data = new JSON();
            data.AddField("game_id", TableModel.GameId);
            data.AddField("game_move_id", TableModel.GameMoveId);
            data.AddField("group", 0);
            data.AddField("answer", pocketID);
            SendMessage("answer", data);
        }

        public void SendAnswer(int group, int answer)
        {
            JSON data = new JSON();
            data.AddField("game_id", TableModel.GameId);
            data.AddField("game_move_id", TableModel.GameMoveId);
            data.AddField("group", group);
            data.AddField("answer", answer);
            SendMessage("answer", data);
        }

        /// <summary>
        /// The immediately value is passed through as an int in the surrender message.
        /// </summary>
        public void SendPlayerConcede(int immediately)
        {
            JSON data = new JSON();
            data.AddField("immediately", immediately);
            SendMessage("surrender", data);
        }

        /// <summary>
        /// Parses the payload once and routes it by message id. The ball and cue handlers receive
        /// the raw string instead, because they pass it on unchanged to the physics engine or to
        /// signals. Unknown ids are only logged as warnings.
        /// </summary>
        protected override void HandleOnLogicMessageRecived(object sender, LogicMsgArgs e)
        {
            string messageId = e.MessageId;
            string stringData = e.Data;

            JSON data = new JSON(stringData);

            Debug.Log("Table: " + messageId + " : " + stringData);
            switch (messageId)
            {
                case "ball_positions":
                    OnBallPostions(stringData);
                    break;

                case "ball_position":
                    OnBallPosition(stringData);
                    break;

                case "cue_position":
                    OnCuePostion(stringData);
                    break;

                case "status":
                    OnStatus(data);
                    break;

                case "logic_status":
                    OnLogicStatus(data);
                    break;

                case "ball_logic":
                    OnBallLogic(data);
                    break;

                case "game_start":
                    OnGameStart(data);
                    break;

                case "player_profile_updated":
                    OnPlayerProfileUpdated(data);
                    break;

                case "chat_message":
                    OnChatMessage(data);
                    break;

                case "table_to_player_after_reconnect_data":
                    OnTableAfterReconnectMessage(data);
                    break;

                case "rematch":
                    OnRematch(data);
                    break;

                case "results":
                    OnResults(data);
                    break;

                default:
                    Debug.LogWarning("Table service not hanlded message: " + data.Print());
                    break;
            }
        }

        /// <summary>
        /// The sender id arrives as a JSON number and is cast to int before the chat signal is
        /// dispatched.
        /// </summary>
        private void OnChatMessage(JSON data)
        {
            int sender_id = (int)data["sender_id"].n;
            string message_id = data["message_id"].str;

            DisplayChatMessage.Dispatch(sender_id, message_id);
        }

        /// <summary>
        /// Handles a remote ball drag, ignoring messages without ball_id. Otherwise it raises the
        /// drag flag and dispatches the ball id, a Vector2 built from x and y, and the raw message
        /// together. OnCuePostion lowers the flag again.
        /// </summary>
        private void OnBallPosition(string messageParams)
        {
            JSON data = new JSON(messageParams);
            if (data.HasField("ball_id"))
            {
                DragModel.IsBallBeingDragged.Value = true;
                int ball_id = (int)data["ball_id"].n;
                double x = data["x"].n;
                double y = data["y"].n;
                PositionBall.Dispatch(ball_id, new Vector2((float)x, (float)y), messageParams);
            }
        }

        /// <summary>
        /// Applies a full ball layout. StartingBalls keeps the first layout seen, so later messages
        /// do not overwrite it, unlike the reconnect handler. The raw message is dispatched before
        /// the physics engine is updated. The flag that unlocks turn signals is set even when the
        /// message has no balls.
        /// </summary>
        private void OnBallPostions(string messageParams)
        {
            JSON data = new JSON(messageParams);
            if (TableModel.StartingBalls == null)
            {
                TableModel.StartingBalls = data["balls"];
            }
            BallsPositionSignal.Dispatch(messageParams);
            IsPhysicsInitialized = true;
            TableModel.GameMoveId = (int)data["game_move_id"].n;
            if (data.HasField("balls"))
            {
                PhysicsEngine.SetBallPositions(messageParams);
                // Listeners of BallsPositionImported run 0.1 seconds after the layout is loaded,
                // measured in unscaled time because of the true argument.
                DOVirtual.DelayedCall(0.1f, () => BallsPositionImported.Dispatch(), true);
            }
        }

        /// <summary>
        /// Applies a remote cue update. Alpha, force and a strike are applied whatever the move id;
        /// aim offsets and power-ups are applied only when game_move_id equals the current one.
        /// Example: with GameMoveId 8, a message for move 7 with hit 1 still strikes, but its
        /// ball_hit_x is ignored.
        /// </summary>
        private void OnCuePostion(string messageParams)
        {
            JSON data = new JSON(messageParams);
            DragModel.IsBallBeingDragged.Value = false;
            int game_move_id = (int)data["game_move_id"].n;
            if (data.HasField("alpha"))
            {
                CueModel.Alpha = -data.GetField("alpha").n;
            }
            if (data.HasField("spin_force"))
            {
                CueModel.Force.Value = data["spin_force"].n;
            }
            // Only a hit value of exactly 1 triggers the strike. The physics engine gets the raw
            // message, and AfterShootSignal follows it.
            if (data.HasField("hit") && ((int)data["hit"].n) == 1)
            {
                PhysicsEngine.Strike(messageParams);
                AfterShootSignal.Dispatch();
            }
            if (game_move_id == TableModel.GameMoveId)
            {
                if (data.HasField("ball_hit_x"))
                {
                    CueModel.DesiredX.Value = -data["ball_hit_x"].n;
                }
                if (data.HasField("ball_hit_y"))
                {
                    CueModel.DesiredY.Value = -data["ball_hit_y"].n;
                }
                // The presence of each key switches its power-up on and absence switches it off,
                // matching how SendCueAlpha writes them.
                PowerUpModel.LaserSightActive.Value = data.HasField("extra_ruler");
                PowerUpModel.MegaspinActive.Value = data.HasField("extra_spin");
                PowerUpModel.PowerShotActive.Value = data.HasField("extra_power");
            }
        }

        /// <summary>
        /// Updates turn timing and ownership. The old times are captured first only so the log can
        /// show them next to the new ones.
        /// </summary>
        private void OnStatus(JSON data)
        {
            int current_player = (int)data["current_player"].n;
            MoveModes move_mode = (MoveModes)(int)data["move_mode"].n;
            long lastCurrentTime = TableModel.LastMoveStartTime;
            long lastServerCurrentTime = TableModel.ServerCurrentTime;

            // Entering Wait ends the previous turn, but only once ball positions have arrived.
            if (move_mode == MoveModes.Wait &&
            IsPhysicsInitialized)
            {
                EndPreviousTurn.Dispatch();
            }

            TableModel.LastMoveStartTime = (long)data["last_move_start_time"].n;
            TableModel.ServerCurrentTime = (long)data["server_current_time"].n;
            Debug.Log("Last start: " + lastCurrentTime + "\nlast current server: " + lastServerCurrentTime +
                    "\n start: " + TableModel.LastMoveStartTime + "\n current: " + TableModel.ServerCurrentTime);

            // PlayerConcede receives true when the resigning side equals the local player's side,
            // as set by game_start or a reconnect message.
            if (data.HasField("side_resigned"))
            {
                int side_resigned = (int)data["side_resigned"].n;
                TableModel.SideResigned.Value = side_resigned;
                PlayerConcede.Dispatch(TableModel.PlayerSide == side_resigned);
            }

            // The turn owner is stored for Wait and for move mode value 0. The start-turn signal
            // additionally needs ball positions to have arrived.
            if (move_mode == MoveModes.Wait || (int)move_mode == 0)
            {
                TableModel.PlayerTurnID.Value = current_player;
                if (IsPhysicsInitialized)
                {
                    PlayerTurn.Dispatch(current_player);
                }
            }
        }

        /// <summary>
        /// Copies each listed logic_status key into a LogicStatusSignalData and dispatches it.
        /// Flags become true when their value is above 0, except last_move_was_select_ball, which
        /// is true for any non-zero value.
        /// </summary>
        private void OnLogicStatus(JSON data)
        {
            LogicStatusSignalData signalData = new LogicStatusSignalData();
            signalData.GameId = (int)data["game_id"].n;
            signalData.GameMoveId = (int)data["game_move_id"].n;
            signalData.PlayerBalls0 = (EBallType)(int)data["player_balls_0"].n;
            signalData.PlayerBalls1 = (EBallType)(int)data["player_balls_1"].n;
            signalData.SelectHole = (int)data["select_hole"].n;
            signalData.SelectedHoleId = (int)data["selected_hole_id"].n;
            signalData.Player0Points = (int)data["points_0"].n;
            signalData.Player0PointsBreak = (int)data["points_break_0"].n;
            signalData.Player1Points = (int)data["points_1"].n;
            signalData.Player1PointsBreak = (int)data["points_break_1"].n;
            signalData.SelectedBallId = (int)data["selected_ball_id"].n;
            signalData.SelectBall = (int)data["select_ball"].n > 0;
            signalData.PlayColorBall = (int)data["play_color_ball"].n > 0;
            signalData.LowerBall = (int)data["lower_ball_id"].n;
            signalData.LastMoveWasSelectBall = (int)data["last_move_was_select_ball"].n != 0;
            signalData.IsWhiteInHand = (int)data["white_in_hand"].n > 0;
            signalData.EventID = (int)data["event"].n;
            signalData.EventSide = (int)data["event_side"].n;
            signalData.CanPushOut = (int)data["can_push_out"].n > 0;
            signalData.PushOut = (int)data["push_out"].n > 0;
            signalData.Question = (int)data["question"].n > 0;
            signalData.RepeatShortLocked = (int)data["repeat_shot_locked"].n > 0;
            signalData.FreeBall = (int)data["free_ball"].n > 0;
            // Only the first element of the touching_ball_map array is kept; the same holds for
            // final_can_nominate_ball_map below.
            signalData.TouchingBallMap = (int)data["touching_ball_map"][0].n;
            signalData.NominatedBall = (int)data["nominated_ball_id"].n;
            signalData.CanNominateBallBitMask = (int)data["final_can_nominate_ball_map"][0].n;

            LogicStatusSignal.Dispatch(signalData);
        }

        /// <summary>
        /// Only the move id is taken from a ball_logic message; nothing else in it is read here.
        /// </summary>
        private void OnBallLogic(JSON data)
        {
            TableModel.GameMoveId = (int)data["game_move_id"].n;
        }

        private void OnGameStart(JSON data)
        {
            TableModel.PlayerSide = (int)data["player_side"].n;
        }

        private void OnPlayerProfileUpdated(JSON data)
        {
            PlayerProfileUpdatedSignal.Dispatch();
        }

        /// <summary>
        /// Only the status string of a rematch message is forwarded.
        /// </summary>
        private void OnRematch(JSON data)
        {
            var result = data["status"].str;

            RematchResponseSignal.Dispatch(result);
        }

        /// <summary>
        /// The whole results JSON goes to ParseGameResultsSignal without further parsing here.
        /// </summary>
        private void OnResults(JSON data)
        {
            ParseGameResultsSignal.Dispatch(data);
        }

        /// <summary>
        /// Unlike OnBallPostions, this overwrites StartingBalls unconditionally. Because the value
        /// is then non-null, a ball_positions message arriving afterwards leaves it in place.
        /// </summary>
        private void OnTableAfterReconnectMessage(JSON data)
        {
            TableModel.StartingBalls = data["balls"];
            TableModel.PlayerSide = (int)data["player_side"].n;
        }

        public override SgsIdentities Identity
        {
            get { return SgsIdentities.TableService; }
        }
    }
}
