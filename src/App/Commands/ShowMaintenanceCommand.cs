/*
 * Shows the maintenance waiting window. It computes the remaining time from the server's current
 * and end times and instantiates the CheckMaintenance prefab with injection. It then passes the
 * remaining time and the injected OnLeftTime callback to its MaintenanceWaitingController and
 * shows the window as a NONE-type window.
 */
using UnityEngine;
using strange.extensions.command.impl;
using Assets.Scripts.Common.Helpers;
using strange.extensions.injector.api;
using Assets.Scripts.Billiards.App.WindowManager;
using System;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class ShowMaintenanceCommand : Command
    {
        [Inject]
        public IInjector Injector { get; set; }

        [Inject]
        public ShowWindowSignal ShowWindowSignal { get; set; }

        [Inject]
        public JSON jsonData { get; set; }

        [Inject]
        public Action OnLeftTime { get; set; }

        public override void Execute()
        {
            
            // 300 is kept when reading or converting either time throws. For example, current
            // "1000" and end "1600" give 600 instead.
            float left=300f;
            try{
                long current = Convert.ToInt64(jsonData["data"]["current_time"].str);
                long end = Convert.ToInt64(jsonData["data"]["end_time"].str);
                left = end-current;
            }catch{
                Debug.LogError("Maintanance parse error");
            }
            
            GameObject maintenance = Resources.Load<GameObject>("Prefabs/Preloader/CheckMaintenance");

            GameObject go = GameObjectHelper.InstantiateWithSubPrefabs(maintenance, Injector);

            go.GetComponentInChildren<MaintenanceWaitingController>().SetLeftTime(left, OnLeftTime);

            ShowWindowSignal.Dispatch(new WindowContentVO( go, true, WindowManager.Window.NONE, true));
        }                
    }
}
