/*
 * Before spawning, swaps the spawner's prefab for the tournament override when the connection is a
 * tournament. Otherwise the prefab the spawner already holds is kept.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table
{
	public class CupTableSelector : MonoBehaviour, IBeforSpawner
	{
		[SerializeField]
		public GameObject TournamentOverride;

		[Inject]
		public TableConnectionModel TableConnectionModel { get; set; }

		public void Apply ()
		{
			PrefabSpawner prefabSpawner = GetComponent<PrefabSpawner> ();

			if (TableConnectionModel.IsTournament) {
				prefabSpawner.PrefabToInstantiate = TournamentOverride;
			}
		}
	}
}
