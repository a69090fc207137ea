/*
 * Adds snooker-specific bindings to the table context: a singleton ghost-ball validity rule and a
 * singleton ball preparer.
 */
using strange.extensions.context.impl;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Balls.BallSpawner;
using Assets.Scripts.Billiards.App.Context;

namespace Assets.Scripts.Billiards.Modules.Table.Context
{
	public class SnookerConfigurator : AbstractContextConfigurator
	{
		public SnookerConfigurator ()
		{
		}
		
		public override void MapBindings (MVCSContext context)
		{

			// This binding has no Unbind before it. The single-player and tutorial configurators
			// unbind this interface themselves before binding their own rule.
			context.injectionBinder.Bind<IGhostBallWrong>().To<GhostBallWrongSnooker>()
				.ToSingleton();


			context.injectionBinder.Bind<IPrepareBall>().To<PrepareSnookerBall>()
				.ToSingleton();
		}
	}
}
