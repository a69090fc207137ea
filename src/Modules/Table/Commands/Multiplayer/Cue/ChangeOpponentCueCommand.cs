/*
 * Applies a shop cue item to the opponent's cue object through its CueChanger, then records the
 * same item as TableModel.OpponentCueID.
 */
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Table.Cue;
using Assets.Scripts.Billiards.Modules.Table.Model;
using strange.extensions.command.impl;
using UnityEngine;
namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer.Cue
{
    class ChangeOpponentCueCommand : Command
    {
        [Inject]
        public ShopCueItemVO Model { get; set; }
        [Inject("SecondCue")]
        public GameObject OpponentCue { get; set; }
        [Inject]
        public TableModel TableModel { get; set; }


        public override void Execute()
        {
            // GetComponentInChildren also checks the cue object itself; if no CueChanger is found,
            // this call throws.
            OpponentCue.GetComponentInChildren<CueChanger>().SetCue(Model);
            TableModel.OpponentCueID = Model;
        }



    }
}
