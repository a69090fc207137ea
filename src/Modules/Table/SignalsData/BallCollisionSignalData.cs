/*
 * Plain data holder pairing a BallModel with the CollisionTypes value of one collision.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;

namespace Assets.Scripts.Billiards.Modules.Table.SignalsData
{
    public class BallCollisionSignalData
    {
        public BallModel Ball;
        public CollisionTypes CollisionType;
    }
}
