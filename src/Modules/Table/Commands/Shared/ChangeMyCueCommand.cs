/*
 * Equips a shop cue on the table: its power, spin and ruler bonuses are copied as floats into
 * CueModel, the cue's look is swapped through the CueChanger found under the injected cue object,
 * and the chosen item itself is stored in TableModel.PlayerCueID.
 */
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Table.Cue;
using Assets.Scripts.Billiards.Modules.Table.Model;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Shared
{
    internal class ChangeMyCueCommand : Command
    {
        public ChangeMyCueCommand() { }

        [Inject]
        public ShopCueItemVO Model { get; set; }

        [Inject("Cue")]
        public GameObject PlayerCue { get; set; }

        [Inject]
        public CueModel CueModel { get; set; }

        [Inject]
        public TableModel TableModel { get; set; }
        
        public override void Execute()
        {
            CueModel.PowerLimitValue.Value = (float) Model.PowerBonus;
            CueModel.SpinBonus.Value = (float) Model.SpinBonus;
            CueModel.RulerLenghtBonus.Value = (float) Model.RulerBonus;

            PlayerCue.GetComponentInChildren<CueChanger>().SetCue(Model);
            TableModel.PlayerCueID = Model;
        }
    }
}
