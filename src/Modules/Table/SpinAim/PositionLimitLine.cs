/*
 * Moves a horizontal limit line to the cue model's minimum hit height, scaled by half the
 * restricted area's scaled height, and follows each change of that value while pooled in.
 */
using UnityEngine;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Table.Model;

namespace Assets.Scripts.Billiards.Modules.Table.SpinAim
{
	public class PositionLimitLine : StrangeBehaviour, IPoolableBehaviour
	{
		[SerializeField] private GameObject restrictedArea;

		[Inject]
		public CueModel CueModel{ get; set; }

		public void StartAfterPool()
		{
			CueModel.MinHitY.ValueChanged += onValueChanged;
			// Called once directly so the line is placed before the first change arrives.
			onValueChanged();
		}

		public void OnReturnToPool()
		{
			CueModel.MinHitY.ValueChanged -= onValueChanged;
		}

		private void onValueChanged()
		{
			var rect = restrictedArea.GetComponent<RectTransform>();
			float height = rect.rect.height * rect.localScale.y;

			this.transform.localPosition = new Vector3(0, (float)CueModel.MinHitY * height / 2, this.transform.localPosition.z);
		}

	}
}
