/*
 * Backs the power-shot button. Once StartAfterPool has subscribed, each PowerShotActive change
 * shows onImage when active and buttonImage when not. ActivetePowerShot asks for activation by
 * dispatching PowerShotSelected and does nothing while power shot is already active.
 */
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.App;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp
{
	public class PowerShotTrigger : StrangeBehaviour, IPoolableBehaviour
	{
		[Inject]
        public PowerShotSelected PowerShotSelected { get; set; }

		[Inject]
		public SoundSystem SoundSystem { get; set; }

        [Inject]
        public PowerUpModel Model { set; get; }

		[SerializeField]
		public Image buttonImage;

		[SerializeField]
		public Image onImage;

		public void StartAfterPool()
		{
			this.Model.PowerShotActive.ValueChanged += this.OnValueChanged;
		}

		public void OnReturnToPool()
		{
			this.Model.PowerShotActive.ValueChanged -= this.OnValueChanged;
		}

		private void OnValueChanged()
		{
			buttonImage.enabled = !this.Model.PowerShotActive.Value;
			onImage.enabled = this.Model.PowerShotActive.Value;
		}

		public void ActivetePowerShot() {
            if (!this.Model.PowerShotActive) {
                PowerShotSelected.Dispatch ();
			}
		}
	}
}
