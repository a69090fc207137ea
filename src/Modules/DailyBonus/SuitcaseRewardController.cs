/*
 * Animates one reward popping out of the suitcase: it grows from zero scale to full size while
 * moving to its local origin. If ShouldBeStashed is set, it then waits presentationTimeout
 * seconds, fades its glow, shrinks to stashedScale and slides to StashPoint. On arrival it shifts
 * the shared StashPoint past its own right edge, so the next reward lands beside it, then raises
 * OnStashed. StashPoint and ShouldBeStashed must be set before Start runs.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Assets.Scripts.Billiards.Modules.DailyBonus {
	public class SuitcaseRewardController : StrangeBehaviour {

		[SerializeField]
		private Text label;

		[SerializeField]
		private CanvasGroup glow;

		private RectTransform rectTransform;

		[SerializeField]
		private float entryAnimationTime = 0.5f;

		[SerializeField]
		private float presentationTimeout = 1f;

		[SerializeField]
		private float stashedScale = 0.4f;

		public RectTransform StashPoint { get; set; }
		public bool ShouldBeStashed = true;

		public delegate void OnStashedCallback();
		public event OnStashedCallback OnStashed;

		public int Quantity {
			set
			{
				this.label.text = "x" + GalsaroHelpers.NumberWithFormat(value);
			}
		}

		protected override void Start () {
			base.Start();
			this.rectTransform = GetComponent<RectTransform>();
			this.SetupEntryAnimation();
		}

		private void SetupEntryAnimation() {
			// Starts at zero scale so the DOScale below grows it from nothing.
			this.transform.localScale = new Vector2(0,0); //scale to zero
			this.transform.DOScale(1, this.entryAnimationTime);
			Tweener tweener = this.transform.DOLocalMove(new Vector2(0, 0), this.entryAnimationTime);
			// ShouldBeStashed is read only here, so changing it after Start has no effect.
			if (this.ShouldBeStashed) {
				tweener.OnComplete(this.SetupPresentationTimeout);
			}
		}

		private void SetupPresentationTimeout() {
			DOVirtual.DelayedCall(this.presentationTimeout, this.SetupStashAnimation);
		}

		private void SetupStashAnimation() {
			this.glow.DOFade(0, 1f);
			this.rectTransform.DOScale(this.stashedScale, this.entryAnimationTime);

			Vector2 destination = this.StashPoint.anchoredPosition;
			// Adds the scaled width times pivot x so the left edge lands on the stash point; for
			// example, width 200, scale 0.4 and pivot 0.5 add 40.
			destination.x += (this.rectTransform.rect.width * this.stashedScale * rectTransform.pivot.x);
			Tweener tweener = this.rectTransform.DOAnchorPos(destination, this.entryAnimationTime);
			tweener.OnComplete(this.OnMovedToStash);
		}

		private void OnMovedToStash() {
			this.MoveStashPoint();
			// OnStashed is invoked without a null check, so a listener must be attached whenever
			// stashing can happen.
			this.OnStashed();
		}

		private void MoveStashPoint() {
			Vector2 destination = this.rectTransform.anchoredPosition;
			// Moves the stash point to this reward's right edge; for example, width 200, pivot 0.5
			// and scale 0.4 place it 40 past this reward's position.
			destination.x += (this.rectTransform.rect.width * (1 - this.rectTransform.pivot.x) * this.rectTransform.localScale.x);
			this.StashPoint.anchoredPosition = destination;
		}

		protected override void OnDestroy () {
			base.OnDestroy ();
			// Stops the scale and move tweens still running on this object when it is destroyed.
			this.rectTransform.DOKill ();
		}
	}
}
