/*
 * Before spawning, clears the PrefabToInstantiate of the PrefabSpawner on the same GameObject when
 * the app is connecting to a table for an unranked game, and leaves the prefab in place otherwise.
 */
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Multiplayer;
using Assets.Scripts.Billiards.Modules.Table.Model;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer
{
	public class FriendMatchStakeSelector: UnityEngine.MonoBehaviour, IBeforSpawner
	{
		public FriendMatchStakeSelector ()
		{
		}

		[Inject]
		public AppStateModel AppStateModel {get;set;}

		[Inject]
		public TableModel TableModel { get; set; }

		public void Apply()
		{
			PrefabSpawner prefabSpawner = GetComponent<PrefabSpawner> ();

			// Example: CONNECTING_TO_TABLE with IsRankedGame false clears the prefab, while a
			// ranked game, or any other state, keeps it.
			bool shouldHideCoins = AppStateModel.FSM.CurrentState == AppStates.CONNECTING_TO_TABLE
				&& !TableModel.IsRankedGame;

			if(shouldHideCoins)
				prefabSpawner.PrefabToInstantiate = null;
		}
	}
}
