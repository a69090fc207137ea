/*
 * Holds notifiable flags for the laser sight, power shot and megaspin power-ups, plus panel
 * visibility, each starting false. The three power-up flags and the queue have private setters, so
 * outside code changes their values rather than replacing the objects.
 */
using System.Collections.Generic;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class PowerUpModel
	{
		public PowerUpModel ()
		{
			MegaspinActive = new NotifiableValue<bool> (false);
			PowerShotActive = new NotifiableValue<bool> (false);
			LaserSightActive = new NotifiableValue<bool> (false);
			// Starts empty, and nothing in this class adds to it.
			QueuedPowerUps = new List<NotifiableValue<bool>> ();
			IsVisible = new NotifiableValue<bool> (false);
		}

		public NotifiableValue<bool> IsVisible { get; set; }

		public NotifiableValue<bool> LaserSightActive { get; private set; }

		public NotifiableValue<bool> PowerShotActive { get; private set; }

		public NotifiableValue<bool> MegaspinActive { get; private set; }

		public List<NotifiableValue<bool>> QueuedPowerUps { get; private set; }
	}
}
