/*
 * Holds one notifiable visibility flag for the spin-aim control, false at start.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class SpinAimModel
	{
		public SpinAimModel ()
		{
			IsVisible = new NotifiableValue<bool> (false);
		}

		public NotifiableValue<bool> IsVisible { get; set; }
	}
}
