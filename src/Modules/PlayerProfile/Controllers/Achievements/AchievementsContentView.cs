/*
 * Makes a hideable top panel follow the achievements list's vertical scrolling. It follows while
 * the list is dragged, and during the inertia after release while the list sits within the panel's
 * height or when inertia began there. Otherwise the panel is told to snap when the drag ends.
 * IsDragging is set from outside.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Achievements
{
	public class AchievementsContentView : MonoBehaviour
	{
		[SerializeField]
		private RectTransform list;

		[SerializeField]
		private HideableTopPanelController topPanelController;

		private ScrollRect scrollRect;

		public bool IsDragging
		{
			set
			{
				isDragging = value;
				// On release, inertia begins. If the list has already scrolled past the panel's
				// height, the panel snaps at once. Otherwise it keeps following until the inertia
				// stops.
				if (isDragging)
				{
					isDeaccelerating = false;
				}
				else
				{
					isDeaccelerating = true;
					bool isEmptyItemVisible = EmptyAchievementItemIsVisible();
					if (!isEmptyItemVisible)
					{
						deaccelerationStartedOnTop = false;
						topPanelController.AutoSnap();
					}
					else
					{
						deaccelerationStartedOnTop = true;
					}
				}
			}
		}

		private float lastPosition;
		private bool isDragging;
		private RectTransform topPanelRect;
		private bool isDeaccelerating;
		private bool deaccelerationStartedOnTop;

		private void Awake()
		{
			scrollRect = GetComponentInChildren<ScrollRect>();
			lastPosition = list.anchoredPosition.y;
			topPanelRect = topPanelController.GetComponent<RectTransform>();
		}

		private void Update()
		{
			float delta;
			var listPosition = list.anchoredPosition.y;
			// Inertia ends once the scroll velocity reaches zero, and it does not restart until
			// the next release.
			isDeaccelerating = isDeaccelerating && scrollRect.velocity.y != 0;

			if (TopPanelShouldFollowList())
			{
				delta = listPosition - lastPosition;
				topPanelController.UpdatePosition(delta);
			}
			// lastPosition updates every frame, even when not following, so the next followed
			// delta covers only one frame.
			lastPosition = listPosition;
		}

		private bool TopPanelShouldFollowList()
		{
			return isDragging ||
				   isDeaccelerating && (EmptyAchievementItemIsVisible() || deaccelerationStartedOnTop);
		}

		private bool EmptyAchievementItemIsVisible()
		{
			// True while the list's y is below the panel height. For example, a panel height of
			// 120 and a list y of 80 give true.
			return list.anchoredPosition.y < (topPanelRect.rect.height);
		}
	}
}
