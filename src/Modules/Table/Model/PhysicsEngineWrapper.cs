/*
 * Connects the game to a native physics library. PhysicsEngineWrapper declares the library's
 * exported functions, and PhysicsEngine calls them, keeps one BallModel per native ball and raises
 * the table signals. Setup must run init_table, then set_ball_positions, then InitializeTable.
 * After a strike, StartSimulation arms a run, and repeated SimulateStep calls advance the native
 * world until it reports completion or TerminateSimulation clears the flag. Strings returned by
 * the library arrive as pointers and are read as ANSI text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	internal class PhysicsEngineWrapper
	{
		public const string PhysicsLibName = "PhysicsPort";

		[DllImport(PhysicsLibName)]
		internal static extern void init_table(int game_type, int table_type, int game_mode);

		[DllImport(PhysicsLibName)]
		internal static extern int PrintANumber();

		[DllImport(PhysicsLibName)]
		internal static extern IntPtr PrintHello();

		[DllImport(PhysicsLibName)]
		internal static extern int AddTwoIntegers(int i1, int i2);

		[DllImport(PhysicsLibName)]
		internal static extern int GetBallsCount();

		[DllImport(PhysicsLibName)]
		internal static extern IntPtr get_ball_positions();

		[DllImport(PhysicsLibName)]
		internal static extern IntPtr get_ball_logic();

		[DllImport(PhysicsLibName)]
		internal static extern IntPtr test_balls_init();

		[DllImport(PhysicsLibName)]
		internal static extern IntPtr strike(
			double alpha,
			double angle,
			double x,
			double y,
			double force,
			double spin_force,
			int ball_id,
			int game_id,
			int game_move_id
		);

		[DllImport(PhysicsLibName)]
		internal static extern void strike_raw(string data);

		[DllImport(PhysicsLibName)]
		internal static extern bool simulate_step(int step);

		[DllImport(PhysicsLibName)]
		internal static extern void stop_simulation();

		[DllImport(PhysicsLibName)]
		internal static extern int set_ball_positions(string data);

		[DllImport(PhysicsLibName)]
		internal static extern double get_world_scale();

		[DllImport(PhysicsLibName)]
		internal static extern IntPtr add_external_params(string data, int game_id, int game_move_id);
	}

	public class PhysicsEngine
	{
		[Inject]
		public Signals.SimulationStartSignal SimulationStartSignal { get; set; }

		[Inject]
		public Signals.SimulationStopSignal SimulationStopSignal { get; set; }

		[Inject]
		public Signals.BallEliminatedSignal BallEliminatedSignal { get; set; }

		[Inject]
		public Signals.TableInitializedSignal TableInitializedSignal { get; set; }

		[Inject]
		public Signals.BallColidedSignal BallColidedSignal { get; set; }

		/// <summary>
		/// Set by StartSimulation and cleared when simulate_step returns true or by
		/// TerminateSimulation; it gates the step loop in SimulateStep.
		/// </summary>
		private bool hasPendingSimulation { get; set; }

		public List<BallModel> Balls = new List<BallModel> ();
		/// <summary>
		/// Steps per second in real-time mode: for example, 50 ms elapsed gives round(50 * 1020 /
		/// 1000) = 51 steps.
		/// </summary>
		public uint SimRate = 1020;
		private DateTime lastSimTimestamp;
		/// <summary>
		/// The step index passed to the native side; StartSimulation resets it to 0.
		/// </summary>
		private int currentSimulationStep;

		public void InitGameMode (RealGameTypes type, string tableDescription)
		{
			GameSubTypes subType = GetSubType (type);
			GameTypes gameType = GameTypesHelper.ConvertToGameType (type);

			// Game mode passes 1 as the last argument, and training passes 2.
			PhysicsEngineWrapper.init_table ((int)gameType, (int)subType, 1);

			// Positions come from the caller's description, not from a bundled resource.
			PhysicsEngineWrapper.set_ball_positions (tableDescription);

			InitializeTable ();
		}

		public void InitTrainingMode (RealGameTypes type)
		{
			// SnookerSix and SnookerExpert have no case in GetNameDescriptionStartBallPosition, so
			// they load the pool8 layout.
			string bollsPosition = StartPosition (type);
			GameSubTypes subType = GetSubType (type);

			PhysicsEngineWrapper.init_table ((int)GameTypesHelper.ConvertToGameType (type), (int)subType, 2);

			PhysicsEngineWrapper.set_ball_positions (bollsPosition);

			InitializeTable ();
		}

		private void InitializeTable ()
		{
			// The count is read after set_ball_positions, so it reflects the layout just loaded.
			int ballsCount = PhysicsEngineWrapper.GetBallsCount ();

			for (int i = 0; i < ballsCount; i++) {
				Balls.Add (BallModel.GetFromId (i, this));
			}

			// Dispatched only after Balls is filled, so listeners see every ball.
			TableInitializedSignal.Dispatch ();
		}

		public void Reset (RealGameTypes type)
		{
			// Only moves the balls; it neither re-inits the table nor rebuilds Balls.
			PhysicsEngineWrapper.set_ball_positions (StartPosition (type));
		}

		public string AddExternalParams (string data, int game_id, int game_move_id)
		{
			return Marshal.PtrToStringAnsi (PhysicsEngineWrapper.add_external_params (data, game_id, game_move_id));
		}

		public string Strike (double alpha, double angle, double x, double y, double force, double spinForce, int ballId, int game_id, int game_move_id)
		{
			string result = Marshal.PtrToStringAnsi (
				PhysicsEngineWrapper.strike (alpha, angle, x, y, force, spinForce, ballId, game_id, game_move_id)
			);

			// Checkpoints are taken after the native strike call returns.
			PostStrike ();

			return result;
		}

		public void Strike (string strikeData)
		{
			PhysicsEngineWrapper.strike_raw (strikeData);

			PostStrike ();
		}

		private void PostStrike ()
		{
			foreach (BallModel ball in Balls) {
				ball.SetCheckpoint ();
			}
		}

		public void StartSimulation ()
		{
			SimulationStartSignal.Dispatch ();

			hasPendingSimulation = true;

			lastSimTimestamp = DateTime.Now;
			currentSimulationStep = 0;
		}

		/// <param name="steps">If -1 then simulate in real time, steps should be greater than 0</param>
		public void SimulateStep (int steps = -1)
		{
			int intendedSteps;
			// Any value of 0 or less, including the default -1, falls through to wall-clock
			// timing.
			if (steps > 0)
				intendedSteps = steps;
			else
				intendedSteps = (int)Math.Round (
					(DateTime.Now - lastSimTimestamp).TotalMilliseconds * SimRate / 1000
				);

			// The timestamp is refreshed before stepping, so time spent inside this call counts
			// toward the next call's step count.
			lastSimTimestamp = DateTime.Now;

			foreach (BallModel ball in Balls) {
				ball.SetCheckpoint ();
			}

			// The loop ends early once the native side reports completion; StopSimulation then
			// runs exactly once for that run.
			for (int i = 0; i < intendedSteps && hasPendingSimulation; ++i) {
				// Post-increment means the first step sent after StartSimulation is 0.
				hasPendingSimulation = !PhysicsEngineWrapper.simulate_step (currentSimulationStep++);
				if (!hasPendingSimulation)
					StopSimulation ();
			}
			// These checks run even when zero steps were taken, for example when a call comes less
			// than half a step's time after the previous one.
			foreach (BallModel ball in Balls) {
				ball.CheckIsHoleArea ();
				ball.CheckEliminated ();
				ball.CheckForHitBallEvent ();
				ball.CheckForBandHitEvent ();
			}
		}

		public void StopSimulation ()
		{
			PhysicsEngineWrapper.stop_simulation ();

			SimulationStopSignal.Dispatch ();
		}

		public void TerminateSimulation ()
		{
			// Clearing the flag first makes later SimulateStep calls skip stepping, though their
			// per-ball checks still run.
			hasPendingSimulation = false;

			StopSimulation ();
		}

		public void SetBallPositions (string data)
		{
			PhysicsEngineWrapper.set_ball_positions (data);
		}

		public string GetBallPositions ()
		{
			return Marshal.PtrToStringAnsi (PhysicsEngineWrapper.get_ball_positions ());
		}

		public string GetBallLogic ()
		{
			return Marshal.PtrToStringAnsi (PhysicsEngineWrapper.get_ball_logic ());
		}

		public double GetWorldScale ()
		{
			return PhysicsEngineWrapper.get_world_scale ();
		}

		public void BallEliminated (int ballId)
		{
			BallEliminatedSignal.Dispatch (ballId);
		}

		public void BallHit (BallModel ball, SignalsData.CollisionTypes collisionType, double collisionImpulse)
		{
			BallColidedSignal.Dispatch (new SignalsData.BallCollisionSignalData () { Ball = ball, CollisionType = collisionType });
		}

		private string StartPosition (RealGameTypes type)
		{
			string path = GetNameDescriptionStartBallPosition (type);

			UnityEngine.TextAsset posPath = UnityEngine.Resources.Load<UnityEngine.TextAsset> (path);

			return posPath.text;
		}

		private GameSubTypes GetSubType (RealGameTypes type)
		{
			// Snooker and SnookerSix use Table9, and SnookerExpert uses Table9Snooker; every other
			// type, including any unlisted type, uses Table7.
			switch (type) {
			case RealGameTypes.Billiard8:
				return GameSubTypes.Table7;
			case RealGameTypes.Snooker:
			case RealGameTypes.SnookerSix:
				return GameSubTypes.Table9;
			case RealGameTypes.SnookerExpert:
				return GameSubTypes.Table9Snooker;
			case RealGameTypes.Billiard8UK:
				return GameSubTypes.Table7;
			case RealGameTypes.Billiard9:
				return GameSubTypes.Table7;
			default:
				return GameSubTypes.Table7;
			}
		}

		/// <summary>
		/// Paths are relative to a Resources folder and have no extension, as Resources.Load
		/// expects.
		/// </summary>
		private string GetNameDescriptionStartBallPosition (RealGameTypes type)
		{
			switch (type) {
			case RealGameTypes.Billiard8: // 8 ball
				return "TableDescription/pool8_training";
			case RealGameTypes.Snooker:
				return "TableDescription/snooker_training";
			case RealGameTypes.Billiard8UK:
				return "TableDescription/blackball_training";
			case RealGameTypes.Billiard9:
				return "TableDescription/pool9_training";
			default:
				return "TableDescription/pool8_training";
			}
		}
	}
}
