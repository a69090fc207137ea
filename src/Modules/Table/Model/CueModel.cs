/*
 * Holds the cue's aiming state: a clamped elevation angle, a wrapped direction angle, force, and
 * the hit point on the ball. Writes to the desired point or to the minimum Y are copied into the
 * hit point, with Y raised to at least the minimum. The spin range and ruler length are derived
 * from bonus values and the megaspin power-up.
 */
using Assets.Scripts.Common.Helpers;
using System;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class CueModel
	{
		private const float MAX_SPIN_NORMAL = 0.5f;
		private const float MAX_SPIN_EXTRA = 0.8f;
		private const float RULER_LENGHT_NORMAL = 1f;
		private const float MAX_FORCE_NORMAL = 0.3f;
		private const float MAX_FORCE_EXTRA = 0.45f;

		public event Action AngleChanged;
		public event Action AlphaChanged;

		[Inject]
		public PowerUpModel PowerUpModel { get; set; }

		private double angle;
		private double alpha;

		public CueModel ()
		{
			// Set through the properties so clamping and wrapping apply from the start.
			Alpha = 0;
			Angle = 0;
			HitX = new NotifiableValue<double> (0);
			HitY = new NotifiableValue<double> (0);
			DesiredX = new NotifiableValue<double> (0);
			DesiredY = new NotifiableValue<double> (0);
			MinHitY = new NotifiableValue<double>(0);
			DesiredX.ValueChanged += onDesiredChanged;
			DesiredY.ValueChanged += onDesiredChanged;
			MinHitY.ValueChanged += onDesiredChanged;
			Force = new NotifiableValue<double> (0);
			PowerLimitValue = new NotifiableValue<float> (1f);
			RulerLenghtBonus = new NotifiableValue<float> (0);
			SpinBonus = new NotifiableValue<float> (0);
		}

		public double Angle {
			get {
				return angle;
			}
			set {
				// Clamped to [0, π/4]: 1.0 becomes about 0.785 and -0.2 becomes 0. The event fires
				// even when the value does not change.
				if (value < 0)
					angle = 0;
				else if (value > Math.PI / 4)
					angle = Math.PI / 4;
				else
					angle = value;

				if (AngleChanged != null)
					AngleChanged ();
			}
		}

		public double Alpha {
			get {
				return alpha;
			}
			set {
				alpha = value;

				// Wrapped into [-π, π]: 4.0 becomes 4.0 - 2π, about -2.28.
				while (alpha > Math.PI) {
					alpha -= 2 * Math.PI;
				}

				while (alpha < -Math.PI) {
					alpha += 2 * Math.PI;
				}

				if (AlphaChanged != null)
					AlphaChanged ();
			}
		}

		public NotifiableValue<double> Force { get; set; }

		public NotifiableValue<double> DesiredX { get; set; }

		public NotifiableValue<double> DesiredY { get; set; }

		public NotifiableValue<double> HitX { get; set; }

		public NotifiableValue<double> HitY { get; set; }

		public NotifiableValue<double> MinHitY { get; set; }

		/// <summary>
		/// The constructor does not create this value, so it stays null until assigned.
		/// </summary>
		public NotifiableValue<double> RestrictDesiredDistance { get; set; }

		public NotifiableValue<float> PowerLimitValue { get; set; }

		public NotifiableValue<float> RulerLenghtBonus { get; set; }

		public NotifiableValue<float> SpinBonus { get; set; }

		void onDesiredChanged ()
		{
			HitX.Value = DesiredX.Value;
			// HitY never drops below MinHitY: a desired -0.3 with minimum -0.1 gives -0.1.
			HitY.Value = Math.Max (DesiredY.Value, MinHitY);
		}

		public float GetRestrictDesiredDistance {
			get
			{
				if (this.PowerUpModel.MegaspinActive)
                    return MAX_SPIN_EXTRA;

				// Without megaspin this is 0.5 + 0.3 × SpinBonus. A bonus of 1 gives 0.8, matching
				// the megaspin value.
				return MAX_SPIN_NORMAL + MAX_FORCE_NORMAL * SpinBonus.Value;
			}
		}

		public float RulerLenght {
			get {
				return RULER_LENGHT_NORMAL + RulerLenghtBonus.Value;
			}
		}
	}
}
