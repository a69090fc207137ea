/*
 * Binds the ghost-ball and ball-preparation interfaces for this table variant, each as a
 * singleton, so every injection in the context shares one GhostBallWrong and one Prepare8UKBall.
 */
using Assets.Scripts.Billiards.App.Context;
using Assets.Scripts.Billiards.Modules.Table.Balls.BallSpawner;
using Assets.Scripts.Billiards.Modules.Table.Model;
using strange.extensions.context.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Context
{
    public class BlackBallConfigurator : AbstractContextConfigurator
    {
        public BlackBallConfigurator() {}
        
        public override void MapBindings(MVCSContext context)
        {
            context.injectionBinder.Bind<IGhostBallWrong>().To<GhostBallWrong>().ToSingleton();
            context.injectionBinder.Bind<IPrepareBall>().To<Prepare8UKBall>().ToSingleton();
        }
    }
}
