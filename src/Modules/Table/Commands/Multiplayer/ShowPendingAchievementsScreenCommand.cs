/*
 * Builds the achievement notification popup and shows it through the window manager. The prefab is
 * loaded from Resources and instantiated with the injector. Its controller is then injected and
 * given the callback to run on OK, and the window object is wrapped in a WindowContentVO and
 * dispatched on ShowWindowSignal. PrepareEndGameSummaryCommand supplies that callback to continue
 * on to the results screen.
 */
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine.Events;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Table.AchievementNotification;
using Assets.Scripts.Algorithms.AI.Behaviours;
using Assets.Scripts.Billiards.App.Services.PopUp;
using Assets.Scripts.Billiards.App.Repository.DataStorage;
using Assets.Scripts.Common.Services.Commerce.Responses;
using Assets.Scripts.Common.Services.Commerce.Request;
using Assets.Scripts.Common.Services.Commerce.Common;
using Assets.Scripts.Common.Services.Analytics;
using strange.extensions.signal.impl;
using UnityEngine;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Table.SignalsData;
using Assets.Scripts.Billiards.App.WindowManager;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
	public class ShowPendingAchievementsScreenCommand : Command
	{
		public ShowPendingAchievementsScreenCommand()
		{
		}

		[Inject]
		public IInjector Injector { get; set; }

		[Inject]
		public UnityAction CallbackAction { get; set; }

		[Inject]
		public AppStateModel AppStateModel { get; set; }

		[Inject]
		public PendingAchievementsModel PendingAchievementsModel { get; set; }

		[Inject]
		public ShowWindowSignal ShowWindowSignal { get; set; }

		public override void Execute()
		{		
			// Instantiate Achievement Popup window
			GameObject windowObject = GameObjectHelper.InstantiateWithSubPrefabs((GameObject)Resources.Load("Prefabs/Table/AchievementsNotification/AchievementNotification"), Injector);
			AchievementNotificationController achivementsController = windowObject.GetComponent<AchievementNotificationController>();
			// The controller is injected explicitly after instantiation, so its injected members
			// are set before the OK callback is attached.
			Injector.Inject(achivementsController);
			achivementsController.CallbackActionOnOK(CallbackAction);

			// The window content wraps the popup object with both flags set to true and the OTHER
			// window category.
			WindowContentVO windowVO = new WindowContentVO(windowObject, true, Window.OTHER, true);
			ShowWindowSignal.Dispatch(windowVO);
		}
	}
}
