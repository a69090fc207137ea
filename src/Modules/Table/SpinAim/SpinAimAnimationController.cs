/*
 * Slides the spin-aim panel horizontally as the model's visibility flips. It slides in with a
 * bounce from 200 units to the right, and slides out with an ease before being deactivated.
 */
using UnityEngine;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Table.Model;
using DG.Tweening;

namespace Assets.Scripts.Billiards.Modules.Table.SpinAim
{
	public class SpinAimAnimationController :  StrangeBehaviour, IPoolableBehaviour
	{
		[Inject]
		public SpinAimModel SpinAimModel{ get; set; }

		private Vector2 startPosition;
		private Vector2 endPosition;
		private RectTransform rectTransform;

		public void StartAfterPool()
		{
			// Deferred through a zero-delay call that ignores time scale, so the start position is
			// read later than StartAfterPool itself. The panel is set to its end position before
			// the first visibility check.
			DOVirtual.DelayedCall(0f, delegate
			{
				rectTransform = GetComponent<RectTransform>();
				startPosition = rectTransform.anchoredPosition;
				endPosition = startPosition + new Vector2(200, 0);
				rectTransform.anchoredPosition = endPosition;

				SpinAimModel.IsVisible.ValueChanged += OnIsVisibleChanged;

				OnIsVisibleChanged();
			}, true);
		}

		private void OnIsVisibleChanged()
		{
			if (SpinAimModel.IsVisible.Value)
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
			SpinAimModel.IsVisible.ValueChanged -= OnIsVisibleChanged;
		}

		private void AnimationIn(float time = 0.7f)
		{
			// Killing by target stops a running opposite slide, together with its deactivating
			// callback.
			DOTween.Kill(rectTransform);

			rectTransform.gameObject.SetActive(true);
			rectTransform.DOAnchorPos(startPosition, time).SetEase(Ease.OutBounce).SetTarget(rectTransform);
		}

		private void AnimationOut(float time = 0.3f)
		{
			DOTween.Kill(rectTransform);

			rectTransform.DOAnchorPos(endPosition, time).SetEase(Ease.InSine).SetTarget(rectTransform).OnComplete(delegate
			{
				rectTransform.gameObject.SetActive(false);
			});
		}
	}
}
