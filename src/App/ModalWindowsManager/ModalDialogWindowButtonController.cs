/*
 * Wraps a Unity Button for dialog windows: a caller assigns ButtonAction, Initialize subscribes it
 * to the click event, and OnDestroy removes it again. Interactable passes straight through to the
 * button.
 */
using Assets.Scripts.Common.Helpers;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.App.ModalWindowsManager
{
    public class ModalDialogWindowButtonController : StrangeBehaviour, IDialogButtonController, IInteractable
    {
        public UnityAction ButtonAction;
        protected Button button;

        public Button Button
        {
            get
            {
                // Looks up the Button component on first access and reuses the cached reference
                // afterwards.
                if (button == null)
                {
                    button = GetComponent<Button>();
                }
                return button;
            }
        }

        public bool Interactable
        {
            get { return Button.interactable; }
            set { Button.interactable = value; }
        }

        protected override void OnDestroy()
        {
            if (ButtonAction != null)
            {
                Button.onClick.RemoveListener(ButtonAction);
            }

            base.OnDestroy();
        }

        public void Initialize()
        {
            // ButtonAction must be set before Initialize; an action assigned afterwards is never
            // subscribed.
            if (ButtonAction != null)
            {
                Button.onClick.AddListener(ButtonAction);
            }
        }

        public int ForcedOrder { get { return 0; } }
    }
}
