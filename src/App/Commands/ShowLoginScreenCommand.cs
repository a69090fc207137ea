/*
 * Requests the login screen by firing the LOGOUT transition on the app's state machine rather than
 * opening a window directly.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.App.Commands
{
	public class ShowLoginScreenCommand : Command
	{
		[Inject]
		public AppStateModel AppStateModel { get; set; }

		public override void Execute()
		{
			AppStateModel.FSM.ChangeState(AppTransitions.LOGOUT);
		}
	}
}
