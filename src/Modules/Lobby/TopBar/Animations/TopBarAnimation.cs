/*
 * Base for top bar in/out animations. AnimateIn and AnimateOut do nothing here. Subclasses tween
 * with SetTarget(this), so DOTween.Kill(this) in OnDestroy stops every tween they started, and
 * OnOutComplete hides the animated object.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.TopBar.Animations
{
	public class TopBarAnimation : StrangeBehaviour, IInOutAnimation
	{
		[SerializeField]
		protected GameObject animatedObject;

		[SerializeField]
		protected bool SetOutState;

		protected override void OnDestroy()
		{
			DOTween.Kill(this);
			base.OnDestroy();
		}

		public virtual void AnimateIn(float duration)
		{
		}

		public virtual void AnimateOut(float duration)
		{
		}

		protected virtual void OnOutComplete()
		{
			animatedObject.SetActive(false);
		}
	}
}
