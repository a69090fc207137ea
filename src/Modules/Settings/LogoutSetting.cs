/*
 * Logout button. A click opens a modal confirmation with Cancel and OK buttons and dispatches
 * CloseSettingsSignal right away, without waiting for an answer. Only OK dispatches
 * LogoutRequestedSignal, and Cancel does nothing further.
 */
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Settings
{
    public class LogoutSetting : StrangeBehaviour
    {
        [Inject]
        public LogoutRequestedSignal LogoutRequestedSignal { get; set; }

        [Inject]
        public CloseSettingsSignal CloseSettingsSignal { get; set; }

        [Inject]
        public ModalWindowConstructor ModalWindowConstructor { get; set; }

        public void OnClick()
        {
            ShowConfirmWindow();
            // Settings close in the same call that opens the modal, so the confirmation stands
            // without the settings behind it.
            CloseSettingsSignal.Dispatch();
        }

        private void ShowConfirmWindow()
        {
            // Both buttons use the blue style, and each text argument is a vocabulary key.
            GameObject cancelButton = ButtonFactory.GetButtonWithText(ModalButtonOption.BLUE, "IDS_CANCEL", OnLogoutDecline);
            GameObject okButton = ButtonFactory.GetButtonWithText(ModalButtonOption.BLUE, "IDS_OK", OnLogoutConfirm);

            var windowTitle = new TitleTextDialogWindowElement("IDS_LOGOUT_WARNING");
            var buttons = new AnswerButtonsDialogWindowElement(cancelButton, okButton);

            // Only a title and answer buttons are supplied, and null is passed for the other two
            // elements.
            ModalWindowConstructor.CreateModalWindow(Window.MODAL, windowTitle, null, buttons, null);
        }

        private void OnLogoutConfirm()
        {
            LogoutRequestedSignal.Dispatch();
        }

        private void OnLogoutDecline()
        {
        }
    }
}
