/*
 * Keeps a power-up button's interactable state in line with input availability and the player's
 * power-up count. Input enabled and disabled events and changes to the inventory's PowerUps value
 * all lead into one check. A click disables the button for a second and then runs the same check.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp
{
    public class PowerUpButton : StrangeBehaviour, IPoolableBehaviour
    {
        [Inject] public AppStateModel AppStateModel { get; set; }
        [Inject] public PlayerGamestateModel PlayerGamestateModel { get; set; }
        [Inject] public InputEnabledModel InputEnabledModel { get; set; }
        [Inject] public PowerUpModel PowerUpModel { get; set; }

        private Button button;

        public void StartAfterPool()
        {
            button = GetComponent<Button>();
            InputEnabledModel.InputDisabled += onDisableInput;
            InputEnabledModel.InputEnabled += onEnabledInput;
            PlayerGamestateModel.PlayerInventoryModel.PowerUps.ValueChanged += onPowerupsCountChanged;
        }

        public void OnReturnToPool()
        {
            InputEnabledModel.InputDisabled -= onDisableInput;
            InputEnabledModel.InputEnabled -= onEnabledInput;
            PlayerGamestateModel.PlayerInventoryModel.PowerUps.ValueChanged -= onPowerupsCountChanged;
        }

        private void onEnabledInput(InputEnabledModel obj)
        {
            checkInteractable();
        }

        private void onDisableInput(InputEnabledModel obj)
        {
            checkInteractable();
        }

        private void onPowerupsCountChanged()
        {
            checkInteractable();
        }

        public void onClick()
        {
            button.interactable = false;
            // The button comes back on only through checkInteractable, after one second on
            // unscaled time. A click cannot be repeated at once, and the button stays off if input
            // or stock ran out in the meantime.
            DOVirtual.DelayedCall(1, checkInteractable, true);
        }

        private void checkInteractable()
        {
            // Unity's null test is also true for a destroyed object, so a delayed call arriving
            // after the button is gone does nothing.
            if (gameObject != null)
            {
                // Clickable only with input on and either the app in the TRAINING state, where the
                // count is not checked, or at least one power-up left.
                if (InputEnabledModel.IsEnabled == true
                    && (AppStateModel.FSM.CurrentState == AppStates.TRAINING ||
                        PlayerGamestateModel.PlayerInventoryModel.PowerUps > 0))
                    button.interactable = true;
                else
                {
                    button.interactable = false;
                }
            }
        }
    }
}
