using System.Linq;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services.LoginService;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.TextFormaters;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules;
using Assets.Scripts.Billiards.Modules.Lobby.Facebook;
using Assets.Scripts.Billiards.Modules.Lobby.GooglePlus;
using Assets.Scripts.Billiards.Modules.Lobby.Guest;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Billiards.Modules.Rankings.Services;
using Assets.Scripts.Billiards.Modules.Rankings.View;
using Assets.Scripts.Common.Helpers;
using Soomla.Profile;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Billiards.Tests
{
	public class SessionTests
	{
		const string Version = "{\"version\":\"{0}\",\"force\":\"0\",\"updateLink\":\"http:\\/\\/store.example\\/pool\"}";

		// The web answers of the preloader's checks: the maintenance states in turn (the last one repeats), then the version
		static WebSite Site(string version, params string[] maintenance)
		{
			int checks = 0;
			return new WebSite(url => url.Contains("gamesdown") ? "{\"status\":\"" + maintenance[System.Math.Min(checks++, maintenance.Length - 1)] + "\"," +
				"\"data\":{\"current_time\":\"1000\",\"end_time\":\"1002\"}}" : url.Contains("mobileVersion") ? Version.Replace("{0}", version) : null);
		}

		// The LoadingScreen prefab's preloader, on its host, with the prefab parts its tasks take; true once loading finished
		static System.Func<bool> Preloader(Game game)
		{
			bool finished = false;
			game.Get<LoadingFinishedSignal>().AddListener(() => finished = true);
			var constructor = (GameObject)Resources.Load("Prefabs/Windows/ModalWindowConstructor");
			constructor.AddComponent<DynamicBinder>();
			var window = TableTests.Prefab("Prefabs/Windows/ModalWindow", typeof(ModalWindowController));
			TableTests.Set(window.GetComponent<ModalWindowController>(), "DialogueWindow", window.transform);
			TableTests.Set(constructor.AddComponent<ModalWindowConstructor>(), "ModalWindowPrefab", window.transform);
			TableTests.Set(constructor.GetComponent<ModalWindowConstructor>(), "ExpandPanelPrefab", TableTests.Prefab("Prefabs/Windows/ExpandPanel").transform);
			((GameObject)Resources.Load("Prefabs/Windows/TitleDialogueText")).AddComponent<VocabularyTextSetter>();
			TableTests.Part(TableTests.Prefab("Prefabs/Windows/Buttons/BLUE", typeof(Button), typeof(ModalDialogWindowButtonController)), "Label", typeof(VocabularyTextSetter));
			((GameObject)Resources.Load("Prefabs/GlobalServices")).AddComponent<PoolGlobal>();
			((GameObject)Resources.Load("Prefabs/AssetManager/AssetsHolder")).AddComponent<AssetPreloadHolder>();
			Resources.Load<GameObject>("Prefabs/PlayerProfile/PlayerProfile").AddComponent<Camera>();
			((GameObject)Resources.Load("Prefabs/Shop/ShopScene")).AddComponent<Camera>();
			((GameObject)Resources.Load("Prefabs/Rankings/GlobalRankings")).AddComponent<GlobalRankingsWindow>();
			((GameObject)Resources.Load("Prefabs/FriendsRankings/FriendsRanking")).AddComponent<FriendsRankingWindow>();
			var maintenance = TableTests.Prefab("Prefabs/Preloader/CheckMaintenance", typeof(Slider), typeof(Text), typeof(MaintenanceWaitingController));
			TableTests.Set(maintenance.GetComponent<MaintenanceWaitingController>(), "TimeLeft", maintenance.GetComponent<Text>());
			TableTests.Set(maintenance.GetComponent<MaintenanceWaitingController>(), "Slider", maintenance.GetComponent<Slider>());

			var screen = new GameObject("LoadingScreen");
			var loader = new GameObject("Loader");
			loader.transform.SetParent(screen.transform);
			var preloader = screen.AddComponent<AssetPreloader>();
			TableTests.Set(preloader, "loaderGameObject", loader);
			TableTests.Set(preloader, "loadingBar", screen.AddComponent<Image>());
			TableTests.Set(preloader, "loadingText", loader.AddComponent<VocabularyTextSetter>());
			screen.transform.SetParent(game.Boot.transform);
			return () => finished;
		}

		[Fact]
		public void ThePreloaderChecksMaintenanceAndVersionThenFinishesLoading()
		{
			using (var web = Site("2.6.5", "inactive"))
			using (var game = new Game())
			{
				var finished = Preloader(game);
				Assert.True(game.RunUntil(finished));
				game.Run(1);

				Assert.Equal(new[] { "/?r=datafeed/gamesdown", "/?r=datafeed/mobileVersion" }, web.Requests.Where(r => r.Contains("datafeed")));
				Assert.Null(GameObject.Find("Loader"));
				Assert.NotNull(game.Get<ModalWindowConstructor>());
				Assert.NotNull(game.Get<GlobalRankingsWindow>());
				Assert.Equal(0, game.Get<WindowManagerModel>().Count);
			}
		}

		[Fact]
		public void MaintenanceShowsACountdownAndTheCheckIsRepeatedWhenItEnds()
		{
			using (var web = Site("2.6.5", "active", "inactive"))
			using (var game = new Game())
			{
				var finished = Preloader(game);
				Assert.True(game.RunUntil(() => game.Get<WindowManagerModel>().Count > 0));
				Assert.Equal("CheckMaintenance(Clone)", game.Get<WindowManagerModel>().Top.Content.name);
				game.Run(2);
				Assert.Equal("00:00:01", Object.FindObjectOfType<MaintenanceWaitingController>().GetComponent<Text>().text);
				Assert.False(finished());

				Assert.True(game.RunUntil(finished));
				Assert.Equal(2, web.Requests.Count(r => r.Contains("gamesdown")));
				Assert.Equal(0, game.Get<WindowManagerModel>().Count);
			}
		}

		[Fact]
		public void ARefusedUpdateIsRememberedAndAForcedOneOnlyLeadsToTheStore()
		{
			using (var web = Site("2.6.6", "inactive"))
			using (var game = new Game())
			{
				PlayerPrefs.DeleteAll();
				var finished = Preloader(game);
				Assert.True(game.RunUntil(() => game.Get<WindowManagerModel>().Count > 0));
				Assert.Equal(new[] { "IDS_UPDATE_AVAILABLE_DESCRIPTION", "IDS_CANCEL", "IDS_OK" }, TableTests.Texts(game));
				// the analytics event goes out as AnalyticsService posts it
				Assert.True(game.RunUntil(() => web.Posts.Any()));
				Assert.Contains("notification_displayed", System.Net.WebUtility.UrlDecode(web.Posts.Single()));
				TableTests.Answer(game, "IDS_CANCEL");
				Assert.True(game.RunUntil(finished));
				Assert.Equal("2.6.6", PlayerPrefs.GetString("RefusedVersion"));
			}
			using (var web = Site("2.7.0", "inactive"))
			using (var game = new Game())
			{
				var finished = Preloader(game);
				Assert.True(game.RunUntil(() => game.Get<WindowManagerModel>().Count > 0));
				Assert.Equal(new[] { "IDS_UPDATE_AVAILABLE_DESCRIPTION", "IDS_UPDATE" }, TableTests.Texts(game));
				TableTests.Answer(game, "IDS_UPDATE");
				Assert.Equal("http://store.example/pool", Application.OpenedURLs.Last());
				Assert.True(Application.QuitRequested);
				Application.QuitRequested = false;
				Assert.False(finished());
			}
			PlayerPrefs.DeleteAll();
		}

		const string Login = "{\"host\":\"127.0.0.1\",\"port\":\"4000\",\"user_id\":\"77\",\"sid\":\"s1\",\"group_id\":\"1\"," +
			"\"affiliate_id\":5,\"use_count\":3,\"user_uid\":\"77\",\"country\":\"PL\"}";

		// A login button of the lobby's login screen, clicked
		static void Click<T>(Game game) where T : LoginButton
		{
			var button = new GameObject(typeof(T).Name);
			button.AddComponent<Button>().image = button.AddComponent<Image>();
			button.AddComponent<T>();
			button.transform.SetParent(game.Boot.transform);
			game.Run(2);
			button.GetComponent<T>().OnClick();
		}

		[Fact]
		public void AFacebookLoginSignsInThroughSoomlaConnectsAndLoadsTheFriends()
		{
			string friends = "[{\"user_id\":\"88\",\"display_name\":\"Ann\",\"user_uid\":\"fb88\",\"country\":\"DE\",\"pic\":\"\"}," +
				"{\"user_id\":null,\"display_name\":\"Bob\",\"user_uid\":\"fb99\",\"country\":\"GB\",\"pic\":\"\"}]";
			using (var web = new WebSite(url => url == "/facebook/?user_uid=" + StandInUser.Id + "&access_token=" + StandInUser.Token ? Login
				: url.StartsWith("/facebook/?r=datafeed/allfriends/&sid=s1&access_token=") ? friends : null))
			using (var game = new Game())
			{
				Click<FacebookLoginButton>(game);
				Assert.True(game.RunUntil(() => game.Get<PlayerFriendsModel>().NotPlayingFriends.Count == 2));

				var player = game.Get<PlayerGamestateModel>().PlayerSocialModel;
				Assert.Equal(77, player.ID);
				Assert.Equal(StandInUser.Name, player.Nickname);
				Assert.Equal("https://graph.facebook.com/" + StandInUser.Id + "/picture?type=large", player.AvatarURL);
				Assert.Equal("Ann", game.Get<PlayerFriendsModel>().PlayingFriends[88].Nickname);
				Assert.Equal(LoginTypes.FACEBOOK, game.Get<LoginModel>().LoginType.Value);
				Assert.True(game.Get<AutoLoginModel>().IsLoggedTo(LoginProviders.FACEBOOK));
				Assert.Single(game.Sent("load_config"));
				SoomlaProfile.Logout(Provider.FACEBOOK);
			}
		}

		[Fact]
		public void AGooglePlusLoginPostsTheProfileAndSendsItsSocialInfoOnceTheGamestateLoads()
		{
			using (var web = new WebSite(url => url == "/google/?user_uid=" + StandInUser.Id + "&access_token=" + StandInUser.Token ? Login : null))
			using (var game = new Game())
			{
				Click<GooglePlusLoginButton>(game);
				Assert.True(game.RunUntil(() => game.Sent("game_state_load").Any()));
				Assert.Contains("display_name=" + StandInUser.Name + "&country=" + StandInUser.Country, web.Posts.Single());
				Assert.True(game.Get<AutoLoginModel>().IsLoggedTo(LoginProviders.GOOGLE));

				game.Feed("gamestate", "game_state_load", "{}");
				game.Run(5);
				var social = new JSON(game.Sent("set_social_info").Single().Json);
				Assert.Equal(StandInUser.Name, social["nick"].str);
				Assert.Equal(StandInUser.Country, social["country"].str);
				Assert.Equal(StandInUser.Id, social["uid"].str);
				game.Run(400);
				Assert.True(game.Get<LoginModel>().IsLoggedIn.Value);
				SoomlaProfile.Logout(Provider.GOOGLE);
			}
		}

		[Fact]
		public void WithoutALoginAnswerOrInMaintenanceThePlayerIsBackAtTheLogin()
		{
			using (var web = new WebSite(url => null))
			using (var game = new Game())
			{
				Click<GuestLoginButton>(game);
				Assert.True(game.RunUntil(() => !game.Get<ConnectToInternetModel>().CanConnectToInternet.Value));
				Assert.False(game.Get<LoginModel>().IsDurringLogin.Value);
				Assert.False(game.Get<LoginModel>().IsLoggedIn.Value);
				Assert.False(game.Get<AutoLoginModel>().IsLogged());
				Assert.Empty(game.Sent("load_config"));
			}
			using (var web = new WebSite(url => "{\"type\":\"gamesdown\",\"data\":{\"current_time\":\"1000\",\"end_time\":\"1001\"}}"))
			using (var game = new Game())
			{
				Preloader(game);
				Click<GuestLoginButton>(game);
				Assert.True(game.RunUntil(() => game.Get<WindowManagerModel>().Count > 0));
				Assert.Equal("CheckMaintenance(Clone)", game.Get<WindowManagerModel>().Top.Content.name);
				Assert.True(game.Get<LoginModel>().IsLoggedIn.Value);
				game.Run(70);
				Assert.Equal(0, game.Get<WindowManagerModel>().Count);
				Assert.False(game.Get<LoginModel>().IsLoggedIn.Value);
				Assert.Empty(game.Sent("load_config"));
			}
		}
	}
}
