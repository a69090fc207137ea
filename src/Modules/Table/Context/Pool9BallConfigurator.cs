/*
 * Gives the 9-ball table its own IGhostBallWrong and IPrepareBall singletons. It also hooks one
 * extra command onto shot completion.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Context {
	using Assets.Scripts.Billiards.App.Context;
	using Assets.Scripts.Billiards.Modules.Table.Balls.BallSpawner;
	using Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer;
	using Assets.Scripts.Billiards.Modules.Table.Model;
	using Billiards.Modules.Table.Signals;
	using strange.extensions.context.impl;

	public class Pool9BallConfigurator: AbstractContextConfigurator {
		public override void MapBindings(MVCSContext context) {
			context.injectionBinder.Bind<IGhostBallWrong>().To<GhostBallWrong9Ball>().ToSingleton();
			context.injectionBinder.Bind<IPrepareBall>().To<Prepare9Ball>().ToSingleton();

			// Adds to the AfterShootSignal binding made in SharedTableConfigurator, so that
			// binding must already be mapped when this runs.
			context.commandBinder.GetBinding<AfterShootSignal>().To<HideHelpIconNextBallCommand>();
		}
	}
}
