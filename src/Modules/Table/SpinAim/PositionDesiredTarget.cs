/*
 * Places this marker inside a restriction area from the cue model's desired point, whose x and y
 * are fractions of the area's half-size. It places the marker again whenever either coordinate
 * changes while pooled in.
 */
using UnityEngine;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Table.Model;

namespace Assets.Scripts.Billiards.Modules.Table.SpinAim
{
	public class PositionDesiredTarget : StrangeBehaviour, IPoolableBehaviour
	{
		[SerializeField] private GameObject restrictionArea;
		[SerializeField] private GameObject target;

		[Inject]
		public CueModel CueModel{ get; set; }

		public void StartAfterPool()
		{
			CueModel.DesiredX.ValueChanged += onValueChanged;
			CueModel.DesiredY.ValueChanged += onValueChanged;

			refreshPosition();
		}

		public void OnReturnToPool()
		{
			CueModel.DesiredX.ValueChanged -= onValueChanged;
			CueModel.DesiredY.ValueChanged -= onValueChanged;
		}

		private void onValueChanged()
		{
			refreshPosition();
		}

		private void refreshPosition()
		{
			var rect = restrictionArea.GetComponent<RectTransform>();
			float width = rect.rect.width * rect.localScale.x;
			float height = rect.rect.height * rect.localScale.y;

			// Example: an area 200 wide at scale 1 with DesiredX 0.5 gives x = 50; z is kept.
			this.transform.localPosition = new Vector3((float)CueModel.DesiredX * width / 2, (float)CueModel.DesiredY * height / 2, this.transform.localPosition.z);
		}
	}
}
