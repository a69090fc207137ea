/*
 * Builds and shows the feedback modal when the command runs. The modal holds a title, a cancel
 * button and a send button, plus a helper object whose Closed callback forwards to
 * FeedbackWindowClosedSignal. Send dispatches SendFeedbackEmailSignal with SUGGESTIONS. The opened
 * signal is dispatched only after the window has been created.
 */
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.FeedbackWindow
{
    // The feedback window: sending leads to the device's mail; either button closes it, as the back key does
    public class OpenFeedbackWindowCommand : Command
    {
        [Inject]
        public ModalWindowConstructor ModalWindowConstructor { get; set; }

        [Inject]
        public SendFeedbackEmailSignal SendFeedbackEmailSignal { get; set; }

        [Inject]
        public FeedbackWindowOpenedSignal FeedbackWindowOpenedSignal { get; set; }

        [Inject]
        public FeedbackWindowClosedSignal FeedbackWindowClosedSignal { get; set; }

        public override void Execute()
        {
            // The cancel callback is empty, so this button adds no action of its own here.
            GameObject cancelButton = ButtonFactory.GetButtonWithText(ModalButtonOption.BLUE, "IDS_CANCEL", () => { });
            GameObject sendButton = ButtonFactory.GetButtonWithText(ModalButtonOption.GREEN, "IDS_SEND", OnSend);

            var title = new TitleTextDialogWindowElement("IDS_FEEDBACK");
            var buttons = new AnswerButtonsDialogWindowElement(cancelButton, sendButton);

            var closing = new GameObject("Closing").AddComponent<FeedbackWindowClosing>();
            // Closed gets the signal's Dispatch method itself, so closing dispatches
            // FeedbackWindowClosedSignal with no extra step.
            closing.Closed = FeedbackWindowClosedSignal.Dispatch;

            ModalWindowConstructor.CreateModalWindow(Window.MODAL, title, null, buttons, closing.gameObject);
            FeedbackWindowOpenedSignal.Dispatch();
        }

        private void OnSend()
        {
            // The type is fixed at SUGGESTIONS, and the window offers no choice of type.
            SendFeedbackEmailSignal.Dispatch(FeedbackType.SUGGESTIONS);
        }
    }
}
