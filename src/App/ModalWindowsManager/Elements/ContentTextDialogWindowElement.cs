/*
 * Dialog element for a window's body text: it instantiates the content text prefab and assigns the
 * stored string to the first VocabularyTextSetter found under the copy.
 */
using Assets.Scripts.Billiards.App.Components;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.ModalWindowsManager.Elements
{
    public class ContentTextDialogWindowElement : BaseDialogWindowElement
    {
        private readonly string dialogText;

        public ContentTextDialogWindowElement(string text)
        {
            dialogText = text;
        }

        protected override string PREFAB
        {
            get { return "Prefabs/Windows/ContentDialogueText"; }
        }

        protected override void Setup(GameObject objectToSetup)
        {
            // Runs inside Create right after instantiation; if the prefab has no
            // VocabularyTextSetter in its hierarchy the lookup returns null and the assignment
            // throws.
            objectToSetup.GetComponentInChildren<VocabularyTextSetter>().IDS = dialogText;
        }
    }
}
