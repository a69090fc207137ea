/*
 * Activates this object on each pool start when the app state is TRAINING and SinglePlayer is set,
 * or CONNECTING_TO_TABLE and MultiPlayer is set. Any other state deactivates it, and the state is
 * checked only at that moment.
 */
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp
{
	public class MultiplayerEnabler : StrangeBehaviour, IPoolableBehaviour
	{
		[Inject]
		public AppStateModel AppStateModel { get; set; }

		[UnityEngine.SerializeField]
		private bool SinglePlayer = true;

		[UnityEngine.SerializeField]
		private bool MultiPlayer = true;

		public void StartAfterPool() {
			if ((this.AppStateModel.FSM.CurrentState == AppStates.TRAINING && this.SinglePlayer) ||
				(this.AppStateModel.FSM.CurrentState == AppStates.CONNECTING_TO_TABLE && this.MultiPlayer)) {
				this.gameObject.SetActive (true);
			} else {
				this.gameObject.SetActive (false);
			}
		}

		public void OnReturnToPool()
		{
		}
	}
}
