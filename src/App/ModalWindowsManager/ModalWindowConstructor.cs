/*
 * Builds a modal dialog from up to three elements: it creates an expand panel, creates header,
 * content and footer objects from their elements, parents them to the panel in that order, hands
 * the panel to a new ModalWindowController, and dispatches ShowWindowSignal with the window. A
 * bare GameObject is created for any element that is null.
 */
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.ModalWindowsManager
{
    public class ModalWindowConstructor : StrangeBehaviour, IBindable
    {
        [SerializeField] private RectTransform ModalWindowPrefab;
        [SerializeField] private RectTransform ExpandPanelPrefab;

        [Inject]
        public ShowWindowSignal ShowWindowSignal { get; set; }

        [Inject]
        public CloseTopWindowSignal CloseWindowSignal { get; set; }

        public void CreateModalWindow(Window windowType, DialogWindowElement header, DialogWindowElement content = null, DialogWindowElement buttonElement = null, GameObject additionalContent = null)
        {
            var expandPanel = Instantiate(ExpandPanelPrefab.gameObject);
            var headerGameObject = GetElementObject(header);
            var contentGameObject = GetElementObject(content);
            var footerGameObject = GetElementObject(buttonElement);

            // Parent order sets sibling order, so the expand panel stacks header, then content,
            // then footer; passing false keeps each object's local layout values.
            headerGameObject.transform.SetParent(expandPanel.transform, false);
            contentGameObject.transform.SetParent(expandPanel.transform, false);
            footerGameObject.transform.SetParent(expandPanel.transform, false);

            var dialogWindow = Instantiate(ModalWindowPrefab).GetComponent<ModalWindowController>();
            dialogWindow.SetDialogueWindowFrame(expandPanel);
            if (additionalContent != null)
            {
                // Extra content goes on the window root, not into the expand panel, so it is not
                // part of the stacked layout.
                additionalContent.transform.SetParent(dialogWindow.gameObject.transform, false);
            }

            // The window is shown only through the signal; this method keeps no reference to it.
            ShowWindowSignal.Dispatch(new WindowContentVO(dialogWindow.gameObject, false, windowType, true));
        }

        private GameObject GetElementObject(DialogWindowElement content)
        {
            // A null element still yields an empty object, so the header, content and footer slots
            // always exist in that order.
            return content == null ? new GameObject() : content.Create();
        }
    }
}
