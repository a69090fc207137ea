/*
 * Slides the animated object horizontally between its starting x and a computed off-screen x. It
 * does not deactivate the object. The positions are only known after Start, so AnimateIn and
 * AnimateOut rely on Start having run.
 */
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.TopBar.Animations
{
	public class TopBarSlideAnimation : TopBarAnimation
	{
		private RectTransform rectTransform;

		[SerializeField]
		private bool animateLeft;

		[SerializeField]
		private bool deleteOnPool;

		private float inPosX;
		private float outPosX;
		private GameObject paddingHorizontal;
		private RectTransform paddingHorizontalRect;

		protected override void Awake()
		{
			base.Awake();
			// deleteOnPool removes this object as soon as it wakes.
			if (deleteOnPool)
			{
				Destroy(gameObject);
			}
		}

		protected override void Start()
		{
			base.Start();
			paddingHorizontal = animatedObject.GetComponent<GetContent>().Content;
			paddingHorizontalRect = paddingHorizontal.GetComponent<RectTransform>();
			rectTransform = animatedObject.GetComponent<RectTransform>();
			inPosX = rectTransform.anchoredPosition.x;
			// Left mode moves the object out by 75% of its width, so x 0 and width 200 give -150.
			// Otherwise it moves out by its full width plus the padding content's width, so with
			// padding 20 it reaches -220.
			if (animateLeft)
			{
				outPosX = rectTransform.anchoredPosition.x - (rectTransform.sizeDelta.x * 0.75f);
			}
			else
			{
				outPosX = rectTransform.anchoredPosition.x - rectTransform.sizeDelta.x - paddingHorizontalRect.sizeDelta.x;
			}
			if (SetOutState)
			{
				AnimateOut(0);
			}
		}

		public override void AnimateIn(float duration)
		{
			DOTween.Kill(this);
			rectTransform.DOAnchorPosX(inPosX, duration).SetTarget(this);
		}

		public override void AnimateOut(float duration)
		{
			DOTween.Kill(this);
			rectTransform.DOAnchorPosX(outPosX, duration).SetTarget(this);
		}
	}
}
