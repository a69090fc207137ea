/*
 * Shows child sprites while power shot is active and this component is enabled, and resets
 * CueModel.Force to 0 at each activation. StartAfterPool sets the first visibility from
 * PowerShotActive alone, without the enabled check or the force reset.
 */
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Table.Model;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp
{
	public class PowerShotController : StrangeBehaviour, IPoolableBehaviour
	{
		[Inject]
		public PowerUpModel PowersModel { get; set; }

		[Inject]
		public CueModel CueModel { get; set; }

		public void StartAfterPool()
		{
			PowersModel.PowerShotActive.ValueChanged += onPowerUpActiveChanged;
			this.setVisibilityOn (PowersModel.PowerShotActive);
		}

		public void OnReturnToPool()
		{			
			PowersModel.PowerShotActive.ValueChanged -= onPowerUpActiveChanged;
		}

		private void onPowerUpActiveChanged() {
			// A disabled component hides its sprites even when power shot turns on, and leaves
			// Force untouched.
			if (this.enabled && PowersModel.PowerShotActive) {
				this.setVisibilityOn (true);
				CueModel.Force.Value = 0;
			} else {
				this.setVisibilityOn (false);
			}
		}

		private void setVisibilityOn(bool value)
		{
			UnityEngine.SpriteRenderer[] renderers = this.GetComponentsInChildren<UnityEngine.SpriteRenderer>();

			foreach (UnityEngine.SpriteRenderer renderer in renderers)
			{
				renderer.enabled = value;
			}
		}
	}
}
