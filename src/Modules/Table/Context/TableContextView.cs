/*
 * Builds the table's StrangeIoC context from a list of configurators picked by game type and play
 * mode. When the context starts, it injects and spawns sub-prefabs and then dispatches
 * TableContextStartSignal.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.context.impl;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Context;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.Modules.Table.Context
{
	public class TableContextView : ContextView
	{
		[Inject]
		public TableConnectionModel ConnectionModel { get; set; }

		public TypeOfGame type;

		
		/// <summary>
		/// Start callback handed to the context. Sub-prefabs are injected and spawned before the
		/// start signal is dispatched.
		/// </summary>
		void OnContextStartStrategy(ConfigurableMVCSContext context)
		{
			GameObjectHelper.InjectAndSpawnSubPrefabs(gameObject, context.injectionBinder.injector);

			TableContextStartSignal signal = context
				.injectionBinder.GetInstance<TableContextStartSignal>();
			signal.Dispatch();
		}

		public void CreateContext()
		{
			// Configurators are added in a fixed order: the shared one first, then one for the
			// game type, then one for the mode. A game type missing from the switch gets no
			// game-specific configurator.
			List<AbstractContextConfigurator> value = new List<AbstractContextConfigurator>();
			value.Add(new SharedTableConfigurator());
			switch (ConnectionModel.GameType)
			{
			case RealGameTypes.Billiard8:
				value.Add(new Pool8BallConfigurator());
				break;
			case RealGameTypes.Snooker:
			case RealGameTypes.SnookerExpert:
			case RealGameTypes.SnookerSix:
				value.Add(new SnookerConfigurator());
				break;
			case RealGameTypes.Billiard9:
				value.Add(new Pool9BallConfigurator());
				break;
			case RealGameTypes.Billiard8UK:
				value.Add(new BlackBallConfigurator());
				break;
			}
			// CupConfigurator is added only for multiplayer tournaments. Any mode other than
			// MULTIPLAYER or SINGLE_PLAYER falls through to the tutorial configurator.
			if (type == TypeOfGame.MULTIPLAYER)
			{
				value.Add(new MultiplayerConfigurator());
				if (ConnectionModel.IsTournament)
				{
					value.Add(new CupConfigurator());
				}
			}
			else if (type == TypeOfGame.SINGLE_PLAYER)
			{
				value.Add(new SinglePlayerConfigurator());
			}
			else
			{
				value.Add(new TableTutorialConfigurator());
			}
			// The configurator list and the start callback are passed to the new context.
			context = new ConfigurableMVCSContext(this, OnContextStartStrategy, value);
		}
	}
}
