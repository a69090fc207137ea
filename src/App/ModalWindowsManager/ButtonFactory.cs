/*
 * Builds a modal dialog button from a prefab chosen by ModalButtonOption. It instantiates the
 * prefab, sets the label's vocabulary key and attaches a ModalButtonBehaviour that carries the
 * extra options. It then injects that behaviour through the first StrangeIoC context. Finally it
 * wires the prefab's controller so the behaviour's click handling runs before the caller's action.
 */
using Assets.Scripts.Billiards.App.Components;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Billiards.App.ModalWindowsManager
{
    public static class ButtonFactory
    {
        private const string PREFAB_PATH = "Prefabs/Windows/Buttons/";

        public static GameObject GetButtonWithText(ModalButtonOption option, string text, UnityAction action, params AdditionalButtonOption[] options)
        {
            // The enum name is the resource file name, so ModalButtonOption.GREEN loads
            // Prefabs/Windows/Buttons/GREEN from Resources.
            var button = Object.Instantiate(Resources.Load<GameObject>(PREFAB_PATH + option));
            var label = button.GetComponentInChildren<VocabularyTextSetter>();
            // Only the first VocabularyTextSetter found on the button or its children receives the
            // key; a prefab without one keeps its own text.
            if (label != null)
            {
                label.IDS = text;
            }

            var buttonBehaviour = button.AddComponent<ModalButtonBehaviour>();
            buttonBehaviour.Options = options;
            ((strange.extensions.context.impl.MVCSContext)strange.extensions.context.impl.Context.firstContext).injectionBinder.injector.Inject(buttonBehaviour, false);

            // The prefab must carry a ModalDialogWindowButtonController. OnClick runs first, so
            // the top window is closed (unless DISABLE_CLOSE_ON_CLICK is set) before the caller's
            // action runs.
            button.GetComponent<ModalDialogWindowButtonController>().ButtonAction = () =>
            {
                buttonBehaviour.OnClick();
                action();
            };
            return button;
        }
    }
}
