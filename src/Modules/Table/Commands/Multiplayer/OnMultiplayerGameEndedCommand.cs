/*
 * Marks the table as between games, sets both avatar turn timers to -1, and ends play in the app
 * state machine. If the app is still connecting to the table, the END_PLAY transition waits for
 * the next state change. Any other current state leaves the state machine as it is.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.Socket;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Commands.Multiplayer
{
	public class OnMultiplayerGameEndedCommand : Command
	{
		public OnMultiplayerGameEndedCommand()
		{
		}

		[Inject]
		public TableModel TableModel { get; set; }

		[Inject("PlayerAvatarModel")]
		public PlayerInformationModel PlayerAvatarModel { get; set; }

		[Inject("OpponentAvatarModel")]
		public PlayerInformationModel OpponentAvatarModel { get; set; }

		[Inject]
		public AppStateModel AppStateModel { get; set; }

		public override void Execute()
		{
			TableModel.IsBetweenGames.Value = true;

			PlayerAvatarModel.TurnTimeLeft.Value = -1;
			OpponentAvatarModel.TurnTimeLeft.Value = -1;

			if (AppStateModel.FSM.CurrentState == AppStates.PLAYING_GAME)
			{
				AppStateModel.FSM.ChangeState(Billiards.App.Models.AppTransitions.END_PLAY);
			}
			else if (AppStateModel.FSM.CurrentState == AppStates.CONNECTING_TO_TABLE)
			{
				AppStateModel.ChangeStateSignal.AddListener(delayedEndMatch);
			}
		}

		/// <summary>
		/// Runs on the next state change only. It ends play if that change landed in PLAYING_GAME,
		/// then unsubscribes itself either way, so a change to any other state drops the deferred
		/// end.
		/// </summary>
		void delayedEndMatch(FSMStateChangedArgs<AppStates, AppTransitions> obj)
		{
			if (obj.CurrentState == AppStates.PLAYING_GAME)
			{
				AppStateModel.FSM.ChangeState(Billiards.App.Models.AppTransitions.END_PLAY);
			}
			AppStateModel.ChangeStateSignal.RemoveListener(delayedEndMatch);
		}
	}
}
