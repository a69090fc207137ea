using strange.extensions.command.impl;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.SignalsData;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Table.Notifications;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Billiards.Modules.Table.SignalsData;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
	class HandleLogicStatusCommand : Command
	{
		public HandleLogicStatusCommand()
		{
		}

		[Inject]
		public StateInTable StateInTable { get; set; }

		[Inject]
		public LogicStatusSignalData LogicStatusData { get; set; }

		[Inject]
		public TableModel TableModel { get; set; }

		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		[Inject]
		public PocketDeclarationModel PocketDeclarationModel { get; set; }

		[Inject]
		public StrengthMetterModel StrengthMetterModel { get; set; }

		[Inject]
		public DragModel DragModel { get; set; }

		[Inject]
		public AppStateModel AppStateModel { get; set; }

		[Inject]
		public NotificationSignal NotificationSignal { get; set; }

		[Inject]
		public BlackBallPickColorSignal BlackBallPickColorSignal { get; set; }

		[Inject]
		public PushoutSignal PushoutSignal { get; set; }

		[Inject]
		public AfterPushoutSignal AfterPushoutSignal { get; set; }

		[Inject]
		public SnookerFaulSignal SnookerFaulSignal { get; set; }

		public override void Execute()
		{
			if (StateInTable.TableState != TableStates.Simulation)
			{
				UpdateTableModel();
				updatePocketDeclarationModel();
				updateStrengthMetterModel();
				updateDragModel();
				prepareNotification();
			}
		}

		void UpdateTableModel()
		{
			TableModel.GameId = LogicStatusData.GameId;
			TableModel.GameMoveId = LogicStatusData.GameMoveId;
			TableModel.PlayerBalls = TableModel.PlayerSide == 0 ? LogicStatusData.PlayerBalls0 : LogicStatusData.PlayerBalls1;
			TableModel.OpponentBalls = TableModel.PlayerSide == 0 ? LogicStatusData.PlayerBalls1 : LogicStatusData.PlayerBalls0;
			TableModel.Pushout = LogicStatusData.PushOut;
			TableModel.BallsThatCanBeNominated = LogicStatusData.CanNominateBallBitMask;
			TableModel.FreeBall = LogicStatusData.FreeBall;
			TableModel.SelectBall.Value = LogicStatusData.SelectBall;
			TableModel.LowerBall = LogicStatusData.LowerBall;
			TableModel.UserPointsBreak = TableModel.PlayerSide == 0 ? LogicStatusData.Player0PointsBreak : LogicStatusData.Player1PointsBreak;
			TableModel.OpponentPointsBreak = TableModel.PlayerSide == 0 ? LogicStatusData.Player1PointsBreak : LogicStatusData.Player0PointsBreak;
			TableModel.UserPoints.Value = TableModel.PlayerSide == 0 ? LogicStatusData.Player0Points : LogicStatusData.Player1Points;
			TableModel.OpponentPoints.Value = TableModel.PlayerSide == 0 ? LogicStatusData.Player1Points : LogicStatusData.Player0Points;
			TableModel.BallsThatAreTouching = LogicStatusData.TouchingBallMap;

			// If it's 9 ball we want to respect the ball selected by the player, not red ball
			if (AppStateModel.CurrentGame.Value == GameTypes.Billiard9)
			{
				if (LogicStatusData.PushOut)
				{
					// When playing pushout we want to know which be is selected in case the next player
					// Has to make a desition in case this player fouls. Otherwise, we keep the targeted ball at minus one.
					TableModel.TargetedBall.Value = -1;
				}
				else
				{
					TableModel.TargetedBall.Value = LogicStatusData.SelectedBallId;
				}
			}
			else if (PlayerShouldPotRedBall())
			{
				if (LogicStatusData.SelectBall)
				{
					TableModel.TargetedBall.Value = 0 /*thats the red ball index*/;
				}
				else if (LogicStatusData.NominatedBall >= 0)
				{
					// on Snooker we want to highlight the color ball, I belive its better to keep
					// SelectedBallId as diferent for red and color ball respectively
					TableModel.TargetedBall.Value = LogicStatusData.NominatedBall;
				}
				else
				{
					TableModel.TargetedBall.Value = -1;
				}
			}
			else if (LogicStatusData.SelectBall)
			{
				TableModel.TargetedBall.Value = 0 /*thats the red ball index*/;
			}
			else if (LogicStatusData.LowerBall > 0 && LogicStatusData.LowerBall < 7 && !LogicStatusData.LastMoveWasSelectBall)
			{
				// We need to check if LogicStatusData.LastMoveWasSelectBall becouse when placing the ball in Hand
				// the SelectedBallId is by default the lower ball. We shouldn't highlight the lowerball unless SelectedBallId
				// becomes a valid ball.
				TableModel.TargetedBall.Value = LogicStatusData.LowerBall;
			}
			else if (LogicStatusData.LastMoveWasSelectBall && TableModel.FreeBall)
			{
				//This happens only at 9 ball when playing in hand. The player is expected to place the white anywhere on the table
				//wait for that and then only then nominate the next ball. 
				if (TableModel.IsMyTurn()) //This is important to avoid showing locally a highlighted ball for your opponent.
				{
					TableModel.TargetedBall.Value = TableModel.LastSelectedBall; //This will make the lowest ball blink with regular color.
				}
				else
				{
					TableModel.TargetedBall.Value = LogicStatusData.NominatedBall;
				}
			}
			else
			{
				TableModel.TargetedBall.Value = LogicStatusData.SelectedBallId;
			}
		}

		bool PlayerShouldPotRedBall()
		{
			return LogicStatusData.PlayColorBall == false;
		}

		void updatePocketDeclarationModel()
		{
			PocketDeclarationModel.SelectHole.Value = (LogicStatusData.SelectHole == 1 && TableModel.IsMyTurn());
			PocketDeclarationModel.SelectedHoleID.Value = LogicStatusData.SelectedHoleId;
		}

		void updateStrengthMetterModel()
		{
			if (TableModel.IsMyTurn() && (LogicStatusData.SelectBall || LogicStatusData.SelectHole == 1 || LogicStatusData.Question || LogicStatusData.CanPushOut))
				StrengthMetterModel.IsActive.Value = false;
			else
				StrengthMetterModel.IsActive.Value = true;
		}

		void updateDragModel()
		{
			DragModel.IsBallBeingDragged.Value = false;

			DragModel.DisplayIndicator.Value = DragModel.CanDrag.Value = LogicStatusData.IsWhiteInHand && TableModel.IsMyTurn();

			if (LogicStatusData.IsWhiteInHand && TableModel.IsMyTurn())
			{
                DragModel.CanDrag.Value = LogicStatusData.IsWhiteInHand;
            }
		}

		void prepareNotification()
		{
			var notificationType = (NotificationTypes)LogicStatusData.EventID;

			if (!TableModel.IsMyTurn() || !PocketDeclarationModel.SelectHole)
			{
				NotificationSignal.Dispatch(notificationType, LogicStatusData.EventSide, LogicStatusData.IsWhiteInHand);
			}

			/* Start turn event */
			if (TableModel.IsMyTurn())
			{
				if (PocketDeclarationModel.SelectHole)
				{
					NotificationSignal.Dispatch(NotificationTypes.B_CALL_POCKET, LogicStatusData.EventSide, false);
				}

				switch (AppStateModel.CurrentGame.Value)
				{
					case GameTypes.Billiard8UK:
						if (LogicStatusData.SelectBall)
						{
							BlackBallPickColorSignal.Dispatch();
						}
						break;
					case GameTypes.Billiard9:
						if (LogicStatusData.CanPushOut)
						{
							PushoutSignal.Dispatch();
						}
						else if(LogicStatusData.Question && notificationType == NotificationTypes.B9_EVENT_AFTER_PUSHOUT)
						{
							AfterPushoutSignal.Dispatch();
						}
						break;
					case GameTypes.Snooker:
						if (LogicStatusData.Question && AppStateModel.FSM.CurrentState != AppStates.GAME_RESULTS) 
						{
							var SnookerFaulSignalData = new SnookerFaulSignalData();
							SnookerFaulSignalData.RepeatShotLocked = LogicStatusData.RepeatShortLocked;
							SnookerFaulSignalData.FreeBall = LogicStatusData.FreeBall;
							SnookerFaulSignalData.EventID = LogicStatusData.EventID;
							SnookerFaulSignal.Dispatch(SnookerFaulSignalData, LogicStatusData.EventSide);
						}
						break;
					default:
						break;
				}
			}
		}
	}
}
