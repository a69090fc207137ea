/*
 * Drives the shop, payment, cue, scratch-card and special-offer paths of a logged-in guest against
 * a fixed config and fed server answers. Connected loads Config and a player built by Player.
 * BuildShopScene and its helpers Tab, LobbyTab, GalsaroItem, PowerUpItem and CueCard assemble the
 * shop scene, and OpenShop, Buy and TapCue act on it the way a player would. Most tests build the
 * modal windows first, then the shop scene, then open a tab. Log captures console and Unity log
 * output around an action, and the test that needs the store's log lines reads them there.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules;
using Assets.Scripts.Billiards.Modules.Lobby;
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;
using Assets.Scripts.Billiards.Modules.Lobby.Guest;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Billiards.Modules.Scratch;
using Assets.Scripts.Billiards.Modules.Shop;
using Assets.Scripts.Billiards.Modules.Shop.BaseShop;
using Assets.Scripts.Billiards.Modules.Shop.Common;
using Assets.Scripts.Billiards.Modules.Shop.Container;
using Assets.Scripts.Billiards.Modules.Shop.CueShop;
using Assets.Scripts.Billiards.Modules.Shop.Lobby;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Shop.PowerUps;
using Assets.Scripts.Billiards.Modules.Shop.ValueObjects;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Controllers;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Billiards.Tests
{
	public class ShopTests
	{
		/// <summary>
		/// Coin packs 1 and 2 are paid in USD, GOLD_1 buys gift points, TRICKS_1 costs 30 gift
		/// points, and the three cues cost 0, 100 and 500 coins in the config.
		/// </summary>
		const string Config = "{\"games\":[],\"scratch_rewards\":[100,200,500,1000,2500,5000],\"payments_items\":[" +
			"{\"id\":1,\"item\":\"COINS_1\",\"item_in_game\":\"coins\",\"value\":1.99,\"preselect\":0,\"best_value\":0,\"quantity\":100,\"currency\":\"USD\",\"was_value\":0}," +
			"{\"id\":2,\"item\":\"COINS_2\",\"item_in_game\":\"coins\",\"value\":4.99,\"preselect\":1,\"best_value\":0,\"quantity\":300,\"currency\":\"USD\",\"was_value\":50}," +
			"{\"id\":3,\"item\":\"GOLD_1\",\"item_in_game\":\"gift_points\",\"value\":0.99,\"preselect\":0,\"best_value\":1,\"quantity\":20,\"currency\":\"USD\",\"was_value\":0}," +
			"{\"id\":4,\"item\":\"TRICKS_1\",\"item_in_game\":\"tricks\",\"value\":30,\"preselect\":0,\"best_value\":0,\"quantity\":5,\"currency\":\"gift_points\",\"was_value\":0}]," +
			"\"cue_items\":[{\"id\":\"CUE_1\",\"currency\":\"coins\",\"price\":0,\"power_bonus\":0,\"spin_bonus\":0,\"ruler_bonus\":0}," +
			"{\"id\":\"CUE_2\",\"currency\":\"coins\",\"price\":100,\"power_bonus\":1,\"spin_bonus\":2,\"ruler_bonus\":3,\"extras\":\"pro\"}," +
			"{\"id\":\"CUE_3\",\"currency\":\"coins\",\"price\":500,\"power_bonus\":1,\"spin_bonus\":2,\"ruler_bonus\":3}]}";
		/// <summary>
		/// The store product id that the receipt test completes; its coins_purchased answer names
		/// COINS_2.
		/// </summary>
		const string Sku = "com.gamedesire.poollivepro.coins_2";

		// A guest connected, with the config and the player's state loaded
		static Game Connected(int coins = 100, int gold = 50)
		{
			var game = new Game();
			game.LogInAsGuest();
			game.Get<AppTutorialModel>().FinishTutorial();
			game.Feed("gamestate", "load_config", Config);
			// Player ends in "]}", so TrimEnd removes that one brace and the special_offers
			// override is added inside the outer object. The player owns CUE_1 and CUE_2, with
			// CUE_1 active.
			game.Feed("gamestate", "game_state_load", Player("CUE_1", coins, gold, 2, "CUE_1", "CUE_2").TrimEnd('}') +
				",\"features_override\":{\"special_offers\":1}}");
			foreach (var cue in game.Get<ShopModel>().cueShopItemsModel.ShopItems)
			{
				// Marked available so every cue can appear in the cue list.
				cue.IsAvailable = true; // named in the vocabulary and drawn in the cue assets
			}
			return game;
		}

		/// <summary>
		/// Builds a player state with the given cue, coins, gift points and tricks, and the listed
		/// owned cues joined into a JSON array.
		/// </summary>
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

		static void Modals(Game game)
		{
			// Adds the GO_TO_SHOP button and the content text prefab, which the warning and
			// confirmation dialogs use, then runs a frame.
			TableTests.BuildModalWindows(game);
			TableTests.Part(TableTests.Prefab("Prefabs/Windows/Buttons/GO_TO_SHOP", typeof(Button), typeof(ModalDialogWindowButtonController)),
				"Label", typeof(Text), typeof(VocabularyTextSetter));
			TableTests.Prefab("Prefabs/Windows/ContentDialogueText", typeof(Text), typeof(VocabularyTextSetter));
			game.Run(1);
		}

		// What the game logs while the action runs (the store's answers are only logged)
		static string Log(System.Action action)
		{
			// The previous writer is kept so the finally block can restore it.
			var console = System.Console.Out;
			var log = new System.IO.StringWriter();
			System.Console.SetOut(log);
			// Logging is enabled only for the action and switched off again in the finally block,
			// even if the action throws.
			Debug.logger.logEnabled = true;
			try { action(); }
			finally { Debug.logger.logEnabled = false; System.Console.SetOut(console); }
			return log.ToString();
		}

		// The shop scene as CreateShopPreloaderTask leaves it (bound as "ShopScene", its views started, then hidden):
		// a container whose tabs hold the galsaro, power-up and cue lists; with the item sprites of the assets holder and the main camera
		internal static void BuildShopScene(Game game)
		{
			// An instance of the global services is placed under the host and bound, so the shop
			// views can find their services.
			var pool = Object.Instantiate(TableTests.Prefab("Prefabs/GlobalServices", typeof(DynamicBinder), typeof(PoolGlobal)));
			pool.transform.SetParent(game.Boot.transform);
			GameObjectHelper.BindInstances(pool);
			// Only these three items get sprites, which covers the ones that the galsaro and
			// power-up lists show.
			foreach (var id in new[] { "COINS_1", "COINS_2", "TRICKS_1" })
			{
				game.Get<BilliardsAssetManager>().ShopSpriteDictionary[id] = Resources.Load<Sprite>("Test/" + id);
			}
			new GameObject("Main Camera", typeof(Camera)).transform.SetParent(game.Boot.transform);
			var scene = new GameObject("ShopScene");
			// Each tab is wired by name into the container's private list; the cue tab's list also
			// needs the touch handler, scaler and collider.
			TableTests.Set(scene.AddComponent<ShopContainer>(), "temporaryShops", new List<ShopContainerDefinition> {
				Tab(ShopType.GALSARO, GalsaroItem(), typeof(GalsaroShopItemsList)),
				Tab(ShopType.POWER_UP, PowerUpItem(), typeof(PowerUpsItemsList)),
				Tab(ShopType.CUE, CueCard(), typeof(CueShopList), typeof(SpriteInputHandler), typeof(VerticalSpriteShopItemScaler), typeof(BoxCollider2D)),
				new ShopContainerDefinition { shopType = ShopType.LOBBY, shop = LobbyTab() } });
			// Bound by name so the shop window finds this scene.
			game.Context.injectionBinder.Bind<GameObject>().ToValue(scene).ToName("ShopScene");
			// One frame starts the views; then the scene is hidden until the shop opens.
			game.Run(1);
			scene.SetActive(false);
		}

		// A shop tab: its list, whose pool makes the items from the item prefab
		static ShopContainerDefinition Tab(ShopType type, GameObject item, params System.Type[] components)
		{
			// The first component type is the list, and both its narrow and wide item prefabs are
			// the same item.
			var list = TableTests.Prefab("Test/Shop/" + type, components);
			TableTests.Set(list.GetComponent(components[0]), "ItemPrefabNarrow", item);
			TableTests.Set(list.GetComponent(components[0]), "ItemPrefabWide", item);
			return new ShopContainerDefinition { shopType = type, shop = list };
		}

		// The shop's lobby tab: its two rows, and the button prefab that it makes one of for each shop
		static GameObject LobbyTab()
		{
			var tab = TableTests.Prefab("Test/Shop/LOBBY", typeof(ShopLobby));
			var button = TableTests.Prefab("Test/Shop/LobbyButton", typeof(Button), typeof(Image), typeof(OnTouchScalerController), typeof(ShopLobbyButton));
			var view = button.GetComponent<ShopLobbyButton>();
			// The label and coming-soon parts are the ones the lobby button switches between.
			view.label = TableTests.Part(button, "Label", typeof(Text), typeof(VocabularyTextSetter)).GetComponent<VocabularyTextSetter>();
			view.comingSoonLabel = TableTests.Part(button, "ComingSoon");
			TableTests.Set(view, "image", button.GetComponent<Image>());
			var lobby = tab.GetComponent<ShopLobby>();
			lobby.shopLobbyButton = button;
			lobby.UpperRow = TableTests.Part(tab, "UpperRow");
			lobby.BottomRow = TableTests.Part(tab, "BottomRow");
			return tab;
		}

		// A galsaro item: the offer and price texts, the icons and its buy button
		static GameObject GalsaroItem()
		{
			var item = TableTests.Prefab("Test/Shop/GalsaroItem", typeof(GeneralShopItem), typeof(Button), typeof(PaymentButton), typeof(GDBitmapFont), typeof(Text));
			var view = item.GetComponent<GeneralShopItem>();
			// One bitmap font and one text component stand in for all the offer texts, and one
			// part for both the distinction and the currency icon.
			view.offer = view.offerFree = view.baseOffer = item.GetComponent<GDBitmapFont>();
			view.price = item.GetComponent<Text>();
			view.distinction = view.CurrencyIcon = TableTests.Part(item, "Distinction", typeof(Text), typeof(VocabularyTextSetter));
			view.distinctionText = view.distinction.GetComponent<VocabularyTextSetter>();
			view.itemGraphic = view.background = TableTests.Part(item, "Graphic", typeof(Image)).GetComponent<Image>();
			// The payment button is wired to the item's own Button, which Buy clicks.
			TableTests.Set(item.GetComponent<PaymentButton>(), "button", item.GetComponent<Button>());
			return item;
		}

		// A power-up item, a button with its image, count, price and badges
		static GameObject PowerUpItem()
		{
			var item = TableTests.Prefab("Test/Shop/PowerUpItem", typeof(PowerUpsShopItem), typeof(Button), typeof(Image), typeof(Text));
			var view = item.GetComponent<PowerUpsShopItem>();
			// The count and price fields take the item's GameObject itself.
			TableTests.Set(view, "trickImage", item.GetComponent<Image>());
			TableTests.Set(view, "itemsCount", item);
			TableTests.Set(view, "price", item);
			TableTests.Set(view, "bestValue", TableTests.Part(item, "BestValue"));
			TableTests.Set(view, "bonus", TableTests.Part(item, "Bonus", typeof(Text)));
			return item;
		}

		// A cue card, whose action box takes the taps on it
		static GameObject CueCard()
		{
			var item = TableTests.Prefab("Test/Shop/CueCard", typeof(SpriteCueCard), typeof(CueActionBox), typeof(SpriteInputHandler), typeof(BoxCollider2D),
				typeof(VerticalSpriteShopItemAnchorer), typeof(VerticalSpriteShopItemScaler), typeof(VocabularyTextSetter), typeof(TextMeshResizer), typeof(MeshRenderer), typeof(TextMesh));
			// The collider is sized so the taps in TapCue land on the card.
			item.GetComponent<BoxCollider2D>().size = new Vector2(10, 2); // wider than its name
			var view = item.GetComponent<SpriteCueCard>();
			view.cueActionBox = item.GetComponent<CueActionBox>();
			view.cueImageHolder = view.background = TableTests.Part(item, "Image");
			view.cueNameTextResizer = item.GetComponent<TextMeshResizer>();
			TableTests.Set(view.cueNameTextResizer, "meshRenderer", item.GetComponent<MeshRenderer>());
			TableTests.Set(view.cueNameTextResizer, "textMesh", item.GetComponent<TextMesh>());
			TableTests.Set(view, "cueNameText", item.GetComponent<VocabularyTextSetter>());
			return item;
		}

		// The top bar's shop button for that tab, clicked
		static void OpenShop(Game game, ShopType type)
		{
			// Added under the host and run for two frames so the button is set up before its
			// click.
			var button = SocialTests.Add<ShopButtonController>(game, "ShopButton");
			TableTests.Set(button, "button", button.gameObject.AddComponent<Button>());
			button.ShopType = type;
			game.Run(2);
			// Five frames let the shop window open and its list fill.
			button.GetComponent<Button>().onClick.Invoke();
			game.Run(5);
		}

		// The player clicks the item of the open shop list
		static void Buy<T>(string id) where T : ItemsList<ShopItemVO>
		{
			// Items are found by their config id as a string, for example "4" for TRICKS_1.
			Object.FindObjectOfType<T>().items[id].GetComponent<Button>().onClick.Invoke();
		}

		// The player taps the cue's card in the shop's cue list
		static void TapCue(Game game, string id)
		{
			var box = Object.FindObjectOfType<CueShopList>().CueCards[id].cueActionBox;
			// A press followed by a release is a tap on the action box.
			box.MouseDown();
			box.MouseUp();
			game.Run(2);
		}

		[Fact]
		public void TheShopButtonOpensTheShopOnTheGalsaroListFromTheConfig()
		{
			using (var game = Connected())
			{
				BuildShopScene(game);
				OpenShop(game, ShopType.GALSARO);

				Assert.Equal(Window.SHOP, game.Get<WindowManagerModel>().CurrentActiveWindow());
				// Only the two coin packs are listed, with COINS_2 first.
				Assert.Equal(new[] { "2", "1" }, Object.FindObjectOfType<GalsaroShopItemsList>().items.Keys);
				// The models hold ten times the config's numbers: COINS_2's 300 becomes 3000, and
				// the cue prices 0, 100 and 500 become 0, 1000 and 5000.
				Assert.Equal(3000u, game.Get<ShopModel>().galsaroShopItemsModel.Get("2").Quantity);
				Assert.Equal(new[] { 0d, 1000d, 5000d }, game.Get<ShopModel>().cueShopItemsModel.ShopItems.Select(c => c.Price));
			}
		}

		[Fact]
		public void TheShopsLobbyTabOpensFromTheTopBarAndItsButtonsOpenTheirShops()
		{
			using (var game = Connected())
			{
				BuildShopScene(game);
				OpenShop(game, ShopType.LOBBY);
				Assert.Equal(Window.SHOP, game.Get<WindowManagerModel>().CurrentActiveWindow());
				var buttons = Object.FindObjectOfType<ShopLobby>().buttons;
				// Five buttons across the two rows.
				Assert.Equal(5, buttons.Count);

				buttons[ShopType.POWER_UP].GetComponent<Button>().onClick.Invoke();
				// Frames for switching to the power-up tab.
				game.Run(60);
				Assert.NotNull(Object.FindObjectOfType<PowerUpsItemsList>());
			}
		}

		[Fact]
		public void ARealMoneyPurchaseIsDeclinedByTheStoreAndGrantsNothing()
		{
			using (var game = Connected())
			using (var web = new WebSite(url => "{\"status\":\"OK\"}"))
			{
				BuildShopScene(game);
				OpenShop(game, ShopType.GALSARO);
				// Cleared so that only this purchase's confirmations count.
				StandInStore.Confirmed.Clear();
				string log = Log(() =>
				{
					Buy<GalsaroShopItemsList>("2");
					game.Run(10);
				});

				// The declined payment is only logged, so the assert reads the captured log.
				Assert.Contains("Purchase Failed: PaymentDeclined", log);
				Assert.Empty(StandInStore.Confirmed);
				// No receipt reaches the payment server, and the player's coins stay at 100.
				Assert.DoesNotContain(web.Requests, url => url.StartsWith("/mobile/"));
				Assert.Equal(100, Inventory(game).Galsaro.Value);
			}
		}

		[Fact]
		public void AStoreReceiptIsConfirmedOnlyWhenThePaymentServerAcceptsIt()
		{
			// Switches the payment server's answer between the two purchase attempts.
			bool valid = false;
			using (var game = Connected())
			using (var web = new WebSite(url => url.StartsWith("/mobile/google/billiards/") ? (valid ? "{\"status\":\"OK\"}" : "{\"status\":\"ERROR\"}") : null))
			{
				StandInStore.Confirmed.Clear();
				string receipt = "{\"Payload\":\"{\\\"json\\\":\\\"order1\\\",\\\"signature\\\":\\\"sig1\\\"}\"}";
				// The store holds the purchase as pending until the payment server answers.
				Assert.Equal(PurchaseProcessingResult.Pending, StandInStore.CompletePurchaseForTest(Sku, receipt));
				Assert.True(game.RunUntil(() => web.Requests.Count == 1));
				game.Run(10);
				// An ERROR answer leaves the purchase unconfirmed, even after more frames.
				Assert.Empty(StandInStore.Confirmed);

				valid = true;
				StandInStore.CompletePurchaseForTest(Sku, receipt);
				Assert.True(game.RunUntil(() => StandInStore.Confirmed.Contains(Sku)));
				// The coins arrive by the server message: 100 plus 3000 gives 3100.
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
				BuildShopScene(game);
				OpenShop(game, ShopType.POWER_UP);
				// TRICKS_1 costs 30 gift points, which the default 50 covers, so a confirmation is
				// asked.
				Buy<PowerUpsItemsList>("4");
				Assert.Contains("IDS_QUESTION_BUY_ITEM", TableTests.Texts(game));
				TableTests.Answer(game, "IDS_YES");

				// The request names the item and the shop as the purchase place.
				Assert.Equal("{\"item\":\"TRICKS_1\",\"client_data\":{\"purchase_place\":\"shop\"}}", game.Sent("buy_item").Single().Json);
				game.Feed("gamestate", "buy_item", "{\"status\":\"ok\"}");
				// The inventory takes the counts from the server's message: 7 tricks and 20 gift
				// points.
				game.Feed("gamestate", "tricks_purchased", "{\"player_info\":{\"tricks\":7,\"coins\":100,\"gift_points\":20}}");
				Assert.Equal(7, Inventory(game).PowerUps.Value);
				Assert.Equal(20, Inventory(game).Gold.Value);
			}
		}

		[Fact]
		public void ACueIsBoughtWithGalsaroAfterConfirmation()
		{
			// 600 coins, enough for CUE_3 here.
			using (var game = Connected(coins: 600))
			{
				Modals(game);
				BuildShopScene(game);
				OpenShop(game, ShopType.CUE);
				var bought = new List<ActiveCuesVO>();
				// Records each bought-cue update so the test can check the new active cue.
				game.Get<BoughtCueUpdatedSignal>().AddListener(bought.Add);
				TapCue(game, "CUE_3");
				Assert.Contains("IDS_QUESTION_BUY_ITEM", TableTests.Texts(game));
				TableTests.Answer(game, "IDS_YES");

				// paid_action 1 with the shop as the purchase place.
				Assert.Equal("{\"cue_id\":\"CUE_3\",\"paid_action\":1,\"client_data\":{\"purchase_place\":\"shop\"}}", game.Sent("buy_cue").Single().Json);
				// The answer makes CUE_3 owned and active.
				game.Feed("gamestate", "buy_cue", Player("CUE_3", 50, 50, 2, "CUE_1", "CUE_2", "CUE_3"));
				Assert.Contains("CUE_3", Inventory(game).Cues);
				Assert.Equal("CUE_3", bought.Single().currentActiveCue.Id);
			}
		}

		[Fact]
		public void ShortOfGoldOrGalsaroTheWarningOffersTheShopAndNothingIsBought()
		{
			// 10 gift points, short of TRICKS_1's 30, and 40 coins, short of CUE_3.
			using (var game = Connected(coins: 40, gold: 10))
			{
				Modals(game);
				BuildShopScene(game);
				OpenShop(game, ShopType.POWER_UP);
				Buy<PowerUpsItemsList>("4");
				Assert.Contains("IDS_NO_GOLD_WARNING_HEADER", TableTests.Texts(game));
				// Declining the gold warning leaves the shop open for the next tab.
				TableTests.Answer(game, "IDS_NO");

				OpenShop(game, ShopType.CUE);
				TapCue(game, "CUE_3");
				Assert.Contains("IDS_NO_GALSARO_WARNING_HEADER", TableTests.Texts(game));
				// Neither warning sends a purchase.
				Assert.Empty(game.Sent("buy_item"));
				Assert.Empty(game.Sent("buy_cue"));

				TableTests.Answer(game, "");
				// The galsaro warning's answer leaves the shop on the galsaro tab as its only
				// window.
				Assert.Equal(ShopType.GALSARO, game.Get<ShopStateModel>().GetShopState());
				Assert.Equal(1, game.Get<WindowManagerModel>().Count);
				Assert.Equal(Window.SHOP, game.Get<WindowManagerModel>().CurrentActiveWindow());
			}
		}

		[Fact]
		public void AnOwnedCueIsActivatedAndTheActiveOneIsNotSelectedAgain()
		{
			using (var game = Connected())
			{
				BuildShopScene(game);
				OpenShop(game, ShopType.CUE);
				var selected = new List<ActiveCuesVO>();
				game.Get<SelectedCueUpdatedSignal>().AddListener(selected.Add);
				// CUE_2 is owned but not active, so a tap sends select_cue and not a purchase.
				TapCue(game, "CUE_2");
				Assert.Equal("{\"cue_id\":\"CUE_2\"}", game.Sent("select_cue").Single().Json);

				game.Feed("gamestate", "select_cue", Player("CUE_2", 100, 50, 2, "CUE_1", "CUE_2"));
				Assert.Equal("CUE_2", Inventory(game).ActiveCue);
				// The selection signal carries both the old and the new active cue.
				Assert.Equal("CUE_1", selected.Single().oldActiveCue.Id);
				Assert.Equal("CUE_2", selected.Single().currentActiveCue.Id);

				game.Run(60); // a second tap, after the action box's one second
				TapCue(game, "CUE_2");
				// A tap on the cue that is already active sends nothing.
				Assert.Single(game.Sent("select_cue"));
			}
		}

		[Fact]
		public void ShortOfGalsaroForTheNextMatchTheSmallestSufficientPackOrElseTheShopIsOffered()
		{
			using (var game = Connected(coins: 50))
			{
				Modals(game);
				// A match cost of 200 against 50 coins, so the next-opponent button cannot start a
				// match.
				game.Get<TableConnectionModel>().TableConfig = new TableConfigData { Cost = 200 };
				ShopItemBaseVO offered = null;
				game.Get<StartPaymentSignal>().AddListener((item, place) => offered = item);
				var next = new GameObject("NextOpponent");
				next.transform.SetParent(game.Boot.transform);
				next.AddComponent<NextOpponentButtonController>();
				game.Run(1);
				next.GetComponent<NextOpponentButtonController>().OnClick();
				// The shortage first shows a modal offering a coin pack.
				Assert.Equal(Window.MODAL, game.Get<WindowManagerModel>().CurrentActiveWindow());

				// The GREEN button accepts the offered pack.
				game.Get<WindowManagerModel>().Top.Content.GetComponentsInChildren<ModalDialogWindowButtonController>()
					.Single(b => b.name.StartsWith("GREEN")).GetComponent<Button>().onClick.Invoke();
				game.Run(5);
				// COINS_2 is handed to the payment start, and no coins are granted until payment.
				Assert.Equal("COINS_2", ((ShopItemVO)offered).Item);
				Assert.Equal(50, Inventory(game).Galsaro.Value);

				// The shop scene is built only now, so the first case could not open the shop.
				BuildShopScene(game);
				// At a cost of 1000 the test expects the shop on its galsaro tab instead of a
				// single pack.
				game.Get<TableConnectionModel>().TableConfig.Cost = 1000;
				next.GetComponent<NextOpponentButtonController>().OnClick();
				game.Run(5);
				Assert.Equal(Window.SHOP, game.Get<WindowManagerModel>().CurrentActiveWindow());
				Assert.Equal(ShopType.GALSARO, game.Get<ShopStateModel>().GetShopState());
			}
		}

		// The scratch window's card, with its touch area: nine fields, each a cover over a hidden symbol that is scratched off where
		// its completion point is, and the reward icons the window hands on
		static GameObject ScratchCard(Game game)
		{
			// The grid lays out the fields, and the touch controller passes drags to them.
			var card = TableTests.Prefab("Test/ScratchCard", typeof(GridLayoutGroup), typeof(Scratch), typeof(ScratchAreaTouchController));
			for (int i = 0; i < 9; i++)
			{
				var field = TableTests.Part(card, "Field" + i, typeof(Image), typeof(ScratchMaskController), typeof(ScratchController), typeof(ScratchHiddenImage),
					typeof(ScratchRewardHighlighter));
				var mask = field.GetComponent<ScratchMaskController>();
				field.GetComponent<Image>().sprite = Resources.Load<Sprite>("Test/Cover");
				TableTests.Set(mask, "Foregorund", field.GetComponent<Image>());
				TableTests.Set(mask, "Material", Resources.Load<Material>("Test/Mask"));
				TableTests.Set(mask, "UpdateMaskMaterial", Resources.Load<Material>("Test/Mask"));
				// One completion point per field, at 0.2 of its area, so a drag over that spot
				// scratches the field off.
				TableTests.Set(mask, "ScratchCompletionPoints", new List<Vector2> { new Vector2(0.2f, 0.2f) });
			}
			// The card is instantiated under the host, and the reward icons are set on the
			// instance.
			card = Object.Instantiate(card, game.Boot.transform);
			// Six symbols, one for each scratch reward in the config.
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
				BuildShopScene(game);
				var card = ScratchCard(game);
				var next = SocialTests.Add<NextScratchButton>(game, "NextScratch");
				TableTests.Set(next, "label", next.gameObject.AddComponent<Text>());
				// Activating it requests a card from the server.
				card.GetComponent<Scratch>().Activate(); // as the window shows it
				Assert.Single(game.Sent("get_scratch_card"));
				game.Feed("gamestate", "get_scratch_card", "{\"scratch_item_id\":2}");
				var scratch = game.Get<ScratchModel>();
				Assert.Equal(2, scratch.CurrentReward.Value);
				// Item 2 places its symbol in three of the nine fields.
				Assert.Equal(3, card.GetComponentsInChildren<ScratchRewardHighlighter>().Count(h => h.SymbolNumber == 2));

				// the player drags over the card twice, which scratches all nine fields off
				var drag = new PointerEventData(null) { position = new Vector2(25, 25), delta = new Vector2(5, 0) };
				// The first drag charges the card, and only once.
				card.GetComponent<ScratchAreaTouchController>().OnDrag(drag);
				Assert.Single(game.Sent("scratch_card_charged"));
				game.Feed("gamestate", "scratch_card_charged", "{\"status\":\"ok\"}");
				Assert.True(scratch.ScratchCharged);

				// The second drag finishes the fields, and the prize is asked for after frames of
				// animation.
				card.GetComponent<ScratchAreaTouchController>().OnDrag(drag);
				game.Run(40);
				Assert.Single(game.Sent("award_scratch_card_prize"));
				// Activating again before the award answer does not request a new card.
				card.GetComponent<Scratch>().Activate();
				Assert.Single(game.Sent("get_scratch_card"));
				// The awarded quantity of 500 matches the config's scratch_rewards entry at index
				// 2, and the award signal passes it on.
				game.Feed("gamestate", "award_scratch_card_prize", "{\"status\":\"ok\",\"quantity\":500}");
				Assert.Equal(500, awarded.Single().quantity);
				Assert.True(scratch.ScratchAwarded);

				// Only after the award does the next-scratch button request a second card.
				next.OnClick();
				Assert.Equal(2, game.Sent("get_scratch_card").Count);
			}
		}

		[Fact]
		public void SpecialOffersAreFetchedAndTheOneForTheLobbyOpensTheShop()
		{
			using (var game = TableTests.LoggedIn())
			using (var web = new WebSite(url => url == "/banner" ? "{\"hdpi_normal\":\"http://cdn.example/offer.png\"}" : null))
			{
				// The feature is switched on directly, because this session is not built by
				// Connected.
				game.Get<FeaturesAvailabilityModel>().AddFeatureOverride("special_offers", true);
				TableTests.BuildModalWindows(game);
				BuildShopScene(game);
				// The offer window's banner and two buttons are wired by name, and the prefab that
				// shows offers gets its controller.
				var window = TableTests.Prefab("Prefabs/SpecialOffer/SpecialOfferWindow", typeof(SpecialOfferWindowController));
				var controller = window.GetComponent<SpecialOfferWindowController>();
				TableTests.Set(controller, "banner", window.AddComponent<RawImage>());
				TableTests.Set(controller, "actionButton", TableTests.Part(window, "Take", typeof(Button)).GetComponent<Button>());
				TableTests.Set(controller, "backButton", TableTests.Part(window, "Back", typeof(Button)).GetComponent<Button>());
				TableTests.Prefab("Prefabs/SpecialOffer/ShowSpecialOffer", typeof(ShowSpecialOfferController));

				// a match ends, and its results ask for the offers
				new GameObject("Back").AddComponent<AndroidBackButtonController>().transform.SetParent(game.Boot.transform);
				// A finished match's results trigger the request for CRM offers.
				TableTests.Match(game, GameTypes.Billiard8);
				game.Feed("table", "results", "{\"winner_id\":77,\"stats\":{}}");
				game.Run(60);
				// The request carries the affiliate id 5.
				Assert.Contains("\"affiliate_id\":5", game.Sent("get_crm_offers").Single().Json);
				// One OPEN_SHOP offer for the game-select place, shown only when no windows are
				// open.
				game.Feed("gamestate", "get_crm_offers", "{\"crm_offers\":[{\"action_type\":\"OPEN_SHOP\",\"banner_urls\":{\"en\":\"http://cdn.example/banner\"}," +
					"\"priority\":1,\"promotion_id\":7,\"payload\":{\"payment_item_id\":\"COINS\",\"places\":[\"game_select\"],\"conditions\":[\"NO_WINDOWS\"]}}]}");

				// the player goes back from the results to the game's modes, then to the lobby
				TableTests.Back(game);
				game.Run(30);
				TableTests.Back(game);
				// Back at the lobby with no other windows, the offer window opens as the only
				// window.
				Assert.True(game.RunUntil(() => game.Get<WindowManagerModel>().Count == 1));
				// Taking the offer opens the shop on its galsaro tab.
				Object.FindObjectOfType<SpecialOfferWindowController>().GetComponentsInChildren<Button>().Single(b => b.name.StartsWith("Take")).onClick.Invoke();
				game.Run(5);
				Assert.Equal(Window.SHOP, game.Get<WindowManagerModel>().CurrentActiveWindow());
				Assert.Equal(ShopType.GALSARO, game.Get<ShopStateModel>().GetShopState());
			}
		}
	}
}
