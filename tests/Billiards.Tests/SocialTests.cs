/*
 * Drives the app's social and meta features end to end through a Game host: cups, friend
 * challenges and invitations, rankings, the profile window, settings, feedback, rating, guest
 * conversion, device notifications and sharing. Each test adds the components or prefab parts its
 * feature needs, feeds server answers with game.Feed, advances frames with game.Run or RunUntil,
 * and asserts on context models, on the top window of WindowManagerModel and on the requests
 * captured by game.Sent. Most tests start from TableTests.LoggedIn, and PlayerInfo, CupPlayer and
 * Profile build the server JSON. Prefab parts must be added before the code that instantiates
 * those prefabs runs.
 */
using System.Linq;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Controllers;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Services.FriendChallenge;
using Assets.Scripts.Billiards.App.Services.LoginService;
using Assets.Scripts.Billiards.App.Share;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Cup;
using Assets.Scripts.Billiards.Modules.FeedbackWindow;
using Assets.Scripts.Billiards.Modules.Lobby;
using Assets.Scripts.Billiards.Modules.Lobby.Facebook;
using Assets.Scripts.Billiards.Modules.Lobby.Guest;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Billiards.Modules.PlayerProfile;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers;
using Assets.Scripts.Billiards.Modules.Preloader.Tasks;
using Assets.Scripts.Billiards.Modules.RateYourApp;
using Assets.Scripts.Billiards.Modules.Rankings.Models;
using Assets.Scripts.Billiards.Modules.Rankings.Services;
using Assets.Scripts.Billiards.Modules.Rankings.View;
using Assets.Scripts.Billiards.Modules.Settings;
using Assets.Scripts.Billiards.Modules.Settings.Windows;
using Assets.Scripts.Billiards.Modules.Table.Context;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.OpenMyCues;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Billiards.Tests
{
	public class SocialTests
	{
		/// <summary>
		/// A "player_info" member with no surrounding braces, so callers can splice it into larger
		/// objects: LoggedIn wraps it in braces, Profile places it after user_id, and FifthGame
		/// swaps "games_played":1 for 5 by exact text. If that text changes, the Replace matches
		/// nothing and leaves the string as it was. highest_break 41 is the value the profile test
		/// reads back.
		/// </summary>
		internal const string PlayerInfo = "\"player_info\":{\"active_cue\":\"cue1\",\"active_table_items\":{\"active_cloth\":\"c\",\"active_frame\":\"f\"," +
			"\"active_print\":\"p\",\"active_set\":\"s\"},\"coins\":900,\"gift_points\":7,\"scratch_cards_amount\":1,\"tricks\":2,\"balls_potted\":0," +
			"\"highest_break\":41,\"total_play_time\":0,\"total_won_coins\":3000,\"last_coins_bonus_awarded_timestamp\":100,\"games_played\":1}";

		/// <summary>
		/// Creates a GameObject with the given name under game.Boot and returns the newly attached
		/// T; TableTests.LoggedIn also uses it to add the lobby controller. The object is created
		/// live rather than loaded as a prefab asset, so its component runs without being
		/// instantiated.
		/// </summary>
		internal static T Add<T>(Game game, string name) where T : Component
		{
			var go = new GameObject(name);
			go.transform.SetParent(game.Boot.transform);
			return go.AddComponent<T>();
		}

		// A part of a prefab: like the prefab (a blank placeholder asset), it runs nothing until instantiated
		static GameObject Child(GameObject prefab, string name)
		{
			// The part is loaded from the path "<prefab name>/<name>", so a resource must exist
			// under exactly that name; it is then parented to the prefab so that instances of the
			// prefab carry it.
			var child = Resources.Load<GameObject>(prefab.name + "/" + name);
			child.transform.SetParent(prefab.transform);
			return child;
		}

		// An item with a toggle and a button, as the settings window has
		static void Item<T>(GameObject prefab) where T : Component
		{
			// The part is named after T, so each settings behaviour gets its own child. Press<T>
			// later clicks this Button and the tests read this Toggle, both found on T's own
			// object.
			var item = Child(prefab, typeof(T).Name);
			item.AddComponent<Toggle>();
			item.AddComponent<Button>();
			item.AddComponent<T>();
		}

		static void Press<T>() where T : Component
		{
			// FindObjectOfType takes the first live T, so exactly one should exist; onClick.Invoke
			// runs the listeners at once, without advancing a frame.
			Object.FindObjectOfType<T>().GetComponent<Button>().onClick.Invoke();
		}

		static string ModalTitle(Game game)
		{
			// Takes the IDS of the first VocabularyTextSetter under the top window's content. In
			// the modal built by TableTests.BuildModalWindows, the title's setter comes before the
			// button labels, as the feedback test's order with "IDS_FEEDBACK" first shows.
			return game.Get<WindowManagerModel>().Top.Content.GetComponentInChildren<VocabularyTextSetter>().IDS;
		}

		static void PressModal(Game game, string option)
		{
			// Selects the one button controller whose object name starts with the option, which
			// matches the RED, GREEN and BLUE button prefabs from BuildModalWindows; Single fails
			// when none or several match. The two frames let the click's effects, such as closing
			// the window, take place before the caller asserts.
			game.Get<WindowManagerModel>().Top.Content.GetComponentsInChildren<ModalDialogWindowButtonController>()
				.Single(b => b.name.StartsWith(option)).Button.onClick.Invoke();
			game.Run(2);
		}

		[Fact]
		public void ACupIsEnteredFromTheLobbyItsMatchesGoToTheTableAndTheWonCupEndsOnTheWinnerScreen()
		{
			// The WebSite answers every request with null, and its recorded analytics events are
			// read further down.
			using (var game = TableTests.LoggedIn())
			using (var web = new WebSite(url => null))
			{
				// ToCup picks the cup card and the first stake; the subscription carries config_id
				// 1 because LoadConfig gives each game a single cup with id 1.
				var app = ToCup(game);
				Assert.Contains("\"config_id\":1", game.Sent("subscribe_to_tournament_req").Single().Json);

				game.Feed("gamestate", "subscribe_to_tournament_req", "{\"status\":\"Ok\",\"tournament_id\":\"cup.5\"}");
				// The bracket pairs the logged-in player 77 with 88 and 90 with 91 in round 0, and
				// its players list supplies the nicknames that the table later shows.
				game.Feed("cup", "players_status_update", "{\"winners\":[],\"cup\":[{\"round\":0,\"row\":0,\"left_player_id\":77,\"right_player_id\":88}," +
					"{\"round\":0,\"row\":1,\"left_player_id\":90,\"right_player_id\":91}],\"players\":[" + CupPlayer(77, "Me") + "," + CupPlayer(88, "Rival") +
					"," + CupPlayer(90, "Third") + "," + CupPlayer(91, "Fourth") + "]}");
				Assert.Equal(4, game.Get<CupModel>().PlayersStatus.Players.Count);
				// The ready check's token is echoed back in tournament_user_ready.
				game.Feed("cup", "tournament_are_you_ready", "{\"token\":\"tk1\"}");
				Assert.Contains("tk1", game.Sent("tournament_user_ready").Single().Json);
				// Finding a game moves the app to CONNECTING_TO_TABLE. The location comes from
				// location_id, the nick "Rival" from the bracket entry for opponent 88, and the
				// prize 18 from the cup config in LoadConfig.
				game.Feed("cup", "tournament_game_found", "{\"location_id\":\"table.9\",\"opponent_id\":88,\"round\":0}");

				var table = game.Get<TableConnectionModel>();
				Assert.Equal(AppStates.CONNECTING_TO_TABLE, app.FSM.CurrentState);
				Assert.Equal("table.9", table.Location);
				Assert.Equal("Rival", table.OpponentNick);
				Assert.Equal(MatchTypes.Tournament, table.MatchType);
				Assert.Equal(18, table.TableConfig.Prize);
				// the cup's progress goes to analytics, at the cost of its cup config
				Assert.True(game.RunUntil(() => web.Events().Count(e => e["Tournament_progress"] != null) == 2));
				var cupEvents = web.Events().Where(e => e["Tournament_progress"] != null).ToList();
				// The events are sorted before comparing, so the order they were sent in does not
				// matter; Stake is 50, the cost LoadConfig gives the cup instead of the table's
				// 10.
				Assert.Equal(new[] { "signed_in", "started" }, cupEvents.Select(e => e["Tournament_progress"].str).OrderBy(p => p));
				Assert.All(cupEvents, e => Assert.Equal(50, e["Stake"].n));

				// the semi-final is won, the player goes back to the cup, and the final is played at a new table
				game.Run(40);
				game.Feed("table", "ball_positions", Balls);
				// PlayCupMatch wins the semi-final and goes back to the cup, which puts the app in
				// MATCHING_CUP_PLAYERS; five frames later the first table's root is gone, so the
				// final has to open a fresh one.
				PlayCupMatch(game);
				Assert.Equal(AppStates.MATCHING_CUP_PLAYERS, app.FSM.CurrentState);
				game.Run(5);
				Assert.Null(GameObject.Find("MultiplayerTableConnection(Clone)"));
				game.Feed("cup", "tournament_game_found", "{\"location_id\":\"table.10\",\"opponent_id\":90,\"round\":1}");
				// The round-1 opponent 90 takes the nick "Third" from the same bracket message,
				// with no new players list needed.
				Assert.Equal("Third", table.OpponentNick);
				game.Run(40);
				game.Feed("table", "ball_positions", Balls);
				Assert.Equal(AppStates.PLAYING_GAME, app.FSM.CurrentState);
				// Single confirms that only the final's table context exists, with nothing left
				// over from the semi-final.
				Assert.Single(Object.FindObjectsOfType<TableContextView>());
				// Passing tournament_ended with winner 77 makes the return to the cup end on the
				// winner screen.
				PlayCupMatch(game, "{\"winner_id\":77}");
				Assert.Equal(AppStates.MATCHING_CUP_PLAYERS, app.FSM.CurrentState);
				Assert.Equal(Window.WINNER_SCREEN, game.Get<WindowManagerModel>().CurrentActiveWindow());
			}
		}

		/// <summary>
		/// One ball on the table at the origin for move 1, fed once the table has opened so that
		/// play can start.
		/// </summary>
		const string Balls = "{\"game_move_id\":1,\"balls\":[{\"x\":0,\"y\":0,\"on_table\":1}]}";

		// The cup's match ends with the player's win (and the cup's end, if it comes), and the player goes back to the cup
		static void PlayCupMatch(Game game, string ended = null)
		{
			// Feeds a win for player 77 with empty stats, then runs 60 frames so the results
			// screen becomes the top window. The BackToCupButton that ToCup added to the results
			// prefab must be on that window's content, or GetComponent returns null and the click
			// fails. When ended is given, tournament_ended arrives before the click.
			game.Feed("table", "results", "{\"winner_id\":77,\"stats\":{}}");
			game.Run(60);
			if (ended != null)
				game.Feed("cup", "tournament_ended", ended);
			game.Get<WindowManagerModel>().Top.Content.GetComponent<BackToCupButton>().OnClick();
			game.Run(2);
		}

		// The player clicks 8-ball, the cup and stake 1 in the lobby; the cup's connector and the table are prefabs
		static AppStateModel ToCup(Game game)
		{
			((GameObject)Resources.Load("Prefabs/Lobby/Cup/CupConnector")).AddComponent<CupConnectionController>();
			// The results screen, the table and the cup connector are all prepared as prefab
			// assets before the lobby is used, because the lobby's clicks instantiate them.
			// ToStakes opens the 8-ball cup card and Click takes the first stake.
			TableTests.Prefab("Prefabs/Table/Multiplayer/ResultsScreen/ResultsScreen", typeof(BackToCupButton), typeof(Assets.Scripts.Billiards.Modules.Lobby.Cup.Controllers.CupResultsScreenController));
			TableTests.BuildMultiplayerTable(game);
			var app = LobbyTests.ToStakes(game, GameTypes.Billiard8, "CupCard");
			LobbyTests.Click("StakeCard(Clone)");
			return app;
		}

		static string CupPlayer(int id, string name)
		{
			// Only user_id and user_name vary; xp, the counts, the country and the empty img_url
			// are fixed, and "connected" is true for every player.
			return "{\"user_id\":" + id + ",\"user_xp\":150,\"user_games_won\":1,\"user_games_played\":2,\"user_total_won_coins\":5," +
				"\"img_url\":\"\",\"user_name\":\"" + name + "\",\"country\":\"PL\",\"connected\":true}";
		}

		[Fact]
		public void ARefusedCupSubscriptionConnectsNowhereAndLeavingTheCupTellsTheServer()
		{
			using (var game = TableTests.LoggedIn())
			{
				TableTests.BuildModalWindows(game);
				// The cup tree prefab gets a CupController, and the back button controller is
				// added so that TableTests.Back's Escape key is handled.
				TableTests.Prefab("Test/CupTree", typeof(Assets.Scripts.Billiards.Modules.Lobby.Cup.Controllers.CupController));
				Add<AndroidBackButtonController>(game, "Back");
				ToCup(game);
				// A "Full" answer with an empty tournament id leaves the cup connector
				// uninstantiated; the next "Ok" answer creates it.
				game.Feed("gamestate", "subscribe_to_tournament_req", "{\"status\":\"Full\",\"tournament_id\":\"\"}");
				Assert.Null(GameObject.Find("CupConnector(Clone)"));

				game.Feed("gamestate", "subscribe_to_tournament_req", "{\"status\":\"Ok\",\"tournament_id\":\"cup.6\"}");
				Assert.NotNull(GameObject.Find("CupConnector(Clone)"));
				// the cup tree lets the player go back 5 s after it opens, and asks first
				game.Run(320);
				// The back key opens the leave question; answering IDS_YES sends
				// tournament_user_left to the "cup" service and removes the connector.
				TableTests.Back(game);
				TableTests.Answer(game, "IDS_YES");
				Assert.Equal("cup", game.Sent("tournament_user_left").Single().Service);
				Assert.Null(GameObject.Find("CupConnector(Clone)"));
			}
		}

		[Fact]
		public void AFriendIsChallengedAndTheChallengeLeadsToTheTable()
		{
			using (var game = TableTests.LoggedIn())
			{
				var app = LobbyTests.ToStakes(game, GameTypes.Billiard8, "QuickCard");
				// Friend 88 is put straight into PlayingFriends, the dictionary that the challenge
				// button reads by friendID.
				game.Get<PlayerFriendsModel>().PlayingFriends[88] = new FriendSocialModel { ID = 88, UID = "fb88", Nickname = "Ann", AvatarURL = "", Country = "DE" };
				var challenge = Add<FriendChallengeButton>(game, "Challenge");
				challenge.friendID = 88;
				// The button's fields are wired by hand, and two frames let it start before the
				// click.
				challenge.button = challenge.gameObject.AddComponent<Button>();
				challenge.buttonText = Add<Text>(game, "Label").gameObject.AddComponent<VocabularyTextSetter>();
				game.Run(2);
				challenge.OnClick();
				// The invite names opponent 88 and pool8, the game id of Billiard8; the button
				// stops being interactable once the invite is sent.
				var invite = game.Sent("invite_oponent").Single().Json;
				Assert.Contains("\"oponent_id\":88", invite);
				Assert.Contains("\"game_id\":\"pool8\"", invite);
				Assert.False(challenge.button.interactable);

				// A challenge from the server for table.3 moves the app to MATCHING_FRIENDS and
				// triggers a profile request for 88. The profile fed in answer gives xp 250, which
				// then appears as OpponentXp.
				game.Feed("gamestate", "challenge", "{\"opponent_id\":88,\"location_id\":\"table.3\",\"game_id\":\"pool8\",\"table_id\":1}");
				Assert.Equal(AppStates.MATCHING_FRIENDS, app.FSM.CurrentState);
				Assert.Contains("\"user_id\":88", game.Sent("get_player_profile").Last().Json);
				game.Feed("gamestate", "get_player_profile", Profile(88, "Ann"));
				game.Run(30);

				var table = game.Get<TableConnectionModel>();
				Assert.Equal("table.3", table.Location);
				Assert.Equal(MatchTypes.Challenge, table.MatchType);
				Assert.Equal(250, table.OpponentXp);
				Assert.Equal(AppStates.CONNECTING_TO_TABLE, app.FSM.CurrentState);
			}
		}

		static string Profile(int id, string nick)
		{
			// One pool8 game at level 3 with xp 250, 12 wins out of 20 games and one cup won out
			// of four; PlayerInfo supplies highest_break 41. The challenge and profile tests read
			// these values back.
			return "{\"user_id\":" + id + "," + PlayerInfo + ",\"player_cues\":[\"cue1\"],\"social\":{\"social\":{\"nick\":\"" + nick + "\",\"img_url\":\"\"," +
				"\"country\":\"DE\"}},\"games\":{\"games\":[{\"game_id\":\"pool8\",\"level\":3,\"xp\":250,\"user_achievements\":[],\"stats\":{\"games_won\":12," +
				"\"games_played\":20,\"tournaments_won\":1,\"tournaments_played\":4,\"daily_won_coins\":70}}]}}";
		}

		[Fact]
		public void AFriendsInvitationIsOfferedInTheLobbyAndAcceptedOrFails()
		{
			using (var game = TableTests.LoggedIn())
			{
				TableTests.BuildModalWindows(game);
				game.Feed("gamestate", "invite_oponent", "{\"oponent_id\":88,\"opponent_uid\":\"fb88\",\"opponent_name\":\"Ann\",\"opponent_img_url\":\"\"," +
					"\"game_id\":\"pool8\",\"invitation_id\":\"i1\"}");
				// Nothing opens at once; only after 310 frames is the invitation modal on top.
				Assert.Equal(0, game.Get<WindowManagerModel>().Count);
				game.Run(310);
				Assert.Equal("IDS_CHALLENGE_INVITE_NOTIFICATION", ModalTitle(game));

				// GREEN accepts and sends accept_invite for opponent 88; an "expired" error in the
				// answer replaces the modal with the unsuccessful-challenge notice.
				PressModal(game, "GREEN");
				Assert.Contains("\"oponent_id\":88", game.Sent("accept_invite").Single().Json);
				game.Feed("gamestate", "accept_invite", "{\"error\":\"expired\"}");
				Assert.Equal("IDS_CHALLANGE_UNSUCCESSFUL", ModalTitle(game));
			}
		}

		[Fact]
		public void GlobalRankingsAreDownloadedOnceAndShownAgain()
		{
			using (var game = TableTests.LoggedIn())
			{
				TableTests.BuildModalWindows(game);
				LobbyTests.ToStakes(game, GameTypes.Billiard8, "QuickCard");
				Add<AndroidBackButtonController>(game, "Back");
				var rankings = Add<Button>(game, "Rankings");
				// The rankings button's private "button" field gets the Button whose onClick the
				// test invokes.
				TableTests.Set(rankings.gameObject.AddComponent<GlobalRankingsButton>(), "button", rankings);
				var window = Add<GlobalRankingsWindow>(game, "GlobalRankings");
				var top = Add<VocabularyTextSetter>(game, "TopPanel");
				TableTests.Set(window, "TopPanel", top.gameObject);
				TableTests.Set(window, "loadingIndicatorPrefab", Resources.Load<GameObject>("Prefabs/Rankings/Loading"));
				var background = Add<Image>(game, "Background").gameObject;
				TableTests.Set(window, "background", background);
				TableTests.Set(window, "rankingList", window.gameObject);
				// Binding the window by value makes the injector hand out this very instance, so
				// the assertions on Top.Content can compare objects.
				game.Context.injectionBinder.Bind<GlobalRankingsWindow>().ToValue(window);

				game.Run(1);
				rankings.onClick.Invoke();
				game.Run(2);
				Assert.Equal(window.gameObject, game.Get<WindowManagerModel>().Top.Content);
				// The second entry has an empty nick, and the assertion below expects only "Bo" to
				// be kept in the daily list.
				game.Feed("gamestate", "get_rankings", "{\"pool8\":{\"daily_ranking\":[{\"user_id\":5,\"coins\":900,\"nick\":\"Bo\",\"country\":\"PL\"}," +
					"{\"user_id\":6,\"coins\":800,\"nick\":\"\"}]}}");
				game.Run(5);
				var daily = game.Get<RankingsModel>().GameRankings[GameTypes.Billiard8].Rankings[RankingTypes.DAILY].RankingPossitions;
				Assert.Equal("Bo", daily.Single().Nick);
				// Once the rankings arrive, the first child of the background is inactive.
				Assert.False(background.transform.GetChild(0).gameObject.activeSelf);

				// After back closes the window, reopening shows it from the stored rankings:
				// Single checks that no second get_rankings was sent.
				TableTests.Back(game);
				Assert.Equal(0, game.Get<WindowManagerModel>().Count);
				rankings.onClick.Invoke();
				game.Run(2);
				Assert.Equal(window.gameObject, game.Get<WindowManagerModel>().Top.Content);
				Assert.Single(game.Sent("get_rankings"));
			}
		}

		// A row of the friends ranking with the parts its view fills
		static GameObject FriendRow()
		{
			// The row prefab's parts are loaded through TableTests.Part, that is from "Test/<row
			// name>/<part>", and each is wired into the view's private fields; the two sprite
			// fields take resource path strings.
			var row = TableTests.Prefab("Prefabs/FriendsRankings/RankingPanel", typeof(FriendRankingPositionView));
			var view = row.GetComponent<FriendRankingPositionView>();
			TableTests.Part(row, "PanelBackground");
			TableTests.Set(view, "regularBackgroundSprite", "Rankings/Row");
			TableTests.Set(view, "highlightedBackgroundSprite", "Rankings/MyRow");
			TableTests.Set(view, "avatar", TableTests.Part(row, "Avatar", typeof(AvatarRawImage)).GetComponent<AvatarRawImage>());
			TableTests.Set(view, "avatarButton", TableTests.Part(row, "AvatarButton", typeof(RankingPlayerAvatarButton)).GetComponent<RankingPlayerAvatarButton>());
			TableTests.Set(view, "name", TableTests.Part(row, "Name", typeof(VocabularyTextSetter)).GetComponent<VocabularyTextSetter>());
			TableTests.Set(view, "coins", TableTests.Part(row, "Coins", typeof(Text)).GetComponent<Text>());
			TableTests.Set(view, "OnlineToggle", TableTests.Part(row, "Online", typeof(OnlineToggleIndicator)).GetComponent<OnlineToggleIndicator>());
			var position = TableTests.Part(row, "Position", typeof(RankingPositionController));
			// The position controller's text and image are parts of the position part, not of the
			// row.
			TableTests.Set(position.GetComponent<RankingPositionController>(), "positionText", TableTests.Part(position, "Text", typeof(Text)).GetComponent<Text>());
			TableTests.Set(position.GetComponent<RankingPositionController>(), "positionImage", TableTests.Part(position, "Image", typeof(Image)).GetComponent<Image>());
			TableTests.Set(view, "positionController", position.GetComponent<RankingPositionController>());
			var background = TableTests.Part(row, "Background", typeof(FriendsRankingPanelBackground), typeof(Image));
			TableTests.Set(background.GetComponent<FriendsRankingPanelBackground>(), "panelBackground", background.GetComponent<Image>());
			TableTests.Set(view, "background", background.GetComponent<FriendsRankingPanelBackground>());
			return row;
		}

		static void FacebookLogin(Game game)
		{
			game.ClickLogin<FacebookLoginButton>();
			// Used as LoggedIn's logIn step: it clicks the Facebook login and waits until the
			// friend list served by SessionTests.FacebookSite has produced one playing friend.
			Assert.True(game.RunUntil(() => game.Get<PlayerFriendsModel>().PlayingFriends.Count == 1));
		}

		[Fact]
		public void TheFriendsRankingReopenedShowsTheWinningsOfTheSecondAnswer()
		{
			// One Facebook friend, 88, whose winnings the server answers later.
			string friends = "[{\"user_id\":\"88\",\"display_name\":\"Ann\",\"user_uid\":\"fb88\",\"country\":\"DE\",\"pic\":\"\"}]";
			using (SessionTests.FacebookSite(friends))
			using (var game = TableTests.LoggedIn(null, FacebookLogin))
			{
				TableTests.BuildModalWindows(game);
				LobbyTests.ToModes(game, GameTypes.Billiard8);
				Add<AndroidBackButtonController>(game, "Back");
				var button = Add<Button>(game, "FriendsRankings");
				TableTests.Set(button.gameObject.AddComponent<ShowFriendsRankingsButton>(), "button", button);
				var window = Add<FriendsRankingWindow>(game, "FriendsRanking");
				var row = FriendRow();
				TableTests.Set(window, "rankingPanelPrefab", row);
				TableTests.Set(window, "indicator", new GameObject("Indicator"));
				var scroll = new GameObject("Scroll").AddComponent<ScrollRect>();
				scroll.content = (RectTransform)new GameObject("Content").transform;
				scroll.content.SetParent(scroll.transform);
				TableTests.Set(window, "scrollRect", scroll);
				var player = new GameObject("PlayerPanel").AddComponent<PlayerPanelController>();
				TableTests.Set(player, "scrollRect", (RectTransform)scroll.transform);
				TableTests.Set(window, "playerPanelController", player);
				// Each black panel holds its own instance of the row and is assigned to the player
				// panel's field of the same name.
				foreach (var black in new[] { "topBlackPanel", "bottomBlackPanel" })
				{
					var panel = new GameObject(black);
					Object.Instantiate(row).transform.SetParent(panel.transform);
					panel.transform.SetParent(player.transform);
					TableTests.Set(player, black, panel);
				}
				scroll.transform.SetParent(window.transform);
				player.transform.SetParent(window.transform);
				// Bound by value so that the rankings button opens this window.
				game.Context.injectionBinder.Bind<FriendsRankingWindow>().ToValue(window);
				game.Run(1);

				// the second answer has the friend's winnings unknown (negative): he is ranked last
				foreach (var winnings in new[] { 300, -1 })
				{
					button.onClick.Invoke();
					game.Run(2);
					Assert.Equal(window.gameObject, game.Get<WindowManagerModel>().Top.Content);
					// The player's own entry 77 has 500. The rows are read in child order under
					// the scroll content, so the assertion also checks the ranking order: "5K"
					// first, then the friend's value as GalsaroHelpers.RealGalsaroShorthand
					// formats it.
					game.Feed("gamestate", "get_friends_total_winnings", "{\"highscores\":[{\"user_id\":77,\"total_winnings\":500},{\"user_id\":88,\"total_winnings\":" + winnings + "}]}");
					game.Run(2);
					Assert.Equal(new[] { "5K", GalsaroHelpers.RealGalsaroShorthand(winnings) }, scroll.content.GetComponentsInChildren<FriendRankingPositionView>().Select(v => v.transform.Find("Coins").GetComponent<Text>().text));
					TableTests.Back(game);
					Assert.Equal(0, game.Get<WindowManagerModel>().Count);
				}
				// Ends the Facebook session that FacebookLogin opened.
				Soomla.Profile.SoomlaProfile.Logout(Soomla.Profile.Provider.FACEBOOK);
			}
		}

		[Fact]
		public void MyProfileIsLoadedIntoTheProfileWindow()
		{
			using (var game = new Game())
			{
				game.LogInAsGuest();
				var profile = new GameObject("PlayerProfile");
				var model = profile.AddComponent<PlayerProfileModelController>();
				var content = profile.AddComponent<PlayerProfileChangeContent>();
				var group = profile.AddComponent<ToggleGroup>();
				// Four tabs are joined in one toggle group; (int)PROFIL_TAB_TYPE.MyCues indexes
				// them at the end.
				for (int i = 0; i < 4; i++) Add<Toggle>(game, "Tab" + i).transform.SetParent(profile.transform);
				foreach (var tab in profile.GetComponentsInChildren<Toggle>()) tab.group = group;
				TableTests.Set(content, "Model", model);
				TableTests.Set(content, "Content", Add<CanvasGroup>(game, "Content").gameObject);
				// Loading and MyCues share one tab prefab.
				content.Loading = content.MyCues = Resources.Load<GameObject>("Prefabs/PlayerProfile/Tab");
				profile.transform.SetParent(game.Boot.transform);
				// Bound under the name "PlayerProfile" so that opening the profile window finds
				// this object.
				game.Context.injectionBinder.Bind<GameObject>().ToValue(profile).ToName("PlayerProfile");

				// The my-cues opener puts the profile window on top and requests the profile of
				// 77, the logged-in guest.
				Add<OpenMyCuesInPlayerProfileController>(game, "MyCues").OnClick();
				Assert.Equal(profile, game.Get<WindowManagerModel>().Top.Content);
				Assert.Contains("\"user_id\":77", game.Sent("get_player_profile").Single().Json);
				game.Feed("gamestate", "get_player_profile", Profile(77, "Me"));
				game.Run(30);

				// After 30 frames the model holds the nick, HighestBreak 41 from PlayerInfo and 12
				// pool8 wins from Profile.
				var loaded = model.PlayerProfileModel.Value;
				Assert.Equal("Me", loaded.Nick);
				Assert.Equal(41, loaded.HighestBreak);
				Assert.Equal(12, loaded.gamesStatistics[GameTypes.Billiard8].GamesWon);
				Assert.True(profile.GetComponentsInChildren<Toggle>()[(int)PROFIL_TAB_TYPE.MyCues].isOn);

				var avatar = Add<RankingPlayerAvatarButton>(game, "Avatar");
				avatar.UserId = 88;
				avatar.OnClick();
				// By now two requests for 77 have been sent, where the Single after the opening
				// click saw only the first; the avatar click adds one for 88.
				Assert.Equal(new[] { "77", "77", "88" }, game.Sent("get_player_profile").Select(m => new JSON(m.Json)["user_id"].n.ToString()));
			}
		}

		static void SettingsWindow()
		{
			// Four items get a toggle and a button each; the feedback behaviour sits on the prefab
			// root with its own Button.
			var prefab = Resources.Load<GameObject>("Prefabs/Settings/SettingsWindow");
			Item<SettingsSoundBehaviour>(prefab);
			Item<SettingsChatBehaviour>(prefab);
			Item<SettingsLeftHandBehaviour>(prefab);
			Item<SettingsPushesBehaviour>(prefab);
			prefab.AddComponent<SettingsFeedbackBehaviour>().gameObject.AddComponent<Button>();
		}

		[Fact]
		public void SettingsLoadedFromTheServerAreChangedInTheWindowAndSentBack()
		{
			using (var game = new Game())
			{
				game.LogInAsGuest();
				SettingsWindow();
				// The server's settings have chat and left_hand off and the rest on.
				game.Feed("gamestate", "game_state_load", "{" + PlayerInfo + ",\"settings\":{\"chat_enabled\":0,\"music_enabled\":1,\"sound_enabled\":1," +
					"\"auto_reconnect_enabled\":1,\"left_hand\":0}}");
				game.Run(5);
				Add<OpenSetting>(game, "Settings").OnClick();
				game.Run(2);
				// Opening the window shows the loaded chat setting in its toggle.
				Assert.False(Object.FindObjectOfType<SettingsChatBehaviour>().GetComponent<Toggle>().isOn);

				// Pressing sound turns it off at once in SettingsModel, and pressing left hand
				// turns that setting on.
				Press<SettingsSoundBehaviour>();
				Press<SettingsLeftHandBehaviour>();
				Assert.False(game.Get<SettingsModel>().SoundEnabled.Value);
				// After 150 frames, change_settings holds all five values in this key order, with
				// sound 0 and left_hand 1; Last is checked because earlier sends are not ruled
				// out.
				game.Run(150);
				Assert.Equal("{\"sound_enabled\":0,\"music_enabled\":1,\"chat_enabled\":0,\"auto_reconnect_enabled\":1,\"left_hand\":1}",
					game.Sent("change_settings").Last().Json);
			}
		}

		[Fact]
		public void TheFeedbackWindowSendsByMailAndHidesTheFeedbackEntryWhileOpenHoweverItCloses()
		{
			using (var game = new Game())
			{
				TableTests.BuildModalWindows(game);
				// OpenedURLs is cleared first so that Single sees only this test's URL.
				Application.OpenedURLs.Clear();
				var entry = Add<FeedbackSetting>(game, "Feedback");
				game.Run(1);
				entry.OnClick();
				game.Run(2);
				// The feedback modal shows its title, Cancel and Send, and the feedback entry is
				// hidden while the modal is open.
				Assert.Equal(new[] { "IDS_FEEDBACK", "IDS_CANCEL", "IDS_SEND" }, TableTests.Texts(game));
				Assert.False(entry.gameObject.activeSelf);

				// Send opens a mail URL with the suggestions subject, closes the window and shows
				// the entry again.
				TableTests.Answer(game, "IDS_SEND");
				Assert.Equal("mailto:feedback@billiards.example?subject=SUGGESTIONS", Application.OpenedURLs.Single());
				Assert.Equal(0, game.Get<WindowManagerModel>().Count);
				Assert.True(entry.gameObject.activeSelf);

				// The second round closes the window with the back key instead, and the entry is
				// shown again there too.
				Add<AndroidBackButtonController>(game, "Back");
				entry.OnClick();
				game.Run(2);
				TableTests.Back(game);
				Assert.Equal(0, game.Get<WindowManagerModel>().Count);
				Assert.True(entry.gameObject.activeSelf);
			}
		}

		[Fact]
		public void OnEnteringTheLobbyTheFifthSessionAsksForARatingAndAGuestWithFiveGamesToConvert()
		{
			// The login answer's use_count is changed from 3 to 5 by exact text.
			using (var web = new WebSite(url => Game.GuestLogin.Replace("\"use_count\":3", "\"use_count\":5")))
			using (var game = new Game())
			{
				TableTests.BuildModalWindows(game);
				RateWindow();
				Application.OpenedURLs.Clear();
				game.ClickLogin<GuestLoginButton>();
				// Waits until the state load is requested, and FifthGame then answers it.
				Assert.True(game.RunUntil(() => game.Sent("game_state_load").Any()));
				FifthGame(game);
				Assert.Equal(AppStates.GAME_SELECT, game.Get<AppStateModel>().FSM.CurrentState);
				// Two windows are open, with the rating window on top.
				Assert.Equal("RateYourAppWindow(Clone)", game.Get<WindowManagerModel>().Top.Content.name);
				Assert.Equal(2, game.Get<WindowManagerModel>().Count);

				// a low rating asks for feedback by mail
				Star(2);
				// After a two-star rating, the guest conversion window is on top and one mail URL
				// has been opened.
				Assert.Equal("ConvertGuestWindow(Clone)", game.Get<WindowManagerModel>().Top.Content.name);
				Assert.Equal("mailto:feedback@billiards.example?subject=SUGGESTIONS", Application.OpenedURLs.Single());
			}
		}

		// The game state of a guest after five games, who has done the tutorial: it takes him to the lobby
		static void FifthGame(Game game)
		{
			// The tutorial is finished first so that the state leads to the lobby. Each of the
			// three games has one win out of one game played, games_played becomes 5, and
			// features_override switches the guest convert proposal on.
			game.Get<AppTutorialModel>().FinishTutorial();
			string games = string.Join(",", new[] { "pool8", "pool9", "blackball" }.Select(id => "{\"game_id\":\"" + id + "\",\"xp\":0,\"level\":1," +
				"\"locked\":false,\"tables_available\":[],\"user_achievements\":[],\"stats\":{\"games_won\":1,\"games_played\":1,\"tournaments_won\":0," +
				"\"tournaments_played\":0,\"daily_won_coins\":0}}"));
			game.Feed("gamestate", "game_state_load", "{" + PlayerInfo.Replace("\"games_played\":1", "\"games_played\":5") +
				",\"features_override\":{\"guest_convert_proposal\":1},\"games\":[" + games + "]}");
			game.Run(90);
		}

		static void RateWindow()
		{
			// RateYourAppControl goes on the root and five children Star1 to Star5 go under it,
			// each with rateValue equal to its number and its own Image as the "star" field.
			var prefab = Resources.Load<GameObject>("Prefabs/RateYourApp/RateYourAppWindow");
			prefab.AddComponent<RateYourAppControl>();
			for (int i = 1; i <= 5; i++)
			{
				var star = Child(prefab, "Star" + i);
				var rate = star.AddComponent<RateAppStar>();
				rate.rateValue = i;
				TableTests.Set(rate, "star", star.AddComponent<Image>());
			}
		}

		static void Star(int value)
		{
			// Clicks the star with that rateValue through its pointer handler, and Single requires
			// exactly one open rating window; Host.Run advances 30 frames without needing the
			// game.
			Object.FindObjectsOfType<RateAppStar>().Single(s => s.rateValue == value).OnPointerClick(new PointerEventData(EventSystem.current));
			Host.Run(30);
		}

		[Fact]
		public void RatingTheAppFromSettingsWithFiveStarsOpensTheStorePage()
		{
			using (var game = new Game())
			{
				SettingsWindow();
				RateWindow();
				Application.OpenedURLs.Clear();
				Add<OpenSetting>(game, "Settings").OnClick();
				game.Run(2);
				var rate = new GameObject("Rate");
				rate.AddComponent<Button>();
				// SettingsRateBehaviour is added by looking up its full name in the settings
				// behaviours' assembly; two frames let it start before the click.
				rate.AddComponent(typeof(SettingsSoundBehaviour).Assembly.GetType("Assets.Scripts.Billiards.Modules.Settings.Windows.SettingsRateBehaviour"));
				rate.transform.SetParent(game.Boot.transform);
				game.Run(2);
				rate.GetComponent<Button>().onClick.Invoke();
				game.Run(2);
				// The rating window opens over the settings window; five stars close it, leave the
				// settings open and open the store page.
				Assert.Equal(2, game.Get<WindowManagerModel>().Count);
				Star(5);
				Assert.Equal(1, game.Get<WindowManagerModel>().Count);
				Assert.Equal("market://details?id=com.example.billiardsapp", Application.OpenedURLs.Single());
			}
		}

		[Fact]
		public void AConvertedGuestIsLoggedOutForAFacebookLogin()
		{
			using (var game = new Game())
			{
				game.LogInAsGuest();
				TableTests.BuildModalWindows(game);
				FifthGame(game);
				var app = game.Get<AppStateModel>();
				// The guest login stored GuestID in PlayerPrefs.
				Assert.True(PlayerPrefs.HasKey("GuestID"));

				// Reporting a conversion to Facebook leaves auto-login on Facebook only, deletes
				// GuestID, and returns to LOGIN with every window closed and the connection down.
				game.Get<SucceedConvertGuestSignal>().Dispatch(LoginTypes.FACEBOOK);
				game.Run(3);
				var autoLogin = game.Get<AutoLoginModel>();
				Assert.True(autoLogin.IsLoggedTo(LoginProviders.FACEBOOK));
				Assert.False(autoLogin.IsLoggedTo(LoginProviders.GUEST));
				Assert.False(PlayerPrefs.HasKey("GuestID"));
				Assert.Equal(AppStates.LOGIN, app.FSM.CurrentState);
				Assert.Equal(0, game.Get<WindowManagerModel>().Count);
				Assert.Equal(Gamedesire.SGS.Applogic.SimpleConnectionStatuses.DISCONNECTED, game.Get<IMessageHandler>().GetCurrentSimpleConnectionStatus());
				// Clears the stored preferences so that they do not carry into later tests.
				PlayerPrefs.DeleteAll();
			}
		}

		[Fact]
		public void TurningPushesOffInSettingsStopsDeviceNotifications()
		{
			using (var game = new Game())
			{
				SettingsWindow();
				Add<OpenSetting>(game, "Settings").OnClick();
				game.Run(2);
				// Pushes start enabled; each press flips both the device manager's setting and the
				// toggle.
				Assert.True(Object.FindObjectOfType<SettingsPushesBehaviour>().GetComponent<Toggle>().isOn);
				Press<SettingsPushesBehaviour>();
				Assert.False(UTNotifications.Manager.Instance.NotificationsEnabled());
				Assert.False(Object.FindObjectOfType<SettingsPushesBehaviour>().GetComponent<Toggle>().isOn);
				Press<SettingsPushesBehaviour>();
				Assert.True(UTNotifications.Manager.Instance.NotificationsEnabled());
			}
		}

		[Fact]
		public void BackInFocusTheAppClearsItsDeviceNotificationsAndHearsTheirTapsAfterwards()
		{
			using (var game = new Game())
			{
				var device = UTNotifications.Manager.Instance;
				var data = new System.Collections.Generic.Dictionary<string, string> { { "notification_id", "bonus" }, { "ids", "IDS_BONUS" } };
				// A notification is scheduled with an id in its data; regaining focus with
				// AppFocusNotifier present clears the schedule.
				device.ScheduleNotification(System.DateTime.Now, "", "", 0, data, "");
				Add<AppFocusNotifier>(game, "Focus");
				Host.Focus(true);
				Assert.Empty(device.Scheduled);

				NotificationData opened = null;
				// The listener records the signal's data. Tapping the newly scheduled notification
				// delivers NotificationId "bonus" from its data dictionary.
				game.Get<AppOpenedFromNotificationSignal>().AddListener(n => opened = n);
				device.ScheduleNotification(System.DateTime.Now, "", "", 0, data, "");
				device.Click(0);
				Assert.Equal("bonus", opened.NotificationId);
			}
		}

		[Fact]
		public void SharingPostsAStoryWithTheAppLinkAndOneOfTheImages()
		{
			using (var game = new Game())
			{
				var share = new GameObject("Share");
				var controller = share.AddComponent<ShareController>();
				TableTests.Set(controller, "ShareButtonFb", Add<Button>(game, "Fb"));
				TableTests.Set(controller, "ShareButtonTwitter", Add<Button>(game, "Twitter"));
				var init = share.AddComponent<ShareInitController>();
				TableTests.Set(init, "ShareController", controller);
				TableTests.Set(init, "TitleIDS", "IDS_SHARE_TITLE");
				TableTests.Set(init, "DescriptionIDS", "IDS_SHARE_DESCRIPTION");
				// With a single image in RandomImages, the random choice can only pick that one.
				TableTests.Set(init, "RandomImages", new System.Collections.Generic.List<string> { "table.png" });
				TableTests.Set(init, "Path", "share/");
				share.transform.SetParent(game.Boot.transform);
				game.Run(2);
				// Stories are cleared so that Single sees only this share.
				Soomla.Profile.SoomlaProfile.Stories.Clear();
				GameObject.Find("Twitter").GetComponent<Button>().onClick.Invoke();

				// The recorded story is a " | "-joined list: the provider at 0, the app link at 4,
				// and at 5 the CDN address followed by Path, a fixed prefix and the image name.
				var story = Soomla.Profile.SoomlaProfile.Stories.Single().Split(" | ");
				Assert.Equal("TWITTER", story[0]);
				Assert.Equal(WebAddress.LinkToApp(), story[4]);
				Assert.Equal(WebAddress.LinkToCDN() + "share/plp_table.png", story[5]);
			}
		}
	}
}
