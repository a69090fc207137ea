/*
 * Holds three notifiable flags for the strength meter, recording whether it is used, active and
 * visible, each starting false.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class StrengthMetterModel
	{
		public StrengthMetterModel()
		{
			IsUsed = new NotifiableValue<bool>(false);
			IsActive = new NotifiableValue<bool>(false);
			IsVisible = new NotifiableValue<bool>(false);
		}

		public NotifiableValue<bool> IsUsed { get; set; }

		public NotifiableValue<bool> IsActive { get; set; }

		public NotifiableValue<bool> IsVisible { get; set; }
	}
}
