/*
 * Shows the bound player's nickname by passing the model's Nickname value to the
 * VocabularyTextSetter on the same object whenever that value changes. Start also applies the
 * serialized material to the object's Text. Assigning Model moves the handler from the previous
 * model to the new one, and nothing is written at assignment itself.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar
{
    public class NickController : MonoBehaviour, ISetPlayerModel
    {
        private VocabularyTextSetter nick;
        
        [SerializeField]
        private Material TextMaterial;

        private PlayerInformationModel model;

        private void Start()
        {
            // SetNick dereferences this lookup, so Nickname change notifications need to arrive
            // after Start has run.
            nick = GetComponent<VocabularyTextSetter>();
            GetComponent<Text>().material = TextMaterial;
        }

        public PlayerInformationModel Model
        {
            set
            {
                RemoveListener();
                model = value;
                AddListener();
            }
        }

        private void AddListener()
        {
            model.Nickname.ValueChanged += SetNick;
        }

        private void RemoveListener()
        {
            if (model != null)
            {
                model.Nickname.ValueChanged -= SetNick;
            }
        }

        private void SetNick()
        {
            nick.IDS = model.Nickname.Value;
        }
    }
}
