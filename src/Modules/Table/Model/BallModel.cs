/*
 * Exposes one ball of the native physics library by id. Each property reads live native state
 * rather than caching it, and setting a position keeps the string the library returns.
 * SetCheckpoint copies the hit counters and the hole and elimination flags. The Check methods then
 * compare current native state with that copy and report new pocket entries, collisions and
 * eliminations to the physics engine. Events are therefore measured between a SetCheckpoint call
 * and the Check calls that follow it.
 */
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Table.SignalsData;
using Assets.Scripts.Common.Helpers;
using System.Runtime.InteropServices;
using System;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	/// <summary>
	/// Holds the native entry points; BallModel wraps them one call per member.
	/// </summary>
	internal class BallModelWrapper
	{
		public const string PhysicsLibName = "PhysicsPort";

		[DllImport (PhysicsLibName)]
		internal static extern IntPtr ball_set_position (int ballId, double positionX, double positionY);

		[DllImport (PhysicsLibName)]
		internal static extern int ball_set_position_raw (string data);

		[DllImport (PhysicsLibName)]
		internal static extern double ball_get_x (int ballId);

		[DllImport (PhysicsLibName)]
		internal static extern double ball_get_y (int ballId);

		/// <summary>
		/// These bool results use default interop marshalling as a 4-byte BOOL.
		/// </summary>
		[DllImport (PhysicsLibName)]
		internal static extern bool is_out (int ballId);

		[DllImport (PhysicsLibName)]
		internal static extern bool is_under_table (int ballId);

		[DllImport (PhysicsLibName)]
		internal static extern bool is_eliminated (int ballId);

		[DllImport (PhysicsLibName)]
		internal static extern bool is_in_hole_area (int ballId);

		[DllImport (PhysicsLibName)]
		internal static extern bool is_in_hole_area_bottom (int ballId);

		[DllImport (PhysicsLibName)]
		internal static extern bool is_moving_down (int ballId);

		[DllImport (PhysicsLibName)]
		internal static extern void update_rotation (int ballId);

		[DllImport (PhysicsLibName)]
		internal static extern double get_orientation_component (int ballId, int i, int j);

		[DllImport (PhysicsLibName)]
		internal static extern double move_ball_to_table (int id);

		[DllImport (PhysicsLibName)]
		internal static extern int ball_get_hit_ball_count (int ballId);

		[DllImport (PhysicsLibName)]
		internal static extern double ball_get_size (int ball_id);

		[DllImport (PhysicsLibName)]
		internal static extern int ball_get_hit_band_count (int ballId);

		[DllImport (PhysicsLibName)]
		internal static extern double ball_get_collision_impulse (int ballId);
	}

	public class BallModel
	{
		private PhysicsEngine physicsEngine;

		public BallModel (int id, PhysicsEngine physicsEngine)
		{
			Id = id;
			this.physicsEngine = physicsEngine;
		}

		public int Id { get; private set; }

		/// <summary>
		/// Holds "{}" until a position is set through either setter.
		/// </summary>
		private string rawPosition = "{}";

		public string RawPosition {
			get {
				return rawPosition;
			}
			// Stores the text first, then pushes it to the native library.
			set {
				rawPosition = value;
				BallModelWrapper.ball_set_position_raw (rawPosition);
			}
		}

		public double Size
		{
			get
			{
				return BallModelWrapper.ball_get_size(Id);
			}
		}

		public double X {
			get {
				return BallModelWrapper.ball_get_x (Id);
			}
		}

		public double Y {
			get {
				return BallModelWrapper.ball_get_y (Id);
			}
		}

		public bool IsOut {
			get {
				return BallModelWrapper.is_out (Id);
			}
		}

		public bool IsUnderTable {
			get {
				return BallModelWrapper.is_under_table (Id);
			}
		}

		public bool IsEliminated {
			get {
				return BallModelWrapper.is_eliminated (Id);
			}
		}

		public bool IsInHoleArea {
			get {
				return BallModelWrapper.is_in_hole_area (Id);
			}
		}

		public bool IsInHoleAreaBottom {
			get {
				return BallModelWrapper.is_in_hole_area_bottom (Id);
			}
		}

		public bool IsMovingDown {
			get {
				return BallModelWrapper.is_moving_down (Id);
			}
		}

		public int HitBallCount {
			get {
				return BallModelWrapper.ball_get_hit_ball_count (Id);
			}
		}

		public int HitBandCount {
			get {
				return BallModelWrapper.ball_get_hit_band_count (Id);
			}
		}

		public double CollisionImpulse {
			get {
				return BallModelWrapper.ball_get_collision_impulse (Id);
			}
		}

		private bool cpIsEliminated;
		private int cpHitBallCount;
		private int cpHitBandCount;
		private bool cpIsInHoleArea;

		/// <summary>
		/// Snapshot the Check methods compare against. Before the first call, all fields are false
		/// or zero.
		/// </summary>
		public void SetCheckpoint ()
		{
			cpIsEliminated = IsEliminated;
			cpHitBallCount = HitBallCount;
			cpHitBandCount = HitBandCount;
			cpIsInHoleArea = IsInHoleArea;
		}

		public void CheckIsHoleArea ()
		{
			// Reports only the change from outside to inside since the checkpoint, so a ball
			// already in the hole area at checkpoint raises nothing.
			if (IsInHoleArea && !cpIsInHoleArea) {
				physicsEngine.BallHit (this, CollisionTypes.Pocket, CollisionImpulse);
			}
		}

		public void CheckEliminated ()
		{
			if (IsEliminated && !cpIsEliminated) {
				physicsEngine.BallEliminated (Id);
			}
		}

		public void CheckForHitBallEvent ()
		{
			// Reports at most one event per check. For example, checkpoint 2 and current 4 give a
			// single Ball hit carrying the current collision impulse.
			if (HitBallCount > cpHitBallCount) {
				physicsEngine.BallHit (this, CollisionTypes.Ball, CollisionImpulse);
			}
		}

		public void CheckForBandHitEvent ()
		{
			if (HitBandCount > cpHitBandCount) {
				physicsEngine.BallHit (this, CollisionTypes.Band, CollisionImpulse);
			}
		}

		public Vector2 Position {
			get {
				return new Vector2 ((float)X, (float)Y);
			} 
			set {
				// The string returned by the native call replaces the cached raw position, keeping
				// RawPosition in step without calling the raw setter.
				IntPtr str = BallModelWrapper.ball_set_position (Id, value.x, value.y);
				rawPosition = Marshal.PtrToStringAnsi (str);
			}
		}

		public Vector2 WorldPosition {
			get {
				// Y is negated, so physics (0.3, 0.2) becomes world (0.3, -0.2).
				return new Vector2 ((float)X, (float)-Y);
			}
		}

		public void move_ball_to_table ()
		{
			BallModelWrapper.move_ball_to_table (Id);
		}

		public float GetOrientationComponent (int i, int j)
		{
			return (float)BallModelWrapper.get_orientation_component (Id, i, j);
		}

		public void UpdateRotation ()
		{
			BallModelWrapper.update_rotation (Id);
		}

		/// <summary>
		/// Creates a new model on each call. Two models with the same id read the same native state
		/// but keep separate checkpoints.
		/// </summary>
		public static BallModel GetFromId (int id, PhysicsEngine physicsEngine)
		{
			return new BallModel (id, physicsEngine);
		}
	}
}
