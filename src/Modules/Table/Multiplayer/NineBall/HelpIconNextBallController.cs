/*
 * Tweens its icon to scale 1.3 when the table's targeted ball is its own ball and to zero
 * otherwise, over 0.6 seconds, using DOTween. Start subscribes to TargetedBall changes and checks
 * once, so BallModel must be set before Start. Returning to the pool destroys the GameObject
 * instead of keeping it for reuse.
 */
using System;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Table.Model;
using DG.Tweening;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.NineBall
{
	public class HelpIconNextBallController: StrangeBehaviour, IPoolableBehaviour
	{
		private BallModel ballModel;

		public HelpIconNextBallController ()
		{
		}

		[Inject]
		public TableModel TableModel {get;set;}

		public BallModel BallModel
		{
			set
			{
				ballModel = value;
				// A zero duration hides the icon at once, so a newly assigned ball starts hidden
				// until the check in Start.
				AnimationOut (0);
			}
		}

		protected override void Start ()
		{
			base.Start ();

			TableModel.TargetedBall.ValueChanged += OnIsNextBall;

			OnIsNextBall ();
		}

		protected override void OnDestroy ()
		{
			TableModel.TargetedBall.ValueChanged -= OnIsNextBall;

			base.OnDestroy ();
		}

		void OnIsNextBall ()
		{
			if (TableModel.TargetedBall.Value == ballModel.Id)
				AnimationIn (0.6f);
			else
				AnimationOut (0.6f);
		}

		void AnimationIn(float time = 0.6f)
		{
			transform.DOScale (1.3f, time);	
		}

		void AnimationOut(float time = 0.6f)
		{
			transform.DOScale (0.0f, time);
		}


		#region implemented abstract members of IPoolableBehaviour

		public void StartAfterPool ()
		{
		}

		public void OnReturnToPool ()
		{
			UnityEngine.Object.Destroy(gameObject);
		}

		#endregion
	}
}
