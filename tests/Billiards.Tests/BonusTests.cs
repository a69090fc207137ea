using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.DailyBonus;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Billiards.Modules.Lobby;
using Assets.Scripts.Billiards.Modules.RetentionBonus;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Billiards.Tests
{
	public class BonusTests
	{
		// A returning guest (the tutorial done on this device) logged in, with the lobby, before game_state_load takes them there
		static Game Returning()
		{
			var game = new Game();
			// This must come after new Game(), whose constructor deletes all PlayerPrefs, and
			// before the login.
			PlayerPrefs.SetInt("TutorialFinished", 1);
			game.LogInAsGuest();
			SocialTests.Add<LobbyController>(game, "Lobby");
			return game;
		}

		[Fact]
		public void TheDailyBonusIsShownInTheLobbyAndCollected()
		{
			using (var game = Returning())
			{
				// Logging in alone asks for the progressive bonus once, and the answer fed next is
				// that request's answer.
				Assert.Single(game.Sent("get_progressive_bonus"));
				// active_day indexes the progressive_bonus list from zero: day 1 picks the second
				// entry, the mega one, which gives the MEGA TodayReward asserted below.
				game.Feed("gamestate", "get_progressive_bonus", "{\"active_day\":1,\"active_week\":0,\"progressive_bonus\":[" +
					"{\"bonus_type\":\"normal\",\"rewards\":{\"guaranteed\":[{\"item\":\"coins\",\"quantity\":50}]}}," +
					"{\"bonus_type\":\"mega\",\"rewards\":{\"guaranteed\":[{\"item\":\"scratch_cards\",\"quantity\":2}]}}]}");
				var bonus = game.Get<DailyBonusModel>();
				Assert.True(bonus.HasBonusToCollect);
				Assert.Equal(DailyBonusDayType.MEGA, bonus.TodayReward.Type);

				// the ticket screen as its prefab carries it: the suitcase, and the scratchcards reward that it hands out
				var suitcase = TableTests.Part(TableTests.Prefab("Prefabs/DailyBonus/DailyBonusTicketScreen"), "Suitcase", typeof(Image), typeof(Button),
					typeof(SuitcaseController)).GetComponent<SuitcaseController>();
				// The suitcase's serialized fields are filled by hand: its opened image, the
				// particle effect and the reward it hands out, whose label and glow are wired
				// first.
				TableTests.Set(suitcase, "opened", TableTests.Part(suitcase.gameObject, "Opened", typeof(Image)).GetComponent<Image>());
				TableTests.Set(suitcase, "particleEffect", TableTests.Prefab("Test/Particles"));
				var reward = TableTests.Prefab("Test/ScratchcardsReward", typeof(Text), typeof(CanvasGroup), typeof(SuitcaseRewardController));
				TableTests.Set(reward.GetComponent<SuitcaseRewardController>(), "label", reward.GetComponent<Text>());
				TableTests.Set(reward.GetComponent<SuitcaseRewardController>(), "glow", reward.GetComponent<CanvasGroup>());
				TableTests.Set(suitcase, "ScratchcardsReward", reward);
				// Within the 60 frames after game_state_load, the pending bonus's ticket screen
				// becomes the top window.
				game.Feed("gamestate", "game_state_load", "{" + SocialTests.PlayerInfo + "}");
				game.Run(60);
				Assert.Equal("DailyBonusTicketScreen(Clone)", game.Get<WindowManagerModel>().Top.Content.name);

				var collected = new List<IDailyBonusReward>();
				// AddRange keeps every reward the signal hands over, so Single below also proves
				// that exactly one came.
				game.Get<ProgressiveBonusCollectedSignal>().AddListener(collected.AddRange);
				Object.FindObjectOfType<SuitcaseController>().OnClick();
				// The click sends collect_progressive_bonus once. In the answer, scratch_cards
				// comes out as the SCRATCHES item with quantity 2.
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
			using (var game = Returning())
			{
				// The last award is set to 24 hours less 2 seconds ago, so the next bonus falls
				// due about 2 seconds later, which the 300 frames below must cover.
				long due = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 24 * 3600 + 2;
				// already_collected means nothing can be collected now, so no window may open.
				game.Feed("gamestate", "get_progressive_bonus", "{\"error\":\"already_collected\",\"active_day\":0,\"active_week\":0," +
					"\"progressive_bonus\":[{\"bonus_type\":\"normal\",\"rewards\":{}}],\"last_progressive_bonus_awarded_timestamp\":" + due + "}");
				game.Feed("gamestate", "game_state_load", "{" + SocialTests.PlayerInfo + "}");
				game.Run(300);

				Assert.Equal(0, game.Get<WindowManagerModel>().Count);
				// There are two requests: the one made at login and the one scheduled from the
				// timestamp.
				Assert.Equal(2, game.Sent("get_progressive_bonus").Count);
				// the next check's answer, the same week a day on, takes the place of the first one's days
				game.Feed("gamestate", "get_progressive_bonus", "{\"error\":\"already_collected\",\"active_day\":1,\"active_week\":0," +
					"\"progressive_bonus\":[{\"bonus_type\":\"normal\",\"rewards\":{}},{\"bonus_type\":\"mega\",\"rewards\":{}}]}");
				// Day 1 of the second answer picks its mega entry, which shows that the later
				// answer replaced the first one's single normal day.
				Assert.Equal(DailyBonusDayType.MEGA, game.Get<DailyBonusModel>().TodayReward.Type);
			}
		}

		[Fact]
		public void TheRetentionBonusClaimWaitsForTheConnectionThenAsksForTheNextBonus()
		{
			using (var game = new Game())
			{
				TableTests.BuildModalWindows(game);
				var button = SocialTests.Add<RetentionBonusButton>(game, "RetentionBonus");
				button.gameObject.AddComponent<Button>();
				TableTests.Set(button, "buttonText", SocialTests.Add<Text>(game, "ButtonText").gameObject.AddComponent<VocabularyTextSetter>());
				TableTests.Set(button, "timerText", SocialTests.Add<Text>(game, "TimerText").gameObject.AddComponent<VocabularyTextSetter>());
				TableTests.Set(button, "progressBar", SocialTests.Add<Image>(game, "Progress"));
				game.Run(2);
				// No server data has arrived yet, and the button still starts interactable.
				Assert.True(button.GetComponent<Button>().interactable);
				button.ClaimRetentionBonus();
				game.Run(90);
				// With no login there is no session, so the claim is held and nothing has been
				// sent after 90 frames.
				Assert.Empty(game.Sent("claim_retention_bonus"));

				game.LogInAsGuest();
				Assert.Single(game.Sent("get_retention_bonus")); // the session's start asks, as it asks for the daily bonus
				game.Run(90);
				// The held claim goes out once the session is up, and it is followed by a second
				// get_retention_bonus, hence the count of 2.
				Assert.Single(game.Sent("claim_retention_bonus"));
				Assert.Equal(2, game.Sent("get_retention_bonus").Count);
				// A remainingTime of 3600 leaves CanClaim false and turns the button
				// non-interactable. claimedFree 1 reads as true.
				game.Feed("gamestate", "get_retention_bonus", "{\"remainingTime\":3600,\"nextBonusType\":\"gift_points\",\"nextBonusCount\":5,\"claimedFree\":1}");
				var model = game.Get<RetentionBonusModel>();
				Assert.False(model.CanClaim);
				Assert.True(model.ClaimedFree);
				Assert.Equal("gift_points", model.NextBonusType);
				Assert.False(button.GetComponent<Button>().interactable);
			}
		}

		[Fact]
		public void AGrantedWarmUpBonusIsCollectedAfterTheNextMatchIntoTheInventory()
		{
			using (var game = TableTests.LoggedIn())
			{
				// The grant only raises the flag and stores the prize; collection waits for a
				// finished match.
				game.Feed("gamestate", "bonus_warmup_granted", "{\"first_match_prize\":500}");
				var player = game.Get<PlayerGamestateModel>();
				Assert.True(player.ExtrasModel.ShouldShowWarmupBonus);
				Assert.Equal(500, player.ExtrasModel.FirstMatchPrize);

				TableTests.Match(game, GameTypes.Billiard8);
				// A results message ending the match makes the client ask once, within 60 frames,
				// to collect the warm-up bonus.
				game.Feed("table", "results", "{\"winner_id\":8,\"stats\":{}}");
				game.Run(60);
				Assert.Single(game.Sent("collect_warmup_bonus"));
				// After a Failed answer the galsaro still reads 100. Only the Ok answer, which
				// carries the player info, clears the flag and gives 900.
				game.Feed("gamestate", "collect_warmup_bonus", "{\"status\":\"Failed\"}");
				Assert.Equal(100, player.PlayerInventoryModel.Galsaro.Value);
				game.Feed("gamestate", "collect_warmup_bonus", "{\"status\":\"Ok\"," + SocialTests.PlayerInfo + "}");
				Assert.False(player.ExtrasModel.ShouldShowWarmupBonus);
				Assert.Equal(900, player.PlayerInventoryModel.Galsaro.Value);
			}
		}

		[Fact]
		public void ClaimedBonusCoinsUpdateTheGalsaroAndTheBonusTime()
		{
			using (var game = new Game())
			{
				game.LogInAsGuest();
				int claimed = 0;
				game.Get<GalsaroBonusClaimedSignal>().AddListener(() => claimed++);
				// coins sets the galsaro, and LastCoinsBonusTimestamp takes
				// last_coins_bonus_awarded_timestamp (100), not server_timestamp (200). The signal
				// fires once.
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
