/*
 * Drives the game through its start-up, login, logout and reconnection paths against a scripted
 * web site and fed server messages, then asserts on the models, sent messages and windows. Site
 * and FacebookSite build the HTTP answers; MaintenancePrefab and Preloader attach the components
 * that the loading-screen prefabs need. Connected builds a logged-in lobby that several tests
 * start from. PlayerPrefs and the Soomla and Application flags outlive a single Game, so tests
 * clear or reset them where a later test would otherwise see them.
 */
using System.Linq;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Logic.Models;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Services.LoginService;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.TextFormaters;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules;
using Assets.Scripts.Billiards.Modules.Cup;
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;
using Assets.Scripts.Billiards.Modules.Lobby.Facebook;
using Assets.Scripts.Billiards.Modules.Lobby.GooglePlus;
using Assets.Scripts.Billiards.Modules.Lobby.Guest;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Billiards.Modules.Rankings.Services;
using Assets.Scripts.Billiards.Modules.Rankings.View;
using Assets.Scripts.Billiards.Modules.Settings;
using Assets.Scripts.Billiards.Modules.Table.Context;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using Assets.Scripts.Common.Helpers;
using Gamedesire.SGS;
using Gamedesire.SGS.Applogic;
using Soomla.Profile;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Billiards.Tests
{
	public class SessionTests
	{
		/// <summary>
		/// The placeholders are filled with string.Replace rather than string.Format, because
		/// Format would treat the JSON braces as format items and throw.
		/// </summary>
		const string Version = "{\"version\":\"{0}\",\"force\":\"{1}\",\"updateLink\":\"http:\\/\\/store.example\\/pool\"}";

		// The web answers of the preloader's checks: the maintenance states in turn (the last one repeats), then the version and
		// whether the server forces it ("1")
		static WebSite Site(string version, string force, params string[] maintenance)
		{
			// Shared by the closure below, so each gamesdown request moves one step further
			// through the maintenance states.
			int checks = 0;
			// A gamesdown URL takes maintenance[min(checks, length - 1)] and then increments
			// checks, so ("active", "inactive") answers active, then inactive on every later
			// check; callers must pass at least one state. A mobileVersion URL gets the filled
			// version template, and any other URL gets null. end_time lies two past current_time.
			return new WebSite(url => url.Contains("gamesdown") ? "{\"status\":\"" + maintenance[System.Math.Min(checks++, maintenance.Length - 1)] + "\"," +
				"\"data\":{\"current_time\":\"1000\",\"end_time\":\"1002\"}}" : url.Contains("mobileVersion") ? Version.Replace("{0}", version).Replace("{1}", force) : null);
		}

		// The parts of the CheckMaintenance prefab that its controller takes
		static void MaintenancePrefab()
		{
			// The controller reads its countdown text and progress bar from the prefab's own Text
			// and Slider, wired by name below.
			var maintenance = TableTests.Prefab("Prefabs/Preloader/CheckMaintenance", typeof(Slider), typeof(Text), typeof(MaintenanceWaitingController));
			TableTests.Set(maintenance.GetComponent<MaintenanceWaitingController>(), "TimeLeft", maintenance.GetComponent<Text>());
			TableTests.Set(maintenance.GetComponent<MaintenanceWaitingController>(), "Slider", maintenance.GetComponent<Slider>());
		}

		// The LoadingScreen prefab's preloader, on its host, with the prefab parts its tasks take; true once loading finished
		static System.Func<bool> Preloader(Game game)
		{
			// The listener is added before anything is built, so a LoadingFinishedSignal
			// dispatched during the first run is not missed.
			bool finished = false;
			game.Get<LoadingFinishedSignal>().AddListener(() => finished = true);
			// Each loaded prefab is changed in place, so instances created later by the
			// preloader's tasks carry the added components.
			var constructor = (GameObject)Resources.Load("Prefabs/Windows/ModalWindowConstructor");
			constructor.AddComponent<DynamicBinder>();
			// The modal window gets its DialogueWindow before the constructor takes it as
			// ModalWindowPrefab, so dialogs built from it have a body.
			var window = TableTests.Prefab("Prefabs/Windows/ModalWindow", typeof(ModalWindowController));
			TableTests.Set(window.GetComponent<ModalWindowController>(), "DialogueWindow", window.transform);
			TableTests.Set(constructor.AddComponent<ModalWindowConstructor>(), "ModalWindowPrefab", window.transform);
			TableTests.Set(constructor.GetComponent<ModalWindowConstructor>(), "ExpandPanelPrefab", TableTests.Prefab("Prefabs/Windows/ExpandPanel").transform);
			((GameObject)Resources.Load("Prefabs/Windows/TitleDialogueText")).AddComponent<VocabularyTextSetter>();
			// The BLUE button prefab gets a Label child with a text setter, which the update
			// dialog's buttons use.
			TableTests.Part(TableTests.Prefab("Prefabs/Windows/Buttons/BLUE", typeof(Button), typeof(ModalDialogWindowButtonController)), "Label", typeof(VocabularyTextSetter));
			((GameObject)Resources.Load("Prefabs/GlobalServices")).AddComponent<PoolGlobal>();
			((GameObject)Resources.Load("Prefabs/AssetManager/AssetsHolder")).AddComponent<AssetPreloadHolder>();
			// The profile and shop scenes only get a Camera added, which is enough for the
			// preloader to instantiate them.
			Resources.Load<GameObject>("Prefabs/PlayerProfile/PlayerProfile").AddComponent<Camera>();
			((GameObject)Resources.Load("Prefabs/Shop/ShopScene")).AddComponent<Camera>();
			((GameObject)Resources.Load("Prefabs/Rankings/GlobalRankings")).AddComponent<GlobalRankingsWindow>();
			((GameObject)Resources.Load("Prefabs/FriendsRankings/FriendsRanking")).AddComponent<FriendsRankingWindow>();
			// Also needed here, because the maintenance check can open the CheckMaintenance window
			// while loading.
			MaintenancePrefab();

			// The Loader child is what the first test expects to be gone once loading has
			// finished.
			var screen = new GameObject("LoadingScreen");
			var loader = new GameObject("Loader");
			loader.transform.SetParent(screen.transform);
			// The preloader's private fields are filled by name with the screen's bar image and
			// the loader's text before the screen joins the host.
			var preloader = screen.AddComponent<AssetPreloader>();
			TableTests.Set(preloader, "loaderGameObject", loader);
			TableTests.Set(preloader, "loadingBar", screen.AddComponent<Image>());
			TableTests.Set(preloader, "loadingText", loader.AddComponent<VocabularyTextSetter>());
			// The screen is placed under the boot object only after every field is set, so it
			// starts with a complete setup.
			screen.transform.SetParent(game.Boot.transform);
			// The returned check reads the flag that the signal listener sets, so callers can poll
			// it through RunUntil.
			return () => finished;
		}

		/// <summary>
		/// Covers the normal path: no maintenance and the same version, so no window opens and
		/// loading runs to the end.
		/// </summary>
		[Fact]
		public void ThePreloaderChecksMaintenanceAndVersionThenFinishesLoading()
		{
			// A clean PlayerPrefs makes this a first run, with no refused version and no earlier
			// login.
			PlayerPrefs.DeleteAll();
			using (var web = Site("2.6.5", "0", "inactive"))
			using (var game = new Game())
			{
				var finished = Preloader(game);
				// The extra frame lets work that follows the finished signal run before the
				// asserts.
				Assert.True(game.RunUntil(finished));
				game.Run(1);

				// Exactly one maintenance check and then one version check, in that order, among
				// all datafeed requests.
				Assert.Equal(new[] { "/?r=datafeed/gamesdown", "/?r=datafeed/mobileVersion" }, web.Requests.Where(r => r.Contains("datafeed")));
				Assert.Null(GameObject.Find("Loader"));
				Assert.NotNull(game.Get<ModalWindowConstructor>());
				Assert.NotNull(game.Get<GlobalRankingsWindow>());
				// No window is open, so the version check showed no update dialog.
				Assert.Equal(0, game.Get<WindowManagerModel>().Count);
				// on a first run the preloader's end logs the player in as a guest
				Assert.True(game.RunUntil(() => web.Requests.Any(r => r.StartsWith("/guest/"))));
			}
		}

		/// <summary>
		/// The first check answers active and every later one answers inactive, so maintenance ends
		/// after one countdown.
		/// </summary>
		[Fact]
		public void MaintenanceShowsACountdownAndTheCheckIsRepeatedWhenItEnds()
		{
			using (var web = Site("2.6.5", "0", "active", "inactive"))
			using (var game = new Game())
			{
				var finished = Preloader(game);
				// The maintenance window is the first window the window manager holds.
				Assert.True(game.RunUntil(() => game.Get<WindowManagerModel>().Count > 0));
				Assert.Equal("CheckMaintenance(Clone)", game.Get<WindowManagerModel>().Top.Content.name);
				// Two frames in, the test expects one second left of the two-second span in the
				// answer.
				game.Run(2);
				Assert.Equal("00:00:01", Object.FindObjectOfType<MaintenanceWaitingController>().GetComponent<Text>().text);
				// Loading must wait while maintenance lasts.
				Assert.False(finished());

				Assert.True(game.RunUntil(finished));
				// Two gamesdown requests: the first found maintenance and the second, made when
				// the countdown ran out, found it over.
				Assert.Equal(2, web.Requests.Count(r => r.Contains("gamesdown")));
				Assert.Equal(0, game.Get<WindowManagerModel>().Count);
			}
		}

		/// <summary>
		/// Three starts share PlayerPrefs: the first refuses 2.6.6, the second is offered a newer
		/// version, and the third is offered 2.6.6 again with force set.
		/// </summary>
		[Fact]
		public void ARefusedUpdateIsRememberedAndAForcedOneOnlyLeadsToTheStore()
		{
			// A newer version with force "0" gives a dialog that can be cancelled.
			using (var web = Site("2.6.6", "0", "inactive"))
			using (var game = new Game())
			{
				// PlayerPrefs is cleared inside this block so that no refused version is stored
				// before the first start.
				PlayerPrefs.DeleteAll();
				var finished = Preloader(game);
				Assert.True(game.RunUntil(() => game.Get<WindowManagerModel>().Count > 0));
				Assert.Equal(new[] { "IDS_UPDATE_AVAILABLE_DESCRIPTION", "IDS_CANCEL", "IDS_OK" }, TableTests.Texts(game));
				// the analytics event goes out as AnalyticsService posts it
				Assert.True(game.RunUntil(() => web.Posts.Any()));
				// Exactly one post, and it carries the notification_displayed event once
				// URL-decoded.
				Assert.Contains("notification_displayed", System.Net.WebUtility.UrlDecode(web.Posts.Single()));
				TableTests.Answer(game, "IDS_CANCEL");
				Assert.True(game.RunUntil(finished));
				// Cancelling stores the refused version and lets loading finish.
				Assert.Equal("2.6.6", PlayerPrefs.GetString("RefusedVersion"));
			}
			// RefusedVersion stays 2.6.6 from the block above when 2.7.0 is offered.
			using (var web = Site("2.7.0", "0", "inactive"))
			using (var game = new Game())
			{
				var finished = Preloader(game);
				Assert.True(game.RunUntil(() => game.Get<WindowManagerModel>().Count > 0));
				// Only an update button is offered here, with no cancel.
				Assert.Equal(new[] { "IDS_UPDATE_AVAILABLE_DESCRIPTION", "IDS_UPDATE" }, TableTests.Texts(game));
				TableTests.Answer(game, "IDS_UPDATE");
				// The update button opens the updateLink from the version answer and asks the
				// application to quit.
				Assert.Equal("http://store.example/pool", Application.OpenedURLs.Last());
				Assert.True(Application.QuitRequested);
				// Reset so that later tests do not see a quit request left over from this one.
				Application.QuitRequested = false;
				// Loading stays unfinished after the update choice.
				Assert.False(finished());
			}
			// the version that an earlier start refused, now forced by the server
			using (var web = Site("2.6.6", "1", "inactive"))
			using (var game = new Game())
			{
				// Set directly so that this block does not depend on the earlier ones.
				PlayerPrefs.SetString("RefusedVersion", "2.6.6");
				Preloader(game);
				Assert.True(game.RunUntil(() => game.Get<WindowManagerModel>().Count > 0));
				// With force "1", a refused version is offered again, and only the update button
				// is shown.
				Assert.Equal(new[] { "IDS_UPDATE_AVAILABLE_DESCRIPTION", "IDS_UPDATE" }, TableTests.Texts(game));
			}
			// Clears RefusedVersion so that later tests start without it.
			PlayerPrefs.DeleteAll();
		}

		/// <summary>
		/// Login answer shared by the social-login tests; its sid "s1" is the value that
		/// FacebookSite's friends URL expects.
		/// </summary>
		const string Login = "{\"host\":\"127.0.0.1\",\"port\":\"4000\",\"user_id\":\"77\",\"sid\":\"s1\",\"group_id\":\"1\"," +
			"\"affiliate_id\":5,\"use_count\":3,\"user_uid\":\"77\",\"country\":\"PL\"}";

		// The maker's Facebook endpoints: the stand-in user's login and that user's friends
		internal static WebSite FacebookSite(string friends)
		{
			return new WebSite(url => url == "/facebook/?user_uid=" + StandInUser.Id + "&access_token=" + StandInUser.Token ? Login
				: url.StartsWith("/facebook/?r=datafeed/allfriends/&sid=s1&access_token=") ? friends : null);
		}

		[Fact]
		public void AFacebookLoginSignsInThroughSoomlaConnectsAndLoadsTheFriends()
		{
			// Ann has a game user_id and Bob has null, so one is a playing friend and one is a
			// not-playing friend.
			string friends = "[{\"user_id\":\"88\",\"display_name\":\"Ann\",\"user_uid\":\"fb88\",\"country\":\"DE\",\"pic\":\"\"}," +
				"{\"user_id\":null,\"display_name\":\"Bob\",\"user_uid\":\"fb99\",\"country\":\"GB\",\"pic\":\"\"}]";
			using (FacebookSite(friends))
			using (var game = new Game())
			{
				game.ClickLogin<FacebookLoginButton>();
				// Waits for the friends feed, which arrives after login and connection, so every
				// later assert sees a finished session.
				Assert.True(game.RunUntil(() => game.Get<PlayerFriendsModel>().NotPlayingFriends.Count == 1));

				var player = game.Get<PlayerGamestateModel>().PlayerSocialModel;
				Assert.Equal(77, player.ID);
				Assert.Equal(StandInUser.Name, player.Nickname);
				Assert.Equal("https://graph.facebook.com/" + StandInUser.Id + "/picture?type=large", player.AvatarURL);
				// Playing friends are keyed by their game user_id, 88 for Ann.
				Assert.Equal("Ann", game.Get<PlayerFriendsModel>().PlayingFriends[88].Nickname);
				Assert.Equal(LoginTypes.FACEBOOK, game.Get<LoginModel>().LoginType.Value);
				Assert.True(game.Get<AutoLoginModel>().IsLoggedTo(LoginProviders.FACEBOOK));
				// The config is asked for exactly once after connecting.
				Assert.Single(game.Sent("load_config"));
				// Logs out of Soomla so its Facebook state does not carry into other tests.
				SoomlaProfile.Logout(Provider.FACEBOOK);
			}
		}

		[Fact]
		public void AGooglePlusLoginPostsTheProfileAndSendsItsSocialInfoOnceTheGamestateLoads()
		{
			using (var web = new WebSite(url => url == "/google/?user_uid=" + StandInUser.Id + "&access_token=" + StandInUser.Token ? Login : null))
			using (var game = new Game())
			{
				game.ClickLogin<GooglePlusLoginButton>();
				Assert.True(game.RunUntil(() => game.Sent("game_state_load").Any()));
				// The profile's name and country are posted to the Google endpoint before the
				// gamestate loads.
				Assert.Contains("display_name=" + StandInUser.Name + "&country=" + StandInUser.Country, web.Posts.Single(p => p.StartsWith("/google/")));
				Assert.True(game.Get<AutoLoginModel>().IsLoggedTo(LoginProviders.GOOGLE));

				// The gamestate answer is what triggers sending the social info.
				game.Feed("gamestate", "game_state_load", "{" + SocialTests.PlayerInfo + "}");
				game.Run(5);
				var social = new JSON(game.Sent("set_social_info").Single().Json);
				Assert.Equal(StandInUser.Name, social["nick"].str);
				Assert.Equal(StandInUser.Country, social["country"].str);
				Assert.Equal(StandInUser.Id, social["uid"].str);
				// Long enough for the login to count as finished.
				game.Run(400);
				Assert.True(game.Get<LoginModel>().IsLoggedIn.Value);
				// Logs out of Soomla so the Google state does not carry into other tests.
				SoomlaProfile.Logout(Provider.GOOGLE);
			}
		}

		[Fact]
		public void ALoginIsReportedToAnalyticsWithThePlayersLoadedStateAndItsABTestGroupsAreKept()
		{
			// Replace swaps every closing brace, so this adds the analytics field to the guest
			// login on the assumption that GuestLogin has a single closing brace; the field's
			// value is a JSON array encoded as a string.
			string login = Game.GuestLogin.Replace("}", ",\"analytics\":\"[{\\\"test_name\\\":\\\"buy_cue_confirm_window\\\",\\\"test_group\\\":\\\"B\\\"}]\"}");
			using (var web = new WebSite(url => url.StartsWith("/guest/") ? login : null))
			using (var game = new Game())
			{
				game.ClickLogin<GuestLoginButton>();
				Assert.True(game.RunUntil(() => game.Sent("game_state_load").Any()));
				game.Feed("gamestate", "game_state_load", "{" + SocialTests.PlayerInfo + "}");
				// Three analytics events are expected once the player's state has loaded.
				Assert.True(game.RunUntil(() => web.Events().Count == 3));
				// Keyed by event name so they can be checked without depending on their order.
				var events = web.Events().ToDictionary(e => e["Event_name"].str);
				Assert.Equal(new[] { "ab_test_groups", "login_status", "player_entered" }, events.Keys.OrderBy(k => k));
				Assert.Equal("attempt", events["login_status"]["Login_status"].str);
				// GC_state carries the value from the loaded player state, which the test expects
				// to be 900.
				Assert.Equal(900, events["player_entered"]["GC_state"].n);
				Assert.Contains("buy_cue_confirm_window", events["ab_test_groups"]["AB_test_data"].str);
				// The A/B groups from the login answer are also kept in the model for later
				// lookups.
				Assert.Equal("B", game.Get<Assets.Scripts.Billiards.App.Analytics.Model.ABTestModel>().GetGroup("buy_cue_confirm_window"));
			}
		}

		[Fact]
		public void WithoutALoginAnswerOrInMaintenanceThePlayerIsBackAtTheLogin()
		{
			// Every URL answers null, so the guest login gets no answer.
			using (var web = new WebSite(url => null))
			using (var game = new Game())
			{
				game.ClickLogin<GuestLoginButton>();
				// A missing answer ends in the offline state and leaves the login neither running
				// nor done, with nothing sent to the game server.
				Assert.True(game.RunUntil(() => !game.Get<ConnectToInternetModel>().CanConnectToInternet.Value));
				Assert.False(game.Get<LoginModel>().IsDurringLogin.Value);
				Assert.False(game.Get<LoginModel>().IsLoggedIn.Value);
				Assert.False(game.Get<AutoLoginModel>().IsLogged());
				Assert.Empty(game.Sent("load_config"));
			}
			// Every URL answers a gamesdown body whose end_time is one past current_time.
			using (var web = new WebSite(url => "{\"type\":\"gamesdown\",\"data\":{\"current_time\":\"1000\",\"end_time\":\"1001\"}}"))
			using (var game = new Game())
			{
				// The CheckMaintenance window must be buildable, because the login answer opens
				// it.
				MaintenancePrefab();
				game.ClickLogin<GuestLoginButton>();
				Assert.True(game.RunUntil(() => game.Get<WindowManagerModel>().Count > 0));
				Assert.Equal("CheckMaintenance(Clone)", game.Get<WindowManagerModel>().Top.Content.name);
				// The player counts as logged in while the maintenance window is shown.
				Assert.True(game.Get<LoginModel>().IsLoggedIn.Value);
				// After the countdown, the window closes and the login is dropped, with no config
				// requested.
				game.Run(70);
				Assert.Equal(0, game.Get<WindowManagerModel>().Count);
				Assert.False(game.Get<LoginModel>().IsLoggedIn.Value);
				Assert.Empty(game.Sent("load_config"));
			}
		}

		// A guest logged in (as in StartTests) and connected to the game server, in the lobby with the window prefabs
		static Game Connected()
		{
			// Same order as a real start: login, then config, then windows, then the tutorial
			// marked done, then the player's state, and a few frames for listeners to run.
			var game = new Game();
			game.LogInAsGuest();
			game.Feed("gamestate", "load_config", TableTests.LoadConfig);
			TableTests.BuildModalWindows(game);
			game.Get<AppTutorialModel>().FinishTutorial();
			game.Feed("gamestate", "game_state_load", "{" + SocialTests.PlayerInfo + "}");
			game.Run(5);
			return game;
		}

		[Fact]
		public void LoggingOutFromTheSettingsDisconnectsAndStartsAFreshSession()
		{
			using (var game = Connected())
			{
				// Kept so the test can check that logout creates a new PlayerGamestateModel
				// instance.
				var session = game.Get<PlayerGamestateModel>();
				var logout = new GameObject("Logout").AddComponent<LogoutSetting>();
				// Placed under the boot object and run for a frame so it is set up before the
				// click.
				logout.transform.SetParent(game.Boot.transform);
				game.Run(1);
				logout.OnClick();
				game.Run(2);
				Assert.Equal(new[] { "IDS_LOGOUT_WARNING", "IDS_CANCEL", "IDS_OK" }, TableTests.Texts(game));
				TableTests.Answer(game, "IDS_OK");

				Assert.Equal(AppStates.LOGIN, game.Get<AppStateModel>().FSM.CurrentState);
				Assert.Equal(SimpleConnectionStatuses.DISCONNECTED, game.Get<IMessageHandler>().GetCurrentSimpleConnectionStatus());
				// A new instance with an ID of 0 shows that the old player data was not reused.
				Assert.NotSame(session, game.Get<PlayerGamestateModel>());
				Assert.Equal(0, game.Get<PlayerGamestateModel>().PlayerSocialModel.ID);
				Assert.False(game.Get<LoginModel>().IsLoggedIn.Value);
				Assert.False(game.Get<AutoLoginModel>().IsLogged());
				Assert.Equal(0, game.Get<WindowManagerModel>().Count);
			}
		}

		/// <summary>
		/// A gamestate answer naming an unfinished game at location table.7; mode 1 is used for a
		/// match and 3 for a cup in these tests.
		/// </summary>
		static string CurrentGame(int mode, string data)
		{
			return "{" + SocialTests.PlayerInfo + ",\"current_game\":{\"location_id\":\"table.7\",\"game_mode\":" + mode + ",\"location_data\":{" + data + "}}}";
		}

		[Fact]
		public void AnInterruptedMatchIsJoinedAgainOnceWithTheOpponentFromHisProfileAndPlaysItsGame()
		{
			// The interrupted match's opponent is 88 in game pool9.
			using (var game = TableTests.LoggedIn(CurrentGame(1, "\"opponent_id\":88,\"game_id\":\"pool9\",\"table_id\":1")))
			{
				TableTests.BuildMultiplayerTable(game);
				// The opponent's profile is requested once, for user 88.
				Assert.Contains("\"user_id\":88", game.Sent("get_player_profile").Single().Json);
				// The profile holds the nick Rival and, for pool9, XP 250, which the table
				// connection model takes on.
				game.Feed("gamestate", "get_player_profile", "{\"user_id\":88," + SocialTests.PlayerInfo + ",\"social\":{\"social\":{\"nick\":\"Rival\"," +
					"\"img_url\":\"\",\"country\":\"DE\"}},\"games\":{\"games\":[{\"game_id\":\"pool9\",\"level\":3,\"xp\":250,\"user_achievements\":[]," +
					"\"stats\":{\"games_won\":1,\"games_played\":2,\"tournaments_won\":0,\"tournaments_played\":0,\"daily_won_coins\":0}}]}}");

				var table = game.Get<TableConnectionModel>();
				Assert.Equal(AppStates.CONNECTING_TO_TABLE, game.Get<AppStateModel>().FSM.CurrentState);
				// The connection is marked as a reconnect to the stored location.
				Assert.True(table.Reconnect);
				Assert.Equal("table.7", table.Location);
				Assert.Equal("Rival", table.OpponentNick);
				Assert.Equal(250, table.OpponentXp);
				Assert.Equal(10, table.TableConfig.Cost);

				// Frames for the table scene to load before the table messages are fed.
				game.Run(40);
				string balls = "\"balls\":[{\"x\":-0.5,\"y\":0,\"on_table\":1},{\"x\":0.5,\"y\":0,\"on_table\":1}]";
				// The reconnect data and ball positions for two balls put the app into the game.
				game.Feed("table", "table_to_player_after_reconnect_data", "{\"player_side\":0," + balls + "}");
				game.Feed("table", "ball_positions", "{\"game_move_id\":4," + balls + "}");
				Assert.Equal(AppStates.PLAYING_GAME, game.Get<AppStateModel>().FSM.CurrentState);
				Assert.Equal(GameTypes.Billiard9, game.Get<AppStateModel>().CurrentGame);
				// The avatar model lives in the table's own context, so it is fetched from that
				// context's injection binder under its name.
				var avatar = ((MVCSContext)Object.FindObjectOfType<TableContextView>().context).injectionBinder.GetInstance<PlayerInformationModel>("PlayerAvatarModel");
				Assert.Equal(2, avatar.Level.Value);

				// A second identical gamestate must not request the profile again, so the join
				// happens once.
				int asked = game.Sent("get_player_profile").Count;
				game.Feed("gamestate", "game_state_load", CurrentGame(1, "\"opponent_id\":88,\"game_id\":\"pool9\",\"table_id\":1"));
				Assert.Equal(asked, game.Sent("get_player_profile").Count);
			}
		}

		[Fact]
		public void AnInterruptedCupIsOfferedAndJoinedAgain()
		{
			using (var game = Connected())
			{
				((GameObject)Resources.Load("Prefabs/Lobby/Cup/CupConnector")).AddComponent<CupConnectionController>();
				// Mode 3 with game snooker is offered as a tournament to return to.
				game.Feed("gamestate", "game_state_load", CurrentGame(3, "\"game_id\":\"snooker\",\"config_id\":1"));
				game.Run(5);
				Assert.Equal(new[] { "IDS_TRY_RETURN_TO_TOURNAMENT", "IDS_NO", "IDS_YES" }, TableTests.Texts(game));
				TableTests.Answer(game, "IDS_YES");

				Assert.Equal(0, game.Get<WindowManagerModel>().Count);
				Assert.Equal(AppStates.MATCHING_CUP_PLAYERS, game.Get<AppStateModel>().FSM.CurrentState);
				Assert.Equal(GameTypes.Snooker, game.Get<AppStateModel>().CurrentGame);
				// Yes clears the dialog, starts cup matching for snooker and hands the stored
				// location to the connector.
				Assert.Equal("table.7", Object.FindObjectOfType<CupConnectionController>().LocationID);
			}
		}

		[Fact]
		public void ALostGamestateConnectionShowsReconnectingAndClosesItAloneAndReloadsTheStateWhenBack()
		{
			using (var game = TableTests.LoggedIn())
			{
				TableTests.BuildModalWindows(game);
				// The player is waiting for a match when the connection drops.
				var app = TableTests.ToMatching(game, GameTypes.Billiard8);
				SocialClientWrapper.FeedReconnectionBegin("gamestate", "Connection dropped");
				game.Run(3);
				Assert.Equal(new[] { "IDS_RECONNECTING" }, TableTests.Texts(game));
				Assert.True(game.Get<LogicConnectionStatusModel>().IsReconnecting);
				// An expired invite answer arrives during the reconnect.
				game.Feed("gamestate", "accept_invite", "{\"error\":\"expired\"}");

				SocialClientWrapper.FeedReconnectionSuccess("gamestate", "Reconnected");
				game.Run(3);
				// A second game_state_load shows that the state is reloaded after the connection
				// returns.
				Assert.Equal(2, game.Sent("game_state_load").Count);
				Assert.False(game.Get<LogicConnectionStatusModel>().ReconnectionNotificationActive);
				// The reconnecting notice closes by itself, and only the failed-challenge dialog
				// stays.
				Assert.Equal(new[] { "IDS_CHALLANGE_UNSUCCESSFUL", "IDS_OK" }, TableTests.Texts(game));
				Assert.Equal(1, game.Get<WindowManagerModel>().Count);
				Assert.Equal(AppStates.GAME_MODE_SELECT, app.FSM.CurrentState);
				// Matching is left once, and the app returns to mode selection.
				Assert.Single(game.Sent("find_game_exit"));
			}
		}

		[Fact]
		public void WhenReconnectingTimesOutThePlayerIsLoggedOutAndToldTheConnectionWasLost()
		{
			using (var game = Connected())
			{
				// A timeout right after reconnection begins ends the session without any
				// reconnect.
				SocialClientWrapper.FeedReconnectionBegin("gamestate", "Connection dropped");
				SocialClientWrapper.FeedReconnectionTimeout("gamestate", "ReconnectionTimeout");
				game.Run(3);

				// A single lost-connection dialog, with the app at login and the player logged
				// out.
				Assert.Equal(new[] { "IDS_ERROR_LOST_CONNECTION", "IDS_OK" }, TableTests.Texts(game));
				Assert.Equal(1, game.Get<WindowManagerModel>().Count);
				Assert.Equal(AppStates.LOGIN, game.Get<AppStateModel>().FSM.CurrentState);
				Assert.False(game.Get<LoginModel>().IsLoggedIn.Value);
			}
		}

		[Fact]
		public void ALanguageChangeFromTheServerReachesTheVocabulary()
		{
			using (var game = Connected())
			{
				string changed = null;
				// The handler records the language that the event passes on.
				game.Get<IVocabularyService>().LanguageChanged += language => changed = language;
				game.Feed("gamestate", "change_language", "{\"language\":\"pl\"}");
				// The event fires with the new language, and the service also keeps it as current.
				Assert.Equal("pl", changed);
				Assert.Equal("pl", game.Get<IVocabularyService>().CurrentLanguage);
			}
		}
	}
}
