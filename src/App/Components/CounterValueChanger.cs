/*
 * Animates a Text label counting linearly from its current number to a new target over duration
 * seconds using DOTween. The tween writes currentValue and reformats the label on each update, and
 * on complete or kill writes the exact target.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;

namespace Assets.Scripts.Billiards.App.Components {
	public class CounterValueChanger : MonoBehaviour {
		private Text valueText;
		private long finalValue;
		private float currentValue;
		[SerializeField]
		private float duration = 0.75f;


		public void Start() {
			valueText = GetComponent<Text>();
			UpdateValue();
		}

		public void SetValue(long value) {
			finalValue = value;
			// Killing by target stops any running count, so the new one starts from wherever
			// currentValue stopped.
			DOTween.Kill(this);
            DOTween.To(delegate { return currentValue; }, delegate (float x) { currentValue = x; }, value, duration).SetEase(Ease.Linear).OnUpdate(UpdateValue).OnComplete(SetFinalValue).OnKill(SetFinalValue).SetTarget(this);
		}

		/// <summary>
		/// Only sets the start point for the next SetValue; the label is not refreshed.
		/// </summary>
		public void SetValueImmediatelly(long value) {           
			currentValue = value;
		}

		private void UpdateValue() {
			// valueText is null until Start has cached it.
			if( valueText == null){
				DOTween.Kill(this);
				return;
			}
			// Rounds the float, so 1234.6 shows as the formatted 1235.
			valueText.text = GalsaroHelpers.NumberWithFormat((int)System.Math.Round(currentValue));
		}

		private void SetFinalValue() {
			if (valueText == null) {
				return;
			}
			valueText.text = GalsaroHelpers.NumberWithFormat(finalValue);
		}
	}
}
