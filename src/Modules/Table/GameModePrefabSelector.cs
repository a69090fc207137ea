/*
 * Before spawning, chooses the spawner's prefab from the current game type, with the eight-ball
 * prefab as the fallback.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.Modules.Table
{
	public class GameModePrefabSelector: MonoBehaviour, IBeforSpawner
	{
		[SerializeField]
		private GameObject pool8Prefab;
		[SerializeField]
		private GameObject snookerPrefab;
		[SerializeField]
		private GameObject snookerExpertPrefab;

		[Inject]
		public TableConnectionModel TableConnectionModel {get; set;}

		public void Apply ()
		{
			PrefabSpawner prefabSpawner = GetComponent<PrefabSpawner> ();

			// Snooker and SnookerSix share the snooker prefab, and SnookerExpert gets its own.
			// Every other game type reaches the final else branch and gets the eight-ball prefab.
			if (TableConnectionModel.GameType == RealGameTypes.Snooker)
				prefabSpawner.PrefabToInstantiate = snookerPrefab;
			else if (TableConnectionModel.GameType == RealGameTypes.SnookerSix)
				prefabSpawner.PrefabToInstantiate = snookerPrefab;
			else if (TableConnectionModel.GameType == RealGameTypes.SnookerExpert)
				prefabSpawner.PrefabToInstantiate = snookerExpertPrefab;
			else
				prefabSpawner.PrefabToInstantiate = pool8Prefab;
		}
	}
}
