/*
 * Fades UI objects in and out through their CanvasGroup alpha with DOTween, switching the object's
 * active state around the fade.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Common.Helpers
{
	public class AnimateActiveObjectHelper {

		public static void AnimationIn(GameObject obj) 	{

			if(obj.activeInHierarchy == false) {
				obj.SetActive(true);	
				var group = obj.GetComponent<CanvasGroup>();
				// Alpha is reset to 1 first because From() tweens from 0 back up to this value.
				group.alpha = 1;
				group.DOFade(0, 0.3f).From();
			}
		}

		public static void AnimationOut(GameObject obj) 	{
			obj.GetComponent<CanvasGroup>().DOFade(0, 0.3f).SetTarget(obj).OnComplete(() => obj.SetActive(false));
		}
	}
}
