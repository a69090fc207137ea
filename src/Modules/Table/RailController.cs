/*
 * Keeps pocketed balls lined up on a rail. Balls join a list in arrival order, each ball's resting
 * spot comes from its place in that list, and DOTween moves and spins it there. Signals put balls
 * on (pocketing, move-to-rail, reset) or take them off (move-to-table, a tap in training), and
 * each removal re-tweens the rest to close the gap. StartAfterPool subscribes and OnReturnToPool
 * unsubscribes, so the two calls must pair up each time the object is reused from the pool.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Table;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Table.Model;
using DG.Tweening;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Table.Balls;

namespace Assets.Scripts.Billiards.Modules.Table
{
    public class RailController : StrangeBehaviour, IPoolableBehaviour
    {
        [SerializeField]
        private Transform[] pathPoints;
        [SerializeField]
        private Transform railEndPosition;

        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }
        [Inject]
        public MoveBallToTableSignal MoveBallToTable { get; set; }
        [Inject]
        public BallPocketedSignal BallPocketed { get; set; }
        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }
        [Inject]
        public ResetSignal ResetSignal { get; set; }
        [Inject]
        public MoveBallToRailSignal MoveBallToRail { get; set; }
        [Inject]
        public ReturnBallToTableSignal ReturnBallToTable { get; set; }
        [Inject("AllBalls")]
        public BallsCollection BallsCollection { get; set; }
        [Inject]
        public AppStateModel AppStateModel { get; set; }
        
        /// <summary>
        /// Start time of the most recently scheduled entry animation. While entries are queued it
        /// can lie in the future; onBallPocketed uses it to space entries 0.4 s apart.
        /// </summary>
        float lastPocketedTime;

        /// <summary>
        /// List order is rail order: a ball's index decides its slot in CalculateBallEndPosition.
        /// </summary>
        private List<BallController> ballsOnRail = new List<BallController>();

        public void StartAfterPool()
        {
            ballsOnRail.Clear();

            BallPocketed.AddListener(onBallPocketed);
            MoveBallToTable.AddListener(onMoveBallToTable);
            MoveBallToRail.AddListener(OnMoveBallToRail);
            ResetSignal.AddListener(OnReset);

            // Balls already eliminated when the controller comes out of the pool are placed
            // straight into their slots, with no entry animation.
            foreach(var ball in BallsCollection.Balls)
            {
                if (ball.Model.IsEliminated)
                {
                    ReturnBallToRail(ball);
                }
            }
        }

        public void OnReturnToPool()
        {
            BallPocketed.RemoveListener(onBallPocketed);
            MoveBallToTable.RemoveListener(onMoveBallToTable);
            MoveBallToRail.RemoveListener(OnMoveBallToRail);
            ResetSignal.RemoveListener(OnReset);

            // Handlers and tweens are cleared before the list is emptied, so pooled balls keep
            // nothing tied to this rail.
            foreach (BallController ball in ballsOnRail)
            {
                DisableBallInput(ball);

                DOTween.Kill(ball.transform, false);
            }

            ballsOnRail.Clear();
        }

        private void OnReset()
        {
            // Walks backwards so that RemoveAt does not shift a ball that has not been checked yet
            // into the current index. Balls no longer under the table leave the rail, and
            // under-table balls keep their place.
            for (int i = ballsOnRail.Count - 1; i >= 0; i--)
            {
                BallController ball = ballsOnRail[i];
                if (!ball.Model.IsUnderTable)
                {
                    DisableBallInput(ball);
                    ballsOnRail.RemoveAt(i);

                    DOTween.Kill(ball.transform, false);
                }
            }

            foreach(var ball in BallsCollection.Balls)
            {
                // The Contains check stops a ball from being listed twice, which would give it two
                // slots.
                if (ball.Model.IsUnderTable && !ballsOnRail.Contains(ball))
                {
                    addBallToRail(ball);
                    // The new ball is snapped into its slot, and animateBallsMoving below slides
                    // the remaining balls into the compacted slots.
                    ball.transform.position = CalculateBallEndPosition(ball);
                }
            }

            animateBallsMoving();
        }


        private void DisableBallInput(BallController ball)
        {
            var input = ball.GetComponent<InputController>();
            if (input != null)
            {
                input.Released -= onBallPressed;
            }
        }

        private void EnableBallInput(BallController ball)
        {
            // Tapping a rail ball to return it works only in the TRAINING state. In other states
            // no Released handler is attached.
            if(AppStateModel.FSM.CurrentState != AppStates.TRAINING)
                return;

            var input = ball.GetComponent<InputController>();
            if (input != null)
            {
                input.Released += onBallPressed;
            }
        }

        private void onMoveBallToTable(BallModel model)
        {
            foreach (BallController ball in ballsOnRail)
            {
                if (ball.Model.Id == model.Id)
                {
                    removeBallFromRail(ball);
                    ball.ReturnBallToTable(false);
                    // The break is required because removeBallFromRail has changed the list, and
                    // continuing the foreach would throw.
                    break;
                }
            }
        }

        private void OnMoveBallToRail(BallModel model)
        {
            // Skips balls already on the rail so that the list never holds duplicates.
            if (IsBallInRail(model))
                return;

            foreach (BallController ball in BallsCollection.Balls)
            {
                if (ball.Model.Id == model.Id)
                {
                    ReturnBallToRail(ball);
                }
            }
        }

        private bool IsBallInRail(BallModel model)
        {
            foreach (BallController ball in ballsOnRail)
            {
                if (ball.Model.Id == model.Id)
                {
                    return true;
                }
            }

            return false;
        }


        private void onBallPocketed(BallController obj)
        {
            float pocketTimeout = 0.4f;
            // A ball with id 0 never goes onto the rail; ReturnBallToRail applies the same rule.
            if(obj.Model.Id != 0)
            {
                // The ball is added before its animation starts, so its slot is reserved and balls
                // pocketed later queue behind it.
                addBallToRail(obj);
                // Entries are already queued into the future. Example: now 10.0, last 10.3, so the
                // ball enters at 10.7 and last becomes 10.7.
                if(Time.time < lastPocketedTime)
                {
                    var delay = lastPocketedTime - Time.time;
                    DOVirtual.DelayedCall(delay + pocketTimeout, () => 
                    {
                        AnimateEnterBall(obj);
                    });

                    lastPocketedTime += pocketTimeout;
                }
                else if (Time.time > pocketTimeout + lastPocketedTime)
                {
                    // More than 0.4 s has passed since the last entry, so the ball animates at
                    // once and the clock restarts.
                    AnimateEnterBall(obj);
                    lastPocketedTime = Time.time;
                }
                else
                {
                    // Within 0.4 s of the last entry, the ball waits until last + 0.4. Example:
                    // last 10.0, now 10.1, delay 0.1, so it fires after 0.3 s and last becomes
                    // 10.4.
                    var delay = Time.time - lastPocketedTime;
                    DOVirtual.DelayedCall(pocketTimeout - delay, () =>
                    {
                        AnimateEnterBall(obj);
                    });

                    lastPocketedTime = Time.time + pocketTimeout - delay;
                }
            }
        }

        private void addBallToRail(BallController ball)
        {
            ballsOnRail.Add(ball);
            // The BallController component stays off while the ball sits on the rail;
            // removeBallFromRail turns it back on.
            ball.enabled = false;
            EnableBallInput(ball);
        }

        private void removeBallFromRail(BallController ball)
        {
            ballsOnRail.Remove(ball);
            DOTween.Kill(ball.transform, false);
            ball.enabled = true;
            DisableBallInput(ball);
            // The balls left on the rail slide forward into the freed slot.
            animateBallsMoving();
        }

        private void onBallPressed(InputController obj)
        {
            // Taps are ignored while input is disabled, and the ball stays on the rail.
            if (InputEnabledModel.IsEnabled)
            {
                BallController ball = obj.GetComponent<BallController>();
                removeBallFromRail(ball);
                ball.ReturnBallToTable(true);
                ReturnBallToTable.Dispatch();
            }
        }

        /// <summary>
        /// A slot is the rail end offset along x by the sum of radius * 0.9 / world scale over
        /// every ball ahead in the list. Example: radius 0.5, scale 1, third ball: end + 0.9.
        /// </summary>
        private Vector3 CalculateBallEndPosition(BallController obj)
        {
            float ballWidth = 0;
            foreach (BallController ball in ballsOnRail)
            {
                if(ball == obj)
                {
                    return railEndPosition.transform.position + new Vector3(ballWidth, 0f , 0f);
                }
                ballWidth += ball.GetComponent<CircleCollider2D>().radius * 0.9f / (float)PhysicsEngine.GetWorldScale();
            }
            // A ball that is not in the list gets the bare rail end position.
            return railEndPosition.position;
        }

        private void AnimateEnterBall(BallController ball)
        {
            // The ball jumps to the rail entrance, and any running tween is killed before the new
            // path starts.
            ball.transform.position = pathPoints[0].transform.position;
            DOTween.Kill(ball.transform, false);
            var endPosition = CalculateBallEndPosition(ball);

            Vector3[] path = getPath(endPosition);
            float len = getPathLength(path);
            // The spin loops int.MaxValue times, so it lasts until one of the path tween callbacks
            // below kills it, whether the move completes or is killed.
            Tweener rotationTweener = ball.ToRotate.transform.DORotate(new Vector3(0, 360, 0), 1, RotateMode.WorldAxisAdd).SetLoops(int.MaxValue).SetEase(Ease.Linear);
            // The move runs at 2 units per second: duration is 0.5 s per unit of path length.
            ball.transform.DOPath(path, 0.5f * len, PathType.Linear, PathMode.TopDown2D, 10).SetEase(Ease.Linear).OnComplete(() =>
            {
                if (rotationTweener.IsActive())
                {
                    rotationTweener.Kill();
                }
            }).OnKill(() =>
            {
                if(rotationTweener.IsActive())
                {
                    rotationTweener.Kill();
                }
            });
            return;
        }

        private void ReturnBallToRail(BallController ball)
        {
            if(ball.Model.Id != 0)
            {
                addBallToRail(ball);
                Vector3 pos = CalculateBallEndPosition(ball);
                ball.transform.position = pos;
            }
        }

        private void animateBallsMoving()
        {
            foreach (BallController ball in ballsOnRail)
            {
                DOTween.Kill(ball.transform, false);

                Vector3 endPos = CalculateBallEndPosition(ball);
                float distance = Vector2.Distance(
                    new Vector2(endPos.x, endPos.y),
                    new Vector2(ball.transform.position.x, ball.transform.position.y));

                // Travel time is 0.5 s per unit of x/y distance; a ball already in its slot gets a
                // zero-length move.
                Tweener tween = ball.transform.DOMove(endPos, 0.5f * distance, false).SetEase(Ease.Linear);
                Tweener rotationTween = ball.ToRotate.transform.DORotate(new Vector3(0, 360, 0), 1, RotateMode.WorldAxisAdd).SetLoops(int.MaxValue).SetEase(Ease.Linear);

                tween.OnComplete(() =>
                {
                    if (rotationTween.IsActive())
                    {
                        rotationTween.Kill();
                    }
                }).OnKill(() =>
                {
                    if (rotationTween.IsActive())
                    {
                        rotationTween.Kill();
                    }
                });
            }
        }

        private Vector3[] getPath(Vector3 destination)
        {
            List<Vector3> path = new List<Vector3>();
            // The last path point is dropped and replaced by the slot. Example: four points give
            // p0, p1, p2, destination.
            for (int i = 0; i < pathPoints.Length - 1; i++)
            {
                path.Add(pathPoints[i].position);
            }
            path.Add(destination);
            return path.ToArray();
        }

        private float getPathLength(Vector3[] path)
        {
            float result = 0f;
            // Sums the segment lengths; a path of one point has length 0.
            for (int i = 1; i < path.Length; i++)
            {
                result += Vector3.Distance(path[i], path[i - 1]);
            }
            return result;
        }
    }
}
