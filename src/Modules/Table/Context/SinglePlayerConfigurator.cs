/*
 * Configures the table context for single-player play. It binds the drag policy and a singleton
 * ghost-ball validity rule. It also routes the simulation-stop and table-start signals, plus the
 * three power-up selection signals, to their commands.
 */
using strange.extensions.context.impl;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Commands.Singleplayer;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Billiards.App.Context;

namespace Assets.Scripts.Billiards.Modules.Table.Context
{
	public class SinglePlayerConfigurator : AbstractContextConfigurator
	{
		
		public SinglePlayerConfigurator ()
		{
		}
		
		public override void MapBindings (MVCSContext context)
		{
			context.injectionBinder.Bind<IDragPolicy>().To<SinglePlayerDragPolicy>();
			// Any IGhostBallWrong binding already made, such as the one SnookerConfigurator adds,
			// is removed here so the single-player rule can take its place.
			context.injectionBinder.Unbind<IGhostBallWrong>();
			context.injectionBinder.Bind<IGhostBallWrong>().To<GhostBallWrongSinglePlayer>().ToSingleton();





			context.commandBinder.Bind<SimulationStopSignal>()
			.To<SingleplayerSimulationStopCommand>();
			context.commandBinder.Bind<TableStartSignal>()
				.To<SingleplayerTableStartCommand>();
			context.commandBinder.Bind<LaserSightSelected>()
				.To<ActivateLaserSightCommand>();
			context.commandBinder.Bind<MegaSpinSelected>()
				.To<ActivateMegaSpinCommand>();
			context.commandBinder.Bind<PowerShotSelected>()
				.To<ActivatePowerShotCommand>();

		}
	}
}
