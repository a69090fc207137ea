/*
 * Gives the 8-ball table its two ball-rule implementations: IGhostBallWrong resolves to
 * GhostBallWrong and IPrepareBall to Prepare8Ball. Each is one shared instance per context.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Context {
	using Assets.Scripts.Billiards.App.Context;
	using Assets.Scripts.Billiards.Modules.Table.Balls.BallSpawner;
	using Assets.Scripts.Billiards.Modules.Table.Model;
	using strange.extensions.context.impl;

	public class Pool8BallConfigurator: AbstractContextConfigurator {
		public override void MapBindings(MVCSContext context) {
			context.injectionBinder.Bind<IGhostBallWrong>().To<GhostBallWrong>().ToSingleton();
			context.injectionBinder.Bind<IPrepareBall>().To<Prepare8Ball>().ToSingleton();
		}
	}
}
