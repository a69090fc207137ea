/*
 * Makes the button on the same object non-interactable when the player's Galsaro balance is below
 * the table cost; a balance equal to the cost leaves it enabled. The check runs once in Start, so
 * a later change in the balance does not re-enable the button.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen
{
    public class LowCashResultsButtonDisabler : StrangeBehaviour
    {
        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        protected override void Start()
        {
            base.Start();

            var button = GetComponent<Button>();

            if (PlayerGamestateModel.PlayerInventoryModel.Galsaro.Value < TableConnectionModel.TableConfig.Cost)
            {
                button.interactable = false;
            }
        }
    }
}
