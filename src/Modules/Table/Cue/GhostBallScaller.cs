/*
 * When taken from the pool, sizes the ghost ball to match the ball with id 0. It uses that ball's
 * world x scale for all three axes and enlarges it by 2 percent on snooker tables.
 */
using System.Linq;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
    public class GhostBallScaller : StrangeBehaviour, IPoolableBehaviour
    {
        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }

        [Inject("AllBalls")]
        public BallsCollection BallsCollection { get; set; }

        public void StartAfterPool()
        {
            // First throws if no ball has id 0, so the collection must be filled before
            // StartAfterPool runs.
            var initialBall = BallsCollection.Balls.Where(x=>x.Model.Id==0).First();
            var scale = initialBall.transform.lossyScale.x;
            if (GameTypesHelper.ConvertToGameType(TableConnectionModel.GameType) == GameTypes.Snooker)
            {
                scale *= 1.02f;
            }

            // Sets the local scale from a world scale; e.g. 0.5 becomes 0.51 in snooker.
            transform.localScale = new Vector3(scale, scale, scale);
        }

        public void OnReturnToPool()
        {
            
        }
    }
}
