/*
 * Finds where the cue's aim line first meets another ball or a band, and puts the ghost ball
 * there. Each frame it sweeps a circle the size of the ghost ball from the cue pivot along the
 * pivot's right axis. It keeps the first usable hit whose ghost position lies inside the shrunk
 * aim area, records it as HitBall or HitBand, and dispatches the matching signal. GhostBallUpdated
 * fires only when the cue has moved or turned since the last check, and RullerView redraws the
 * ruler on it.
 */
using System;
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Billiards.Modules.Table.Controller;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
    public class GhostBallView : StrangeBehaviour, IBindable
    {
        public event Action GhostBallUpdated;

        [SerializeField]
        private CircleCollider2D circleCollider;

        [SerializeField]
        private float distance = 50f;

        [Inject]
        public AimingController AimArea { get; set; }

        [Inject]
        public GhostBallCollidedSignal GhostBallCollided { get; set; }

        [Inject]
        public GhostBandCollidedSignal GhostBandCollided { get; set; }

        [Inject]
        public TableModel TableModel { get; set; }

        public CircleCollider2D Collider
        {
            get { return circleCollider; }
        }

        public bool IsHidden
        {
            get { return !(HasHitBall || HasHitBand); }
        }

        public BallController HitBall { get; set; }
        public BandController HitBand { get; set; }

        public bool HasHitBall
        {
            get { return HitBall != null; }
        }

        public bool HasHitBand
        {
            get { return HitBand != null; }
        }

        /// <summary>
        /// lastCuePivot holds the right vector, which has unit length and so can never equal this
        /// start value, so the first frame with a cue always recomputes.
        /// </summary>
        Vector3 lastCuePivot = new Vector3(-100, -100, -100);
        Vector3 lastCuePosition = new Vector3(-100, -100, -100);

        void Update()
        {
            var ghostBallUpdated = RefreshGhostBallPosition();
            if (ghostBallUpdated && GhostBallUpdated!=null) GhostBallUpdated();
        }

        public bool RefreshGhostBallPosition()
        {
            if (TableModel.ActuallCue)
            {
                GameObject cuePivot = TableModel.ActuallCue;
                // When the cue has neither moved nor turned nothing changes, so no event is
                // raised.
                if (lastCuePivot == cuePivot.transform.right && lastCuePosition == cuePivot.transform.position) return false;

                lastCuePivot = cuePivot.transform.right;
                lastCuePosition = cuePivot.transform.position;
                // The ghost ball's world radius, used both as the sweep radius and as the distance
                // from the contact point to the ghost centre.
                float objectColliderRadious = circleCollider.radius*circleCollider.transform.lossyScale.x;

                var cueRight = cuePivot.transform.right;
                var vel = new Vector2(cueRight.x, cueRight.y);
                vel.Normalize();

                Vector2 startPosition = new Vector2(
                    cuePivot.transform.position.x,
                    cuePivot.transform.position.y) + vel*0.05f;

                RaycastHit2D[] raycastResults = Physics2D.CircleCastAll(startPosition,
                    objectColliderRadious, vel, distance);

                Bounds aimAreaBounds = AimArea.GetComponent<BoxCollider2D>().bounds;
                // A negative expansion shrinks width and height by one diameter in total, that is
                // one radius per side, so a ghost centre close to the edge counts as outside. Z
                // grows by 5, and the containment test uses the centre's own z.
                aimAreaBounds.Expand(new Vector3(-objectColliderRadious*2, -objectColliderRadious*2, 5));
                
                foreach (var raycastHit2D in raycastResults)
                {
                    var bandController = raycastHit2D.collider.GetComponent<BandController>();
                    var ballComponent = raycastHit2D.collider.GetComponent<BallController>();

                    if (ballComponent || bandController)
                    {
                        // Hits on the cue ball itself are skipped.
                        if (raycastHit2D.collider.GetComponent<WhiteBallController>()==null)
                        {
                            // The contact point pushed out along the surface normal by one radius
                            // gives the circle's centre at contact. The position is set before the
                            // bounds check, so a rejected hit still leaves the ghost there until a
                            // later hit or frame moves it.
                            transform.position = new Vector3(raycastHit2D.point.x + raycastHit2D.normal.x*objectColliderRadious,
                                raycastHit2D.point.y + raycastHit2D.normal.y*objectColliderRadious, transform.position.z);

                            if (aimAreaBounds.Contains(new Vector3(transform.position.x, transform.position.y, aimAreaBounds.center.z)))
                            {
                                if (ballComponent)
                                {
                                    HitBall = ballComponent;
                                    HitBand = null;
                                    GhostBallCollided.Dispatch(this, raycastHit2D);
                                }
                                else if (bandController)
                                {
                                    // A band hit whose normal does not lie along an axis counts as
                                    // a corner and clears both hits, which hides the ghost.
                                    if (hitColliderCorner(raycastHit2D))
                                    {
                                        HitBand = null;
                                        HitBall = null;
                                    }
                                    else
                                    {
                                        HitBall = null;
                                        HitBand = bandController;
                                        GhostBandCollided.Dispatch(this, raycastHit2D);
                                    }
                                }
                                return true;
                            }
                        }
                    }
                }

                // With no usable hit the ghost is hidden, but true is still returned because the
                // cue did move.
                HitBand = null;
                HitBall = null;
                return true;
            }

            return false;
        }

        private bool hitColliderCorner(RaycastHit2D hit)
        {
            // The ghost centre is the hit point plus the normal times the radius, so it differs
            // from the hit point on both axes exactly when the normal has both x and y components.
            if (hit.point.x != transform.position.x && hit.point.y != transform.position.y)
            {
                return true;
            }

            return false;
        }
    }
}
