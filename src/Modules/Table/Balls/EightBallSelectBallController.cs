/*
 * Fades a sprite on a ball in when the local player can pick that ball and out otherwise. The ball
 * is pickable when the player's ball group is known, it is their turn, input is enabled, the ball
 * is not eliminated and its id is in that group. StartAfterPool finds the parent BallController,
 * subscribes to turn, player-ball and input events, and runs one check. Every event leads to
 * UpdateStatus. OnReturnToPool removes the same handlers and destroys the object.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using strange.extensions.injector.api;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
	public class EightBallSelectBallController : StrangeBehaviour, IPoolableBehaviour
	{
		[Inject]
		public TableModel TableModel { get; set; }

		[Inject]
		public InputEnabledModel InputEnabledModel { get; set; }

		[Inject]
		public PlayerBallUpdatedSignal PlayerBallUpdated { get; set; }


		[SerializeField]
		private SpriteRenderer SpriteRenderer;

		private BallController BallController;

		private void InputModelChanged(InputEnabledModel model)
		{
			// The zero-delay call moves the check out of the input event handler and onto
			// DOTween's next update.
			DOVirtual.DelayedCall(0f, UpdateStatus);
		}

		private void UpdateStatus()
		{
			if (CanSelectBall() && SelectBall())
			{
				Show();
			}
			else
			{
				Hide();
			}
		}

		private bool CanSelectBall()
		{
			if (TableModel.PlayerBalls == App.Models.EBallType.BALL_TYPE_UNKNOWN)
			{
				return false;
			}

			if (!TableModel.IsMyTurn())
			{
				return false;
			}

			if (!InputEnabledModel.IsEnabled)
			{
				return false;
			}

			if (BallController.Model.IsEliminated)
			{
				return false;
			}
			return true;
		}

		private bool SelectBall()
		{
			// Full means ids 1 to 7 and half means ids from 9 up, so id 0 and id 8 fail both
			// branches and stay hidden.
			if (TableModel.PlayerBalls == App.Models.EBallType.BALL_TYPE_FULL &&
				BallController.Model.Id > 0 &&
				BallController.Model.Id < 8)
			{
				return true;
			}
			if (TableModel.PlayerBalls == App.Models.EBallType.BALL_TYPE_HALF &&
				BallController.Model.Id >= 9)
			{
				return true;
			}
			return false;
		}

		private void Show()
		{
			// Killing the tween tagged with this renderer stops an earlier fade from fighting the
			// new one. SetTarget tags the new tween so the next call can kill it.
			DOTween.Kill(SpriteRenderer, false);
			DOTween.To(() => SpriteRenderer.color, x => SpriteRenderer.color = x, new Color(1, 1, 1, 1), 0.3f).SetTarget(SpriteRenderer);
		}

		private void Hide()
		{
			DOTween.Kill(SpriteRenderer, false);
			DOTween.To(() => SpriteRenderer.color, x => SpriteRenderer.color = x, new Color(1, 1, 1, 0), 0.3f).SetTarget(SpriteRenderer);
		}

		public void StartAfterPool()
		{
			// This must run before UpdateStatus, which reads BallController.Model.
			BallController = transform.GetComponentInParent<BallController>();

			TableModel.PlayerTurnID.ValueChanged += UpdateStatus;
			PlayerBallUpdated.AddListener(UpdateStatus);
			InputEnabledModel.InputEnabled += InputModelChanged;
			InputEnabledModel.InputDisabled += InputModelChanged;

			UpdateStatus();
		}

		public void OnReturnToPool()
		{
			// These removals must mirror the subscriptions in StartAfterPool so the shared models
			// stop calling this destroyed instance.
			TableModel.PlayerTurnID.ValueChanged -= UpdateStatus;
			PlayerBallUpdated.RemoveListener(UpdateStatus);
			InputEnabledModel.InputEnabled -= InputModelChanged;
			InputEnabledModel.InputDisabled -= InputModelChanged;

			Destroy(gameObject);
		}
	}
}
