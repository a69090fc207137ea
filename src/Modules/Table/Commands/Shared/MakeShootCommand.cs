/*
 * Converts the cue model's aim and force into a physics strike, switches the table to the cue
 * animation state and broadcasts the strike data string returned by the engine.
 */
using System;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Billiards.Modules.Table.SignalsData;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Shared
{
    public class MakeShootCommand : Command
    {
        public MakeShootCommand() { }

        [Inject]
        public CueModel CueModel { get; set; }
        [Inject]
        public TableModel TableModel { get; set; }
        [Inject]
        public ShootSignal ShootSignal { get; set; }
        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }
        [Inject]
        public StateInTable StateInTable { get; set; }
        
        public override void Execute()
        {
            // h is sqrt(1 - x² - y²) for the hit offset: HitX 0.6 and HitY 0 give sqrt(0.64) =
            // 0.8, so Force 10 yields f = 8; offsets outside the unit circle make Math.Sqrt return
            // NaN.
            float h = (float)Math.Sqrt(1 - CueModel.HitX * CueModel.HitX - CueModel.HitY * CueModel.HitY);
            double f = CueModel.Force * h;
            // Alpha and both hit offsets are negated before the call, and both the scaled force f
            // and the raw Force are passed.
            string hitData = PhysicsEngine.Strike(
                -CueModel.Alpha, CueModel.Angle, -(double)CueModel.HitX, -(double)CueModel.HitY, f, CueModel.Force, 0, TableModel.GameId, TableModel.GameMoveId);
                
            StateInTable.TableState = TableStates.CueAnimation;

            ShootSignal.Dispatch(hitData);
        }
    }
}
