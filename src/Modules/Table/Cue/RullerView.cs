/*
 * Lays the aiming ruler along the cue whenever the ghost ball reports a change. It subscribes when
 * taken from the pool and unsubscribes when returned. The ruler takes the cue's position and
 * rotation, and every segment gets the same width: the distance to the ghost ball less part of its
 * radius, or the distance to the aim area edge when there is no ghost.
 */
using Assets.Scripts.Billiards.Modules.Table.Controller;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
    public class RullerView : StrangeBehaviour, IPoolableBehaviour
    {
        [SerializeField]
        private Scale3Component[] Rullers;

        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }

        [Inject]
        public AimingController AimArea { get; set; }

        [Inject]
        public GhostBallView GhostBall { get; set; }

        [Inject]
        public TableModel TableModel { get; set; }

        public void StartAfterPool()
        {
            GhostBall.GhostBallUpdated += onGhostBallUpdated;
        }

        public void OnReturnToPool()
        {
            GhostBall.GhostBallUpdated -= onGhostBallUpdated;
        }

        private void onGhostBallUpdated()
        {
            RefreshRuller();
        }

        private void RefreshRuller()
        {
            if (TableModel.ActuallCue)
            {
                var cue = TableModel.ActuallCue;
                transform.position = cue.transform.position;
                transform.rotation = cue.transform.rotation;
                
                var rullerStart = transform.TransformPoint(cue.transform.position);

                if (GhostBall.IsHidden)
                {
                    var cueRight = cue.transform.right;
                    Vector2 vel = new Vector2(cueRight.x, cueRight.y).normalized;
                    // The ray starts 20 units ahead along the aim and runs back 50 units, so it
                    // crosses the aim area from the far side towards the cue.
                    var startPosition = new Vector2(cue.transform.position.x + vel.x * 20, cue.transform.position.y + vel.y * 20);

                    RaycastHit2D[] result = Physics2D.RaycastAll(startPosition, -vel, 50);
                    foreach (var raycastHit2D in result)
                    {
                        if (raycastHit2D.collider.gameObject == AimArea.gameObject)
                        {
                            // Runs for each hit on the aim area, so the last such hit in the array
                            // sets the width.
                            setRullerBetween(rullerStart, transform.TransformPoint(raycastHit2D.point.x, raycastHit2D.point.y, 0), 0);
                        }
                    }
                }
                else
                {
                    setRullerBetween(rullerStart,
                        transform.TransformPoint(GhostBall.transform.position), GhostBall.Collider.radius * GhostBall.Collider.transform.lossyScale.x * 0.85f);
                }

            }
        }

        private void setRullerBetween(Vector3 start, Vector3 end, float distanceOffset)
        {
            // Only x and y count, so any difference in z is ignored.
            var distance = Vector2.Distance(new Vector2(start.x, start.y), new Vector2(end.x, end.y));

            foreach (var ruller in Rullers)
            {
                ruller.Width = distance - distanceOffset;
            }

        }
    }
}
