/*
 * On Start, sets this object's CanvasGroup to initialAlpha and tweens it to endingAlpha over time
 * seconds after delay seconds; with no CanvasGroup nothing happens. OnDestroy kills that tween.
 */
using UnityEngine;
using DG.Tweening;

namespace Assets.Scripts.Billiards.App.Components {
	public class FadeController : MonoBehaviour {

		[SerializeField]
		float delay;
		[SerializeField]
		float time;
		[SerializeField]
		float initialAlpha;
		[SerializeField]
		float endingAlpha = 0.0f;

		CanvasGroup group;


		protected void Start () {
			group = GetComponent<CanvasGroup>();
			if (group) {
				group.alpha = initialAlpha;
				group.DOFade( endingAlpha, time).SetDelay(delay);
			}
		}

		void OnDestroy () {
			if(group){
				group.DOKill();
			}
		}
	}
}
