/*
 * Slides the strength meter horizontally between half its width (shown) and minus half its width
 * (hidden), following the model's visibility. It snaps out at once when taken from the pool, then
 * reacts to each visibility change.
 */
using UnityEngine;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Table.Model;
using DG.Tweening;

namespace Assets.Scripts.Billiards.Modules.Table.StrengthMetter
{
	internal class StrenghtMetterAnimationController : StrangeBehaviour, IPoolableBehaviour
	{
		private float Width;

		[Inject]
		public StrengthMetterModel StrengthMetterModel{ get; set; }

		protected override void Awake()
		{
			base.Awake();

			// Width is read once from sizeDelta, so later resizes do not move the slide targets.
			Width = GetComponent<RectTransform>().sizeDelta.x;
		}

		public void StartAfterPool()
		{
			AnimationOut(0f);
			StrengthMetterModel.IsVisible.ValueChanged += OnIsVisibleChanged;
		}

		private void OnIsVisibleChanged()
		{
			if (StrengthMetterModel.IsVisible)
			{
				AnimationIn();
			}
			else
			{
				AnimationOut();
			}
		}

		public void OnReturnToPool()
		{
			StrengthMetterModel.IsVisible.ValueChanged -= OnIsVisibleChanged;
		}


		private void AnimationIn(float time = 0.7f)
		{
			RectTransform rectTransform = GetComponent<RectTransform>();
			// Stops any slide still in progress so the new one starts from the current position.
			DOTween.Kill(rectTransform);
			rectTransform.DOAnchorPosX(Width * .5f, time).SetEase(Ease.OutBounce);
		}

		private void AnimationOut(float time = 0.3f)
		{
			RectTransform rectTransform = GetComponent<RectTransform>();
			DOTween.Kill(rectTransform);
			rectTransform.DOAnchorPosX(-Width * .5f, time).SetEase(Ease.InSine);
		}
	}
}
