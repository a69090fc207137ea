/*
 * Keeps the spin-aim cue graphic in step with the cue model by repositioning it whenever the angle
 * or either hit coordinate changes. StartAfterPool subscribes and OnReturnToPool unsubscribes the
 * same three handlers, so the two calls must stay paired.
 */
using UnityEngine;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Balls;

namespace Assets.Scripts.Billiards.Modules.Table.SpinAim
{
	public class PositionCueAngle : StrangeBehaviour, IPoolableBehaviour
	{
		[SerializeField] private GameObject target;
		[SerializeField] private GameObject actualCue;

		[Inject]
		public CueModel CueModel{ get; set; }

		public void StartAfterPool()
		{
			CueModel.AngleChanged += onAngleChanged;
			CueModel.HitX.ValueChanged += onHitValueChanged;
			CueModel.HitY.ValueChanged += onHitValueChanged;

			repositionCue();
		}

		public void OnReturnToPool()
		{
			CueModel.AngleChanged -= onAngleChanged;
			CueModel.HitX.ValueChanged -= onHitValueChanged;
			CueModel.HitY.ValueChanged -= onHitValueChanged;
		}

		private void onHitValueChanged()
		{
			repositionCue();
		}

		private void onAngleChanged()
		{
			repositionCue();
		}

		private void repositionCue()
		{
			// Only the vertical local position is taken from the target; x and z stay unchanged.
			actualCue.transform.localPosition = new Vector3(actualCue.transform.localPosition.x, target.transform.localPosition.y, actualCue.transform.localPosition.z);
			// Angle is in radians with a fixed -5 degree offset, e.g. 0.1 rad gives about -10.7
			// degrees.
			this.transform.localRotation = Quaternion.Euler(0, 0, -5 - (float)CueModel.Angle * Mathf.Rad2Deg);
		}
	}
}
