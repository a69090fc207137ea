/*
 * Picks which of the two cue objects is live for the current turn. The local player's cue is
 * chosen when the turn id equals the local player's social id; otherwise the opponent's cue is
 * chosen. The chosen cue is stored as TableModel.ActuallCue and enabled after the other is
 * disabled. Shot force is reset to zero on every run.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Table.Cue;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Gamedesire.SGS;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
    public class CheckActuallCueCommand : Command
    {
        [Inject]
        public CueModel CueModel { get; set; }
        [Inject]
        public PlayerGamestateModel GamestateModel { get; set; }
        [Inject]
        public TableModel TableModel { get; set; }
        [Inject("Cue")]
        public GameObject PlayerCue { get; set; }
        [Inject("SecondCue")]
        public GameObject OpponentCue { get; set; }

        public override void Execute()
        {
            // Cleared before switching cues so force from the previous shot does not carry into
            // the next.
            CueModel.Force.Value = 0d;
            if (IsMyTurn((int)TableModel.PlayerTurnID))
            {
                TableModel.ActuallCue = PlayerCue;

                // Disabling before enabling leaves only the chosen cue active when both calls
                // finish.
                DisabledCue(OpponentCue);
                EnabledCue(PlayerCue);
            }
            else
            {
                TableModel.ActuallCue = OpponentCue;

                DisabledCue(PlayerCue);
                EnabledCue(OpponentCue);
            }
        } 

        private bool IsMyTurn(int id)
        {
            return GamestateModel.PlayerSocialModel.ID == id;
        }

        private void EnabledCue(GameObject Cue)
        {
            Cue.GetComponent<CuePlayingController>().EnabledCue();
        }

        private void DisabledCue(GameObject Cue)
        {
            Cue.GetComponent<CuePlayingController>().DisabledCue();
        }
    }
}
