/*
 * Shows the player's current power-up count as text and refreshes it whenever the inventory's
 * PowerUps value changes.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp
{
    public class PowerUpCounter : StrangeBehaviour, IPoolableBehaviour
    {
        [SerializeField] private Text text;

        [Inject] public PlayerGamestateModel PlayerGamestateModel { get; set; }

        public void StartAfterPool()
        {
            PlayerGamestateModel.PlayerInventoryModel.PowerUps.ValueChanged += onValueChanged;
            // Called once directly so the label is correct before the first change arrives.
            onValueChanged();
        }

        public void OnReturnToPool()
        {
            PlayerGamestateModel.PlayerInventoryModel.PowerUps.ValueChanged -= onValueChanged;
        }

        private void onValueChanged()
        {
            text.text = PlayerGamestateModel.PlayerInventoryModel.PowerUps.Value.ToString();
        }
    }
}
