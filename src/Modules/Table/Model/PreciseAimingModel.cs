/*
 * Holds three notifiable flags for precise aiming, each false at start: whether aiming is in
 * progress, whether the mode is enabled, and whether its control is visible.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class PreciseAimingModel
	{
		public NotifiableValue<bool> IsBeingAimed;
		public NotifiableValue<bool> PreciseAimingEnabled;

		public PreciseAimingModel ()
		{
			IsBeingAimed = new NotifiableValue<bool> (false);
			PreciseAimingEnabled = new NotifiableValue<bool> (false);
			IsVisible = new NotifiableValue<bool> (false);
		}

		public NotifiableValue<bool> IsVisible { get; set; }
	}
}
