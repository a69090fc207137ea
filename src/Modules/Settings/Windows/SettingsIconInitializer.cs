/*
 * Fills in a spawned settings entry: given the new object, it finds its children named Icon, Text
 * and Background and sets the sprite, the IDS key on the text setter and whether the background
 * image shows, all from Inspector values.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Settings.Windows
{
    public class SettingsIconInitializer : StrangeBehaviour, IInitializer
    {
        public int InitializeOrder { get; set; }
        
        [SerializeField]
        private Sprite Icon;
        [SerializeField]
        private string IDS;
        [SerializeField]
        private bool showBackground;

        /// <summary>
        /// Each of the three children must exist and carry the component used on it, since every
        /// lookup result is used directly.
        /// </summary>
        public void Initialize(GameObject spawnedObject)
        {
            GameObject icon = GameObjectHelper.FindInChildren(spawnedObject, "Icon");
            icon.GetComponent<Image>().sprite = Icon;
            
            GameObject text = GameObjectHelper.FindInChildren(spawnedObject, "Text");
            text.GetComponent<VocabularyTextSetter>().IDS = IDS;

            GameObject background = GameObjectHelper.FindInChildren(spawnedObject, "Background");
            background.GetComponent<Image>().enabled = showBackground;
        }
    }
}
