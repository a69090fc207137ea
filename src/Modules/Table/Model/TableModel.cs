/*
 * Central match state: turn owner, scores, breaks, targeted ball, table config, cue choices and
 * each side's ball group. Most fields are NotifiableValue wrappers. PlayerBalls and OpponentBalls
 * dispatch injected signals when their value changes. IsMyTurn reads the injected gamestate model,
 * so injection must finish before it is called.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Table.SignalsData;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class TableModel
	{
		public int GameId = 1;
		public JSON StartingBalls;
		public int GameMoveId;
		public NotifiableValue<int> PlayerTurnID;
		public int PlayerSide;
		public GameObject ActuallCue;
		public bool IsRankedGame;
		public ShopCueItemVO PlayerCueID;
		public ShopCueItemVO OpponentCueID;
		public NotifiableValue<TableConfigData> TableConfig;
		public NotifiableValue<int> SideResigned;
		public NotifiableValue<bool> IsBetweenGames;

		public bool Pushout;
		public NotifiableValue<int> TargetedBall;
		public NotifiableValue<int> UserPoints;
		public NotifiableValue<int> OpponentPoints;
		public int UserPointsBreak;
		public int OpponentPointsBreak;
		public NotifiableValue<bool> SelectBall;
		/// <summary>
		/// Bit mask: bit n set means ball n may be nominated, read by CanBallBeNominated.
		/// </summary>
		public int BallsThatCanBeNominated;
		public bool FreeBall;
		public int LowerBall;

		public int LastSelectedBall;
		public long LastMoveStartTime;
		public long ServerCurrentTime;

		private EBallType playerBalls;
		public int BallsThatAreTouching = 0;

		private EBallType opponentBalls;

		public TableModel()
		{
			PlayerTurnID = new NotifiableValue<int> (-1);
			SideResigned = new NotifiableValue<int> (-1);
			TableConfig = new NotifiableValue<TableConfigData> (null);
			TargetedBall = new NotifiableValue<int> (0);
			UserPoints = new NotifiableValue<int> (0);
			OpponentPoints = new NotifiableValue<int> (0);
			SelectBall = new NotifiableValue<bool> (false);
			IsBetweenGames = new NotifiableValue<bool> (false);
			UserPointsBreak = 0;
			OpponentPointsBreak = 0;
		}

		[Inject]
		public PlayerGamestateModel PlayerGamestateModel {get;set;}

		[Inject]
		public PlayerBallUpdatedSignal PlayerBallUpdated { get; set; }

		[Inject]
		public OpponentBallUpdateSignal OpponentBallUpdate { get; set; }

		public bool CanBallBeNominated(int ballID)
		{
			// Example: ballID 3 gives 2^3 = 8, so a mask of 10 (binary 1010) reports ball 3 as
			// nominable and ball 2 as not.
			int flag = (int)Mathf.Pow (2, ballID);
			return (BallsThatCanBeNominated & flag) == flag;
		}

		public void StartGame()
		{
			// Both groups reset to white, so a signal is dispatched only for a side that held
			// another type before.
			OpponentBalls = EBallType.BALL_TYPE_WHITE;
			PlayerBalls = EBallType.BALL_TYPE_WHITE;
			PlayerSide = 0;
		}

		public EBallType PlayerBalls
		{
			get
			{
				return playerBalls;
			}
			set
			{
				// The signal fires only on a real change; assigning the same type again is silent.
				if (playerBalls != value)
				{
					playerBalls = value;
					PlayerBallUpdated.Dispatch ();
				}
			}
		}

		public EBallType OpponentBalls
		{
			get
			{
				return opponentBalls;
			}
			set
			{
				if (opponentBalls != value)
				{
					opponentBalls = value;
					OpponentBallUpdate.Dispatch ();
				}
			}
		}

		public bool IsMyTurn()
		{
			// The (int) cast turns the NotifiableValue into its current int for comparison with
			// the local player's ID.
			return PlayerGamestateModel.PlayerSocialModel.ID == (int)PlayerTurnID ? true : false;
		}

		public bool IsBallTouchingWhite(int ballID)
		{
			int flag = (int)Mathf.Pow (2, ballID);
			return (BallsThatAreTouching & flag) == flag;
		}

		public bool BallIsSnooked(int ballId)
		{
			// LowerBall only matters while FreeBall is set.
			return FreeBall && LowerBall == ballId;
		}
	}
}
