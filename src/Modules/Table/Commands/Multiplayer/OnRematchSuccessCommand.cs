/*
 * Handles a successful rematch: when the app state machine is on the game results screen, it
 * closes all windows, clears the between-games flag and fires the play-again transition; in any
 * other state it does nothing.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.Modules.Table.Services;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
	public class OnRematchSuccessCommand : Command
	{
		public OnRematchSuccessCommand()
		{
		}

		[Inject]
		public TableModel TableModel { get; set; }

		[Inject]
		public CloseAllWindowsSignal CloseAllWindows { get; set; }

		[Inject]
		public AppStateModel AppStateModel { get; set; }

		public override void Execute()
		{
			// Be aware of post match window appearing after a while since game results.
			if (AppStateModel.FSM.CurrentState == AppStates.GAME_RESULTS)
			{
				CloseAllWindows.Dispatch();
				TableModel.IsBetweenGames.Value = false;
				// Runs last, so windows are already closed and the flag already cleared when the
				// transition begins.
				AppStateModel.FSM.ChangeState(Billiards.App.Models.AppTransitions.PLAY_AGAIN);
			}
		}
	}
}
