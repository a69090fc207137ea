/*
 * Moves the rail far off to the side at pool start when the screen ratio is above 1.61 or the app
 * is in the tutorial state, instead of deactivating it.
 */
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Common.Signals;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Table.Model;

namespace Assets.Scripts.Billiards.Modules.Table
{
    public class RailHider : StrangeBehaviour, IPoolableBehaviour
    {
        [Inject]
        public ScreenDataModel ScreenDataModel { get; set; }
        [Inject]
        public AppStateModel AppStateModel { get; set; }
        
        public void OnReturnToPool()
        {
        }

        public void StartAfterPool()
        {
            // Any other case leaves the local position unchanged.
            if (ScreenDataModel.Ratio > 1.61f || AppStateModel.FSM.CurrentState == AppStates.TUTORIAL)
            {
                gameObject.transform.localPosition = new Vector3(10000,0,0);
            }
        }
    }
}
