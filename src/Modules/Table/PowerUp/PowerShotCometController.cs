/*
 * Stretches toStretch along X by half the cue Force, added to the scale captured at
 * StartAfterPool.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp
{
	public class PowerShotCometController : StrangeBehaviour, IPoolableBehaviour
	{
		[Inject]
		public CueModel cueModel { get; set; }

		[SerializeField]
		private GameObject toStretch;

		private Vector3 baseScale;

		public void StartAfterPool() {
			this.baseScale = toStretch.transform.localScale;
			cueModel.Force.ValueChanged += this.onForceChanged;
		}

		public void OnReturnToPool() {
			cueModel.Force.ValueChanged -= this.onForceChanged;
		}

		private void onForceChanged() {
			// Example: base X scale 1 and Force 3 give an X scale of 2.5.
			stretchTo ((float)cueModel.Force / 2);
		}

		private void stretchTo(float value) {
			Vector3 stretch = baseScale + new Vector3 (value, 0, 0);
			toStretch.transform.localScale = stretch;
		}
	}
}
