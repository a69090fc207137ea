/*
 * Moves the table from aiming into ball simulation after a shot. It clears the aim and power-up
 * state so the next turn starts from zero, locks input and dragging, switches the table state to
 * Simulation, starts the physics engine and finally dispatches MoveEnd.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Shared
{
    public class AfterShootCommand : Command
    {
        public AfterShootCommand() { }

        [Inject]
        public MoveEndSignal MoveEnd { get; set; }
        [Inject]
        public StateInTable StateInTable { get; set; }
        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }
        [Inject]
        public CueModel CueModel { get; set; }
        [Inject]
        public PhysicsEngine PhysicsEngine { get; set; }
        [Inject]
        public DragModel DragModel { get; set; }
        [Inject]
        public PowerUpModel PowerUpModel { get; set; }
        [Inject]
        public App.SoundSystem SoundSystem { get; set; }

        public override void Execute()
        {
            CueModel.DesiredX.Value = 0;
            CueModel.DesiredY.Value = 0;
            CueModel.Force.Value = 0;
            CueModel.Angle = 0;
            PowerUpModel.LaserSightActive.Value = false;
            PowerUpModel.MegaspinActive.Value = false;
            PowerUpModel.PowerShotActive.Value = false;
            // Chained assignment: CanDrag is set to false and that same value is copied to
            // DisplayIndicator.
            DragModel.DisplayIndicator.Value = DragModel.CanDrag.Value = false;

            InputEnabledModel.IsEnabled = false;
            // Set before the simulation starts, so EnableInputCommand, which checks for
            // Simulation, refuses to reopen input while balls move.
            StateInTable.TableState = TableStates.Simulation;
            PhysicsEngine.StartSimulation();

            MoveEnd.Dispatch();
        }
    }
}
