/*
 * Instantiates the convert-guest window prefab with its sub prefabs injected and shows it through
 * ShowWindowSignal as an OTHER window. The prefab is loaded by a Resources path, so it must sit
 * under a Resources folder. A new window instance is created on each run.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules;
using Assets.Scripts.Billiards.Modules.Lobby.Models;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class ShowConvertGuestWindowCommand : Command
    {
        [Inject]
        public IInjector Injector { get; set; }

        [Inject]
        public ShowWindowSignal ShowWindowSignal { get; set; }

        [Inject] 
        public ConvertGuestWindowModel ConvertToLoginProviderPromptModel { get; set; }

        public override void Execute()
        {
            GameObject window = GameObjectHelper.InstantiateWithSubPrefabs((GameObject)Resources.Load("Prefabs/Windows/ConvertGuestWindow"), Injector);
            WindowContentVO windowContent = new WindowContentVO(window, true, WindowManager.Window.OTHER, true);
            ShowWindowSignal.Dispatch(windowContent);
        }
    }
}
