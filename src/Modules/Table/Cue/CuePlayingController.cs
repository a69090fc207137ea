/*
 * Drives the cue view from game state. It listens to the cue model (angle, force, hit offset), the
 * drag model, the cue view's next-to-ball flag and the move, shoot and reset signals, and turns
 * each one into a cue tween. Subscriptions are made in Start and removed in OnDestroy. Every
 * handler does nothing while the component is disabled, and OnMoveEnd disables it after retracting
 * the cue, so EnabledCue must be called to bring it back for the next move. A shot runs as a tween
 * sequence that blocks input, plays the strike and then dispatches the after-shoot signal.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
    public class CuePlayingController : StrangeBehaviour
    {
        [SerializeField]
        private CueView cueView;

        /// <summary>
        /// Found among the children in Start. EnabledCue and DisabledCue switch it together with
        /// this component, so they rely on Start having run first.
        /// </summary>
        private Assets.Scripts.Billiards.Modules.Table.PowerUp.PowerShotController PowerComet; 

        [Inject]
        public CueModel Model { get; set; }

        [Inject]
        public MoveStartSignal MoveStarted { get; set; }

        [Inject]
        public DragModel DragModel { get; set; }

        [Inject]
        public MoveEndSignal MoveEnd { get; set; }

        [Inject]
        public ResetSignal Reset { get; set; }

        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }

        [Inject]
        public ShootSignal Shoot { get; set; }

        [Inject]
        public AfterShootSignal AfterShootSignal { get; set; }

        [Inject]
        public PreciseAimingModel AimingModel { get; set; }
        

        protected override void Start()
        {
            base.Start();

            cueView.setForce(0f);

            Model.AlphaChanged +=OnAlphaChanged;
            Model.Force.ValueChanged +=OnForceChanged;
            Model.HitX.ValueChanged +=OnHitXValueChanged;
            
            MoveStarted.AddListener(OnMoveStarted);
            MoveEnd.AddListener(OnMoveEnd);
            Shoot.AddListener(OnShoot);
            Reset.AddListener(OnReset);

            DragModel.IsBallBeingDragged.ValueChanged += onBallBeingDragged;

            PowerComet = GetComponentInChildren<Assets.Scripts.Billiards.Modules.Table.PowerUp.PowerShotController>();

            cueView.IsNextToWhiteBall.ValueChanged += onValueChanged;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            Model.AlphaChanged -= OnAlphaChanged;
            Model.Force.ValueChanged -= OnForceChanged;
            Model.HitX.ValueChanged -= OnHitXValueChanged;

            MoveStarted.RemoveListener(OnMoveStarted);
            MoveEnd.RemoveListener(OnMoveEnd);
            Shoot.RemoveListener(OnShoot);
            Reset.RemoveListener(OnReset);

            DragModel.IsBallBeingDragged.ValueChanged -= onBallBeingDragged;

            cueView.IsNextToWhiteBall.ValueChanged -= onValueChanged;
        }

        private void onValueChanged()
        {
            // Keeps the input model's flag equal to the view's flag while enabled, so input knows
            // whether the cue has finished moving up beside the white ball.
            if (enabled) InputEnabledModel.IsCueNextToBall.Value = cueView.IsNextToWhiteBall;
        }

        private void onBallBeingDragged()
        {
            if (enabled)
            {
                // Dragging the white ball pulls the cue back, and releasing it moves the cue up to
                // the ball's new position.
                if (DragModel.IsBallBeingDragged)
                    cueView.RetractCue();
                else
                    cueView.PutCueNextToWhiteBall();
            }
        }
        
        private void OnShoot(string shootParams)
        {
            if (enabled)
            {
                // The steps run in order. Input is switched off first so no new aim or force
                // arrives during the strike, then the strike tween plays, and the after-shoot
                // signal is dispatched only after it finishes.
                Sequence shootSequence = DOTween.Sequence();
                shootSequence.AppendCallback(()=>
                {
                    InputEnabledModel.IsEnabled = false;
                });
                shootSequence.Append(cueView.ShootAnimation());
                shootSequence.AppendCallback(ShootFunction);
            }
        }

        private void ShootFunction()
        {
            AfterShootSignal.Dispatch();
        }

        private void OnForceChanged()
        {
            if(enabled) cueView.setForce(Model.Force);
        }

        private void OnAlphaChanged()
        {
            if (enabled)
            {
                // Alpha is in radians and the view rotates in degrees, so for example 1.5708
                // becomes about 90.
                double angle = Model.Alpha * Mathf.Rad2Deg;

                // During precise aiming the rotation has zero duration, so the cue tracks the
                // input without lag; otherwise the view's default 0.3 s tween smooths it.
                if (AimingModel.IsBeingAimed.Value)
                {
                    cueView.aimToAngle(angle, 0);
                }
                else
                {
                    cueView.aimToAngle(angle);
                }
            }
        }

        private void OnHitXValueChanged()
        {
            if (enabled)  cueView.setHitPosition((float) Model.HitX);
        }

        private void OnMoveEnd()
        {
            if (enabled)
            {
                cueView.RetractCue();
                // Disabling here makes every handler a no-op until EnabledCue is called.
                enabled = false;
            }
        }

        private void OnMoveStarted()
        {
            if (enabled)
            {
                cueView.PutCueNextToWhiteBall();
                // Resets force to zero and turns to the current model angle, so each move starts
                // with the cue undrawn and aimed where the model says.
                cueView.setForce(0);
                cueView.aimToAngle(Model.Alpha * Mathf.Rad2Deg);
            }
        }
        
        private void OnReset()
        {
            if(enabled) cueView.PutCueNextToWhiteBall();
        }

        public void EnabledCue()
        {
            enabled = true;
            PowerComet.enabled = true;
            // Reuses the reset handler, which acts now that enabled is true, to move the cue back
            // beside the white ball.
            OnReset();
        }

        public void DisabledCue()
        {
            // Rotates the cue to -90 degrees over 0.5 s while it moves off the table.
            cueView.aimToAngle(-90, 0.5f);
            cueView.PutCueOffTheTable();
            PowerComet.enabled = false;
            enabled = false;
        }
    }
}
