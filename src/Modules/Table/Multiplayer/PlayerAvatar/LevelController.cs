/*
 * Shows the bound player's level as text and rewrites it whenever the model's Level value reports
 * a change. Assigning Model moves the handler from the previous model to the new one. The label is
 * written only when a change is notified, not when the model is assigned.
 */
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar
{
    public class LevelController : MonoBehaviour, ISetPlayerModel
    {
        [SerializeField]
        private Text level;

        private PlayerInformationModel model;

        public PlayerInformationModel Model
        {
            set
            {
                // Unhooking first means only the latest model updates the label.
                RemoveListener();
                model = value;
                AddListener();
            }
        }

        private void AddListener()
        {
            model.Level.ValueChanged += SetLevel;
        }

        private void RemoveListener()
        {
            if (model != null)
            {
                model.Level.ValueChanged -= SetLevel;
            }
        }

        private void SetLevel()
        {
            level.text = model.Level.Value.ToString();
        }
    }
}
