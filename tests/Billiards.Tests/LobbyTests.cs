using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using Xunit;

namespace Billiards.Tests
{
	public class LobbyTests
	{
		[Fact]
		public void AppStateModelWalksFromLoginToTheTableAndRefusesUndefinedTransitions()
		{
			var model = new AppStateModel { ChangeStateSignal = new ChangeStateSignal() };
			var seen = new System.Collections.Generic.List<AppStates>();
			model.ChangeStateSignal.AddListener(e => seen.Add(e.CurrentState));

			Assert.False(model.IsInPostLoginState);
			Assert.False(model.FSM.ChangeState(AppTransitions.BEGIN_PLAY));
			Assert.True(model.FSM.ChangeState(AppTransitions.GO_TO_LOBBY));
			Assert.True(model.FSM.ChangeState(AppTransitions.SELECT_GAME));
			Assert.True(model.FSM.ChangeState(AppTransitions.SELECT_GAME_MODE));
			Assert.True(model.IsInLobby);
			Assert.True(model.FSM.ChangeState(AppTransitions.PROCEED_TO_MATCHING));
			Assert.True(model.FSM.ChangeState(AppTransitions.CONNECT_TO_TABLE));
			Assert.True(model.FSM.ChangeState(AppTransitions.BEGIN_PLAY));

			Assert.Equal(new[] { AppStates.GAME_SELECT, AppStates.GAME_MODE_SELECT, AppStates.TABLE_SELECT,
				AppStates.MATCHING_PLAYERS, AppStates.CONNECTING_TO_TABLE, AppStates.PLAYING_GAME }, seen);
			Assert.False(model.IsInLobby);
		}
	}
}
