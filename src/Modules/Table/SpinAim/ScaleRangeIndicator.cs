/*
 * Scales a range indicator once, when taken from the pool, to the cue model's restricted desired
 * distance plus 0.15; it does not follow later changes.
 */
using UnityEngine;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Table.Model;

namespace Assets.Scripts.Billiards.Modules.Table.SpinAim
{
	public class ScaleRangeIndicator : StrangeBehaviour, IPoolableBehaviour
	{
		[SerializeField] private GameObject rangeIndicator;

		[Inject]
		public CueModel CueModel{ get; set; }

		public void StartAfterPool()
		{
			setRestrictedDistance();
		}

		public void OnReturnToPool()
		{
		}
		private void setRestrictedDistance()
		{
			float scale = 0.15f + CueModel.GetRestrictDesiredDistance;
			rangeIndicator.transform.localScale = new Vector3(scale, scale, scale);
		}
	}
}
