/*
 * Checks the lobby's path from choosing a game to joining a table. It tests the AppStateModel
 * state machine on its own, then the lobby middle controller driven through card lists built from
 * test prefabs, with server answers fed through the Game harness. The helpers at the end build the
 * lobby scene, wire each card's serialized fields and click cards by their clone names, so ToModes
 * and ToStakes can take a logged-in game to the mode or stake list. Results are read from the FSM,
 * the sent messages, the window manager and scene objects found by name.
 */
using System.Linq;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.App.Logic.Models;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.SceneAnimationManager;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Lobby;
using Assets.Scripts.Billiards.Modules.Lobby.Buttons.GameModeLobby;
using Assets.Scripts.Billiards.Modules.Lobby.Card;
using Assets.Scripts.Billiards.Modules.Lobby.Card.Initializers;
using Assets.Scripts.Billiards.Modules.Lobby.GameChooseLobby;
using Assets.Scripts.Common.Helpers;
using Gamedesire.SGS.Applogic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Billiards.Tests
{
	public class LobbyTests
	{
		[Fact]
		public void AppStateModelWalksFromLoginToTheTableAndRefusesUndefinedTransitions()
		{
			// A bare model gets its signal set by hand, with no context, so only the FSM's own
			// transition table is exercised.
			var model = new AppStateModel { ChangeStateSignal = new ChangeStateSignal() };
			var seen = new System.Collections.Generic.List<AppStates>();
			// This records each state entered. A refused transition adds nothing, so the six
			// accepted transitions give exactly six entries.
			model.ChangeStateSignal.AddListener(e => seen.Add(e.CurrentState));

			Assert.False(model.IsInPostLoginState);
			// BEGIN_PLAY is not defined from the starting state, so ChangeState returns false and
			// the state stays.
			Assert.False(model.FSM.ChangeState(AppTransitions.BEGIN_PLAY));
			Assert.True(model.FSM.ChangeState(AppTransitions.GO_TO_LOBBY));
			Assert.True(model.FSM.ChangeState(AppTransitions.SELECT_GAME));
			Assert.True(model.FSM.ChangeState(AppTransitions.SELECT_GAME_MODE));
			// TABLE_SELECT counts as being in the lobby. Once play begins it no longer does, as
			// the last assert checks.
			Assert.True(model.IsInLobby);
			Assert.True(model.FSM.ChangeState(AppTransitions.PROCEED_TO_MATCHING));
			Assert.True(model.FSM.ChangeState(AppTransitions.CONNECT_TO_TABLE));
			Assert.True(model.FSM.ChangeState(AppTransitions.BEGIN_PLAY));

			Assert.Equal(new[] { AppStates.GAME_SELECT, AppStates.GAME_MODE_SELECT, AppStates.TABLE_SELECT,
				AppStates.MATCHING_PLAYERS, AppStates.CONNECTING_TO_TABLE, AppStates.PLAYING_GAME }, seen);
			Assert.False(model.IsInLobby);
		}

		[Fact]
		public void TheGameAndModeCardsLeadToTheStakesOfTheChosenGame()
		{
			using (var game = TableTests.LoggedIn())
			{
				// Snooker's players online sums its tables and tournaments, 5 + 7 + 3 = 15, which
				// the game card's Online text ends with. Carrom and pool9 add nothing to it.
				game.Feed("gamestate", "get_current_games_info", "{\"games\":[{\"game_id\":\"carrom\",\"tables\":[]},{\"game_id\":\"snooker\",\"tables\":[{\"id\":1,\"players\":5}," +
					"{\"id\":9,\"players\":7}],\"tournaments\":[{\"id\":0,\"players\":3}]},{\"game_id\":\"pool9\",\"tables\":[{\"id\":0,\"players\":2}]}]}");
				var games = TableTests.Prefab("Test/GameList");
				TableTests.Set(Spawner(games, "Snooker", GameCard(), typeof(ChooseGameInitializer)), "GameType", GameTypes.Snooker);
				var modes = TableTests.Prefab("Test/SnookerModes");
				// The snooker game gets its own modes prefab, holding only the expert card.
				TableTests.Set(Spawner(modes, "Expert", ModeCard("ExpertCard"), typeof(GameModeInitializer)), "GameModeType", GameModeType.EXPERT);
				var app = game.Get<AppStateModel>();
				var lobby = new GameObject("Lobby");
				lobby.transform.SetParent(game.Boot.transform);
				var middle = lobby.AddComponent<LobbyMiddleController>();
				TableTests.Set(middle, "mainListPrefab", games);
				TableTests.Set(middle, "snookerGameModesPrefab", modes);
				TableTests.Set(middle, "snookerExpertChooseStakesPrefab", TableTests.Prefab("Test/ExpertStakes"));
				game.Run(2);
				Assert.EndsWith(" 15", GameObject.Find("GameCard(Clone)").transform.Find("Online").GetComponent<Text>().text);

				Click("GameCard(Clone)");
				game.Run(60);
				// Choosing the game sets CurrentGame, moves to GAME_MODE_SELECT and removes the
				// game list.
				Assert.Equal(GameTypes.Snooker, app.CurrentGame);
				Assert.Equal(AppStates.GAME_MODE_SELECT, app.FSM.CurrentState);
				Assert.Null(GameObject.Find("GameList(Clone)"));
				// 7 is the player count of snooker's table with id 9.
				Assert.EndsWith(" 7", GameObject.Find("ExpertCard(Clone)").transform.Find("OnlineText").GetComponent<Text>().text);

				Click("ExpertCard(Clone)");
				game.Run(60);
				// The expert mode turns snooker into SnookerExpert and opens the list from
				// snookerExpertChooseStakesPrefab.
				Assert.Equal(RealGameTypes.SnookerExpert, app.RealGameType);
				Assert.Equal(AppStates.TABLE_SELECT, app.FSM.CurrentState);
				Assert.NotNull(GameObject.Find("ExpertStakes(Clone)"));
			}
		}

		[Fact]
		public void TheCupCardIsOfferedOnlyForEightBallAndSnooker()
		{
			// Each type gets a fresh logged-in game. Only Billiard9's cup card is not
			// interactable.
			foreach (var type in new[] { GameTypes.Billiard9, GameTypes.Billiard8, GameTypes.Snooker })
			{
				using (var game = TableTests.LoggedIn())
				{
					ToModes(game, type);
					Assert.Equal(type != GameTypes.Billiard9, GameObject.Find("CupCard(Clone)").GetComponent<Button>().interactable);
				}
			}
		}

		[Fact]
		public void TheAndroidBackButtonGoesBackAsksBeforeQuittingAndClosesTheTopWindow()
		{
			using (var game = TableTests.LoggedIn())
			{
				TableTests.BuildModalWindows(game);
				new GameObject("Back").AddComponent<AndroidBackButtonController>().transform.SetParent(game.Boot.transform);
				var app = ToModes(game, GameTypes.Billiard8);

				// Back from GAME_MODE_SELECT returns to GAME_SELECT. The second back stays there
				// and asks about quitting, and the third closes that question, leaving no window.
				TableTests.Back(game);
				Assert.Equal(AppStates.GAME_SELECT, app.FSM.CurrentState);
				TableTests.Back(game);
				Assert.Equal(AppStates.GAME_SELECT, app.FSM.CurrentState);
				Assert.Contains("IDS_QUESTION_EXIT_GAME", TableTests.Texts(game));
				TableTests.Back(game);
				Assert.Equal(0, game.Get<WindowManagerModel>().Count);
			}
		}

		[Fact]
		public void ShortOfGalsaroForTheCupStakeWithNoOfferedPackBigEnoughTheShopShowsAndTheCupIsNotEntered()
		{
			using (var game = TableTests.LoggedIn())
			{
				TableTests.BuildModalWindows(game);
				ShopTests.BuildShopScene(game);
				// With 20 galsaro the cup's stake of 50 can't be paid. The click sends no
				// subscribe request, opens the shop and leaves the state at CUP_TABLE_SELECT.
				game.Get<PlayerGamestateModel>().PlayerInventoryModel.Galsaro.Value = 20; // the cup costs 50, the table 10
				var app = ToStakes(game, GameTypes.Billiard8, "CupCard");
				Click("StakeCard(Clone)");
				Assert.Equal(AppStates.CUP_TABLE_SELECT, app.FSM.CurrentState);
				Assert.Empty(game.Sent("subscribe_to_tournament_req"));
				Assert.Equal(Window.SHOP, game.Get<WindowManagerModel>().CurrentActiveWindow());
			}
		}

		[Fact]
		public void AQuickMatchAsksForAnOpponentAndJoinsTheTableTheServerFinds()
		{
			using (var game = TableTests.LoggedIn())
			{
				TableTests.BuildMultiplayerTable(game);
				var app = TableTests.ToMatching(game, GameTypes.Billiard9);
				// Billiard9 goes to the server as pool9, with table_id 1.
				Assert.Equal("{\"game_id\":\"pool9\",\"table_id\":1}", game.Sent("find_game").Single().Json);

				// A searching status keeps the player in MATCHING_PLAYERS; only the found game
				// moves on.
				game.Feed("gamestate", "find_game", "{\"status\":\"searching\"}");
				Assert.Equal(AppStates.MATCHING_PLAYERS, app.FSM.CurrentState);
				game.Feed("gamestate", "find_game", TableTests.FoundGame);
				game.Run(60);

				var table = game.Get<TableConnectionModel>();
				Assert.Equal(AppStates.CONNECTING_TO_TABLE, app.FSM.CurrentState);
				Assert.Equal("table.5", table.Location);
				Assert.Equal("Bob", table.OpponentNick);
				var config = game.Get<ConfigModel>();
				// The table's config is the loaded config's entry for the game type and table 1.
				// The cup's table 1 costs 50 against the quick table's 10.
				Assert.Equal(config.TableConfigs[GameTypes.Billiard9].TableConfigs[1], table.TableConfig);
				Assert.True(table.TableConfig.TricksAllowed && table.TableConfig.TurnMiliseconds == 30000 && table.TableConfig.RealPrize == 180);
				Assert.Equal(new[] { 10, 50 }, new[] { table.TableConfig.Cost, config.CupConfigs[GameTypes.Billiard9].TableConfigs[1].Cost });
				Assert.Equal(SimpleConnectionStatuses.STATUS_CONNECTED_TO_PROXY, game.Get<LogicConnectionStatusModel>().TableServiceConnectionStatus);
			}
		}

		[Fact]
		public void LeavingMatchmakingStopsTheSearchAndACancelledGameSearchesAgain()
		{
			using (var game = TableTests.LoggedIn())
			using (var web = new WebSite(url => null))
			{
				TableTests.BuildMultiplayerTable(game);
				TableTests.BuildModalWindows(game);
				new GameObject("Back").AddComponent<AndroidBackButtonController>().transform.SetParent(game.Boot.transform);
				var app = TableTests.ToMatching(game, GameTypes.Billiard8);
				TableTests.Back(game);
				// Backing out of matchmaking sends find_game_exit once.
				Assert.Single(game.Sent("find_game_exit"));

				game.Run(60);
				Click("QuickCard(Clone)");
				game.Run(60);
				// Choosing quick game and the stake again starts a second find_game.
				Click("StakeCard(Clone)");
				game.Feed("gamestate", "find_game", TableTests.FoundGame);
				game.Run(60);
				Assert.NotNull(GameObject.Find("MultiplayerTableConnection(Clone)"));
				// A cancelled game removes the table connection and searches again: a third
				// find_game, back in MATCHING_PLAYERS.
				game.Feed("gamestate", "game_cancelled", "{}");

				Assert.Equal(AppStates.MATCHING_PLAYERS, app.FSM.CurrentState);
				Assert.Equal(3, game.Sent("find_game").Count);
				Assert.Null(GameObject.Find("MultiplayerTableConnection(Clone)"));
				// The analytics post travels over WWW on its own thread, so frames are run until
				// it arrives rather than for a fixed count.
				Assert.True(game.RunUntil(() => web.Events().Any(e => e["Event_name"].str == "matching_status")));
				Assert.Equal("cancelled", web.Events().Single(e => e["Event_name"].str == "matching_status")["Matching_progress"].str);
			}
		}

		// The lobby scene with its lists as their prefabs carry them (a card of that game, the quick-game, cup, practice and
		// tutorial cards, the stake-1 card), made as the preloader makes it unless a table made a new one; the player clicks
		// the game card
		internal static AppStateModel ToModes(Game game, GameTypes type)
		{
			if (Object.FindObjectOfType<LobbyMiddleController>() == null)
			{
				GameObjectHelper.BindInstances(Object.Instantiate(LobbyScene(type)));
			}
			game.Run(2);
			// Click throws if no active card has this name, which fails the test at this point.
			Click("GameCard(Clone)");
			game.Run(60);
			return game.Get<AppStateModel>();
		}

		/// <summary>
		/// Both mode fields share one modes list, and both stake fields share one stakes list. So
		/// any game type, snooker included, shows the same four mode cards, and quick or cup mode
		/// shows the single stake-1 card.
		/// </summary>
		static GameObject LobbyScene(GameTypes type)
		{
			var games = TableTests.Prefab("Test/GameList");
			TableTests.Set(Spawner(games, "Game", GameCard(), typeof(ChooseGameInitializer)), "GameType", type);
			var modes = TableTests.Prefab("Test/Modes");
			TableTests.Set(Spawner(modes, "Quick", ModeCard("QuickCard"), typeof(GameModeInitializer)), "GameModeType", GameModeType.QUICK_GAME);
			TableTests.Set(Spawner(modes, "Cup", ModeCard("CupCard"), typeof(GameModeInitializer)), "GameModeType", GameModeType.TOURNAMENT);
			TableTests.Set(Spawner(modes, "Practice", ModeCard("PracticeCard"), typeof(GameModeInitializer)), "GameModeType", GameModeType.PRACTISE);
			TableTests.Set(Spawner(modes, "Tutorial", ModeCard("TutorialCard"), typeof(GameModeInitializer)), "GameModeType", GameModeType.TUTORIAL);
			var stakes = TableTests.Prefab("Test/Stakes");
			var card = TableTests.Prefab("Test/StakeCard", typeof(Button), typeof(CardButtonController));
			TableTests.Set(Spawner(stakes, "Stake", card, typeof(ChooseStakeInitializer)), "stake", 1);
			// The lobby prefab gets the test lists, and matchmaking and the cup tree are bare test
			// prefabs.
			var lobby = TableTests.Prefab("Prefabs/Lobby/LobbyScene", typeof(LobbyController), typeof(AnimationBetweenScene));
			var middle = lobby.AddComponent<LobbyMiddleController>();
			TableTests.Set(middle, "mainListPrefab", games);
			TableTests.Set(middle, "gameModesPrefab", modes);
			TableTests.Set(middle, "snookerGameModesPrefab", modes);
			TableTests.Set(middle, "chooseStakesPrefab", stakes);
			TableTests.Set(middle, "chooseStakesCupPrefab", stakes);
			TableTests.Set(middle, "matchmakingPrefab", TableTests.Prefab("Test/Matchmaking"));
			TableTests.Set(middle, "cupPrefab", TableTests.Prefab("Test/CupTree"));
			return lobby;
		}

		// ... and the mode card
		internal static AppStateModel ToStakes(Game game, GameTypes type, string modeCard)
		{
			var app = ToModes(game, type);
			Click(modeCard + "(Clone)");
			game.Run(60);
			return app;
		}

		static GameObject Text(GameObject parent, string name)
		{
			return TableTests.Part(parent, name, typeof(Text), typeof(VocabularyTextSetter));
		}

		// A card spawner of a lobby list prefab, with the initializer that sets the card up
		internal static MonoBehaviour Spawner(GameObject list, string name, GameObject card, System.Type initializer)
		{
			// Part gives the list a named child carrying the spawner and the initializer. The
			// initializer is returned so the caller can set the field that picks its game, mode or
			// stake.
			var spawner = TableTests.Part(list, name, typeof(PrefabSpawner), initializer);
			spawner.GetComponent<PrefabSpawner>().PrefabToInstantiate = card;
			return (MonoBehaviour)spawner.GetComponent(initializer);
		}

		internal static void Click(string card)
		{
			// This invokes the button's onClick listeners directly, as a click would.
			// GameObject.Find returns the first active object of that name.
			GameObject.Find(card).GetComponent<Button>().onClick.Invoke();
		}

		internal static GameObject GameCard()
		{
			var card = TableTests.Prefab("Test/GameCard", typeof(Button), typeof(CardButtonController), typeof(GameTypeContentController));
			var content = card.GetComponent<GameTypeContentController>();
			TableTests.Set(content, "levelText", Text(card, "Level").GetComponent<Text>());
			TableTests.Set(content, "levelProgresSlider", TableTests.Part(card, "Progress", typeof(Slider)).GetComponent<Slider>());
			// TheGameAndModeCardsLeadToTheStakesOfTheChosenGame reads this Online text for the
			// game's players total.
			TableTests.Set(content, "playersOnlineText", Text(card, "Online").GetComponent<VocabularyTextSetter>());
			return card;
		}

		internal static GameObject ModeCard(string name)
		{
			// Each mode card is its own prefab named after the card, so its clone can be found by
			// name, such as CupCard(Clone).
			var card = TableTests.Prefab("Test/" + name, typeof(Button), typeof(CardButtonController), typeof(GameModeController), typeof(CardImageController), typeof(Image));
			TableTests.Set(card.GetComponent<CardImageController>(), "frontfaceCardImage", card.GetComponent<Image>());
			var mode = card.GetComponent<GameModeController>();
			TableTests.Set(mode, "commingSoonRibbon", TableTests.Part(card, "Ribbon"));
			TableTests.Set(mode, "gameModeTitle", Text(card, "Title").GetComponent<VocabularyTextSetter>());
			// The mode's online count lives on an updater child, whose OnlineText child is the
			// text the expert-card assert reads.
			var online = TableTests.Part(card, "Online", typeof(GameModePlayersOnlineUpdater)).GetComponent<GameModePlayersOnlineUpdater>();
			TableTests.Set(online, "playersOnlineText", Text(card, "OnlineText").GetComponent<VocabularyTextSetter>());
			TableTests.Set(mode, "playersOnlineUpdater", online);
			return card;
		}
	}
}
