/*
 * Animates a profile window's left panel from the window's after-in and after-out callbacks. It
 * fades a set of canvas groups and slides buttons between x 0 and one width to the left. The
 * buttons start hidden from Awake, and OnDestroy completes any running tweens.
 */
using Assets.Scripts.Billiards.App.WindowManager;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile
{
	public class AnimationLeftPanel : MonoBehaviour, IAfterWindowAnimationIn, IAfterWindowAnimationOut
	{
		[SerializeField]
		private CanvasGroup[] CanvasGroups;

		[SerializeField]
		private RectTransform[] Buttons;

		private void Awake()
		{
			foreach (var button in Buttons)
			{
				// Each button starts shifted left by its own width, ready to slide in to x 0.
				var completeOffset = button.anchoredPosition.x - button.sizeDelta.x;
				button.anchoredPosition = new Vector2(completeOffset, button.anchoredPosition.y);
			}
		}

		private void OnDestroy()
		{
			KillAniamtion();
		}

		public void AfterAnimationIn()
		{
			foreach (var item in CanvasGroups)
			{
				var local = item;
				item.DOFade(1f, WindowAnimationModel.AnimationSpeed.Fast)
					.SetTarget(local);
			}

			int i = 0;
			foreach (var item in Buttons)
			{
				var local = item;
				// The slide-ins are staggered by half the Fast duration per button. With Fast d,
				// the third button starts after d.
				var delay = i * (WindowAnimationModel.AnimationSpeed.Fast / 2f);
				item.DOAnchorPosX(0, WindowAnimationModel.AnimationSpeed.Fast)
					.SetEase(Ease.OutSine)
					.SetDelay(delay);
				i++;
			}
		}

		public void AfterAnimationOut()
		{
			// DOKill(true) completes any running tweens first, so the buttons sit at x 0 and the
			// widths below are measured from there.
			KillAniamtion();

			foreach (var item in CanvasGroups)
			{
				var local = item;
				item.DOFade(0f, WindowAnimationModel.AnimationSpeed.Fast)
					.SetTarget(local);
			}

			foreach (var item in Buttons)
			{
				var local = item;
				// After completion x is 0, so a button 150 wide is sent back to -150.
				var width = item.anchoredPosition.x - item.sizeDelta.x;
				// The buttons snap back only after the fade-out duration, so they move while
				// invisible.
				DOVirtual.DelayedCall(WindowAnimationModel.AnimationSpeed.Fast, () =>
				{
					local.anchoredPosition = new Vector2(width, local.anchoredPosition.y);
				}).SetTarget(local);
			}
		}

		private void KillAniamtion()
		{
			foreach (var item in CanvasGroups)
			{
				item.DOKill(true);
			}

			foreach (var item in Buttons)
			{
				item.DOKill(true);
			}
		}
	}
}
