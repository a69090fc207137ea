/*
 * Builds the cue of the local player or of the opponent, chosen by IsPlayer, from the table
 * model's cue items and parents it under this object on the result screen. Every transform in the
 * created hierarchy, inactive ones included, is moved to the layer named UI.
 */
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Table.Cue;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Table.Model;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen
{
    public class PlayerResultsCueController : StrangeBehaviour
    {
        public bool IsPlayer;
        
        [Inject]
        public TableModel TableModel { get; set; }

        [Inject]
        public CueFactory CueFactory { get; set; }
        
        protected override void Start()
        {
            SetCueImage();
        }

        void SetCueImage()
        {
            ShopCueItemVO cueID = IsPlayer ? TableModel.PlayerCueID : TableModel.OpponentCueID;

            GameObject cue = CueFactory.CreateCue(cueID);

            // A null from the factory leaves this slot empty.
            if (cue == null)
            {
                return;
            }

            // Passing false keeps the cue's local position, rotation and scale relative to its new
            // parent.
            cue.transform.SetParent(gameObject.transform, false);

            foreach (var item in cue.GetComponentsInChildren<Transform>(true))
            {
				if(item != null && item.gameObject != null)
	                item.gameObject.layer = LayerMask.NameToLayer("UI");
            }
        }
    }
}
