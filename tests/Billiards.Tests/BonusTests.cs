using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Billiards.Modules.Lobby;
using Assets.Scripts.Billiards.Modules.Lobby.Guest;
using Assets.Scripts.Billiards.Modules.RetentionBonus;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Billiards.Tests
{
	public class BonusTests
	{
		const string Login = "{\"host\":\"127.0.0.1\",\"port\":\"4000\",\"user_id\":\"77\",\"sid\":\"s1\",\"group_id\":\"1\"," +
			"\"affiliate_id\":\"5\",\"use_count\":3,\"user_uid\":\"guest77\",\"country\":\"PL\"}";
		const string PlayerInfo = "\"player_info\":{\"active_cue\":\"cue1\",\"active_table_items\":{\"active_cloth\":\"c\",\"active_frame\":\"f\"," +
			"\"active_print\":\"p\",\"active_set\":\"s\"},\"coins\":900,\"gift_points\":7,\"scratch_cards_amount\":1,\"tricks\":2,\"balls_potted\":0," +
			"\"highest_break\":0,\"total_play_time\":0,\"total_won_coins\":0,\"last_coins_bonus_awarded_timestamp\":100,\"games_played\":1}";

		static WebSite Site()
		{
			return new WebSite(url => url.StartsWith("/guest/") ? Login : null);
		}

		static void Connect(Game game)
		{
			var button = new GameObject("GuestLogin");
			button.AddComponent<Button>().image = button.AddComponent<Image>();
			button.AddComponent<GuestLoginButton>();
			button.transform.SetParent(game.Boot.transform);
			game.Run(2);
			button.GetComponent<GuestLoginButton>().OnClick();
			Assert.True(game.RunUntil(() => game.Sent("load_config").Any()));
		}

		static T Add<T>(Game game, string name) where T : Component
		{
			var go = new GameObject(name);
			go.transform.SetParent(game.Boot.transform);
			return go.AddComponent<T>();
		}

		static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
		}

		[Fact]
		public void TheDailyBonusIsShownInTheLobbyAndCollected()
		{
			using (Site())
			using (var game = new Game())
			{
				System.Console.SetOut(System.Console.Error); Debug.logger.logEnabled = true;
				Connect(game);
				Assert.Single(game.Sent("get_progressive_bonus"));
				Add<LobbyController>(game, "Lobby");
				game.Feed("gamestate", "get_progressive_bonus", "{\"active_day\":1,\"active_week\":0,\"progressive_bonus\":[" +
					"{\"bonus_type\":\"normal\",\"rewards\":{\"guaranteed\":[{\"item\":\"coins\",\"quantity\":50}]}}," +
					"{\"bonus_type\":\"mega\",\"rewards\":{\"guaranteed\":[{\"item\":\"scratch_cards\",\"quantity\":2}]}}]}");
				var bonus = game.Get<DailyBonusModel>();
				Assert.True(bonus.HasBonusToCollect);
				Assert.Equal(DailyBonusDayType.MEGA, bonus.TodayReward.Type);

				game.Get<AppStateModel>().FSM.ChangeState(AppTransitions.GO_TO_LOBBY);
				game.Run(60);
				Assert.Equal("DailyBonusTicketScreen(Clone)", game.Get<WindowManagerModel>().Top.Content.name);

				var collected = new List<IDailyBonusReward>();
				game.Get<ProgressiveBonusCollectedSignal>().AddListener(collected.AddRange);
				game.Get<CollectProgressiveBonusSignal>().Dispatch();
				Assert.Single(game.Sent("collect_progressive_bonus"));
				game.Feed("gamestate", "collect_progressive_bonus", "{\"status\":\"OK\",\"awarded_bonuses\":[{\"item\":\"scratch_cards\",\"quantity\":2}]}");
				Assert.False(bonus.HasBonusToCollect);
				Assert.Equal(DailyBonusRewardItemType.SCRATCHES, collected.Single().Item);
				Assert.Equal(2, collected.Single().Quantity);
			}
		}

		[Fact]
		public void WithNoBonusToCollectTheNextCheckIsScheduledAndNoWindowOpens()
		{
			using (Site())
			using (var game = new Game())
			{
				System.Console.SetOut(System.Console.Error); Debug.logger.logEnabled = true;
				Connect(game);
				game.Get<AppStateModel>().FSM.ChangeState(AppTransitions.GO_TO_LOBBY);
				Add<LobbyController>(game, "Lobby");
				long due = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 24 * 3600 + 2;
				game.Feed("gamestate", "get_progressive_bonus", "{\"error\":\"already_collected\",\"active_day\":0,\"active_week\":0," +
					"\"progressive_bonus\":[{\"bonus_type\":\"normal\",\"rewards\":{}}],\"last_progressive_bonus_awarded_timestamp\":" + due + "}");
				game.Get<AppStateModel>().FSM.ChangeState(AppTransitions.SELECT_GAME);
				game.Run(300);

				Assert.Equal(0, game.Get<WindowManagerModel>().Count);
				Assert.Equal(2, game.Sent("get_progressive_bonus").Count);
			}
		}

		[Fact]
		public void TheRetentionBonusClaimWaitsForTheConnectionThenAsksForTheNextBonus()
		{
			using (Site())
			using (var game = new Game())
			{
				System.Console.SetOut(System.Console.Error); Debug.logger.logEnabled = true;
				var button = Add<RetentionBonusButton>(game, "RetentionBonus");
				button.gameObject.AddComponent<Button>();
				Set(button, "buttonText", Add<Text>(game, "ButtonText").gameObject.AddComponent<VocabularyTextSetter>());
				Set(button, "timerText", Add<Text>(game, "TimerText").gameObject.AddComponent<VocabularyTextSetter>());
				Set(button, "progressBar", Add<Image>(game, "Progress"));
				game.Run(2);
				Assert.True(button.GetComponent<Button>().interactable);
				button.ClaimRetentionBonus();
				game.Run(90);
				Assert.Empty(game.Sent("claim_retention_bonus"));

				Connect(game);
				game.Run(90);
				Assert.Single(game.Sent("claim_retention_bonus"));
				Assert.Single(game.Sent("get_retention_bonus"));
				game.Feed("gamestate", "get_retention_bonus", "{\"remainingTime\":3600,\"nextBonusType\":\"gift_points\",\"nextBonusCount\":5,\"claimedFree\":1}");
				var model = game.Get<RetentionBonusModel>();
				Assert.False(model.CanClaim);
				Assert.True(model.ClaimedFree);
				Assert.Equal("gift_points", model.NextBonusType);
				Assert.False(button.GetComponent<Button>().interactable);
			}
		}

		[Fact]
		public void AGrantedWarmUpBonusIsCollectedIntoTheInventory()
		{
			using (Site())
			using (var game = new Game())
			{
				System.Console.SetOut(System.Console.Error); Debug.logger.logEnabled = true;
				Connect(game);
				game.Feed("gamestate", "bonus_warmup_granted", "{\"first_match_prize\":500}");
				var player = game.Get<PlayerGamestateModel>();
				Assert.True(player.ExtrasModel.ShouldShowWarmupBonus);
				Assert.Equal(500, player.ExtrasModel.FirstMatchPrize);

				game.Feed("gamestate", "collect_warmup_bonus", "{\"status\":\"Failed\"}");
				Assert.True(player.ExtrasModel.ShouldShowWarmupBonus);
				game.Feed("gamestate", "collect_warmup_bonus", "{\"status\":\"Ok\"," + PlayerInfo + "}");
				Assert.False(player.ExtrasModel.ShouldShowWarmupBonus);
				Assert.Equal(900, player.PlayerInventoryModel.Galsaro.Value);
			}
		}

		[Fact]
		public void ClaimedBonusCoinsUpdateTheGalsaroAndTheBonusTime()
		{
			using (Site())
			using (var game = new Game())
			{
				System.Console.SetOut(System.Console.Error); Debug.logger.logEnabled = true;
				Connect(game);
				int claimed = 0;
				game.Get<GalsaroBonusClaimedSignal>().AddListener(() => claimed++);
				game.Feed("gamestate", "collect_coins_bounus", "{\"status\":\"ok\",\"player_info\":{\"coins\":1234,\"last_coins_bonus_awarded_timestamp\":100}," +
					"\"server_timestamp\":200}");
				var player = game.Get<PlayerGamestateModel>();
				Assert.Equal(1234, player.PlayerInventoryModel.Galsaro.Value);
				Assert.Equal(100, player.PlayerGameplayModel.LastCoinsBonusTimestamp);
				Assert.Equal(1, claimed);
			}
		}
	}
}
