/*
 * Opens the daily bonus ticket screen when the model has data and the window has not been shown
 * yet. The shown flag is set before the screen is built, so later runs return early. The screen
 * prefab is loaded from Resources and instantiated with its components injected and its
 * sub-prefabs spawned. It is then dispatched as a non-popup window that is destroyed on close.
 */
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.DailyBonus.Commands
{
    public class ShowDailyBonusTicketScreenCommand : Command
    {
        [Inject]
        public IInjector Injector { get; set; }

        [Inject]
        public ShowWindowSignal ShowWindowSignal { get; set; }

        [Inject]
        public DailyBonusModel DailyBonusModel { get; set; }

        public override void Execute()
        {
            if (!DailyBonusModel.HasDataToShow || DailyBonusModel.WindowAlreadyShown)
            {
                return;
            }

            DailyBonusModel.WindowAlreadyShown = true;
            var window = GameObjectHelper.InstantiateWithSubPrefabs(Resources.Load<GameObject>("Prefabs/DailyBonus/DailyBonusTicketScreen"), Injector);
            ShowWindowSignal.Dispatch(new WindowContentVO(window, false, Window.OTHER, false));
        }
    }
}
