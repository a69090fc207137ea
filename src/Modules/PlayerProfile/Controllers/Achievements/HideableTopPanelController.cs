/*
 * Slides a panel up to hide it by its own height. The panel either follows a drag delta, clamped
 * between shown (y 0) and hidden (y equal to the height), or snaps in 0.2 seconds.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Achievements
{
	public class HideableTopPanelController : MonoBehaviour
	{
		private const float SNAP_DURATION = 0.2f;

		private RectTransform Panel { get { return GetComponent<RectTransform>(); } }

		private float HiddenPosition { get { return Panel.rect.height; } }

		public void UpdatePosition(float delta)
		{
			float y = Mathf.Clamp(Panel.anchoredPosition.y + delta, 0f, HiddenPosition);
			Panel.anchoredPosition = new Vector2(Panel.anchoredPosition.x, y);
		}

		public void AutoSnap()
		{
			Panel.DOKill();
			// Below half the height the panel snaps to shown, otherwise to hidden; with a height
			// of 100, y 40 snaps to 0.
			Panel.DOAnchorPosY(Panel.anchoredPosition.y < HiddenPosition / 2f ? 0f : HiddenPosition, SNAP_DURATION);
		}

		public void SnapDown()
		{
			Panel.DOKill();
			Panel.DOAnchorPosY(0f, SNAP_DURATION);
		}
	}
}
