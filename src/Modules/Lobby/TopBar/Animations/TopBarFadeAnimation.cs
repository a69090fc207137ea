/*
 * Fades the animated object's CanvasGroup. It reactivates the object before fading in and
 * deactivates it once a fade-out completes.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.TopBar.Animations
{
	public class TopBarFadeAnimation : TopBarAnimation
	{
		private CanvasGroup canvasGroup;

		protected override void Start()
		{
			base.Start();
			canvasGroup = animatedObject.GetComponent<CanvasGroup>();
			// SetOutState starts the object hidden, and AnimateOut(0) still runs so OnOutComplete
			// deactivates it.
			if (SetOutState)
			{
				SetInvisible();
			}
		}

		protected override void OnDestroy()
		{
			this.DOKill();
			base.OnDestroy();
		}

		private void SetInvisible(bool checkDeactive = false)
		{
			canvasGroup.alpha = 0;
			AnimateOut(0);
		}

		public override void AnimateIn(float duration)
		{
			animatedObject.SetActive(true);
			// Kill any running fade first, so an in and an out tween never fight over alpha.
			DOTween.Kill(this);
			canvasGroup.DOFade(1, duration).SetTarget(this);
		}

		public override void AnimateOut(float duration)
		{
			DOTween.Kill(this);
			canvasGroup.DOFade(0, duration)
					   .SetTarget(this)
					   .OnComplete(OnOutComplete);
		}
	}
}
