/*
 * Builds an endless pulse in Start that scales the object down to targetScale and back to 1, each
 * half lasting blinkTime. hide pauses the pulse and disables the sprite, and show reverses both.
 */
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table
{
	public class Blinker : StrangeBehaviour
	{
	
		[SerializeField]
		private float blinkTime = 1f;

		[SerializeField]
		private float targetScale = 0.35f;

		private Sequence blink;

		private SpriteRenderer sprite;

		protected override void Start() {
			base.Start();
			sprite = GetComponent<SpriteRenderer>();
			blink = DOTween.Sequence();
			blink.Append(transform.DOScale(targetScale, blinkTime));
			blink.Append(transform.DOScale(1f, blinkTime));
			// -1 loops the sequence forever, so only Kill in OnDestroy ends it.
			blink.SetLoops(-1);
		}

		protected override void OnDestroy() {
			base.OnDestroy();

			blink?.Kill();
		}

		public void hide () {
			// The IsPlaying guards make repeated hide or show calls do nothing. A pause freezes
			// the scale where it is.
			if(blink.IsPlaying()){
				sprite.enabled = false;
				blink.Pause();
			}
	
		}

		public void show() {
			if(!blink.IsPlaying()) {
				sprite.enabled = true;
				blink.Play();
			}
		}
	}
}
