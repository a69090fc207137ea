using System.Linq;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.TextFormaters;
using Assets.Scripts.Billiards.Modules;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Billiards.Modules.Rankings.Services;
using Assets.Scripts.Billiards.Modules.Rankings.View;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Billiards.Tests
{
	public class SessionTests
	{
		[Fact]
		public void Explore()
		{
			using (var web = new WebSite(url => url.Contains("gamesdown") ? "{\"status\":\"inactive\"}" : url.Contains("mobileVersion") ? "{\"version\":\"2.6.5\",\"force\":\"0\",\"updateLink\":\"http:\\/\\/store\\/app\"}" : null))
			using (var game = new Game())
			{
				bool finished = false;
				game.Get<LoadingFinishedSignal>().AddListener(() => finished = true);
				TableTests.Prefab("Prefabs/GlobalServices", typeof(PoolGlobal));
				TableTests.Prefab("Prefabs/AssetManager/AssetsHolder", typeof(AssetPreloadHolder));
				TableTests.Prefab("Prefabs/PlayerProfile/PlayerProfile", typeof(Camera));
				TableTests.Prefab("Prefabs/Shop/ShopScene", typeof(Camera));
				TableTests.Prefab("Prefabs/Rankings/GlobalRankings", typeof(GlobalRankingsWindow));
				TableTests.Prefab("Prefabs/FriendsRankings/FriendsRanking", typeof(FriendsRankingWindow));
				var screen = new GameObject("LoadingScreen");
				var loader = new GameObject("Loader");
				loader.transform.SetParent(screen.transform);
				var preloader = screen.AddComponent<AssetPreloader>();
				TableTests.Set(preloader, "loaderGameObject", loader);
				TableTests.Set(preloader, "loadingBar", screen.AddComponent<Image>());
				TableTests.Set(preloader, "loadingText", loader.AddComponent<VocabularyTextSetter>());
				screen.transform.SetParent(game.Boot.transform);
				Assert.True(game.RunUntil(() => finished));
				System.Console.WriteLine(string.Join("\n", web.Requests));
			}
		}
	}
}
