/*
 * Shows a modal window whose title is the injected IDS key, with a loading indicator built from
 * the injector under it and no answer buttons, since the buttons slot is passed as null.
 */
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands.ModalWindow
{
	class ShowWaitingWindowCommand : Command
	{
		[Inject]
		public ModalWindowConstructor ModalWindowConstructor { get; set; }

		[Inject]
		public IInjector IInjector { get; set; }

		[Inject]
		public string IDS { get; set; }

		public override void Execute()
		{
			TitleTextDialogWindowElement titleElement = new TitleTextDialogWindowElement(IDS);
			IndicatorWindowElement indicator = new IndicatorWindowElement(IInjector);
			ModalWindowConstructor.CreateModalWindow(WindowManager.Window.MODAL, titleElement, indicator, null);
		}
	}
}
