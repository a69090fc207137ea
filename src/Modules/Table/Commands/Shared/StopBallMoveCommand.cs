/*
 * Ends a ball drag by returning the table to the Move state, clearing the dragged flag and showing
 * the drag indicator again only if dragging is still allowed.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using DG.Tweening;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Shared
{
    public class StopBallMoveCommand : Command
    {
        [Inject]
        public TableModel TableModel { get; set; }
        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }
        [Inject]
        public StateInTable StateInTable { get; set; }
        [Inject]
        public DragModel DragModel { get; set; }
        
        public StopBallMoveCommand() { }

        public override void Execute()
        {
            StateInTable.TableState = TableStates.Move;
            DragModel.IsBallBeingDragged.Value = false;
            DragModel.DisplayIndicator.Value = DragModel.CanDrag.Value;

            // Input is restored half a second later and set from IsMyTurn at that moment, so it
            // ends up false when the turn has passed.
            DOVirtual.DelayedCall(0.5f,
                () =>
                {
                    InputEnabledModel.IsEnabled = TableModel.IsMyTurn();
                });
        }
    }
}
