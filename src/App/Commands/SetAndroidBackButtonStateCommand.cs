/*
 * Copies the interactable flag of the dispatched ButtonStateVO into
 * AndroidBackButtonStateModel.IsActive, so the shared model follows the state that was last sent.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Common.Services.Communication;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.App.Commands
{
	public class SetAndroidBackButtonStateCommand : Command
	{
		[Inject]
		public Signals.ButtonStateVO ButtonStateVO { get; set; }

		[Inject]
		public AndroidBackButtonStateModel AndroidBackButtonStateModel { get; set; }

		public override void Execute()
		{
			AndroidBackButtonStateModel.IsActive = ButtonStateVO.interactable;
		}
	}
}
