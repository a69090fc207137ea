/*
 * Enters ball dragging: input is locked, the drag indicator is hidden, the ball is marked as being
 * dragged and the table state becomes Drag. StopBallMoveCommand resets these flags.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Shared
{
    public class StartBallMoveCommand : Command
    {
        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }
        [Inject]
        public DragModel DragModel { get; set; }
        [Inject]
        public StateInTable StateInTable { get; set; }

        public StartBallMoveCommand() { }

        public override void Execute()
        {
            InputEnabledModel.IsEnabled = false;
            DragModel.DisplayIndicator.Value = false;
            DragModel.IsBallBeingDragged.Value = true;
            StateInTable.TableState = TableStates.Drag;
        }
    }
}
