/*
 * Asks the player to confirm a surrender through a modal window with a title text and two answer
 * buttons, No in red and Yes in green. Only Yes dispatches ConcedeConfirmedSignal; either answer
 * ends the command.
 */
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using ModalWindowsManager = Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Shared
{
    public class ShowConcedeQuestionCommand : Command
    {
        [Inject]
        public ConcedeConfirmedSignal ConcedeConfirmSignal { get; set; }
        [Inject]
        public ModalWindowConstructor ModalWindowConstructor { get; set; }

        public override void Execute()
        {
            GameObject negativeButton = ButtonFactory.GetButtonWithText(
                ModalButtonOption.RED, "IDS_NO", OnConcedeDecline);
            GameObject positiveButton = ButtonFactory.GetButtonWithText(
                ModalButtonOption.GREEN, "IDS_YES", OnConcedeConfirm);
            ModalWindowsManager.Elements.TitleTextDialogWindowElement titleTextDialogWindowElement =
                new ModalWindowsManager.Elements.TitleTextDialogWindowElement("IDS_SURRENDER_WARNING");
            ModalWindowsManager.Elements.AnswerButtonsDialogWindowElement answerButtonsDialogWindowElement =
                new ModalWindowsManager.Elements.AnswerButtonsDialogWindowElement(
                    new[] {negativeButton, positiveButton});
            ModalWindowConstructor.CreateModalWindow(
                Window.MODAL, titleTextDialogWindowElement, null, answerButtonsDialogWindowElement, null);
            // Retain keeps the StrangeIoC command alive after Execute returns, because the answer
            // arrives later through a button callback; each callback calls Release so the command
            // can finish.
            Retain();
        }

        private void OnConcedeConfirm()
        {
            ConcedeConfirmSignal.Dispatch();
            Release();
        }

        /// <summary>
        /// Declining releases the command without dispatching anything, leaving the game as it was.
        /// </summary>
        private void OnConcedeDecline()
        {
            Release();
        }
    }
}
