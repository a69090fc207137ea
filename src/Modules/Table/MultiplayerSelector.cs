/*
 * Swaps the PoolSpawnerNew prefab on this GameObject for an override before the spawner runs. The
 * swap happens in training when single-player use is turned off, or while connecting to a table
 * when multiplayer use is turned off; otherwise the prefab stays.
 */
namespace Assets.Scripts.Billiards.Modules.Table {
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

public class MultiplayerSelector : StrangeBehaviour, IBeforSpawner 
{
    [Inject]
    public AppStateModel AppStateModel { get; set; }

    [SerializeField]
    private GameObject SinglePlayerOverride;

    [SerializeField]
    private GameObject MultiPlayerOverride;

    [SerializeField]
    private bool SinglePlayer = true;

    [SerializeField]
    private bool MultiPlayer = true;

    public void Apply() {
        // Requires a PoolSpawnerNew on the same GameObject.
        PoolSpawnerNew me = this.GetComponent<PoolSpawnerNew>();
        if (this.AppStateModel.FSM.CurrentState == AppStates.TRAINING && !this.SinglePlayer) {
            me.PrefabToInstantiate = this.SinglePlayerOverride;
        }
        if (this.AppStateModel.FSM.CurrentState == AppStates.CONNECTING_TO_TABLE && !this.MultiPlayer) {
            me.PrefabToInstantiate = this.MultiPlayerOverride;
        }
    }
}
}
