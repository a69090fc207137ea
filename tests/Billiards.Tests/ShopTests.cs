using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.App.WindowManager.Controllers;
using Assets.Scripts.Billiards.Modules;
using Assets.Scripts.Billiards.Modules.Lobby;
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;
using Assets.Scripts.Billiards.Modules.Lobby.Guest;
using Assets.Scripts.Billiards.Modules.Scratch;
using Assets.Scripts.Billiards.Modules.Shop;
using Assets.Scripts.Billiards.Modules.Shop.BaseShop;
using Assets.Scripts.Billiards.Modules.Shop.Container;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Shop.ValueObjects;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Controllers;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Billiards.Tests
{
	public class ShopTests
	{
		const string Config = "{\"games\":[],\"scratch_rewards\":[100,200,500,1000,2500,5000],\"payments_items\":[" +
			"{\"id\":1,\"item\":\"COINS_1\",\"item_in_game\":\"coins\",\"value\":1.99,\"preselect\":0,\"best_value\":0,\"quantity\":100,\"currency\":\"USD\",\"was_value\":0}," +
			"{\"id\":2,\"item\":\"COINS_2\",\"item_in_game\":\"coins\",\"value\":4.99,\"preselect\":1,\"best_value\":0,\"quantity\":300,\"currency\":\"USD\",\"was_value\":50}," +
			"{\"id\":3,\"item\":\"GOLD_1\",\"item_in_game\":\"gift_points\",\"value\":0.99,\"preselect\":0,\"best_value\":1,\"quantity\":20,\"currency\":\"USD\",\"was_value\":0}," +
			"{\"id\":4,\"item\":\"TRICKS_1\",\"item_in_game\":\"tricks\",\"value\":30,\"preselect\":0,\"best_value\":0,\"quantity\":5,\"currency\":\"gift_points\",\"was_value\":0}]," +
			"\"cue_items\":[{\"id\":\"CUE_1\",\"currency\":\"coins\",\"price\":0,\"power_bonus\":0,\"spin_bonus\":0,\"ruler_bonus\":0}," +
			"{\"id\":\"CUE_2\",\"currency\":\"coins\",\"price\":100,\"power_bonus\":1,\"spin_bonus\":2,\"ruler_bonus\":3,\"extras\":\"pro\"}," +
			"{\"id\":\"CUE_3\",\"currency\":\"coins\",\"price\":500,\"power_bonus\":1,\"spin_bonus\":2,\"ruler_bonus\":3}]}";
		const string Sku = "com.gamedesire.poollivepro.coins_2";

		// A guest connected, with the config and the player's state loaded
		static Game Connected(int coins = 100, int gold = 50)
		{
			var game = new Game();
			game.LogInAsGuest();
			game.Get<AppTutorialModel>().FinishTutorial();
			game.Feed("gamestate", "load_config", Config);
			game.Feed("gamestate", "game_state_load", Player("CUE_1", coins, gold, 2, "CUE_1", "CUE_2").TrimEnd('}') +
				",\"features_override\":{\"special_offers\":1}}");
			return game;
		}

		static string Player(string activeCue, int coins, int gold, int tricks, params string[] cues)
		{
			return "{\"player_info\":{\"active_cue\":\"" + activeCue + "\",\"active_table_items\":{\"active_cloth\":\"c\",\"active_frame\":\"f\"," +
				"\"active_print\":\"p\",\"active_set\":\"s\"},\"coins\":" + coins + ",\"gift_points\":" + gold + ",\"scratch_cards_amount\":3," +
				"\"tricks\":" + tricks + ",\"balls_potted\":0,\"highest_break\":0,\"total_play_time\":0,\"total_won_coins\":0," +
				"\"last_coins_bonus_awarded_timestamp\":0,\"games_played\":1},\"player_cues\":[\"" + string.Join("\",\"", cues) + "\"]}";
		}

		static PlayerInventoryModel Inventory(Game game)
		{
			return game.Get<PlayerGamestateModel>().PlayerInventoryModel;
		}

		static ShopCueItemVO Cue(Game game, string id)
		{
			return game.Get<ShopModel>().cueShopItemsModel.Get(id);
		}

		static void Modals(Game game)
		{
			TableTests.BuildModalWindows(game);
			TableTests.Part(TableTests.Prefab("Prefabs/Windows/Buttons/GO_TO_SHOP", typeof(Button), typeof(ModalDialogWindowButtonController)),
				"Label", typeof(Text), typeof(VocabularyTextSetter));
			TableTests.Prefab("Prefabs/Windows/ContentDialogueText", typeof(Text), typeof(VocabularyTextSetter));
			game.Run(1);
		}

		// What the game logs while the action runs (the store's answers are only logged)
		static string Log(System.Action action)
		{
			var console = System.Console.Out;
			var log = new System.IO.StringWriter();
			System.Console.SetOut(log);
			Debug.logger.logEnabled = true;
			try { action(); }
			finally { Debug.logger.logEnabled = false; System.Console.SetOut(console); }
			return log.ToString();
		}

		// The shop scene as CreateShopPreloaderTask leaves it (bound as "ShopScene", its views started, then hidden):
		// a container whose galsaro tab holds the galsaro list
		internal static void BuildShopScene(Game game)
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
				Assert.Equal(new[] { "2", "1" }, Object.FindObjectOfType<GalsaroShopItemsList>().items.Keys);
				Assert.Equal(3000u, game.Get<ShopModel>().galsaroShopItemsModel.Get("2").Quantity);
				Assert.Equal(new[] { 0d, 1000d, 5000d }, game.Get<ShopModel>().cueShopItemsModel.ShopItems.Select(c => c.Price));
			}
		}

		[Fact]
		public void ARealMoneyPurchaseIsDeclinedByTheStoreAndGrantsNothing()
		{
			using (var game = Connected())
			using (var web = new WebSite(url => "{\"status\":\"OK\"}"))
			{
				StandInStore.Confirmed.Clear();
				string log = Log(() =>
				{
					game.Get<StartPaymentSignal>().Dispatch(game.Get<ShopModel>().galsaroShopItemsModel.Get("2"), PurchasePlaces.Shop);
					game.Run(10);
				});

				Assert.Contains("Purchase Failed: PaymentDeclined", log);
				Assert.Empty(StandInStore.Confirmed);
				Assert.DoesNotContain(web.Requests, url => url.StartsWith("/mobile/"));
				Assert.Equal(100, Inventory(game).Galsaro.Value);
			}
		}

		[Fact]
		public void AStoreReceiptIsConfirmedOnlyWhenThePaymentServerAcceptsIt()
		{
			bool valid = false;
			using (var game = Connected())
			using (var web = new WebSite(url => url.StartsWith("/mobile/google/billiards/") ? (valid ? "{\"status\":\"OK\"}" : "{\"status\":\"ERROR\"}") : null))
			{
				StandInStore.Confirmed.Clear();
				string receipt = "{\"Payload\":\"{\\\"json\\\":\\\"order1\\\",\\\"signature\\\":\\\"sig1\\\"}\"}";
				Assert.Equal(PurchaseProcessingResult.Pending, StandInStore.CompletePurchaseForTest(Sku, receipt));
				Assert.True(game.RunUntil(() => web.Requests.Count == 1));
				game.Run(10);
				Assert.Empty(StandInStore.Confirmed);

				valid = true;
				StandInStore.CompletePurchaseForTest(Sku, receipt);
				Assert.True(game.RunUntil(() => StandInStore.Confirmed.Contains(Sku)));
				game.Feed("gamestate", "coins_purchased", "{\"coins_added\":3000,\"item_id\":\"COINS_2\"}");
				Assert.Equal(3100, Inventory(game).Galsaro.Value);
			}
		}

		[Fact]
		public void AnItemIsBoughtWithGoldAfterConfirmation()
		{
			using (var game = Connected())
			{
				Modals(game);
				game.Get<ConfirmBuyInGameItemSignal>().Dispatch("TRICKS_1", PurchasePlaces.Shop);
				Assert.Contains("IDS_QUESTION_BUY_ITEM", TableTests.Texts(game));
				TableTests.Answer(game, "IDS_YES");

				Assert.Equal("{\"item\":\"TRICKS_1\",\"client_data\":{\"purchase_place\":\"shop\"}}", game.Sent("buy_item").Single().Json);
				game.Feed("gamestate", "buy_item", "{\"status\":\"ok\"}");
				game.Feed("gamestate", "tricks_purchased", "{\"player_info\":{\"tricks\":7,\"coins\":100,\"gift_points\":20}}");
				Assert.Equal(7, Inventory(game).PowerUps.Value);
				Assert.Equal(20, Inventory(game).Gold.Value);
			}
		}

		[Fact]
		public void ACueIsBoughtWithGalsaroAfterConfirmation()
		{
			using (var game = Connected(coins: 600))
			{
				Modals(game);
				var bought = new List<ActiveCuesVO>();
				game.Get<BoughtCueUpdatedSignal>().AddListener(bought.Add);
				game.Get<CueItemSelectedSignal>().Dispatch(Cue(game, "CUE_3"), PurchasePlaces.Shop);
				Assert.Contains("IDS_QUESTION_BUY_ITEM", TableTests.Texts(game));
				TableTests.Answer(game, "IDS_YES");

				Assert.Equal("{\"cue_id\":\"CUE_3\",\"paid_action\":1,\"client_data\":{\"purchase_place\":\"shop\"}}", game.Sent("buy_cue").Single().Json);
				game.Feed("gamestate", "buy_cue", Player("CUE_3", 50, 50, 2, "CUE_1", "CUE_2", "CUE_3"));
				Assert.Contains("CUE_3", Inventory(game).Cues);
				Assert.Equal("CUE_3", bought.Single().currentActiveCue.Id);
			}
		}

		[Fact]
		public void ShortOfGoldOrGalsaroTheWarningOffersTheShopAndNothingIsBought()
		{
			using (var game = Connected(coins: 40, gold: 10))
			{
				Modals(game);
				game.Get<ConfirmBuyInGameItemSignal>().Dispatch("TRICKS_1", PurchasePlaces.Shop);
				Assert.Contains("IDS_NO_GOLD_WARNING_HEADER", TableTests.Texts(game));
				TableTests.Answer(game, "IDS_NO");

				game.Get<CueItemSelectedSignal>().Dispatch(Cue(game, "CUE_3"), PurchasePlaces.Shop);
				Assert.Contains("IDS_NO_GALSARO_WARNING_HEADER", TableTests.Texts(game));
				Assert.Empty(game.Sent("buy_item"));
				Assert.Empty(game.Sent("buy_cue"));
			}
		}

		[Fact]
		public void AnOwnedCueIsActivatedAndTheActiveOneIsNotSelectedAgain()
		{
			using (var game = Connected())
			{
				var selected = new List<ActiveCuesVO>();
				game.Get<SelectedCueUpdatedSignal>().AddListener(selected.Add);
				game.Get<CueItemSelectedSignal>().Dispatch(Cue(game, "CUE_2"), PurchasePlaces.Player_Profile);
				Assert.Equal("{\"cue_id\":\"CUE_2\"}", game.Sent("select_cue").Single().Json);

				game.Feed("gamestate", "select_cue", Player("CUE_2", 100, 50, 2, "CUE_1", "CUE_2"));
				Assert.Equal("CUE_2", Inventory(game).ActiveCue);
				Assert.Equal("CUE_1", selected.Single().oldActiveCue.Id);
				Assert.Equal("CUE_2", selected.Single().currentActiveCue.Id);

				game.Get<CueItemSelectedSignal>().Dispatch(Cue(game, "CUE_2"), PurchasePlaces.Player_Profile);
				Assert.Single(game.Sent("select_cue"));
			}
		}

		[Fact]
		public void ShortOfGalsaroForTheNextMatchTheSmallestSufficientPackOrElseTheShopIsOffered()
		{
			using (var game = Connected(coins: 50))
			{
				Modals(game);
				game.Get<TableConnectionModel>().TableConfig = new TableConfigData { Cost = 200 };
				ShopItemBaseVO offered = null;
				game.Get<StartPaymentSignal>().AddListener((item, place) => offered = item);
				var next = new GameObject("NextOpponent");
				next.transform.SetParent(game.Boot.transform);
				next.AddComponent<NextOpponentButtonController>();
				game.Run(1);
				next.GetComponent<NextOpponentButtonController>().OnClick();
				Assert.Equal(Window.MODAL, game.Get<WindowManagerModel>().CurrentActiveWindow());

				game.Get<WindowManagerModel>().Top.Content.GetComponentsInChildren<ModalDialogWindowButtonController>()
					.Single(b => b.name.StartsWith("GREEN")).GetComponent<Button>().onClick.Invoke();
				game.Run(5);
				Assert.Equal("COINS_2", ((ShopItemVO)offered).Item);
				Assert.Equal(50, Inventory(game).Galsaro.Value);

				BuildShopScene(game);
				game.Get<TableConnectionModel>().TableConfig.Cost = 1000;
				next.GetComponent<NextOpponentButtonController>().OnClick();
				game.Run(5);
				Assert.Equal(Window.SHOP, game.Get<WindowManagerModel>().CurrentActiveWindow());
				Assert.Equal(ShopType.GALSARO, game.Get<ShopStateModel>().GetShopState());
			}
		}

		// The scratch window's card: nine fields, each a cover over a hidden symbol, and the reward icons the window hands on
		static GameObject ScratchCard(Game game)
		{
			var card = TableTests.Prefab("Test/ScratchCard", typeof(GridLayoutGroup), typeof(Scratch));
			for (int i = 0; i < 9; i++)
			{
				var field = TableTests.Part(card, "Field" + i, typeof(Image), typeof(ScratchMaskController), typeof(ScratchHiddenImage), typeof(ScratchRewardHighlighter));
				var mask = field.GetComponent<ScratchMaskController>();
				field.GetComponent<Image>().sprite = Resources.Load<Sprite>("Test/Cover");
				TableTests.Set(mask, "Foregorund", field.GetComponent<Image>());
				TableTests.Set(mask, "Material", Resources.Load<Material>("Test/Mask"));
				TableTests.Set(mask, "UpdateMaskMaterial", Resources.Load<Material>("Test/Mask"));
				TableTests.Set(mask, "ScratchCompletionPoints", new List<Vector2>());
			}
			card = Object.Instantiate(card, game.Boot.transform);
			card.GetComponent<Scratch>().RewardIcons = Enumerable.Range(0, 6).Select(i => Resources.Load<Sprite>("Test/Symbol" + i)).ToList();
			game.Run(1);
			return card;
		}

		[Fact]
		public void AScratchcardIsFetchedChargedOnTheFirstScratchAndAwarded()
		{
			using (var game = Connected())
			{
				var awarded = new List<ScratchcardAwardedSignalVO>();
				game.Get<ScratchcardAwardedSignal>().AddListener(awarded.Add);
				game.Get<ScratchcardShownSignal>().Dispatch();
				Assert.Single(game.Sent("get_scratch_card"));
				BuildShopScene(game);
				var card = ScratchCard(game);
				game.Feed("gamestate", "get_scratch_card", "{\"scratch_item_id\":2}");
				var scratch = game.Get<ScratchModel>();
				Assert.Equal(2, scratch.CurrentReward.Value);
				Assert.Equal(3, card.GetComponentsInChildren<ScratchRewardHighlighter>().Count(h => h.SymbolNumber == 2));

				var field = new GameObject("Field");
				field.transform.SetParent(game.Boot.transform);
				field.AddComponent<ScratchController>().SetScratchingStatus();
				Assert.Single(game.Sent("scratch_card_charged"));
				game.Feed("gamestate", "scratch_card_charged", "{\"status\":\"ok\"}");
				Assert.True(scratch.ScratchCharged);

				game.Get<ScratchcardScratchedSignal>().Dispatch();
				game.Get<ScratchcardShownSignal>().Dispatch();
				Assert.Single(game.Sent("get_scratch_card"));
				game.Feed("gamestate", "award_scratch_card_prize", "{\"status\":\"ok\",\"quantity\":500}");
				Assert.Equal(500, awarded.Single().quantity);
				Assert.True(scratch.ScratchAwarded);

				game.Get<NextScratchSignal>().Dispatch();
				Assert.Equal(2, game.Sent("get_scratch_card").Count);
			}
		}

		[Fact]
		public void SpecialOffersAreFetchedAndTheOneForTheLobbyOpensTheShop()
		{
			using (var game = Connected())
			using (var web = new WebSite(url => url == "/banner" ? "{\"hdpi_normal\":\"http://cdn.example/offer.png\"}" : null))
			{
				BuildShopScene(game);
				var window = TableTests.Prefab("Prefabs/SpecialOffer/SpecialOfferWindow", typeof(SpecialOfferWindowController));
				var controller = window.GetComponent<SpecialOfferWindowController>();
				TableTests.Set(controller, "banner", window.AddComponent<RawImage>());
				TableTests.Set(controller, "actionButton", TableTests.Part(window, "Take", typeof(Button)).GetComponent<Button>());
				TableTests.Set(controller, "backButton", TableTests.Part(window, "Back", typeof(Button)).GetComponent<Button>());
				TableTests.Prefab("Prefabs/SpecialOffer/ShowSpecialOffer", typeof(ShowSpecialOfferController));

				game.Get<GetSpecialOfferSignal>().Dispatch();
				Assert.Contains("\"affiliate_id\":5", game.Sent("get_crm_offers").Single().Json);
				game.Feed("gamestate", "get_crm_offers", "{\"crm_offers\":[{\"action_type\":\"OPEN_SHOP\",\"banner_urls\":{\"en\":\"http://cdn.example/banner\"}," +
					"\"priority\":1,\"promotion_id\":7,\"payload\":{\"payment_item_id\":\"COINS\",\"places\":[\"game_select\"],\"conditions\":[\"NO_WINDOWS\"]}}]}");

				game.Get<AppStateModel>().FSM.ChangeState(AppTransitions.SELECT_GAME);
				game.Get<AppStateModel>().FSM.ChangeState(AppTransitions.GO_BACK);
				Assert.True(game.RunUntil(() => game.Get<WindowManagerModel>().Count == 1));
				Object.FindObjectOfType<SpecialOfferWindowController>().GetComponentsInChildren<Button>().Single(b => b.name.StartsWith("Take")).onClick.Invoke();
				game.Run(5);
				Assert.Equal(Window.SHOP, game.Get<WindowManagerModel>().CurrentActiveWindow());
				Assert.Equal(ShopType.GALSARO, game.Get<ShopStateModel>().GetShopState());
			}
		}
	}
}
