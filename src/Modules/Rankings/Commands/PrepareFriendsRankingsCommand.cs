/*
 * Opens the friends ranking window through ShowWindowSignal, then asks the player service for the
 * friend rankings of the game currently selected in AppStateModel, passed as its type string. The
 * window keeps its loading indicator up until FinishedParsingTotalWinningsSignal fills it.
 */
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Services.Friends;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Rankings.Models;
using Assets.Scripts.Billiards.Modules.Rankings.View;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Rankings.Commands
{
	public class PrepareFriendsRankingsCommand : strange.extensions.command.impl.Command
	{
		[Inject]
		public IPlayerService PlayerService { get; set; }

		[Inject]
		public ShowWindowSignal ShowWindowSignal { get; set; }

		[Inject]
		public FriendsRankingWindow FriendsRankingWindow { get; set; }

		[Inject]
		public AppStateModel AppStateModel { get; set; }

		public override void Execute()
		{
			WindowContentVO content = new WindowContentVO(FriendsRankingWindow.gameObject, true, Window.RANKINGS, false);
			ShowWindowSignal.Dispatch(content);

			string rankingType = GameTypesHelper.GetTypeString(AppStateModel.CurrentGame.Value);
			PlayerService.GetFriendRankings(rankingType);
		}
	}
}
