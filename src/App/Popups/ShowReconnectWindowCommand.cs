/*
 * Builds and shows a yes/no modal from the signal's text key and accept action. No is shown as a
 * red button and Yes as a green one.
 */
using System;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.WindowManager;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Popups
{
	// Asks whether to return to what the player left; the accepted action closes the window itself
	public class ShowReconnectWindowCommand : Command
	{
		/// <summary>
		/// StrangeIoC fills Ids and OnAccept from the string and Action payload of
		/// ShowReconnectWindowSignal.
		/// </summary>
		[Inject]
		public string Ids { get; set; }

		[Inject]
		public Action OnAccept { get; set; }

		[Inject]
		public ModalWindowConstructor ModalWindowConstructor { get; set; }

		public override void Execute()
		{
			// No does nothing beyond the default close that ModalButtonBehaviour performs.
			GameObject noButton = ButtonFactory.GetButtonWithText(ModalButtonOption.RED, "IDS_NO", () => { });
			GameObject yesButton = ButtonFactory.GetButtonWithText(ModalButtonOption.GREEN, "IDS_YES", () => OnAccept(), AdditionalButtonOption.DISABLE_CLOSE_ON_CLICK);

			ModalWindowConstructor.CreateModalWindow(Window.MODAL, new TitleTextDialogWindowElement(Ids), null, new AnswerButtonsDialogWindowElement(noButton, yesButton));
		}
	}
}
