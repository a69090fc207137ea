using System.Linq;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.TextFormaters;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Billiards.Modules.Rankings.Services;
using Assets.Scripts.Billiards.Modules.Rankings.View;
using Assets.Scripts.Common.Helpers;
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
	}
}
