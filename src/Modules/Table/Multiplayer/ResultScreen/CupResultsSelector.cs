/*
 * Runs before spawning and replaces the prefab of the PrefabSpawner on the same object with the
 * serialized cup results prefab when the table is part of a tournament. Otherwise the spawner
 * keeps the prefab it already had.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Table.Model;
using UnityEngine;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen
{ 
    public class CupResultsSelector : StrangeBehaviour, IBeforSpawner
    {
        [SerializeField]
        private GameObject prefab;

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        [Inject]
        public GameResultsModel GameResultsModel { get; set; }

        public void Apply()
        {
            if (TableConnectionModel.IsTournament)
            {
                var prefabSpawner = GetComponent<PrefabSpawner>();
                prefabSpawner.PrefabToInstantiate = prefab;
            }
        }
    }
}
