/*
 * Shows or hides the drag indicator by scaling it in or out over 0.2 seconds, following
 * DragModel.DisplayIndicator while the object is out of the pool. It subscribes in StartAfterPool
 * and applies the current value at once, then unsubscribes on return.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
	public class DragBallViewController : StrangeBehaviour, IPoolableBehaviour
	{
		[Inject]
		public DragModel DragModel { get; set; }

		public void StartAfterPool()
		{
			DragModel.DisplayIndicator.ValueChanged += onValueChanged;
			// Applies the current value right away, since no change event may arrive.
			onValueChanged();
		}

		public void OnReturnToPool()
		{
			DragModel.DisplayIndicator.ValueChanged -= onValueChanged;
		}

		private void onValueChanged()
		{
			if (!DragModel.DisplayIndicator.Value)
			{
				Hide();
			}
			else
			{
				Show();
			}
		}

		private void Show()
		{
			gameObject.SetActive(true);
			// Killing tweens on this transform first stops an unfinished Hide from deactivating
			// the object after Show.
			DOTween.Kill(transform, false);
			transform.DOScale(1f, 0.2f);
		}

		private void Hide()
		{
			DOTween.Kill(transform, false);
			transform.DOScale(0f, 0.2f).OnComplete(() =>
				{
					// Deactivation waits until the shrink has finished.
					gameObject.SetActive(false);
				}
			);
		}
	}
}
