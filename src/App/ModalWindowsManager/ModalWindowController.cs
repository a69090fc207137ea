/*
 * Modal window that receives a built dialog panel through SetDialogueWindowFrame and parents it
 * under DialogueWindow. After Start, a delayed Layout caps the preferred width of every
 * LayoutElement in that panel at the dialog width minus 200. SetDialogueWindowFrame must run
 * before that delayed call, because Layout reads panel.
 */
using Assets.Scripts.Billiards.App.WindowManager.Controllers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.App.ModalWindowsManager
{
    public class ModalWindowController : WindowController
    {
        [SerializeField] private RectTransform DialogueWindow;
        [SerializeField] private float DialogueWindowFrameOffset;

        private RectTransform panel;

        protected override void Start()
        {
            base.Start();
            // A zero-delay DOTween call runs Layout on a later tween update instead of inside
            // Start.
            DOVirtual.DelayedCall(0, Layout);
        }

        private void Layout()
        {
            var root = panel.GetComponent<RectTransform>();
            var layoutElements = root.GetComponentsInChildren<LayoutElement>();

            var width = DialogueWindow.rect.width - 200f;

            foreach (var element in layoutElements)
            {
                // Example: with a 900-wide dialog the limit is 700; an element preferring 820 is
                // capped at 700, and one preferring 500 is left alone.
                if (LayoutUtility.GetPreferredWidth(element.GetComponent<RectTransform>()) > width)
                {
                    element.preferredWidth = width;
                }
            }
        }

        public void SetDialogueWindowFrame(GameObject panel)
        {
            this.panel = panel.GetComponent<RectTransform>();
            panel.transform.SetParent(DialogueWindow, false);
        }

        public override void Deactivate() { }

        public override void SetWindowOrder(int order)
        {
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
