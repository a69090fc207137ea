using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.Context;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.SceneAnimationManager;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.Modules.Lobby;
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;
using Assets.Scripts.Billiards.Modules.Lobby.Guest;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Table;
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Billiards.Modules.Table.Context;
using Assets.Scripts.Billiards.Modules.Table.Cue;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Billiards.Tests
{
	public class TableTests
	{
		// A guest logged in and connected (as in StartTests), with what the preloader and load_config/game_state_load give
		internal static Game LoggedIn()
		{
			string login = "{\"host\":\"127.0.0.1\",\"port\":\"4000\",\"user_id\":\"77\",\"sid\":\"s1\",\"group_id\":\"1\"," +
				"\"affiliate_id\":\"5\",\"use_count\":3,\"user_uid\":\"guest77\",\"country\":\"PL\"}";
			var game = new Game();
			using (new WebSite(url => url.StartsWith("/guest/") ? login : null))
			{
				var button = new GameObject("GuestLogin");
				button.AddComponent<Button>().image = button.AddComponent<Image>();
				button.AddComponent<GuestLoginButton>();
				button.transform.SetParent(game.Boot.transform);
				game.Run(2);
				button.GetComponent<GuestLoginButton>().OnClick();
				Assert.True(game.RunUntil(() => game.Sent("load_config").Any()));
			}
			Debug.logger.logEnabled = System.Environment.GetEnvironmentVariable("TTABLE_LOG") != null; // DEVONLY
			game.Get<SoundSystem>().Init();
			game.Get<ShopModel>().cueShopItemsModel.Add(new ShopCueItemVO { Id = "CUE_1" });
			var player = game.Get<PlayerGamestateModel>();
			player.PlayerInventoryModel.ActiveCue = "CUE_1";
			var config = game.Get<ConfigModel>();
			foreach (GameTypes type in new[] { GameTypes.Billiard8, GameTypes.Billiard9, GameTypes.Billiard8UK, GameTypes.Snooker })
			{
				player.GameStatisticsModel[type] = new GameStatisticsModel { Xp = 150, Level = 2 };
				config.TableXPRequired[type] = new List<int> { 0, 100, 200, 400 };
				config.TableConfigs[type] = new GameConfigData();
				config.TableConfigs[type].TableConfigs[1] = new TableConfigData { Turn = 30, Cost = 10, Prize = 18, TricksAllowed = true };
			}
			return game;
		}

		internal static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);
		}

		// Prefabs are assets (Resources.Load), not live objects; so are their parts
		internal static GameObject Prefab(string path, params System.Type[] components)
		{
			var prefab = Resources.Load<GameObject>(path);
			foreach (var type in components)
			{
				prefab.AddComponent(type);
			}
			return prefab;
		}

		internal static GameObject Part(GameObject parent, string name, params System.Type[] components)
		{
			var part = Prefab("Test/" + parent.name + "/" + name, components);
			part.transform.SetParent(parent.transform);
			return part;
		}

		static GameObject Named(GameObject parent, string name, params System.Type[] components)
		{
			var part = Part(parent, name, components);
			Set(part.AddComponent<DynamicBinder>(), "SerializeParentGameObject", true);
			return part;
		}

		static void Cue(GameObject scene, string name)
		{
			var cue = Named(scene, name, typeof(CueView), typeof(CuePlayingController), typeof(CueChanger));
			Set(cue.GetComponent<CueView>(), "cuePivot", cue);
			Set(cue.GetComponent<CueView>(), "cueYPivot", cue);
			Set(cue.GetComponent<CuePlayingController>(), "cueView", cue.GetComponent<CueView>());
			Set(cue.GetComponent<CueChanger>(), "GraphicsContainer", Part(cue, "Graphics"));
			Part(cue, "PowerShot", typeof(Assets.Scripts.Billiards.Modules.Table.PowerUp.PowerShotController));
		}

		// The table's prefabs (engine assets) with the parts that the table's code takes from them
		internal static void BuildTableScene(Game game, string path)
		{
			var pool = Object.Instantiate(Prefab("Prefabs/GlobalServices", typeof(DynamicBinder), typeof(Assets.Scripts.Billiards.Modules.PoolGlobal)));
			Set(pool.GetComponent<DynamicBinder>(), "CrossContext", true);
			pool.transform.SetParent(game.Boot.transform);
			GameObjectHelper.BindInstances(pool);
			var scene = Prefab(path, typeof(AnimationBetweenScene), typeof(SimulationUpdater));
			Cue(scene, "Cue");
			Cue(scene, "SecondCue");
			Named(scene, "AimArea");
			Named(scene, "DragBaseArea", typeof(DragArea));
			Named(scene, "DragArea", typeof(DragArea));
			var spawner = Part(scene, "Balls", typeof(DynamicBinder), typeof(BallsSpawner)).GetComponent<BallsSpawner>();
			foreach (var field in new[] { "BallPrefab", "WhiteBallPrefab" })
			{
				var ball = Prefab("Test/" + field, typeof(BallController), typeof(MeshRenderer));
				ball.GetComponent<BallController>().ToRotate = ball;
				Set(spawner, field, ball);
			}
		}

		internal static void BuildMultiplayerTable(Game game)
		{
			var root = Prefab("Prefabs/Table/Multiplayer/MultiplayerTableConnection", typeof(TableContextView), typeof(MultiplayerTableController));
			root.GetComponent<TableContextView>().type = TypeOfGame.MULTIPLAYER;
			BuildTableScene(game, "Prefabs/Table/Multiplayer/MultiplayerTableScene");
		}

		// The modal window prefabs, placed as CreateModalWindowPreloaderTask places them
		internal static void BuildModalWindows(Game game)
		{
			var constructor = Prefab("Prefabs/Windows/ModalWindowConstructor", typeof(DynamicBinder), typeof(ModalWindowConstructor));
			var window = Prefab("Prefabs/Windows/ModalWindow", typeof(ModalWindowController));
			Set(window.GetComponent<ModalWindowController>(), "DialogueWindow", window.transform);
			Set(constructor.GetComponent<ModalWindowConstructor>(), "ModalWindowPrefab", window.transform);
			Set(constructor.GetComponent<ModalWindowConstructor>(), "ExpandPanelPrefab", Prefab("Prefabs/Windows/ExpandPanel").transform);
			var title = (GameObject)Resources.Load("Prefabs/Windows/TitleDialogueText");
			title.AddComponent<Text>();
			title.AddComponent<VocabularyTextSetter>();
			foreach (var option in new[] { "RED", "GREEN", "BLUE" })
			{
				Part(Prefab("Prefabs/Windows/Buttons/" + option, typeof(Button), typeof(ModalDialogWindowButtonController)), "Label", typeof(Text), typeof(VocabularyTextSetter));
			}
			var instance = Object.Instantiate(constructor);
			instance.transform.SetParent(game.Boot.transform);
			GameObjectHelper.BindInstances(instance);
		}

		// The texts of the top window
		internal static string[] Texts(Game game)
		{
			var top = game.Get<WindowManagerModel>().Top;
			return top == null ? new string[0] : top.Content.GetComponentsInChildren<VocabularyTextSetter>().Select(t => t.IDS).ToArray();
		}

		// Clicks the top window's button with that text
		internal static void Answer(Game game, string ids)
		{
			game.Get<WindowManagerModel>().Top.Content.GetComponentsInChildren<Button>()
				.Single(b => b.GetComponentInChildren<VocabularyTextSetter>().IDS == ids).onClick.Invoke();
			game.Run(2);
		}

		static readonly string[] LogicFields = { "game_id", "game_move_id", "player_balls_0", "player_balls_1", "select_hole", "selected_hole_id",
			"points_0", "points_break_0", "points_1", "points_break_1", "selected_ball_id", "select_ball", "play_color_ball", "lower_ball_id",
			"last_move_was_select_ball", "white_in_hand", "event", "event_side", "can_push_out", "push_out", "question", "repeat_shot_locked",
			"free_ball", "nominated_ball_id" };

		static string LogicStatus(params object[] set)
		{
			var values = LogicFields.ToDictionary(f => f, f => "0");
			for (int i = 0; i < set.Length; i += 2)
			{
				values[(string)set[i]] = set[i + 1].ToString();
			}
			return "{" + string.Join(",", values.Select(v => "\"" + v.Key + "\":" + v.Value)) + ",\"touching_ball_map\":[0],\"final_can_nominate_ball_map\":[0]}";
		}

		internal const string FoundGame = "{\"status\":\"success\",\"opponent_id\":8,\"location_id\":\"table.5\",\"opponent_name\":\"Bob\"," +
			"\"opponent_img_url\":\"\",\"opponent_xp\":120,\"opponent_country\":\"DE\"}";

		// The player picks the game, quick match and stake 1 in the lobby
		internal static AppStateModel ToMatching(Game game, GameTypes type)
		{
			var app = game.Get<AppStateModel>();
			app.FSM.ChangeState(AppTransitions.GO_TO_LOBBY);
			app.CurrentGame = type;
			app.RealGameType = (RealGameTypes)type;
			app.CurrentStake = 1;
			app.FSM.ChangeState(AppTransitions.SELECT_GAME);
			app.FSM.ChangeState(AppTransitions.SELECT_GAME_MODE);
			app.FSM.ChangeState(AppTransitions.PROCEED_TO_MATCHING);
			return app;
		}

		// Matchmaking finds opponent 8 at stake 1, the lobby opens the table and the server starts the game
		internal static IInjectionBinder Match(Game game, GameTypes type)
		{
			BuildMultiplayerTable(game);
			ToMatching(game, type);
			game.Feed("gamestate", "find_game", FoundGame);
			game.Get<CreateTableSignal>().Dispatch();
			game.Run(2);
			game.Feed("table", "game_start", "{\"player_side\":0}");
			game.Feed("table", "ball_positions", "{\"game_move_id\":1,\"balls\":[{\"x\":-0.5,\"y\":0,\"on_table\":1},{\"x\":0.5,\"y\":0,\"on_table\":1}]}");
			return ((MVCSContext)GameObject.Find("MultiplayerTableConnection(Clone)").GetComponent<TableContextView>().context).injectionBinder;
		}

		[Fact]
		public void AMatchStartsTakesTheTurnAndTheLogicFromTheServerAndSendsTheShot()
		{
			using (var game = LoggedIn())
			{
				var table = Match(game, GameTypes.Billiard8);
				Assert.Equal(AppStates.PLAYING_GAME, game.Get<AppStateModel>().FSM.CurrentState);

				game.Feed("table", "status", "{\"current_player\":77,\"move_mode\":2,\"last_move_start_time\":1000,\"server_current_time\":1000}");
				Assert.True(table.GetInstance<InputEnabledModel>().IsEnabled);
				game.Feed("table", "logic_status", LogicStatus("game_id", 12, "game_move_id", 3, "white_in_hand", 1));
				Assert.Equal(12, table.GetInstance<TableModel>().GameId);
				Assert.True(table.GetInstance<DragModel>().CanDrag.Value);

				table.GetInstance<CueModel>().Force.Value = 0.2;
				table.GetInstance<MakeShootSignal>().Dispatch();
				Assert.Contains("\"game_move_id\":3", game.Sent("table_cue_hit").Single().Json);
				Assert.True(game.RunUntil(() => game.Sent("ball_logic").Any()));
				System.Console.WriteLine(game.Sent("ball_logic").Single().Json);
			}
		}
	}
}
