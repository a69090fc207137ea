/*
 * Loads the settings window prefab from Resources and instantiates it, with its sub-prefabs,
 * through the injector so its components receive their dependencies. It then dispatches
 * ShowWindowSignal with the new instance.
 */
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Settings
{
    public class OpenSettingsWindowCommand : Command
    {
        [Inject]
        public IInjector Injector { get; set; }

        [Inject]
        public ShowWindowSignal ShowWindowSignal { get; set; }

        public override void Execute()
        {
            var settingsWindow = GameObjectHelper.InstantiateWithSubPrefabs(Resources.Load<GameObject>("Prefabs/Settings/SettingsWindow"), Injector);
            // Each execution creates a new window instance.
            ShowWindowSignal.Dispatch(new WindowContentVO(settingsWindow, true, Window.OTHER, true));
        }
    }
}
