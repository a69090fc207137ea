/*
 * Fades this object's CanvasGroup from 0 to 1 over time seconds after delay seconds, and kills
 * that tween on destroy; with no CanvasGroup it does nothing.
 */
using UnityEngine;
using DG.Tweening;

namespace Assets.Scripts.Billiards.App.Components {
	public class FadeInController : MonoBehaviour {

		[SerializeField]
		float delay;
		[SerializeField]
		float time;

		CanvasGroup group;


		protected void Start () {
			group = GetComponent<CanvasGroup>();
			if (group) {
				group.alpha = 0.0f;
				group.DOFade( 1.0f, time).SetDelay(delay);
			}
		}

		void OnDestroy () {
			if(group){
				group.DOKill();
			}
		}
	}
}
