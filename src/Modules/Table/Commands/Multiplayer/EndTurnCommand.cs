/*
 * At turn end, clears the ball-dragging flag so a drag in progress does not carry into the next
 * turn.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    public class EndTurnCommand : Command
    {

        [Inject]
        public DragModel DragModel { get; set; }
        public override void Execute()
        {
            DragModel.IsBallBeingDragged.Value = false;
        }
    }
}
