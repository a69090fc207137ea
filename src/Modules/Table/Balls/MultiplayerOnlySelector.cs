/*
 * Clears the PrefabSpawner's prefab on the same object when the app is in TRAINING, and leaves it
 * set in every other state.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
	public class MultiplayerOnlySelector : MonoBehaviour, IBeforSpawner
	{
		[Inject]
		public AppStateModel AppStateModel { get; set; }

		public void Apply()
		{
			// Expects a PrefabSpawner on the same GameObject.
			PrefabSpawner spawner = GetComponent<PrefabSpawner>();
			if (AppStateModel.FSM.CurrentState == AppStates.TRAINING)
			{
				spawner.PrefabToInstantiate = null;
			}
		}
	}
}
