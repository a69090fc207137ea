using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Table.Context;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands
{
	// Opens the single-player table when the lobby reaches TRAINING; the table's scene is part of the prefab
	public class OpenPracticeCommand : Command
	{
		[Inject]
		public IInjector Injector { get; set; }

		[Inject]
		public AppStateModel AppStateModel { get; set; }

		[Inject]
		public TableConnectionModel TableConnectionModel { get; set; }

		public override void Execute()
		{
			TableConnectionModel.GameType = AppStateModel.RealGameType;
			var table = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Table/SinglePlayer/SinglePlayerTableConnection")).GetComponent<TableContextView>();
			Injector.Inject(table, false);
			table.CreateContext();
			GameObjectHelper.BindInstances(table.gameObject);
		}
	}
}
