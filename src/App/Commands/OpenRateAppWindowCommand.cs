/*
 * Opens the rate-the-app window. The prefab is loaded from Resources, instantiated with its sub
 * prefabs injected, and handed to the window manager through ShowWindowSignal as an OTHER window.
 * Each run creates a new instance of the window.
 */
using strange.extensions.command.impl;
using UnityEngine;
using Assets.Scripts.Common.Services.Social;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.WindowManager;
using strange.extensions.injector.api;
using Assets.Scripts.Billiards.Modules.Lobby;
using Assets.Scripts.Common.Services.Communication;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class OpenRateAppWindowCommand : Command
    {
        [Inject]
        public IInjector Injector { get; set; }

        [Inject]
        public ShowWindowSignal ShowWindowSignal { get; set; }

        public override void Execute()
        {
            GameObject rateWindow = GameObjectHelper.InstantiateWithSubPrefabs(Resources.Load<GameObject>("Prefabs/RateYourApp/RateYourAppWindow"), Injector);
            ShowWindowSignal.Dispatch(new WindowContentVO(rateWindow, true, WindowManager.Window.OTHER, true));
        }
    }
}
