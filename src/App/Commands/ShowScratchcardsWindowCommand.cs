/*
 * Instantiates the scratch cards window prefab with injection, then shows the instance created by
 * its PrefabSpawner component, not the spawned root, as an OTHER window.
 */
using UnityEngine;
using strange.extensions.command.impl;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.WindowManager;
using strange.extensions.injector.api;
using Assets.Scripts.Billiards.App.Services.Item;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class ShowScratchcardsWindowCommand : Command
    {
        [Inject]
        public ShowWindowSignal ShowWindowSignal { get; set; }

        [Inject]
        public IInjector Injector { get; set; }

        [Inject]
        public IItemService ItemService { get; set; }

        public override void Execute()
        {
            GameObject prefab = GameObjectHelper.InstantiateWithSubPrefabs((GameObject)Resources.Load("Prefabs/Scratch/ScratchCardsWindow"), Injector);
            // The root must carry a PrefabSpawner; otherwise GetComponent returns null here.
            ShowWindowSignal.Dispatch(new WindowContentVO(prefab.GetComponent<PrefabSpawner>().CreatedInstance, true, WindowManager.Window.OTHER, true));
        }
    }
}
