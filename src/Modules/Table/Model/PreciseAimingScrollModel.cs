/*
 * Holds one notifiable IsActive flag for the precise-aiming scroll, starting true rather than
 * false.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class PreciseAimingScrollModel
	{
		public NotifiableValue<bool> IsActive;

		public PreciseAimingScrollModel ()
		{
			IsActive = new NotifiableValue<bool> (true);
		}
	}
}
