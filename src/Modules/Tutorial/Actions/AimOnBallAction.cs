/*
 * Runs one tutorial step that waits for the player to aim the cue so the ghost ball touches one
 * chosen ball, then reports success or failure. Perform puts the target id in the tutorial model,
 * subscribes to the ghost collision, simulation and touch signals, and fades an indicator in. A
 * ghost contact with the target is checked after 0.1 s; it fades the indicator out and arms the
 * step, so a touch up then finishes it. A cushion contact disarms the step, and a shot that starts
 * and then stops fails it.
 */
using Assets.Scripts.Billiards.Modules.Table.Cue;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using strange.extensions.signal.impl;
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Tutorial;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Actions
{
    public class AimOnBallAction : ATutorialAction
    {
        [Inject]
        public GhostBallCollidedSignal GhostBallCollided { get; set; }

        [Inject]
        public GhostBandCollidedSignal GhostBandCollided { get; set; }

        [Inject]
        public SimulationStartSignal SimulationStartSignal { get; set; }

        [Inject]
        public SimulationStopSignal SimulationStopSignal { get; set; }

        [Inject] public ITableTutorialModel TableTutorialModel { get; set; }

        private int ballId;
        private bool isAiming = true;
        private bool isSimulationStarted;
        private Signal touchUpSignal;
        private Signal touchDownSignal;
        private HierarchyTinter indicatorTinter;
        /// <summary>
        /// Fully transparent white hides the indicator, both at construction and just before
        /// Perform fades it in.
        /// </summary>
        private readonly Color FADE_OUT_COLOR = new Color(1, 1, 1, 0);
        private bool canFinishedStep;
        /// <summary>
        /// Pending delayed check from the latest ghost ball contact; a newer contact, a cushion
        /// contact or a finishing touch up kills it first.
        /// </summary>
        private Tween onGhostBallCollided;

        public AimOnBallAction(Signal onTouchUpSignal, Signal onTouchDownSignal, int ballToWatch, GameObject indicator)
        {
            touchUpSignal = onTouchUpSignal;
            touchDownSignal = onTouchDownSignal;

            ballId = ballToWatch;

            indicatorTinter = indicator.GetComponent<HierarchyTinter>();

            indicatorTinter.RawTint = FADE_OUT_COLOR;
        }

        public override void Perform()
        {
            TableTutorialModel.CurrentBallToPot = ballId;

            SimulationStartSignal.AddListener(OnSimulationStart);
            GhostBallCollided.AddListener(OnGhostBallCollided);
            GhostBandCollided.AddListener(OnGhostBandCollided);

            touchUpSignal.AddListener(OnTouchUp);
            touchDownSignal.AddListener(OnTouchDown);

            indicatorTinter.RawTint = FADE_OUT_COLOR;
            TweenIndicatorColorTo(Color.white);
        }

        private void OnGhostBallCollided(GhostBallView ghostBallView, RaycastHit2D hit)
        {
            // Debounces contacts while aiming: only a contact that stays unreplaced for 0.1 s gets
            // evaluated.
            if (onGhostBallCollided != null && !onGhostBallCollided.IsComplete())
            {
                onGhostBallCollided.Kill();
            }
            onGhostBallCollided = DOVirtual.DelayedCall(0.1f, () =>
            {
                // The id comes from the BallController on the touched collider and is compared
                // with the watched ballId.
                var ballHit = hit.collider.GetComponent<BallController>().Model.Id;

                if (ballHit == ballId)
                {
                    TweenIndicatorColorTo(FADE_OUT_COLOR);
                    // Once a shot is running, a target contact no longer arms completion by touch
                    // up.
                    if (!isSimulationStarted)
                    {
                        canFinishedStep = true;
                    }

                    // If the finger was already lifted before this delayed check ran, the step
                    // completes here, and Finished follows after another 0.1 s.
                    if (!isAiming)
                    {
                        Cleanup();

                        DOVirtual.DelayedCall(0.1f, () => { Finished(this); });
                    }
                }
                else
                {
                    TweenIndicatorColorTo(Color.white);
                }
            });
        }

        private void OnGhostBandCollided(GhostBallView ghostBallView, RaycastHit2D hit)
        {
            TweenIndicatorColorTo(Color.white);
            // A cushion contact disarms the step, so a release right after it does not count as
            // aiming at the ball.
            canFinishedStep = false;
            if (onGhostBallCollided != null && !onGhostBallCollided.IsComplete())
            {
                onGhostBallCollided.Kill();
            }
        }

        private void OnTouchUp()
        {
            isAiming = false;
            // Without an armed target contact, releasing only records that aiming has stopped.
            if (canFinishedStep)
            {
                if (onGhostBallCollided != null && !onGhostBallCollided.IsComplete())
                {
                    onGhostBallCollided.Kill();
                }
                Cleanup();
                Finished(this);
            }
        }

        private void OnTouchDown()
        {
            isAiming = true;
        }

        private void Cleanup()
        {
            // Runs before every Finished or Failed so that no further signal can report this step
            // again.
            SimulationStartSignal.RemoveListener(OnSimulationStart);
            SimulationStopSignal.RemoveListener(OnSimulationStop);

            GhostBallCollided.RemoveListener(OnGhostBallCollided);
            GhostBandCollided.RemoveListener(OnGhostBandCollided);
            touchUpSignal.RemoveListener(OnTouchUp);
            TableTutorialModel.Clear();

            isSimulationStarted = false;
        }

        private void OnSimulationStart()
        {
            isSimulationStarted = true;
            // AddOnce registers the stop handler for this shot only; the stop ends the step as
            // failed because the ball was not potted by aiming.
            SimulationStopSignal.AddOnce(OnSimulationStop);
        }

        private void OnSimulationStop()
        {
            Cleanup();
            Failed(this);
        }

        private void TweenIndicatorColorTo(Color color)
        {
            // Tweens RawTint from its current value to the target colour over 0.3 s through the
            // getter and setter.
            DOTween.To(
                () => indicatorTinter.RawTint,
                x => indicatorTinter.RawTint = x,
                color,
                0.3f);
        }
    }
}
