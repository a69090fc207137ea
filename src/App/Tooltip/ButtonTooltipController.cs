/*
 * Shows and hides a tooltip object and tracks whether it is visible. ShowTooltipWithTimeout hides
 * it again after timeout seconds, unless it is shown or hidden again first.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Tooltip
{
	public class ButtonTooltipController : MonoBehaviour
	{
		[SerializeField]
		private GameObject tooltip;

		[SerializeField]
		private float timeout = 5f;

		public bool TooltipVisible { get; private set; }

		public void ShowTooltip()
		{
			// Cancels a pending timed hide, so an older timeout cannot close this showing.
			CancelInvoke("HideTooltip");
			tooltip.SetActive(true);
			TooltipVisible = true;
		}

		public void ShowTooltipWithTimeout()
		{
			ShowTooltip();
			Invoke("HideTooltip", timeout);
		}

		public void HideTooltip()
		{
			CancelInvoke("HideTooltip");
			tooltip.SetActive(false);
			TooltipVisible = false;
		}

		public void DestroyTooltip()
		{
			CancelInvoke("HideTooltip");
			Destroy(tooltip);
			TooltipVisible = false;
		}
	}
}
