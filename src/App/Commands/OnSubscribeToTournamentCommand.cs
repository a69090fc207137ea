/*
 * Handles a tournament subscription reply. When the status is exactly "Ok", it instantiates the
 * cup connector prefab with injection and hands the tournament id to its CupConnectionController.
 * Any other status does nothing.
 */
using UnityEngine;
using strange.extensions.command.impl;
using Assets.Scripts.Common.Helpers;
using strange.extensions.injector.api;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Common.Services.Communication;
using Assets.Scripts.Billiards.Modules.Cup;

namespace Assets.Scripts.Billiards.App.Commands
{
	public class OnSubscribeToTournamentCommand : Command
	{
		[Inject]
		public string MessageParams { get; set; }

		[Inject] 
		public IInjector Injector { get; set; }


		public override void Execute()
		{
			JSON data = new JSON(MessageParams);
			string statusCode = data["status"].str;
			string tournamentId = data["tournament_id"].str;

			// The comparison is case-sensitive, so "OK" or "ok" counts as failure.
			if (statusCode == "Ok")
			{
				GameObject prefabCupConnector = (GameObject)Resources.Load("Prefabs/Lobby/Cup/CupConnector");
				GameObject go = GameObjectHelper.InstantiateWithSubPrefabs(prefabCupConnector, Injector);

				CupConnectionController cupConnectionController = go.GetComponent<CupConnectionController>();
				cupConnectionController.LocationID = tournamentId;
			}
		}
	}
}
