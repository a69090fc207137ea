/*
 * Scales the object by 1 + scaleValue while pressed and back on release, tweening from the scale
 * captured at Start. Example: scaleValue 0.1 on a scale of 1 grows it to 1.1, while a negative
 * value down to -0.2 shrinks it instead.
 */
using UnityEngine;
using Assets.Scripts.Common.Helpers;
using UnityEngine.EventSystems;
using DG.Tweening;
using Assets.Scripts.Billiards.App.WindowManager;

namespace Assets.Scripts.Billiards.App.Components {
	public class OnTouchScalerController : StrangeBehaviour, IPointerDownHandler, IPointerUpHandler {
		[SerializeField, Range(-0.2f,0.2f)]
		private float scaleValue = 0.1f;

		private Vector3 baseScale;

		protected override void Start () {
			base.Start ();
			baseScale = transform.localScale;
		}

		public void OnPointerDown (PointerEventData eventData) {
			this.transform.DOScale ( (baseScale)*(1+scaleValue), WindowAnimationModel.AnimationSpeed.VeryFast);
		}

		public void OnPointerUp (PointerEventData eventData) {
			this.transform.DOScale (baseScale, WindowAnimationModel.AnimationSpeed.VeryFast);
		}
	}
}
