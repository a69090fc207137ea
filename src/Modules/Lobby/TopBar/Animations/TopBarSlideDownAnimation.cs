using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.TopBar.Animations
{
	/// <summary>
	/// Slides the animated object vertically between its starting y and a y above it. It activates
	/// the object before sliding in and deactivates it when a slide-out completes. Positions are
	/// computed in Awake.
	/// </summary>
	public class TopBarSlideDownAnimation : TopBarAnimation
	{
		private RectTransform RectTransform;
		private float inPosY;
		private float outPosY;

		[SerializeField]
		private float offsetY = 1.1f;

		protected override void Awake()
		{
			base.Awake();
			RectTransform = animatedObject.GetComponent<RectTransform>();
			inPosY = RectTransform.anchoredPosition.y;
			// The out position is y plus the height plus height times offsetY. For y 0, height 100
			// and offsetY 1.1 this gives 210.
			outPosY = RectTransform.anchoredPosition.y + RectTransform.sizeDelta.y + (RectTransform.sizeDelta.y * offsetY);
			if (SetOutState)
			{
				// SetOutState places the object out instantly. Unlike AnimateOut, this leaves it
				// active.
				RectTransform.anchoredPosition = new Vector2(RectTransform.anchoredPosition.x, outPosY);
			}
		}

		public override void AnimateIn(float duration)
		{
			DOTween.Kill(this);
			animatedObject.SetActive(true);
			RectTransform.DOAnchorPosY(inPosY, duration).SetTarget(this);
		}

		public override void AnimateOut(float duration)
		{
			DOTween.Kill(this);
			RectTransform.DOAnchorPosY(outPosY, duration).SetTarget(this).OnComplete(OnOutComplete);
		}
	}
}
