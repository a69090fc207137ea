/*
 * Parses the reply to an accepted invite. If the reply has an "error" field, it shows a modal with
 * the unsuccessful-challenge title and one OK button. A reply without an error does nothing.
 */
namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands
{
    using Assets.Scripts.Billiards.App.ModalWindowsManager;
    using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
    using Assets.Scripts.Billiards.App.WindowManager;

    using strange.extensions.command.impl;

    using UnityEngine;
    using UnityEngine.Events;

    public class OnAcceptInviteMessageCommand : Command
    {
        [Inject]
        public string MessageParams { get; set; }

        [Inject]
        public ModalWindowConstructor ModalWindowConstructor { get; set; }

        public override void Execute()
        {
            // The raw message is logged after parsing.
            JSON jsdata = JSON.Create(this.MessageParams);
            Debug.Log(this.MessageParams);

            if (jsdata.HasField("error"))
            {
                GameObject okButton = ButtonFactory.GetButtonWithText(
                    ModalButtonOption.BLUE,
                    "IDS_OK",
                    this.OnOK,
                    new AdditionalButtonOption[0]);

                var titleElement = new TitleTextDialogWindowElement("IDS_CHALLANGE_UNSUCCESSFUL");
                var buttonsElement = new AnswerButtonsDialogWindowElement(new[] { okButton });
                this.ModalWindowConstructor.CreateModalWindow(Window.MODAL, titleElement, null, buttonsElement, null);

                // Retain keeps the command alive while the modal is open, until OnOK releases it.
                // Without an error, the command ends when Execute returns.
                this.Retain();
            }
        }

        private void OnOK()
        {
            this.Release();
        }
    }
}
