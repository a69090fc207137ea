using System.Linq;
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules;
using Assets.Scripts.Billiards.Modules.Lobby;
using Assets.Scripts.Billiards.Modules.Lobby.Guest;
using Assets.Scripts.Billiards.Modules.Preloader.Tasks;
using Assets.Scripts.Billiards.Modules.Shop;
using Assets.Scripts.Billiards.Modules.Shop.BaseShop;
using Assets.Scripts.Billiards.Modules.Shop.Container;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Billiards.Tests
{
	public class ShopTests
	{
		const string Login = "{\"host\":\"127.0.0.1\",\"port\":\"4000\",\"user_id\":\"77\",\"sid\":\"s1\",\"group_id\":\"1\"," +
			"\"affiliate_id\":\"5\",\"use_count\":3,\"user_uid\":\"guest77\",\"country\":\"PL\"}";
		const string Config = "{\"payments_items\":[" +
			"{\"id\":1,\"item\":\"COINS_1\",\"item_in_game\":\"coins\",\"value\":1.99,\"preselect\":0,\"best_value\":0,\"quantity\":100,\"currency\":\"USD\",\"was_value\":0}," +
			"{\"id\":2,\"item\":\"COINS_2\",\"item_in_game\":\"coins\",\"value\":4.99,\"preselect\":1,\"best_value\":0,\"quantity\":300,\"currency\":\"USD\",\"was_value\":50}," +
			"{\"id\":3,\"item\":\"GOLD_1\",\"item_in_game\":\"gift_points\",\"value\":0.99,\"preselect\":0,\"best_value\":1,\"quantity\":20,\"currency\":\"USD\",\"was_value\":0}," +
			"{\"id\":4,\"item\":\"TRICKS_1\",\"item_in_game\":\"tricks\",\"value\":30,\"preselect\":0,\"best_value\":0,\"quantity\":5,\"currency\":\"gift_points\",\"was_value\":0}]," +
			"\"cue_items\":[{\"id\":\"CUE_2\",\"currency\":\"coins\",\"price\":100,\"power_bonus\":1,\"spin_bonus\":2,\"ruler_bonus\":3,\"extras\":\"pro\"}]}";

		static Game Connected()
		{
			var game = new Game();
			using (new WebSite(url => url.StartsWith("/guest/") ? Login : null))
			{
				var button = new GameObject("GuestLogin");
				button.AddComponent<Button>().image = button.AddComponent<Image>();
				button.AddComponent<GuestLoginButton>();
				button.transform.SetParent(game.Boot.transform);
				game.Run(2);
				button.GetComponent<GuestLoginButton>().OnClick();
				Assert.True(game.RunUntil(() => game.Sent("load_config").Any()));
			}
			game.Feed("gamestate", "load_config", Config);
			game.Run(3);
			return game;
		}

		// The shop scene as CreateShopPreloaderTask leaves it (bound as "ShopScene", its views started, then hidden):
		// a container whose galsaro tab holds the galsaro list
		static void BuildShopScene(Game game)
		{
			var pool = Object.Instantiate(TableTests.Prefab("Prefabs/GlobalServices", typeof(DynamicBinder), typeof(PoolGlobal)));
			pool.transform.SetParent(game.Boot.transform);
			GameObjectHelper.BindInstances(pool);
			var scene = new GameObject("ShopScene");
			var container = scene.AddComponent<ShopContainer>();
			var list = TableTests.Prefab("Test/Shop/GalsaroShop", typeof(GalsaroShopItemsList)).GetComponent<GalsaroShopItemsList>();
			var item = TableTests.Prefab("Test/Shop/GalsaroItem", typeof(IShopItem));
			TableTests.Set(list, "ItemPrefabNarrow", item);
			TableTests.Set(list, "ItemPrefabWide", item);
			TableTests.Set(container, "temporaryShops", new List<ShopContainerDefinition> { new ShopContainerDefinition { shopType = ShopType.GALSARO, shop = list.gameObject } });
			game.Context.injectionBinder.Bind<GameObject>().ToValue(scene).ToName("ShopScene");
			game.Run(1);
			scene.SetActive(false);
		}

		[Fact]
		public void TheShopButtonOpensTheShopOnTheGalsaroListFromTheConfig()
		{
			using (var game = Connected())
			{
				Debug.logger.logEnabled = true;
				BuildShopScene(game);
				var button = new GameObject("ShopButton");
				button.transform.SetParent(game.Boot.transform);
				var controller = button.AddComponent<ShopButtonController>();
				TableTests.Set(controller, "button", button.AddComponent<Button>());
				controller.ShopType = ShopType.GALSARO;
				game.Run(2);
				button.GetComponent<Button>().onClick.Invoke();
				game.Run(5);

				Assert.Equal(Window.SHOP, game.Get<WindowManagerModel>().CurrentActiveWindow());
				var c = Object.FindObjectOfType<ShopContainer>();
				System.Console.WriteLine("container " + (c != null) + " med " + (c != null && c.GetComponent<ShopContainerMediator>() != null) + " state " + game.Get<ShopStateModel>().GetShopState() + " active " + (c != null && c.gameObject.activeInHierarchy));
				var list = Object.FindObjectOfType<GalsaroShopItemsList>();
				Assert.Equal(new[] { "1", "2" }, list.items.Keys);
				Assert.Equal(3000u, game.Get<ShopModel>().galsaroShopItemsModel.Get("2").Quantity);
				Assert.Equal("CUE_2", game.Get<ShopModel>().cueShopItemsModel.ShopItems.Single().Id);
			}
		}
	}
}
