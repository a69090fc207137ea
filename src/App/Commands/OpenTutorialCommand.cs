using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Table.Context;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands
{
	// Opens the tutorial table when the lobby reaches TUTORIAL; its rack is the one TutorialFactory sets up (snooker or 8 ball)
	public class OpenTutorialCommand : Command
	{
		[Inject]
		public IInjector Injector { get; set; }

		[Inject]
		public AppStateModel AppStateModel { get; set; }

		[Inject]
		public TableConnectionModel TableConnectionModel { get; set; }

		public override void Execute()
		{
			TableConnectionModel.GameType = AppStateModel.CurrentGame == GameTypes.Snooker ? RealGameTypes.Snooker : RealGameTypes.Billiard8;
			var table = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Table/Tutorial/TutorialTableConnection")).GetComponent<TableContextView>();
			Injector.Inject(table, false);
			table.CreateContext();
			GameObjectHelper.BindInstances(table.gameObject);
		}
	}
}
