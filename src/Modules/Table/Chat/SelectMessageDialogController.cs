/*
 * Drives the chat message dialog from shared model state. While active from the pool, it shows or
 * hides the view whenever ChatModel.IsOpened changes. It forces that flag false when chat is
 * disabled in settings, when the results screen appears, or when a turn starts that belongs to the
 * local player. A mouse release outside the dialog's rectangle also closes it, unless the press
 * began inside. StartAfterPool and OnReturnToPool must be paired so the four subscriptions are
 * added and removed once per pool cycle.
 */
using Assets.Scripts.Billiards.Modules.Settings;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Chat
{
    public class SelectMessageDialogController : StrangeBehaviour, IPoolableBehaviour
    {
        [SerializeField]
        private SelectMessageDialogView SelectMessageDialogView;
        private Canvas canvas;
        /// <summary>
        /// Set when the left button goes down over the dialog and cleared on release, so a press
        /// that starts inside and ends outside, such as a drag, does not close the dialog.
        /// </summary>
        private bool isDragging;

        [Inject]
        public SettingsModel SettingsModel { get; set; }
        [Inject]
        public ChatModel ChatModel { get; set; }
        [Inject]
        public ShowResultsScreenSignal ShowResultsScreenSignal { get; set; }
        [Inject]
        public StartTurnSignal ChangePlayerTurnSignal { get; set; }
        [Inject]
        public TableModel TableModel { get; set; }

        public void StartAfterPool()
        {
            isDragging = false;
            // isMouseOverObject reads this canvas's worldCamera, so the canvas must be cached
            // before any mouse input is handled.
            canvas = gameObject.GetComponentInParent<Canvas>();
            ChatModel.IsOpened.ValueChanged += onOpenedChanged;
            SettingsModel.ChatEnabled.ValueChanged += onDisabledChanged;
            ChangePlayerTurnSignal.AddListener(onChangeTurn);
            ShowResultsScreenSignal.AddListener(onShowResultScreen);
        }

        /// <summary>
        /// Removes the same four handlers added in StartAfterPool; otherwise a pooled instance
        /// would keep reacting to model changes.
        /// </summary>
        public void OnReturnToPool()
        {
            ChatModel.IsOpened.ValueChanged -= onOpenedChanged;
            SettingsModel.ChatEnabled.ValueChanged -= onDisabledChanged;
            ChangePlayerTurnSignal.RemoveListener(onChangeTurn);
            ShowResultsScreenSignal.RemoveListener(onShowResultScreen);
        }

        protected void Update()
        {
            if (Input.GetMouseButtonDown(0) && isMouseOverObject())
            {
                isDragging = true;
            }

            if (Input.GetMouseButtonUp(0))
            {
                // A release outside with no drag in progress counts as a click-away; every release
                // clears the drag flag afterwards.
                if (!isDragging && !isMouseOverObject())
                {
                    ChatModel.IsOpened.Value = false;
                }
                isDragging = false;
            }
        }

        /// <summary>
        /// Converts the mouse to world space through the canvas camera and compares it with world
        /// corners 0 (bottom-left) and 2 (top-right). Left and bottom edges count as inside, right
        /// and top do not: with x spanning 0 to 4, x 0 is inside and x 4 is outside.
        /// </summary>
        private bool isMouseOverObject()
        {

            Vector3[] objectCorners = new Vector3[4];
            GetComponent<RectTransform>().GetWorldCorners(objectCorners);


            Vector3 mousePos = canvas.worldCamera.ScreenToWorldPoint(Input.mousePosition);

            if (mousePos.x >= objectCorners[0].x && mousePos.x < objectCorners[2].x &&
                mousePos.y >= objectCorners[0].y && mousePos.y < objectCorners[2].y)
            {
                return true;
            }

            return false;
        }

        private void onDisabledChanged()
        {
            // Only closes the dialog; turning chat back on does not reopen it.
            if (SettingsModel.ChatEnabled == false)
            {
                ChatModel.IsOpened.Value = false;
            }
        }

        private void onShowResultScreen()
        {
            ChatModel.IsOpened.Value = false;
        }

        /// <summary>
        /// The turn id argument is not read; whose turn it is comes from TableModel.IsMyTurn.
        /// </summary>
        private void onChangeTurn(int obj)
        {
            if(TableModel.IsMyTurn())
            {
            ChatModel.IsOpened.Value = false;
            }
        }

        /// <summary>
        /// Runs on every change of IsOpened, including repeats; the view ignores Show while already
        /// shown and Hide while already hidden.
        /// </summary>
        private void onOpenedChanged()
        {
            if(ChatModel.IsOpened == true)
            {
                SelectMessageDialogView.Show();
            }
            else
            {
                SelectMessageDialogView.Hide();
            }
        }

    }
}
