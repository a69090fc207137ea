/*
 * Tests the multiplayer, practice and tutorial tables and holds the scaffolding that other test
 * classes share. LoggedIn brings a Game to the lobby with config, cue, Galsaro and game statistics
 * in place. Prefab, Part, Named and Set add components to prefab assets and fill private fields by
 * reflection, and the Build methods assemble the table and modal window prefabs from them. Match,
 * OpenTable and Found drive the lobby into a table and return that table context's injection
 * binder, which tests read models from after feeding table messages. Shoot, Back and Answer play
 * the player's input, each followed by frames.
 */
using System.Linq;
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.Context;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.SceneAnimationManager;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.Modules.Lobby.Guest;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Table;
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Billiards.Modules.Table.Context;
using Assets.Scripts.Billiards.Modules.Table.Controller;
using Assets.Scripts.Billiards.Modules.Table.Cue;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.PracticeHistory;
using Assets.Scripts.Billiards.Modules.Tutorial;
using Assets.Scripts.Billiards.App.Logic.Models;
using Assets.Scripts.Common.Helpers;
using Gamedesire.SGS.Applogic;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Billiards.Tests
{
	public class TableTests
	{
		// A returning guest (the tutorial done on this device) logged in and connected (as in StartTests), in the lobby
		// that game_state_load (or that state, with the lobby controller) leads to, with what the preloader and load_config give;
		// or logged in another way
		internal static Game LoggedIn(string state = null, System.Action<Game> logIn = null)
		{
			var game = new Game();
			// TutorialFinished is stored before login so that the state load leads to the lobby
			// rather than to the tutorial.
			PlayerPrefs.SetInt("TutorialFinished", 1);
			if (logIn == null) game.LogInAsGuest();
			else logIn(game);
			// load_config goes in before game_state_load; with a custom state, the lobby
			// controller is also added before the state arrives.
			game.Feed("gamestate", "load_config", LoadConfig);
			if (state != null) SocialTests.Add<Assets.Scripts.Billiards.Modules.Lobby.LobbyController>(game, "Lobby");
			game.Feed("gamestate", "game_state_load", state ?? "{" + SocialTests.PlayerInfo + "}");
			// Everything below is set after the lobby is reached, so it overrides what the state
			// load put into the models: CUE_1 exists in the shop and is active, and Galsaro is
			// 100.
			Assert.True(game.RunUntil(() => game.Get<AppStateModel>().FSM.CurrentState == AppStates.GAME_SELECT));
			game.Get<SoundSystem>().Init();
			game.Get<ShopModel>().cueShopItemsModel.Add(new ShopCueItemVO { Id = "CUE_1" });
			var player = game.Get<PlayerGamestateModel>();
			player.PlayerInventoryModel.ActiveCue = "CUE_1";
			player.PlayerInventoryModel.Galsaro.Value = 100;
			foreach (GameTypes type in new[] { GameTypes.Billiard8, GameTypes.Billiard9, GameTypes.Billiard8UK, GameTypes.Snooker })
			{
				// Xp 150 at level 2 in all four games is the base for the xp checks: the results
				// test adds 60 to reach 210, which with xp_required [0,100,200,400] passes 200 and
				// gives level 3.
				player.GameStatisticsModel[type] = new GameStatisticsModel { Xp = 150, Level = 2 };
			}
			return game;
		}

		// load_config with the four games, each with table 1 (cost 10) and cup 1 (cost 50)
		internal static readonly string LoadConfig = "{\"payments_items\":[],\"cue_items\":[],\"scratch_rewards\":[],\"games\":[" +
			string.Join(",", new[] { "pool8", "pool9", "blackball", "snooker" }.Select(id => "{\"game_id\":\"" + id +
			"\",\"xp_required\":[0,100,200,400],\"tables\":[" + Config + "],\"cups\":[" + Config.Replace("\"cost\":10", "\"cost\":50") + "]}")) + "]}";

		/// <summary>
		/// One table or cup config with prize 18 and cost 10. LoadConfig makes the cup variant by
		/// replacing "\"cost\":10" with 50, so the text must match exactly; the next-opponent test
		/// relies on the cost 10 for its checks at 9 and 10 Galsaro.
		/// </summary>
		const string Config = "{\"id\":1,\"sub_type\":0,\"prize\":18,\"rank\":0,\"turn\":30,\"cost\":10,\"table_time\":0,\"tricks_allowed\":true," +
			"\"pocket_declaration\":false,\"constant_pocket_declaration\":false,\"show_ruler\":false,\"xp_needed\":0,\"level_needed\":0}";

		internal static void Set(object target, string field, object value)
		{
			// The field is looked up on the runtime type, public or not; a private field declared
			// on a base class is not found this way, and a wrong name gives null, so SetValue
			// fails.
			target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);
		}

		// Prefabs are assets (Resources.Load), not live objects; so are their parts
		internal static GameObject Prefab(string path, params System.Type[] components)
		{
			var prefab = Resources.Load<GameObject>(path);
			foreach (var type in components)
			{
				// Components are added to the asset itself, so instances made from it later have
				// them.
				prefab.AddComponent(type);
			}
			return prefab;
		}

		internal static GameObject Part(GameObject parent, string name, params System.Type[] components)
		{
			// The part's resource path is "Test/<parent name>/<name>", so nested parts follow the
			// name of the part they sit in.
			var part = Prefab("Test/" + parent.name + "/" + name, components);
			part.transform.SetParent(parent.transform);
			return part;
		}

		static GameObject Named(GameObject parent, string name, params System.Type[] components)
		{
			var part = Part(parent, name, components);
			// Named parts also get a DynamicBinder with SerializeParentGameObject set; "Main
			// Camera", made this way, is later fetched from the table binder by that name.
			Set(part.AddComponent<DynamicBinder>(), "SerializeParentGameObject", true);
			return part;
		}

		static void Cue(GameObject scene, string name)
		{
			// Both pivots point at the cue object itself; the cue also gets a Graphics part for
			// its changer and a PowerShot part.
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
			// GlobalServices is instantiated, and CrossContext is set on the copy before it is
			// parented under Boot and bound.
			var pool = Object.Instantiate(Prefab("Prefabs/GlobalServices", typeof(DynamicBinder), typeof(Assets.Scripts.Billiards.Modules.PoolGlobal)));
			Set(pool.GetComponent<DynamicBinder>(), "CrossContext", true);
			pool.transform.SetParent(game.Boot.transform);
			GameObjectHelper.BindInstances(pool);
			// Prefabs that the table spawns while running get their controllers here.
			Prefab("Prefabs/Table/Shared/PulsingBallHighlight", typeof(PulsingBallHighlightController));
			Prefab("Prefabs/Table/Multiplayer/9Ball/HelpIconNextBall", typeof(Assets.Scripts.Billiards.Modules.Table.Multiplayer.NineBall.HelpIconNextBallController));
			Prefab("Prefabs/Table/Tutorial/RadialWave", typeof(Assets.Scripts.Billiards.Modules.Tutorial.RadialWave));
			// The scene comes from the given path, so each kind of table has its own; both cues
			// are built into it.
			var scene = Prefab(path, typeof(AnimationBetweenScene), typeof(SharedTableController), typeof(SimulationUpdater));
			Cue(scene, "Cue");
			Cue(scene, "SecondCue");
			// the area that takes a tap on the table (the table's size on the screen: the physics stand-in's, scaled by the
			// balls' spawner) and the camera that maps it; the ghost ball, a ball's size
			var aim = Named(scene, "AimArea", typeof(AimingController), typeof(PreciseAimingController), typeof(BoxCollider2D));
			aim.GetComponent<BoxCollider2D>().size = new Vector2(13.27f, 6.63f);
			Set(aim.GetComponent<AimingController>(), "TableBounds", aim.GetComponent<BoxCollider2D>());
			Set(aim.GetComponent<AimingController>(), "preciseAimingController", aim.GetComponent<PreciseAimingController>());
			Named(scene, "Main Camera", typeof(Camera));
			var ghost = Part(scene, "GhostBall", typeof(GhostBallView), typeof(CircleCollider2D));
			ghost.GetComponent<CircleCollider2D>().radius = 0.19f;
			Set(ghost.GetComponent<GhostBallView>(), "circleCollider", ghost.GetComponent<CircleCollider2D>());
			Named(scene, "DragBaseArea", typeof(DragArea));
			Named(scene, "DragArea", typeof(DragArea));
			var spawner = Named(scene, "BallsContainer", typeof(BallsSpawner)).GetComponent<BallsSpawner>();
			// Both ball prefabs rotate themselves, since ToRotate is the ball object, and only the
			// white one gets WhiteBallController.
			foreach (var field in new[] { "BallPrefab", "WhiteBallPrefab" })
			{
				var ball = Prefab("Test/" + field, typeof(BallController), typeof(MeshRenderer), typeof(CircleCollider2D));
				ball.GetComponent<BallController>().ToRotate = ball;
				if (field == "WhiteBallPrefab") ball.AddComponent<WhiteBallController>();
				Set(spawner, field, ball);
			}
		}

		internal static void BuildMultiplayerTable(Game game)
		{
			// The connection prefab's context is typed MULTIPLAYER, and its scene is built from
			// its own path.
			var root = Prefab("Prefabs/Table/Multiplayer/MultiplayerTableConnection", typeof(TableContextView), typeof(MultiplayerTableController));
			root.GetComponent<TableContextView>().type = TypeOfGame.MULTIPLAYER;
			BuildTableScene(game, "Prefabs/Table/Multiplayer/MultiplayerTableScene");
		}

		// The modal window prefabs, placed as CreateModalWindowPreloaderTask places them
		internal static void BuildModalWindows(Game game)
		{
			var constructor = Prefab("Prefabs/Windows/ModalWindowConstructor", typeof(DynamicBinder), typeof(ModalWindowConstructor));
			var window = Prefab("Prefabs/Windows/ModalWindow", typeof(ModalWindowController));
			// The modal window is its own dialogue transform, and the constructor receives the
			// window and the expand panel prefabs as transforms.
			Set(window.GetComponent<ModalWindowController>(), "DialogueWindow", window.transform);
			Set(constructor.GetComponent<ModalWindowConstructor>(), "ModalWindowPrefab", window.transform);
			Set(constructor.GetComponent<ModalWindowConstructor>(), "ExpandPanelPrefab", Prefab("Prefabs/Windows/ExpandPanel").transform);
			Prefab("Prefabs/Windows/TitleDialogueText", typeof(Text), typeof(VocabularyTextSetter));
			// Each option button carries a Label part with Text and VocabularyTextSetter: Answer
			// finds buttons by that label's IDS, and SocialTests.PressModal finds them by the RED,
			// GREEN or BLUE name.
			foreach (var option in new[] { "RED", "GREEN", "BLUE" })
			{
				Part(Prefab("Prefabs/Windows/Buttons/" + option, typeof(Button), typeof(ModalDialogWindowButtonController)), "Label", typeof(Text), typeof(VocabularyTextSetter));
			}
			// CrossContext is set on the prefab before instantiating, so the copy has it; the copy
			// is then parented under Boot and bound like GlobalServices.
			Set(constructor.GetComponent<DynamicBinder>(), "CrossContext", true);
			var instance = Object.Instantiate(constructor);
			instance.transform.SetParent(game.Boot.transform);
			GameObjectHelper.BindInstances(instance);
		}

		// The texts of the top window
		internal static string[] Texts(Game game)
		{
			var top = game.Get<WindowManagerModel>().Top;
			// With no window open it returns an empty array, so a following Assert.Contains fails
			// on the IDS instead of throwing.
			return top == null ? new string[0] : top.Content.GetComponentsInChildren<VocabularyTextSetter>().Select(t => t.IDS).ToArray();
		}

		// Clicks the top window's button with that text
		internal static void Answer(Game game, string ids)
		{
			// Single requires exactly one button with that IDS, and the two frames let the window
			// react to the click.
			game.Get<WindowManagerModel>().Top.Content.GetComponentsInChildren<Button>()
				.Single(b => b.GetComponentInChildren<VocabularyTextSetter>().IDS == ids).onClick.Invoke();
			game.Run(2);
		}

		/// <summary>
		/// Keys of the logic_status message; LogicStatus sends each one, with 0 for any key it is
		/// not given.
		/// </summary>
		static readonly string[] LogicFields = { "game_id", "game_move_id", "player_balls_0", "player_balls_1", "select_hole", "selected_hole_id",
			"points_0", "points_break_0", "points_1", "points_break_1", "selected_ball_id", "select_ball", "play_color_ball", "lower_ball_id",
			"last_move_was_select_ball", "white_in_hand", "event", "event_side", "can_push_out", "push_out", "question", "repeat_shot_locked",
			"free_ball", "nominated_ball_id" };

		static string LogicStatus(params object[] set)
		{
			// Takes key/value pairs: LogicStatus("game_id", 12, "white_in_hand", 1) gives game_id
			// 12 and white_in_hand 1, with every other field 0. Values go in unquoted, so only
			// numbers fit, and both maps are [0].
			var values = LogicFields.ToDictionary(f => f, f => "0");
			for (int i = 0; i < set.Length; i += 2)
			{
				values[(string)set[i]] = set[i + 1].ToString();
			}
			return "{" + string.Join(",", values.Select(v => "\"" + v.Key + "\":" + v.Value)) + ",\"touching_ball_map\":[0],\"final_can_nominate_ball_map\":[0]}";
		}

		/// <summary>
		/// Opponent 8, Bob, at table.5 with xp 120; Turn(game, 8) gives him the move.
		/// </summary>
		internal const string FoundGame = "{\"status\":\"success\",\"opponent_id\":8,\"location_id\":\"table.5\",\"opponent_name\":\"Bob\"," +
			"\"opponent_img_url\":\"\",\"opponent_xp\":120,\"opponent_country\":\"DE\"}";

		// The player clicks the game, quick match and stake 1 in the lobby
		internal static AppStateModel ToMatching(Game game, GameTypes type)
		{
			var app = LobbyTests.ToStakes(game, type, "QuickCard");
			LobbyTests.Click("StakeCard(Clone)");
			return app;
		}

		// Matchmaking finds opponent 8 at stake 1, the lobby opens the table and the server starts the game
		internal static IInjectionBinder Match(Game game, GameTypes type)
		{
			// The table prefab is prepared before the lobby's clicks would instantiate it.
			BuildMultiplayerTable(game);
			ToMatching(game, type);
			return Found(game);
		}

		static IInjectionBinder Found(Game game)
		{
			// Forty frames let the table open before game_start. The two balls start at x -0.5 and
			// 0.5, and the shot tests check that ball 0 has left -0.5.
			game.Feed("gamestate", "find_game", FoundGame);
			game.Run(40);
			game.Feed("table", "game_start", "{\"player_side\":0}");
			game.Feed("table", "ball_positions", "{\"game_move_id\":1,\"balls\":[{\"x\":-0.5,\"y\":0,\"on_table\":1},{\"x\":0.5,\"y\":0,\"on_table\":1}]}");
			// The new table's context is cast to MVCSContext to reach its injection binder.
			return ((MVCSContext)GameObject.Find("MultiplayerTableConnection(Clone)").GetComponent<TableContextView>().context).injectionBinder;
		}

		// The single-player or tutorial table prefab (its scene, and the spawner that sets up the rack); the lobby opens it
		// when the player clicks that game's card and the mode card
		internal static IInjectionBinder OpenTable(Game game, string path, TypeOfGame type, GameTypes gameType, string modeCard)
		{
			BuildTable(game, path, type);
			LobbyTests.ToStakes(game, gameType, modeCard);
			return Opened(game);
		}

		static GameObject BuildTable(Game game, string path, TypeOfGame type)
		{
			// The Start part carries the spawner and the single-player initializer; one frame runs
			// before the root is returned.
			var root = Prefab(path, typeof(TableContextView));
			root.GetComponent<TableContextView>().type = type;
			Part(root, "Start", typeof(PrefabSpawner), typeof(InitializerSingelPlayer));
			BuildTableScene(game, path);
			game.Run(1);
			return root;
		}

		static IInjectionBinder Opened(Game game)
		{
			// 110 frames let the lobby open the table; FindObjectOfType takes the first table
			// context, so only one should exist.
			game.Run(110);
			return ((MVCSContext)Object.FindObjectOfType<TableContextView>().context).injectionBinder;
		}

		// A view of the table scene, joined to the table's context
		static T View<T>(Game game) where T : MonoBehaviour
		{
			return (T)View(typeof(T));
		}

		static Component View(System.Type type)
		{
			// The view is placed under the table's context view, and the caller fills in whatever
			// fields the view needs afterwards.
			var view = new GameObject(type.Name);
			view.transform.SetParent(Object.FindObjectOfType<TableContextView>().transform);
			return view.AddComponent(type);
		}

		// The strength meter (an internal class) as the table's prefab carries it, handed out by the pool: the player drags
		// its slider, which sets the force (CurrentProgress), and lets go (PerformShot)
		static void Shoot(Game game)
		{
			// The meter type is looked up by full name in the table assembly. The listener is
			// attached after StartAfterPool and ten frames, but before the slider is set to 0.6,
			// so that CurrentProgress records that force for PerformShot.
			var meter = View(typeof(CueModel).Assembly.GetType("Assets.Scripts.Billiards.Modules.Table.StrengthMetter.StrengthMetterController"));
			var slider = meter.gameObject.AddComponent<Slider>();
			Set(meter, "slider", slider);
			Set(meter, "limitLine", new GameObject("LimitLine").AddComponent<Slider>());
			game.Run(1);
			System.Action<string> call = method => meter.GetType().GetMethod(method).Invoke(meter, null);
			call("StartAfterPool");
			game.Run(10);
			slider.onValueChanged.AddListener(value => call("CurrentProgress"));
			slider.value = 0.6f;
			call("PerformShot");
		}

		static void Turn(Game game, int player)
		{
			// current_player is a user id: 77 is the logged-in player and 8 the opponent from
			// FoundGame.
			game.Feed("table", "status", "{\"current_player\":" + player + ",\"move_mode\":2,\"last_move_start_time\":1000,\"server_current_time\":1000}");
		}

		/// <summary>
		/// A use_trick answer whose player_info has two tricks left, which the power-up test reads
		/// back as PowerUps.
		/// </summary>
		const string PlayerInfo = "{\"player_info\":{\"active_cue\":\"CUE_1\",\"active_table_items\":{\"active_cloth\":\"\",\"active_frame\":\"\",\"active_print\":\"\"," +
			"\"active_set\":\"\"},\"coins\":500,\"gift_points\":5,\"scratch_cards_amount\":0,\"tricks\":2,\"balls_potted\":0,\"highest_break\":0," +
			"\"total_play_time\":0,\"total_won_coins\":0,\"last_coins_bonus_awarded_timestamp\":0,\"games_played\":0}}";

		[Fact]
		public void AMatchStartsTakesTheTurnAndTheLogicFromTheServerAndSendsTheShot()
		{
			using (var game = LoggedIn())
			{
				var table = Match(game, GameTypes.Billiard8);
				Assert.Equal(AppStates.PLAYING_GAME, game.Get<AppStateModel>().FSM.CurrentState);
				// Found fed two balls, so the engine holds two.
				Assert.Equal(2, table.GetInstance<PhysicsEngine>().Balls.Count);

				// On the player's own turn input is enabled, and white_in_hand 1 in the logic
				// status lets the white ball be dragged.
				Turn(game, 77);
				Assert.True(table.GetInstance<InputEnabledModel>().IsEnabled);
				game.Feed("table", "logic_status", LogicStatus("game_id", 12, "game_move_id", 3, "white_in_hand", 1));
				Assert.Equal(12, table.GetInstance<TableModel>().GameId);
				Assert.True(table.GetInstance<DragModel>().CanDrag.Value);

				Shoot(game);
				// The shot carries game_move_id 3 from the logic status; ball_logic is sent once
				// the simulation has run, by which time ball 0 has left -0.5.
				Assert.Contains("\"game_move_id\":3", game.Sent("table_cue_hit").Single().Json);
				Assert.True(game.RunUntil(() => game.Sent("ball_logic").Any()));
				Assert.NotEqual(-0.5, table.GetInstance<PhysicsEngine>().Balls[0].X, 3);
			}
		}

		[Fact]
		public void OnTheOpponentsTurnInputIsOffAndHisShotIsReplayed()
		{
			using (var game = LoggedIn())
			{
				var table = Match(game, GameTypes.Billiard8);
				Turn(game, 8);
				game.Feed("table", "logic_status", LogicStatus("game_id", 12, "game_move_id", 3, "white_in_hand", 1, "select_hole", 1));
				// On the opponent's turn, input, dragging and pocket selection all stay off, even
				// though select_hole is 1.
				Assert.False(table.GetInstance<InputEnabledModel>().IsEnabled);
				Assert.False(table.GetInstance<DragModel>().CanDrag.Value);
				Assert.False(table.GetInstance<PocketDeclarationModel>().SelectHole.Value);

				// The opponent's cue_position with hit 1 is replayed locally: it ends in
				// ball_logic, but no table_cue_hit is sent for it.
				game.Feed("table", "cue_position", "{\"game_move_id\":3,\"alpha\":0,\"ang\":0,\"force\":0.2,\"spin_force\":0.2,\"hit\":1}");
				Assert.True(game.RunUntil(() => game.Sent("ball_logic").Any()));
				Assert.NotEqual(-0.5, table.GetInstance<PhysicsEngine>().Balls[0].X, 3);
				Assert.Empty(game.Sent("table_cue_hit"));
			}
		}

		[Fact]
		public void APowerUpSpendsOneTrickAndLastsUntilTheNextTurn()
		{
			using (var game = LoggedIn())
			{
				var table = Match(game, GameTypes.Billiard8);
				Turn(game, 77);
				var trigger = View<Assets.Scripts.Billiards.Modules.Table.PowerUp.LaserSightTrigger>(game);
				game.Run(1);
				// A second activation while the first waits for the server sends nothing more.
				trigger.ActiveteLaserSight();
				trigger.ActiveteLaserSight();
				Assert.Single(game.Sent("use_trick"));

				var powerUps = table.GetInstance<PowerUpModel>();
				// The laser turns on only when the use_trick answer arrives, and that answer's
				// tricks value of 2 sets PowerUps; the opponent's next turn turns the laser off.
				Assert.False(powerUps.LaserSightActive.Value);
				game.Feed("gamestate", "use_trick", PlayerInfo);
				Assert.True(powerUps.LaserSightActive.Value);
				Assert.Equal(2, game.Get<PlayerGamestateModel>().PlayerInventoryModel.PowerUps.Value);
				Turn(game, 8);
				Assert.False(powerUps.LaserSightActive.Value);
			}
		}

		[Fact]
		public void ChatMessagesGoToTheOpponentAndHisShowInHisBubbleUnlessChatIsOff()
		{
			using (var game = LoggedIn())
			{
				var table = Match(game, GameTypes.Billiard8);
				var button = View<Assets.Scripts.Billiards.Modules.Table.Chat.SelectMessageButton>(game);
				Set(button, "Text", button.gameObject.AddComponent<VocabularyTextSetter>());
				button.MessageToSend = "IDS_CHAT_GOOD_LUCK";
				game.Run(1);
				button.OnClick();
				// The message goes out with sender 77 and the chosen IDS.
				Assert.Equal("{\"sender_id\":77,\"message_id\":\"IDS_CHAT_GOOD_LUCK\"}", game.Sent("chat_message").Single().Json);

				var bubble = View<Assets.Scripts.Billiards.Modules.Table.Chat.ChatBubbleView>(game);
				var text = new GameObject("Text").AddComponent<VocabularyTextSetter>();
				text.transform.SetParent(bubble.transform);
				Set(bubble, "textSetter", text);
				Set(bubble, "text", text.gameObject.AddComponent<Text>());
				Set(bubble, "backgroundImage", bubble.gameObject.AddComponent<Image>());
				Set(bubble, "toScale", bubble.transform);
				Set(bubble, "canvasGroup", bubble.gameObject.AddComponent<CanvasGroup>());
				var controller = bubble.gameObject.AddComponent<Assets.Scripts.Billiards.Modules.Table.Chat.ChatBubbleController>();
				Set(controller, "ChatBubbleView", bubble);
				// The bubble follows the opponent's avatar model taken from the table binder.
				controller.Model = table.GetInstance<Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation.PlayerInformationModel>("OpponentAvatarModel");
				game.Run(1);
				// StartAfterPool is called directly, after one frame.
				controller.StartAfterPool();

				// The opponent's message sets the bubble text; with chat off, the next message
				// leaves it unchanged.
				game.Feed("table", "chat_message", "{\"sender_id\":8,\"message_id\":\"IDS_CHAT_HELLO\"}");
				Assert.Equal("IDS_CHAT_HELLO", text.IDS);
				game.Get<Assets.Scripts.Billiards.Modules.Settings.SettingsModel>().ChatEnabled.Value = false;
				game.Feed("table", "chat_message", "{\"sender_id\":8,\"message_id\":\"IDS_CHAT_OOPS\"}");
				Assert.Equal("IDS_CHAT_HELLO", text.IDS);
			}
		}

		[Fact]
		public void TheBackButtonInAMatchAsksToConcedeAndConcedingTellsTheTable()
		{
			using (var game = LoggedIn())
			{
				BuildModalWindows(game);
				new GameObject("Back").AddComponent<AndroidBackButtonController>().transform.SetParent(game.Boot.transform);
				Match(game, GameTypes.Billiard8);
				// Back opens the surrender warning, and IDS_NO sends nothing.
				Back(game);
				Assert.Contains("IDS_SURRENDER_WARNING", Texts(game));
				Answer(game, "IDS_NO");
				Assert.Empty(game.Sent("surrender"));

				// With instant_concede overridden, IDS_YES sends surrender and returns the app to
				// the lobby.
				game.Get<FeaturesAvailabilityModel>().AddFeatureOverride("instant_concede", true);
				Back(game);
				Answer(game, "IDS_YES");
				Assert.Equal("{\"immediately\":0}", game.Sent("surrender").Single().Json);
				Assert.Equal(AppStates.GAME_SELECT, game.Get<AppStateModel>().FSM.CurrentState);
			}
		}

		internal static void Back(Game game)
		{
			// Escape stays in KeysUp for exactly one frame and is then cleared so the next frames
			// do not see it again; two more frames let the reaction finish.
			Input.KeysUp.Add(KeyCode.Escape);
			game.Run(1);
			Input.KeysUp.Clear();
			game.Run(2);
		}

		[Fact]
		public void TheResultsEndTheMatchWithTheirScreenAndXpAndARematchPlaysAgain()
		{
			using (var game = LoggedIn())
			{
				var table = Match(game, GameTypes.Billiard8);
				var app = game.Get<AppStateModel>();
				// Stats are keyed by player id, and resigned 1 on player 8 marks the opponent as
				// having conceded.
				game.Feed("table", "results", "{\"winner_id\":77,\"stats\":{\"77\":{\"balls_potted\":7,\"faults_count\":1},\"8\":{\"balls_potted\":3,\"resigned\":1}}}");
				game.Run(60);
				var results = table.GetInstance<GameResultsModel>();
				Assert.Equal(AppStates.GAME_RESULTS, app.FSM.CurrentState);
				Assert.True(results.PlayerResultsModel.IsWinner);
				Assert.Equal(7, results.PlayerResultsModel.BallsPocketed);
				Assert.True(results.OpponentResultsModel.PlayerConceded);
				Assert.Equal(Window.RESULT_SCREEN, game.Get<WindowManagerModel>().GetCurrentWindow());

				// 150 + 60 = 210 xp, which passes 200 in xp_required and so gives level 3.
				game.Feed("gamestate", "gs_game_results", "{\"xp_gained\":60,\"xp_gained_opponent\":10}");
				var me = table.GetInstance<Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation.PlayerInformationModel>("PlayerAvatarModel");
				Assert.Equal(210, me.Xp.Value);
				Assert.Equal(3, me.Level.Value);

				var rematch = View<Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen.RematchButton>(game);
				var label = new GameObject("Label");
				label.transform.SetParent(rematch.transform);
				Set(rematch, "ButtonText", label.AddComponent<Text>());
				Set(rematch, "ButtonTextSetter", label.AddComponent<VocabularyTextSetter>());
				Set(rematch, "icon", rematch.gameObject.AddComponent<Image>());
				game.Run(1);
				// One rematch request is sent, and a Success answer returns the app to
				// PLAYING_GAME with every window closed.
				rematch.OnClick();
				Assert.Single(game.Sent("rematch"));
				game.Feed("table", "rematch", "{\"status\":\"Success\"}");
				Assert.Equal(AppStates.PLAYING_GAME, app.FSM.CurrentState);
				Assert.Equal(0, game.Get<WindowManagerModel>().Count);
			}
		}

		[Fact]
		public void TheNextOpponentButtonSearchesAgainOnlyWithCoinsForTheStake()
		{
			using (var game = LoggedIn())
			{
				BuildModalWindows(game);
				ShopTests.BuildShopScene(game);
				Match(game, GameTypes.Billiard8);
				game.Feed("table", "results", "{\"winner_id\":8,\"stats\":{}}");
				game.Run(30);
				var next = View<Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen.NextOpponentButtonController>(game);
				game.Run(1);
				var coins = game.Get<PlayerGamestateModel>().PlayerInventoryModel.Galsaro;
				// The stake costs 10. With 9, the click sends no find_game, leaving only Match's
				// one, and the app stays on the results; with 10, a second find_game goes out and
				// the app moves to MATCHING_PLAYERS.
				coins.Value = 9;
				next.OnClick();
				Assert.Single(game.Sent("find_game"));
				Assert.Equal(AppStates.GAME_RESULTS, game.Get<AppStateModel>().FSM.CurrentState);
				coins.Value = 10;
				next.OnClick();
				Assert.Equal(2, game.Sent("find_game").Count);
				Assert.Equal(AppStates.MATCHING_PLAYERS, game.Get<AppStateModel>().FSM.CurrentState);
				game.Run(5);
				// Found starts the new match, and Single confirms that only one table context
				// remains.
				Found(game);
				Assert.Equal(AppStates.PLAYING_GAME, game.Get<AppStateModel>().FSM.CurrentState);
				Assert.Single(Object.FindObjectsOfType<TableContextView>());
			}
		}

		[Fact]
		public void AfterAFinishedMatchAndTheBackKeyTheStakeCardStartsTheNextMatchOnANewTable()
		{
			using (var game = LoggedIn())
			{
				BuildModalWindows(game);
				new GameObject("Back").AddComponent<AndroidBackButtonController>().transform.SetParent(game.Boot.transform);
				Match(game, GameTypes.Billiard8);
				var old = GameObject.Find("MultiplayerTableConnection(Clone)");
				game.Feed("table", "results", "{\"winner_id\":77,\"stats\":{}}");
				game.Run(60);
				// Back after the results returns to GAME_MODE_SELECT, disconnects the table
				// service and closes every window.
				Back(game);
				Assert.Equal(AppStates.GAME_MODE_SELECT, game.Get<AppStateModel>().FSM.CurrentState);
				// == is used because UnityEngine.Object's equality treats a destroyed object as
				// null, which Assert.Null would not.
				Assert.True(old == null);
				Assert.Equal(SimpleConnectionStatuses.Disconnected, game.Get<LogicConnectionStatusModel>().TableServiceConnectionStatus);
				Assert.Equal(0, game.Get<WindowManagerModel>().Count);

				// The quick card and the stake card are clicked again with frames in between for
				// the lobby's transitions, and the new match opens a new table.
				game.Run(30);
				LobbyTests.Click("QuickCard(Clone)");
				game.Run(60);
				LobbyTests.Click("StakeCard(Clone)");
				Found(game);
				Assert.Equal(AppStates.PLAYING_GAME, game.Get<AppStateModel>().FSM.CurrentState);
				Assert.NotNull(GameObject.Find("MultiplayerTableConnection(Clone)"));
			}
		}

		[Fact]
		public void PracticeSetsUpTheRackAndPlaysShotsWithoutTheServer()
		{
			using (var game = LoggedIn())
			{
				// Records the client's send count, which the practice game must leave unchanged.
				int sent = Gamedesire.SGS.SocialClientWrapper.Sent.Count;
				var table = OpenTable(game, "Prefabs/Table/SinglePlayer/SinglePlayerTableConnection", TypeOfGame.SINGLE_PLAYER, GameTypes.Billiard9, "PracticeCard");
				var input = table.GetInstance<InputEnabledModel>();
				// A 9-ball rack has ten balls, counting the white.
				Assert.Equal(10, table.GetInstance<PhysicsEngine>().Balls.Count);
				Assert.True(input.IsEnabled);

				Shoot(game);
				// Input turns off while the balls roll and back on when they stop; by then the
				// white has left its starting x of -0.495.
				Assert.True(game.RunUntil(() => !input.IsEnabled));
				Assert.True(game.RunUntil(() => input.IsEnabled));
				Assert.NotEqual(-0.495, table.GetInstance<PhysicsEngine>().Balls[0].X, 3);
				Assert.Equal(sent, Gamedesire.SGS.SocialClientWrapper.Sent.Count);
			}
		}

		[Fact]
		public void InPracticeABallMovedAfterAnUndoIsWhereTheNextUndoPutsItBack()
		{
			using (var game = LoggedIn())
			{
				var table = OpenTable(game, "Prefabs/Table/SinglePlayer/SinglePlayerTableConnection", TypeOfGame.SINGLE_PLAYER, GameTypes.Billiard9, "PracticeCard");
				var white = table.GetInstance<PhysicsEngine>().Balls[0];
				// the history's buttons and the drop area as the table's prefab carries them; the white ball's input, handed
				// out by the pool, and the controller that drags it
				var history = View<PracticeHistoryController>(game);
				foreach (var name in new[] { "resetButton", "undoButton", "playButton", "forwardButton" })
				{
					var button = Part(history.gameObject, name, typeof(Button), typeof(PracticeHistoryButton)).GetComponent<PracticeHistoryButton>();
					button.Button = button.GetComponent<Button>();
					Set(history, name, button);
				}
				// DragArea gets a collider the same size as AimArea's.
				GameObject.Find("DragArea").AddComponent<BoxCollider2D>().size = new Vector2(13.27f, 6.63f);
				// The white ball, id 0, gets a poolable behaviour and an input controller, with
				// its own circle as the input's collider.
				var ball = Object.FindObjectsOfType<BallController>().Single(b => b.Model.Id == 0);
				ball.gameObject.AddComponent<Assets.Scripts.Billiards.Modules.PoolableBehaviour>();
				var input = ball.gameObject.AddComponent<InputController>();
				Set(input, "myCollider", ball.GetComponent<CircleCollider2D>());
				View<DragBallsController>(game);
				game.Run(1);
				history.StartAfterPool();
				input.StartAfterPool();

				Shoot(game);
				Assert.True(game.RunUntil(() => history.undoButton.Button.interactable));
				history.undoButton.Button.onClick.Invoke();
				game.Run(30);

				// the player drags the white ball to another place on the table
				var camera = table.GetInstance<GameObject>("Main Camera").GetComponent<Camera>();
				// The mouse is pressed on the ball's screen point for one frame, moved one unit
				// left and one up, then released, each step in its own frame.
				Input.mousePosition = camera.WorldToScreenPoint(ball.transform.position);
				Input.MouseButtonsDown.Add(0);
				game.Run(1);
				Input.MouseButtonsDown.Clear();
				Input.mousePosition = camera.WorldToScreenPoint(ball.transform.position + new Vector3(-1f, 1f, 0f));
				game.Run(1);
				Input.MouseButtonsUp.Add(0);
				game.Run(1);
				Input.MouseButtonsUp.Clear();
				// The moved position is kept: after another shot, undo must return the white
				// there, not to where the first undo put it.
				double movedX = white.X, movedY = white.Y;
				Assert.NotEqual(-0.495, movedX, 3);
				Assert.True(game.RunUntil(() => table.GetInstance<InputEnabledModel>().IsEnabled));
				Shoot(game);
				Assert.True(game.RunUntil(() => history.undoButton.Button.interactable));
				history.undoButton.Button.onClick.Invoke();
				Assert.Equal(movedX, white.X, 3);
				Assert.Equal(movedY, white.Y, 3);
			}
		}

		const string Tutorial = "Prefabs/Table/Tutorial/TutorialTableConnection";

		// The tutorial prefab's own parts: the factory that builds the steps, the engine that runs them, the overlay and the step indicators
		static void BuildTutorial(GameObject root)
		{
			var tutorial = Part(root, "Tutorial", typeof(TutorialEngine), typeof(TutorialFactory));
			var factory = tutorial.GetComponent<TutorialFactory>();
			Set(factory, "TutorialEngine", tutorial.GetComponent<TutorialEngine>());
			Set(factory, "fadeOverlay", Part(tutorial, "Overlay", typeof(Image)).GetComponent<Image>());
			// Five step indicators start inactive, and the third holds the tap indicator.
			var indicators = Enumerable.Range(0, 5).Select(i => Part(tutorial, "Indicator" + i, typeof(HierarchyTinter))).ToList();
			indicators.ForEach(indicator => indicator.SetActive(false));
			Part(indicators[2], "Tap", typeof(TapIndicator));
			Set(factory, "tutorialStepIndicators", indicators);
			Set(factory, "thirdStepTappingPosition", Part(tutorial, "TapPosition").transform);
		}

		[Fact]
		public void ThePoolTutorialCardStartsTheTutorialAndATapOnTheBallToPotEndsItsFirstStep()
		{
			using (var game = LoggedIn())
			{
				BuildTutorial(BuildTable(game, Tutorial, TypeOfGame.TUTORIAL));
				var app = LobbyTests.ToStakes(game, GameTypes.Billiard8, "TutorialCard");
				var table = Opened(game);
				var engine = Object.FindObjectOfType<TutorialEngine>();
				var model = table.GetInstance<ITableTutorialModel>();
				// The tutorial starts at step 0 with ball 8 to pot, and only balls 0 and 8 are
				// above the table.
				Assert.Equal(AppStates.TUTORIAL, app.FSM.CurrentState);
				Assert.True(game.Get<AppTutorialModel>().TutorialReady);
				Assert.Equal(0, engine.CurrentStepIndex);
				Assert.Equal(0, model.TutorialStep.Value);
				Assert.Equal(8, model.CurrentBallToPot);
				Assert.Equal(new[] { 0, 8 }, table.GetInstance<PhysicsEngine>().Balls.Where(b => !b.IsUnderTable).Select(b => b.Id));

				// No step is finished yet, so LastFinishedStep is -1.
				Assert.Equal(-1, game.Get<AppTutorialModel>().LastFinishedStep);

				// The player taps ball 8 on the table (the pool hands the aim area out): the cue turns to it, the ghost ball
				// hits it and the first step ends; the second, potting it, begins and the first is saved as done
				Object.FindObjectOfType<AimingController>().StartAfterPool();
				// The mouse goes to ball 8's screen point through the table's camera and is
				// pressed and released in consecutive frames.
				Input.mousePosition = table.GetInstance<GameObject>("Main Camera").GetComponent<Camera>().WorldToScreenPoint(Object.FindObjectsOfType<BallController>().Single(b => b.Model.Id == 8).transform.position);
				Input.MouseButtonsDown.Add(0);
				game.Run(1);
				Input.MouseButtonsDown.Clear();
				Input.MouseButtonsUp.Add(0);
				game.Run(1);
				Input.MouseButtonsUp.Clear();
				Assert.True(game.RunUntil(() => engine.CurrentStepIndex == 1));
				Assert.Equal(1, model.TutorialStep.Value);
				// Step 0 is now recorded as finished.
				Assert.Equal(0, game.Get<AppTutorialModel>().LastFinishedStep);
			}
		}

		[Fact]
		public void TheBackButtonOffersToSkipTheTutorial()
		{
			using (var game = LoggedIn())
			{
				BuildModalWindows(game);
				new GameObject("Back").AddComponent<AndroidBackButtonController>().transform.SetParent(game.Boot.transform);
				OpenTable(game, Tutorial, TypeOfGame.TUTORIAL, GameTypes.Billiard8, "TutorialCard");
				var app = game.Get<AppStateModel>();
				// Back offers to skip the tutorial; IDS_OK returns to the lobby and clears
				// TutorialReady.
				Back(game);
				Assert.Contains("IDS_QUESTION_SKIP_TUTORIAL", Texts(game));
				Answer(game, "IDS_OK");
				Assert.Equal(AppStates.GAME_SELECT, app.FSM.CurrentState);
				Assert.False(game.Get<AppTutorialModel>().TutorialReady);
			}
		}
	}
}
