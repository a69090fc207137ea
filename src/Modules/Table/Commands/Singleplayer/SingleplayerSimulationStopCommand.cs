/*
 * Prepares the next single-player shot once the simulation stops. A cue ball that fell under the
 * table is put back, then two delayed steps follow: after 0.2 s the cue controller is enabled and
 * MoveStart is dispatched, after 0.7 s the table enters Move and input and dragging are allowed.
 */
using System.Linq;
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Billiards.Modules.Table.Cue;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using DG.Tweening;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Singleplayer
{
    public class SingleplayerSimulationStopCommand : Command
    {
        public SingleplayerSimulationStopCommand() { }

        [Inject]
        public MoveStartSignal MoveStart { get; set; }
        [Inject]
        public InputEnabledModel InputEnabledModel { get; set; }
        [Inject]
        public StateInTable StateInTable { get; set; }
        [Inject]
        public DragModel DragModel { get; set; }
        [Inject("Cue")]
        public GameObject Cue { get; set; }
        [Inject("AllBalls")]
        public BallsCollection BallsCollection { get; set; }

        public override void Execute()
        {
            // The cue ball is the ball with Id 0; First throws InvalidOperationException if the
            // collection has none.
            var cueBall = BallsCollection.Balls.First(x => x.Model.Id == 0);
            if (cueBall.Model.IsUnderTable)
            {
                cueBall.ReturnBallToTable(true);
            }

            DOVirtual.DelayedCall(
                0.2f,
                () =>
                {
                    Cue.GetComponent<CuePlayingController>().enabled = true;
                    MoveStart.Dispatch();
                });

            // Input opens 0.5 s after MoveStart is dispatched, with the state change made in the
            // same callback.
            DOVirtual.DelayedCall(
                0.7f,
                () =>
                {
                    StateInTable.TableState = TableStates.Move;
                    InputEnabledModel.IsEnabled = true;
                    DragModel.CanDrag.Value = true;
                });
        }
    }
}
