/*
 * Records practice-mode shots so the player can undo, redo, replay or reset them.
 * PracticeHistoryModel keeps a list of snapshots and a cursor held as a zero-or-negative offset
 * from the end of that list. The controller appends a snapshot with the cue settings on each live
 * shot, fills in its ball layout once the simulation stops, and drops snapshots past the cursor
 * when a new shot or a hand-moved ball starts a new branch. Undo and forward restore a stored
 * layout; play re-strikes the next snapshot's shot and then snaps the table to that snapshot's
 * recorded result.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.PracticeHistory
{
    /// <summary>
    /// One history entry: the cue settings of the shot that led to it, plus the ball layout after
    /// that shot. The first entry holds only the starting layout.
    /// </summary>
    public class HistoryData
    {
        public double Alpha;
        public double Angle;
        public double HitX;
        public double HitY;
        public double DesiredX;
        public double DesiredY;
        public double Force;
        public double spin_force;

        /// <summary>
        /// Left null by PrepareData and filled by UpdateBallPositionInLastStep once the balls stop.
        /// </summary>
        public string tableDescription;
    }

    public class PracticeHistoryModel
    {
        /// <summary>
        /// Offset of the current entry from the last one: 0 means the newest entry, -2 means two
        /// entries back. The current index is always steps.Count + undoStep - 1.
        /// </summary>
        private int undoStep = 0;
        List<HistoryData> steps = new List<HistoryData>();

        public void AddStep(HistoryData step)
        {
            steps.Add(step);
        }

        /// <summary>
        /// Moves the cursor back one entry. With 3 steps and undoStep 0, the current index is 2;
        /// after the call, undoStep is -1 and it returns index 1. Callers check CanUndo first.
        /// </summary>
        public HistoryData UndoMove()
        {
            undoStep--;
            return steps[steps.Count + undoStep - 1];
        }

        public HistoryData ForwardMove()
        {
            undoStep++;
            return steps[steps.Count + undoStep - 1];
        }

        public HistoryData GetLast()
        {
            return steps[steps.Count - 1];
        }
        
        /// <summary>
        /// Returns the entry under the cursor without moving it.
        /// </summary>
        public HistoryData GetActuall()
        {
            return steps[steps.Count + undoStep - 1];
        }

        /// <summary>
        /// Drops every entry past the cursor so a new shot branches from here. With 5 steps and
        /// undoStep -2, this removes indices 3 and 4. The current index stays 2.
        /// </summary>
        public void RemoveHistoryFromStep()
        {
            if (undoStep < 0)
            {
                steps.RemoveRange(steps.Count + undoStep, -undoStep);
                undoStep = 0;
            }
        }

        /// <summary>
        /// Returns the entry after the cursor, which holds the shot that leads from the current
        /// layout to the next one, then advances onto it. With 5 steps and undoStep -2, it returns
        /// index 3 and leaves undoStep at -1.
        /// </summary>
        public HistoryData OnPlay()
        {
            HistoryData output = steps[steps.Count + undoStep];
            undoStep++;
            return output;
        }

        /// <summary>
        /// Keeps only the first entry, the starting layout. This needs at least one step, or
        /// RemoveRange gets a count of -1. InitModels supplies that entry.
        /// </summary>
        public void Reset()
        {
            undoStep = 0;
            steps.RemoveRange(1, steps.Count - 1);
        }


        public bool CanReset()
        {
            return steps.Count > 0;
        }

        /// <summary>
        /// True while the cursor is past index 0, so the first entry can never be undone away.
        /// </summary>
        public bool CanUndo()
        {
            
            return steps.Count + undoStep > 1;
        }

        public bool CanForward()
        {
            return undoStep < 0; 
        }

        public bool CanPlay()
        {
            return undoStep < 0; 
        }

        public int GetCount()
        {
            return steps.Count;
        }
    }


    public class PracticeHistoryController : StrangeBehaviour, IPoolableBehaviour
    {
        [Inject] public PhysicsEngine PhysicsEngine { get; set; }
        [Inject] public ResetSignal Reset { get; set; }
        [Inject] public SimulationStopSignal simulationStopSignal { get; set; }
        [Inject] public ShootSignal Shoot { get; set; }
        [Inject] public MoveBallToTableSignal MoveBallToTable { get; set; }
        [Inject] public MoveBallToRailSignal MoveBallToRail { get; set; }
        [Inject] public CueModel CueModel { get; set; }
        [Inject] public TableConnectionModel TableConnectionModel { get; set; }
        [Inject] public StrengthMetterModel StrengthMetterModel { get; set; }
        [Inject] public AfterShootSignal AfterShootSignal { get; set; }
        [Inject] public InputEnabledModel InputEnabledModel { get; set; }
        [Inject] public ReturnBallToTableSignal ReturnBallToTableSignal { get; set; }
        [Inject] public BallMoveStopSignal BallMoveStopSignal { get; set; }


        public PracticeHistoryButton resetButton;
        public PracticeHistoryButton undoButton;
        public PracticeHistoryButton playButton;
        public PracticeHistoryButton forwardButton;
        private PracticeHistoryModel PracticeHistoryModel;
        private bool isPlay = false;

        /// <summary>
        /// Creates a fresh model on each pool reuse. InitModels runs last and records the starting
        /// snapshot from the current cue and table.
        /// </summary>
        public void StartAfterPool()
        {
            PracticeHistoryModel = new PracticeHistoryModel();
            resetButton.Button.onClick.AddListener(OnReset);
            undoButton.Button.onClick.AddListener(OnUndo);
            playButton.Button.onClick.AddListener(OnPlay);
            forwardButton.Button.onClick.AddListener(OnForward);
            Shoot.AddListener(OnShoot);
            simulationStopSignal.AddListener(OnSimulationStop);
            BallMoveStopSignal.AddListener(onBallMoveStop);
            ReturnBallToTableSignal.AddListener(OnReturnBallToTable);
            StrengthMetterModel.IsUsed.ValueChanged += onIsUsedChanged;
            UpdateButtonsState();
            InitModels();
        }

        /// <summary>
        /// Removes exactly the handlers added in StartAfterPool. The model itself is simply
        /// replaced on the next reuse.
        /// </summary>
        public void OnReturnToPool()
        {
            resetButton.Button.onClick.RemoveListener(OnReset);
            undoButton.Button.onClick.RemoveListener(OnUndo);
            playButton.Button.onClick.RemoveListener(OnPlay);
            forwardButton.Button.onClick.RemoveListener(OnForward);
            Shoot.RemoveListener(OnShoot);
            simulationStopSignal.RemoveListener(OnSimulationStop);
            BallMoveStopSignal.RemoveListener(onBallMoveStop);
            ReturnBallToTableSignal.RemoveListener(OnReturnBallToTable);
            StrengthMetterModel.IsUsed.ValueChanged -= onIsUsedChanged;
        }

        private void InitModels()
        {
            PracticeHistoryModel.AddStep(PrepareData());
            UpdateBallPositionInLastStep();
        }

        /// <summary>
        /// Locks all history buttons while the strength meter is in use and restores them from the
        /// model when it is released.
        /// </summary>
        private void onIsUsedChanged()
        {
            if (StrengthMetterModel.IsUsed)
            {
                DisbaledButton();
            }
            else
            {
                UpdateButtonsState();
            }
        }

        private void OnReturnBallToTable()
        {
            RemoveForwardHistory();
        }

        /// <summary>
        /// Replays set isPlay, so their strikes never add entries. A live shot truncates any redo
        /// branch, then appends its cue settings. The layout is added later in OnSimulationStop.
        /// </summary>
        private void OnShoot(string shootParams)
        {
            if (!isPlay)
            {
                DisbaledButton();
                PracticeHistoryModel.RemoveHistoryFromStep();
                PracticeHistoryModel.AddStep(PrepareData());
            }
        }

        private void DisbaledButton()
        {
            resetButton.SetInteractable(false);
            undoButton.SetInteractable(false);
            playButton.SetInteractable(false);
            forwardButton.SetInteractable(false);
        }

        private HistoryData PrepareData()
        {
            return new HistoryData
            {
                Alpha = CueModel.Alpha,
                Angle = CueModel.Angle,
                HitX = CueModel.HitX,
                HitY = CueModel.HitY,
                DesiredX = CueModel.DesiredX,
                DesiredY = CueModel.DesiredY,
                Force = CueModel.Force
            };
        }

        private void OnSimulationStop()
        {
            // Runs on unscaled time after a 0.5 s settle. A live shot stores the resulting layout
            // into the new last entry. A replay instead snaps the table to the layout recorded for
            // that entry, so both runs end up identical.
            DOVirtual.DelayedCall(0.5f, () =>
            {
                if (!isPlay)
                {
                    UpdateBallPositionInLastStep();
                }
                else
                {
                    UpdateTableState(PracticeHistoryModel.GetActuall());
                }

                UpdateButtonsState();
                isPlay = false;
            }, true);
        }
        
        private void onBallMoveStop(BallController obj)
        {
            RemoveForwardHistory();
        }

        /// <summary>
        /// Captures the engine's current layout into the newest entry and writes that same
        /// description back, so the live balls match exactly what was stored.
        /// </summary>
        private void UpdateBallPositionInLastStep()
        {
            HistoryData lastStep = PracticeHistoryModel.GetLast();
            lastStep.tableDescription = PhysicsEngine.GetBallPositions();
            PhysicsEngine.SetBallPositions(lastStep.tableDescription);
        }

        /// <summary>
        /// Brings every ball back onto the table before the engine resets to the layout for the
        /// game type. One simulation step is run before the history collapses to its first entry.
        /// </summary>
        private void OnReset()
        {
            for (int i = 0; i < PhysicsEngine.Balls.Count; i++)
            {
                MoveBallToTable.Dispatch(PhysicsEngine.Balls[i]);
            }

            PhysicsEngine.Reset(TableConnectionModel.GameType);
            PhysicsEngine.SimulateStep(1);
            PracticeHistoryModel.Reset();
            Reset.Dispatch();
            UpdateButtonsState();
        }

        private void UpdateButtonsState()
        {
            resetButton.SetInteractable(PracticeHistoryModel.CanReset());
            undoButton.SetInteractable(PracticeHistoryModel.CanUndo());
            playButton.SetInteractable(PracticeHistoryModel.CanPlay());
            forwardButton.SetInteractable(PracticeHistoryModel.CanForward());
        }

        private void OnUndo()
        {
            HistoryData step = PracticeHistoryModel.UndoMove();
            UpdateTableState(step);
            DisbaledButton();
            DOVirtual.DelayedCall(0.5f, () => { UpdateButtonsState(); });
        }

        /// <summary>
        /// The first SetBallPositions sets each ball's IsUnderTable flag, which decides whether it
        /// goes to the table or the rail. The second call applies the stored layout again after
        /// those handlers have run. The cue angle is restored 0.1 s later, after the Reset signal.
        /// </summary>
        private void UpdateTableState(HistoryData step)
        {
            PhysicsEngine.SetBallPositions(step.tableDescription);
            MoveBallsToTable();
            MoveBallsToRail();
            PhysicsEngine.SetBallPositions(step.tableDescription);
            DOVirtual.DelayedCall(0.1f, () =>
            {
                Reset.Dispatch();
                CueModel.Alpha = step.Alpha;
            },true);
            UpdateButtonsState();
        }

        private void MoveBallsToTable()
        {
            for (int i = 0; i < PhysicsEngine.Balls.Count; i++)
            {
                if (!PhysicsEngine.Balls[i].IsUnderTable)
                {
                    MoveBallToTable.Dispatch(PhysicsEngine.Balls[i]);
                }
            }
        }

        private void MoveBallsToRail()
        {
            for (int i = 0; i < PhysicsEngine.Balls.Count; i++)
            {
                if (PhysicsEngine.Balls[i].IsUnderTable)
                {
                    MoveBallToRail.Dispatch(PhysicsEngine.Balls[i]);
                }
            }
        }

        private void OnPlay()
        {
            HistoryData data = PracticeHistoryModel.OnPlay();
            CueModel.Alpha = data.Alpha;
            DisbaledButton();
            isPlay = true;
            InputEnabledModel.IsEnabled = false;

            // The 0.3 s delay lets the restored cue angle apply before the strike. isPlay stays
            // true until OnSimulationStop clears it.
            DOVirtual.DelayedCall(0.3f,(() => { shootFunction(data); }), true);
        }

        private void shootFunction(HistoryData Model)
        {
            // Treats the hit offsets as a point on a unit circle and uses the remaining z
            // component to scale force. For example, HitX 0.6 and HitY 0 give z 0.8, so Force 10
            // becomes strength 8.
            float z = (float) System.Math.Sqrt(1 - Model.HitX * Model.HitX - Model.HitY * Model.HitY);
            double strength = Model.Force * z;
            PhysicsEngine.Strike(-Model.Alpha, Model.Angle, Model.DesiredX, Model.DesiredY, strength, Model.Force, 0, 0,
                0);
            AfterShootSignal.Dispatch();
        }

        private void OnForward()
        {
            HistoryData step = PracticeHistoryModel.ForwardMove();
            UpdateTableState(step);
            DisbaledButton();
            DOVirtual.DelayedCall(0.5f, () => { UpdateButtonsState(); }, true);
        }

        /// <summary>
        /// Used when a ball is placed by hand. Any redo entries are dropped, which makes the
        /// current entry the last one, and its layout is then overwritten with the new ball
        /// positions.
        /// </summary>
        private void RemoveForwardHistory()
        {
            PracticeHistoryModel.RemoveHistoryFromStep();
            UpdateBallPositionInLastStep();
            UpdateButtonsState();
        }
    }
}
