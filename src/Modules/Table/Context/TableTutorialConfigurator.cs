/*
 * Configures the table context for the tutorial. It decorates ball preparation and binds a zero
 * drag policy. It swaps in the tutorial ghost-ball rule and tutorial model. It also wires the
 * tutorial start, step-end, end and failing signals to their commands.
 */
using strange.extensions.context.impl;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Billiards.Modules.Table.Commands.Singleplayer;
using Assets.Scripts.Billiards.Modules.Table.Balls.BallSpawner;
using Assets.Scripts.Billiards.Modules.Tutorial;
using Assets.Scripts.Billiards.Modules.Table.Commands;
using Assets.Scripts.Billiards.Modules.Tutorial.Commands;
using Assets.Scripts.Billiards.App.Context;

namespace Assets.Scripts.Billiards.Modules.Table.Context
{
	public class TableTutorialConfigurator : AbstractContextConfigurator
	{
		public TableTutorialConfigurator ()
		{
		}
		
		public override void MapBindings (MVCSContext context)
		{
			ConfiguratorHelper.DecorateAndBind<IPrepareBall, PrepareTutorialBallDecorator>(context);

			context.injectionBinder.Bind<IDragPolicy>().To<ZeroDragPolicy>();
			// Drops any IGhostBallWrong binding made before, such as the snooker one, so the
			// tutorial rule below replaces it.
			context.injectionBinder.Unbind<IGhostBallWrong>();
			context.injectionBinder.Bind<TutorialStepEndedSignal>()
				.ToSingleton();
			context.injectionBinder.Bind<IGhostBallWrong>().To<GhostBallWrongTutorial>()
				.ToSingleton();
			context.injectionBinder.Bind<ITableTutorialModel>().To<TableTutorialModel>()
				.ToSingleton();




			// Simulation stop reuses the single-player command; table start uses the tutorial
			// command.
			context.commandBinder.Bind<SimulationStopSignal>()
			.To<SingleplayerSimulationStopCommand>();
			context.commandBinder.Bind<TableStartSignal>()
				.To<TableTutorialStartCommand>();
			// Each of these signals is bound as a singleton, so every injection point gets the
			// same instance of it.
			context.injectionBinder.Bind<TutorialEndedSignal>().ToSingleton();
			context.injectionBinder.Bind<TutorialStartedSignal>().ToSingleton();
			context.injectionBinder.Bind<TutorialFailingSignal>().ToSingleton();

			// These command bindings make a dispatch of each tutorial signal run its command.
			context.commandBinder.Bind<TutorialEndedSignal>()
				.To<TableTutorialEndedCommand>();
			context.commandBinder.Bind<TutorialStepEndedSignal>()
				.To<TableTutorialStepEndedCommand>();
			context.commandBinder.Bind<TutorialFailingSignal>()
				.To<TutorialFailingCommand>();
		}
	}
}
