/*
 * Shows a modal error window titled with the lost connection localization key, with a single blue
 * OK button whose callback does nothing of its own.
 */
using UnityEngine;
using strange.extensions.command.impl;

using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;

namespace Assets.Scripts.Billiards.App.Commands.ModalWindow
{
	internal class ShowLostConnectionWindowCommand : Command
	{
		[Inject]
		public ModalWindowConstructor ModalWindowConstructor { get; set; }

		public override void Execute()
		{
			GameObject buttonOk = ButtonFactory.GetButtonWithText(ModalButtonOption.BLUE, "IDS_OK", () =>
			{
				//do nothing
			});

			TitleTextDialogWindowElement titleElement = new TitleTextDialogWindowElement("IDS_ERROR_LOST_CONNECTION");
			AnswerButtonsDialogWindowElement answerButtonsElement = new AnswerButtonsDialogWindowElement(new GameObject[] {buttonOk});

			// The middle slot is passed as null, so the window gets only the title and the button
			// row.
			ModalWindowConstructor.CreateModalWindow(WindowManager.Window.MODAL, titleElement, null, answerButtonsElement);
		}
	}
}
