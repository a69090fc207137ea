/*
 * Drives the laser-sight button. When LaserSightActive changes, buttonImage shows while it is off
 * and onImage while it is on. The images change only on change events, not at StartAfterPool. The
 * button dispatches LaserSightSelected instead of setting the model, and skips dispatching while
 * the sight is already active.
 */
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp
{
	public class LaserSightTrigger : StrangeBehaviour, IPoolableBehaviour
	{
		[Inject]
		public SoundSystem SoundSystem { get; set; }

		[Inject]
		public PowerUpModel Model { get; set; }

		[Inject]
		public LaserSightSelected LaserSightSelected { get; set; }

		[SerializeField]
		public Image buttonImage;

		[SerializeField]
		public Image onImage;

		public void StartAfterPool()
		{
			this.Model.LaserSightActive.ValueChanged += this.OnValueChanged;
		}

		public void OnReturnToPool()
		{
			this.Model.LaserSightActive.ValueChanged -= this.OnValueChanged;
		}

		private void OnValueChanged()
		{
			buttonImage.enabled = !this.Model.LaserSightActive.Value;
			onImage.enabled = this.Model.LaserSightActive.Value;
		}

		public void ActiveteLaserSight() {
			if (!this.Model.LaserSightActive) {
				LaserSightSelected.Dispatch ();
			}
		}
	}
}
