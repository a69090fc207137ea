/*
 * Sends the parent ball's Id through the after-nomination signal each time the ball's input
 * controller reports a release. The subscription lasts from Start to OnDestroy.
 */
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
	public class SendAnswerOnClick: StrangeBehaviour
	{
		[SerializeField]
		private InputController inputController;

		BallController ballController;

		[Inject]
		public AfterBallNominationSignal AfterBallNomination { get; set; }
			
		protected override void Start() {
			base.Start();
			ballController = GetComponentInParent<BallController>();
			inputController.Released += onReleased;
		}

		protected override void OnDestroy() {
			base.OnDestroy();
			inputController.Released -= onReleased;
		}

		void onReleased (InputController obj)
		{
			// The Released subscription stays active while the component is disabled, so this
			// check is what gates dispatching.
			if (this.enabled){
				AfterBallNomination.Dispatch(ballController.Model.Id);
			}
		}

	}
}
