/*
 * Tutorial step that asks the player to pot one ball. It records the ball layout and cue angle,
 * shows an indicator, and listens for the shot and for the simulation stopping. If the watched
 * ball ends under the table, the step finishes. Otherwise the table is restored to the recorded
 * layout and the step fails. While aiming, the indicator fades as cue force rises, and it fades
 * out once the shot is taken.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.PracticeHistory;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Actions
{
    public class PotBallAction : ATutorialAction
    {
        private const float INDICATOR_FORCE_FADE_THRESHOLD = 0.1f;

        private int ballId;
        private HistoryData startingTableSetupData;
        private HierarchyTinter indicatorTinter;
        private readonly Color FADE_OUT_COLOR = new Color(1, 1, 1, 0);
        private bool shotWasDone;

        public PotBallAction(int ballIdToWatch, GameObject indicator)
        {
            ballId = ballIdToWatch;
            startingTableSetupData = new HistoryData();

            // The indicator object needs a HierarchyTinter, and the indicator starts fully
            // transparent.
            indicatorTinter = indicator.GetComponent<HierarchyTinter>();
            indicatorTinter.RawTint = FADE_OUT_COLOR;
        }

        [Inject]
        public SimulationStopSignal SimulationStopSignal { get; set; }

        [Inject]
        public SimulationStartSignal SimulationStartSignal { get; set; }

        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }

        [Inject]
        public ITableTutorialModel TableTutorialModel { get; set; }

        [Inject]
        public CueModel CueModel { get; set; }

        [Inject]
        public GhostBallCollidedSignal GhostBallCollided { get; set; }

        [Inject]
        public GhostBandCollidedSignal GhostBandCollided { get; set; }

        [Inject]
        public ShootSignal ShootSignal { get; set; }

        public override void Perform()
        {
            shotWasDone = false;

            // Publishing the target lets GhostBallWrongTutorial mark every other ball as wrong.
            TableTutorialModel.CurrentBallToPot = ballId;
            startingTableSetupData.tableDescription = PhysicsEngine.GetBallPositions();
            startingTableSetupData.Alpha = CueModel.Alpha;

            CueModel.Force.ValueChanged += OnCueForceChanged;
            SimulationStopSignal.AddListener(OnSimulationStop);
            // AddOnce means only the first shot of this step triggers OnShoot.
            ShootSignal.AddOnce(OnShoot);
            indicatorTinter.RawTint = FADE_OUT_COLOR;

            TweenIndicatorTo(Color.white);
        }

        private void OnSimulationStop()
        {
            // PhysicsEngine.Balls is indexed directly by ball id.
            if (PhysicsEngine.Balls[ballId].IsUnderTable)
            {
                // Stop runs before either callback, so this step no longer reacts to later
                // simulations.
                Stop();
                Finished(this);
            }
            else
            {
                Stop();
                // Puts the balls back where they were when Perform ran, ready for another try.
                TableTutorialModel.SetupTable(startingTableSetupData);
                Failed(this);
            }
        }

        private void OnCueForceChanged()
        {
            // After the shot, force changes no longer touch the indicator, leaving the fade-out
            // tween in control.
            if (!shotWasDone)
            {
                SetIndicatorAlpha();
            }
        }

        private void SetIndicatorAlpha()
        {
            // Alpha is threshold divided by force, minus 1, then clamped. Force 0.05 gives 1, and
            // force 0.1 or above gives 0. Zero force divides to infinity, which also clamps to 1.
            var alpha = INDICATOR_FORCE_FADE_THRESHOLD / (float)CueModel.Force.Value - 1;
            alpha = Mathf.Clamp01(alpha);
            indicatorTinter.RawTint = new Color(1, 1, 1, alpha);
        }

        private void OnShoot(string shotParams)
        {
            TweenIndicatorTo(FADE_OUT_COLOR);
            shotWasDone = true;
        }

        private void TweenIndicatorTo(Color color)
        {
            DOTween.To(
                () => indicatorTinter.RawTint,
                x => indicatorTinter.RawTint = x,
                color,
                0.5f);
        }

        private void Stop()
        {
            // Unhooks the listeners added in Perform and clears the tutorial model's target ball.
            SimulationStopSignal.RemoveListener(OnSimulationStop);
            CueModel.Force.ValueChanged -= OnCueForceChanged;
            TableTutorialModel.Clear();

            DOTween.Kill(this);
        }
    }
}
