/*
 * Collects the IInputable components, including inactive ones, in Awake and again on each
 * UpdateReferences call. It then relays Unity's collider mouse callbacks to each of them while
 * input is enabled. Pointer enter and exit only track hovering, which decides whether a release
 * counts as MouseUp or MouseUpOutside.
 */
using System;
using Assets.Scripts.Billiards.Modules.Shop.CueShop;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Shop.Models
{
    // Passes the mouse events of this object's collider to the IInputable components below it.
    public class SpriteInputHandler : MonoBehaviour
    {
        private IInputable[] inputables;
        private bool inputEnabled = true;
        private bool pointerOver;

        private void Awake()
        {
            UpdateReferences();
        }

        public void UpdateReferences()
        {
            // Components added later are missed until this method is called again.
            inputables = GetComponentsInChildren<IInputable>(true);
        }

        public void SetInputEnabledOn(bool enabled)
        {
            inputEnabled = enabled;
        }

        private void OnMouseEnter()
        {
            pointerOver = true;
        }

        private void OnMouseExit()
        {
            pointerOver = false;
        }

        private void OnMouseDown()
        {
            Send(x => x.MouseDown());
        }

        private void OnMouseDrag()
        {
            Send(x => x.MouseDrag());
        }

        private void OnMouseUp()
        {
            if (pointerOver)
            {
                Send(x => x.MouseUp());
            }
            else
            {
                Send(x => x.MouseUpOutside());
            }
        }

        private void Send(Action<IInputable> mouseEvent)
        {
            // While input is disabled, events are dropped rather than queued, but hovering is
            // still tracked.
            if (!inputEnabled)
            {
                return;
            }

            foreach (var inputable in inputables)
            {
                mouseEvent(inputable);
            }
        }
    }
}
