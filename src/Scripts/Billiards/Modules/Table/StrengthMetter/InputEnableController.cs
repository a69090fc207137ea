/*
 * Mirrors the input-enabled flag onto the visibility of the strength meter, precise aiming and
 * power-up UI. It subscribes on start and unsubscribes on destroy. Start also applies the current
 * flag once, so visibility is correct even if no change event follows.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;

namespace Scripts.Billiards.Modules.Table.StrengthMetter
{
	public class InputEnableController : StrangeBehaviour
	{
		[Inject]
		public InputEnabledModel InputEnabledModel { get; set; }

		[Inject]
		public StrengthMetterModel StrengthMetterModel { get; set; }

		[Inject]
		public PreciseAimingModel PreciseAimingModel { get; set; }

		[Inject]
		public PowerUpModel PowerUpModel { get; set; }

		[Inject]
		public SpinAimModel SpinAimModel { get; set; }

		protected override void Start ()
		{
			base.Start ();
			InputEnabledModel.InputEnabled += OnInputEnabled;
			InputEnabledModel.InputDisabled += OnInputDisabled;
			PerformEnabling (InputEnabledModel.IsEnabled);
		}

		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			InputEnabledModel.InputEnabled -= OnInputEnabled;
			InputEnabledModel.InputDisabled -= OnInputDisabled;
		}

		void OnInputDisabled (InputEnabledModel obj)
		{
			PerformEnabling (false);
		}

		void OnInputEnabled (InputEnabledModel obj)
		{
			PerformEnabling (true);
		}

		void PerformEnabling (bool enabled)
		{
			StrengthMetterModel.IsVisible.Value = enabled;
			PreciseAimingModel.IsVisible.Value = enabled;
			PowerUpModel.IsVisible.Value = enabled;
			// Spin aim is set visible in both cases, so disabling input leaves it shown.
			SpinAimModel.IsVisible.Value = true;
		}
	}
}
