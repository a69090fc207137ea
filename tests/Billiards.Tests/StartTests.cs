/*
 * Checks app start-up and the first guest login. Starting a Game sets a current language and
 * creates the loading screen. A guest login, answered by a WebSite, sends load_config and one
 * game_state_load. Feeding that state then leads to TUTORIAL.
 */
using System.Linq;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.Modules.Lobby.Guest;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Billiards.Tests
{
	public class StartTests
	{
		[Fact]
		public void TheRootContextStartRunsRootStartCommand()
		{
			using (var game = new Game())
			{
				Assert.NotNull(game.Get<IVocabularyService>().CurrentLanguage);
				Assert.NotNull(GameObject.Find("LoadingScreen(Clone)"));
			}
		}

		[Fact]
		public void AGuestLogsInConnectsAndLoadsTheSession()
		{
			// Any URL starting with /guest/ gets the GuestLogin reply, and every other URL gets
			// null.
			using (var web = new WebSite(url => url.StartsWith("/guest/") ? Game.GuestLogin : null))
			using (var game = new Game())
			{
				game.ClickLogin<GuestLoginButton>();

				Assert.True(game.RunUntil(() => game.Sent("load_config").Any()));
				Assert.Equal(77, game.Get<PlayerGamestateModel>().PlayerSocialModel.ID);
				Assert.Equal("5", game.Get<ConfigModel>().AffiliateId);
				Assert.Single(game.Sent("game_state_load"));
				// Feeding the player info answers the single game_state_load counted above, and
				// five frames let the state machine move on.
				game.Feed("gamestate", "game_state_load", "{" + SocialTests.PlayerInfo + "}");
				game.Run(5);
				Assert.Equal(AppStates.TUTORIAL, game.Get<AppStateModel>().FSM.CurrentState);
			}
		}
	}
}
