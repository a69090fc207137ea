/*
 * Shows a modal telling the player a resource is lacking, with a No button and a go-to-shop
 * button. Subclasses choose the header text, the question text and which shop the button opens
 * through three overridable hooks. The command retains itself after opening the window, and either
 * button's callback releases it, so it lives exactly as long as the dialog awaits an answer.
 */
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.WindowManager;
using strange.extensions.command.impl;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Billiards.Modules.Shop.Commands.Warnings
{
    public abstract class NoResourcesWarningCommand : Command
    {
        #region Injections

        [Inject]
        public ModalWindowConstructor ModalWindowConstructor { get; set; }
        #endregion

        #region Command

        public override void Execute()
        {
            var cancelButton = ButtonFactory.GetButtonWithText(
                ModalButtonOption.RED,
                "IDS_NO",
                Release
            );

            // The shop button gets empty text and is identified by the GO_TO_SHOP option. The
            // subclass's additional option picks the target shop, defaulting to the lobby shop.
            var getItButton = ButtonFactory.GetButtonWithText(
                ModalButtonOption.GO_TO_SHOP,
                string.Empty,
                Release,
                GetShopButtonAdditionalOption()
            );

            var title = new TitleTextDialogWindowElement(GetWarningHeaderText());
            var questionText = new ContentTextDialogWindowElement(GetWarningContentText());
            var buttons = new AnswerButtonsDialogWindowElement(cancelButton, getItButton);

            ModalWindowConstructor.CreateModalWindow(
                Window.MODAL,
                title,
                questionText,
                buttons
            );

            // Retain keeps Strange from finishing the command when Execute returns. Both buttons
            // were given Release as their callback, so pressing either one ends the command.
            Retain();
        }
        #endregion

        #region Overridable

        protected virtual AdditionalButtonOption GetShopButtonAdditionalOption()
        {
            return AdditionalButtonOption.GO_TO_LOBBY_SHOP;
        }

        protected virtual string GetWarningHeaderText()
        {
            return string.Empty;
        }

        protected virtual string GetWarningContentText()
        {
            return string.Empty;
        }
        #endregion
    }
}
