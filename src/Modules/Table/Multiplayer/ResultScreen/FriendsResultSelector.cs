/*
 * Runs before spawning and sets the PrefabSpawner on the same object to the serialized prefab for
 * any game that is not ranked. Ranked games keep the spawner's configured prefab.
 */
using Assets.Scripts.Billiards.App.Models;
using UnityEngine;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen
{
    public class FriendsResultSelector : StrangeBehaviour, IBeforSpawner
    {
        [SerializeField]
        private GameObject prefab;

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        public void Apply()
        {
            if (!TableConnectionModel.IsRankedGame)
            {
                var prefabSpawner = GetComponent<PrefabSpawner>();
                prefabSpawner.PrefabToInstantiate = prefab;
            }
        }
    }
}
