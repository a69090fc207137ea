/*
 * Shows or hides a ball's nomination marker, made of its sprite, its number text and its click
 * collider, from the turn, input and table state. StartAfterPool finds the parent BallController,
 * labels the text, subscribes to target-ball and input changes, then hides the marker and
 * evaluates it once. Each later event reruns UpdateControlStatus. OnReturnToPool unsubscribes
 * before destroying the object.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
	public class SelectBallController: StrangeBehaviour, IPoolableBehaviour
	{
		[SerializeField]
		private SpriteRenderer spriteRenderer;

		[SerializeField]
		private TextMesh textMesh;

		[SerializeField]
		private Collider2D collider;

		BallController ballController;
		
		[Inject]
		public TableModel TableModel { get; set; }

		[Inject]
		public InputEnabledModel InputEnabledModel { get; set; }
		
		private void OnInputEnabled(InputEnabledModel obj) {
			UpdateControlStatus();
		}

		private void OnInputDisabled(InputEnabledModel obj) {
			UpdateControlStatus();
		}

		private void UpdateControlStatus() {
			// All five must hold: no ball targeted yet, our turn, input on, the ball can be
			// nominated and it is not snooked. Anything else fades the marker out and disables
			// clicks.
			if (TableModel.TargetedBall == BallTarget.None && TableModel.IsMyTurn() && 
				InputEnabledModel.IsEnabled && TableModel.CanBallBeNominated(ballController.Model.Id) &&
				!TableModel.BallIsSnooked(ballController.Model.Id)
			) {
				// On a free ball only the sprite fades in, and the number text is left as it is.
				Show(!TableModel.FreeBall);
				
			} else {
				Hide();
			}
		}

		void Show(bool showText) {
			collider.enabled = true;
			// Stopping any running sprite fade first keeps a half-finished hide from fighting the
			// new fade-in.
			DOTween.Kill(spriteRenderer);

			if (showText){
				DOTween.To(() => textMesh.color, x => textMesh.color = x, new Color(1f, 1f, 1f, 1f), 0.3f).SetTarget(textMesh);
			}
			DOTween.To(() => spriteRenderer.color, x => spriteRenderer.color = x, new Color(1f, 1f, 1f, 1f), 0.3f).SetTarget(spriteRenderer);
		}

		void Hide() {
			collider.enabled = false;
			DOTween.Kill(spriteRenderer);
			DOTween.To(() => textMesh.color, x => textMesh.color = x, new Color(1f, 1f, 1f, 0f), 0.3f).SetTarget(textMesh);
			DOTween.To(() => spriteRenderer.color, x => spriteRenderer.color = x, new Color(1f, 1f, 1f, 0f), 0.3f).SetTarget(spriteRenderer);
		}

		public void StartAfterPool() {
			ballController = transform.GetComponentInParent<BallController>();
			// The label is one more than the model Id, so a ball with Id 0 shows "1".
			textMesh.text = (ballController.Model.Id + 1).ToString();
			TableModel.TargetedBall.ValueChanged += UpdateControlStatus;
			InputEnabledModel.InputDisabled += OnInputDisabled;
			InputEnabledModel.InputEnabled += OnInputEnabled;
			// Hiding first means the first evaluation always fades in from transparent.
			Hide();
			UpdateControlStatus();
		}
		
		public void OnReturnToPool () {
			TableModel.TargetedBall.ValueChanged -= UpdateControlStatus;
			InputEnabledModel.InputDisabled -= OnInputDisabled;
			InputEnabledModel.InputEnabled -= OnInputEnabled;
			Destroy(gameObject);
		}
	}
}
