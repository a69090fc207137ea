/*
 * Animates the drag arrow each time it leaves the pool. It resets colour and position, then loops
 * a 3-second tween that moves the arrow up to local y 1.5 while fading its alpha to 0. When
 * DragModel.DisplayIndicator changes to true, the loop restarts from the beginning. Returning to
 * the pool kills the tween.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
	public class DragBallViewArrow : StrangeBehaviour, IPoolableBehaviour
	{
		[Inject]
		public DragModel DragModel { get; set; }

		Sequence sequence;

		public void StartAfterPool()
		{
			float duration = 3f;

			var spriteRenderer = GetComponent<SpriteRenderer>();
			spriteRenderer.color = Color.white;
			transform.localPosition = new Vector3(0f, 1.05f, 0f);;

			sequence = DOTween.Sequence();
			// int.MaxValue loops make it effectively endless; with Restart, each loop jumps back
			// to y 1.05 and full alpha.
			sequence.SetLoops(int.MaxValue, LoopType.Restart);
			sequence.Insert(0f, transform.DOLocalMoveY(1.5f, duration, false));
			sequence.Insert(0f, DOTween.ToAlpha(() => spriteRenderer.color, x => spriteRenderer.color = x, 0f, duration));

			DragModel.DisplayIndicator.ValueChanged += onValueChanged;
		}

		public void OnReturnToPool()
		{
			sequence.Kill();
			sequence = null;
		}

		private void onValueChanged()
		{
			// The null check on sequence covers changes that arrive after OnReturnToPool has
			// cleared it.
			if (DragModel.DisplayIndicator && sequence != null && gameObject != null)
			{
				sequence.Restart(true);
			}
		}
	}
}
