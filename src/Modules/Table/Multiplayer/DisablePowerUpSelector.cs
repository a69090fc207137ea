/*
 * Each frame in PLAYING_GAME, shows or hides its own GameObject according to whether the table
 * config allows tricks, and in other states leaves it as it is.
 */
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Table.Model;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer
{
	public class DisablePowerUpSelector: StrangeBehaviour, IPoolableBehaviour
	{
		public DisablePowerUpSelector ()
		{
		}

		[Inject]
		public AppStateModel AppStateModel {get;set;}

		[Inject]
		public TableModel TableModel {get;set;}

		//Implementation of IPoolableBehaviour
		public void StartAfterPool()
		{
		}

		public void OnReturnToPool()
		{
		}

		public void Update()
		{
			// TableConfig.Value starts null in TableModel, so a config must be set before this
			// state is reached. Unity skips Update on inactive objects, so once hidden it does not
			// reactivate itself.
			if (AppStateModel.FSM.CurrentState == AppStates.PLAYING_GAME)
				gameObject.SetActive (TableModel.TableConfig.Value.TricksAllowed);
		}
	}
}
