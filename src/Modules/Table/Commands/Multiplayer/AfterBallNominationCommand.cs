/*
 * Records the ball the player nominated in the table model, then reports it as a SelectBall answer
 * carrying the same id.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Services;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Gamedesire.SGS.Api;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    public class AfterBallNominationCommand : Command
    {

        [Inject]
        public int selectedBallId { get; set; }
        [Inject]
        public AnsweredSignal AnsweredSignal { get; set; }
        [Inject]
        public TableModel TableModel { get; set; }


        public override void Execute()
        {
            // Stored before the dispatch so any listener reading LastSelectedBall sees the new
            // value.
            TableModel.LastSelectedBall = selectedBallId;
            AnsweredSignal.Dispatch(GameLogicAnswers.SelectBall, selectedBallId);
        }
    }
}
