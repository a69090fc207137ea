/*
 * Reacts to app state machine changes by closing all open windows when the new state is either
 * connecting to a table or the tutorial; any other state is ignored.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;

namespace Assets.Scripts.Billiards.App.Commands
{
	public class OnConnectingToTableCommand : Command
	{
		[Inject]
		public FSMStateChangedArgs<AppStates, AppTransitions> FSMStateChanged{ get; set; }

		[Inject]
		public CloseAllWindowsSignal CloseAllWindowsSignal { get; set; }

		public override void Execute()
		{
			if(FSMStateChanged.CurrentState == AppStates.CONNECTING_TO_TABLE || FSMStateChanged.CurrentState == AppStates.TUTORIAL)
			{
				CloseAllWindowsSignal.Dispatch();
			}
		}
	}
}
