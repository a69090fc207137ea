using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.FeedbackWindow
{
    // The feedback window: sending leads to the device's mail; either button closes it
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
            GameObject cancelButton = ButtonFactory.GetButtonWithText(ModalButtonOption.RED, "IDS_CANCEL", FeedbackWindowClosedSignal.Dispatch);
            GameObject sendButton = ButtonFactory.GetButtonWithText(ModalButtonOption.GREEN, "IDS_SEND", OnSend);

            var title = new TitleTextDialogWindowElement("IDS_FEEDBACK");
            var buttons = new AnswerButtonsDialogWindowElement(cancelButton, sendButton);

            ModalWindowConstructor.CreateModalWindow(Window.MODAL, title, null, buttons);
            FeedbackWindowOpenedSignal.Dispatch();
        }

        private void OnSend()
        {
            FeedbackWindowClosedSignal.Dispatch();
            SendFeedbackEmailSignal.Dispatch(FeedbackType.SUGGESTIONS);
        }
    }
}
