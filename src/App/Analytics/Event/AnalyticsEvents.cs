/*
 * Builds the JSON payloads for analytics events; it does not send them. Every public Prepare
 * method starts from prepareBaseEvent, which adds the fields common to all events. These come from
 * the injected models and from Unity's SystemInfo and Application. Each method then appends its
 * own fields, mostly enum names converted to lower case, and returns a new JSON object. No state
 * is kept between calls, but the injected properties must be set before any Prepare method runs,
 * because the base fields read them on every call.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Application = UnityEngine.Application;

namespace Assets.Scripts.Billiards.App.Analytics.Event
{
	public class AnalyticsEvents
	{
		#region Properties

		/// <summary>
		/// Every event reads PlayerGamestateModel, ConfigModel, ApplicationModel and LoginModel
		/// through prepareBaseEvent. AppStateModel is read only by the game status, matching,
		/// training and button click events.
		/// </summary>
		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		[Inject]
		public AppStateModel AppStateModel { get; set; }

		[Inject]
		public ApplicationModel ApplicationModel { get; set; }

		[Inject]
		public ConfigModel ConfigModel { get; set; }

		[Inject]
		public LoginModel LoginModel { get; set; }

		#endregion

		#region Event parameter preparation methods

		/// <summary>
		/// Creates the shared part of every event: the name and category given by the caller, then
		/// player, affiliate, platform, device, language, game, login and OS fields. Callers add
		/// their own fields to the returned object afterwards.
		/// </summary>
		private JSON prepareBaseEvent(string eventName, string eventCategory)
		{
			var eventParameters = new JSON();

			eventParameters.AddField("Event_name", eventName);
			eventParameters.AddField("Event_category", eventCategory);
			// When the player is not logged in, Player_ID is 0 and PlayerSocialModel is never
			// touched, so it may be unset at that point.
			eventParameters.AddField("Player_ID", LoginModel.IsLoggedIn.Value ?  PlayerGamestateModel.PlayerSocialModel.ID : 0);
			eventParameters.AddField("Affiliate_ID", ConfigModel.AffiliateId);
			eventParameters.AddField("Platform_ID", GetPlatform());
			// Uses the lower-cased Unity DeviceType enum name, for example Handheld becomes
			// "handheld".
			eventParameters.AddField("Device_category", SystemInfo.deviceType.ToString().ToLowerInvariant());
			eventParameters.AddField("Language_ID", ApplicationModel.Language);
			eventParameters.AddField("Game_ID", ApplicationModel.GameID);
			eventParameters.AddField("Login_type", LoginModel.LoginType.Value.ToPrettyString());
			eventParameters.AddField("Device_ID", SystemInfo.deviceUniqueIdentifier);

			// The OS string is split at its first space into a name and the rest. For example,
			// "Windows 10 (10.0.0) 64bit" gives OS_ID "windows" and OS_version "10 (10.0.0)
			// 64bit". An empty string splits to one empty element, so both fields are empty rather
			// than null.
			var splittedOS = SystemInfo.operatingSystem.Split(' ');
			eventParameters.AddField("OS_ID", splittedOS.FirstOrDefault().ToLowerInvariant());
			eventParameters.AddField("OS_version", string.Join(" ", splittedOS.Skip(1).ToArray()));

			return eventParameters;
		}

		/// <summary>
		/// Maps Android, iPhone and the two web player platforms to fixed labels. Any other
		/// platform falls through to its RuntimePlatform enum name unchanged, not lower-cased, for
		/// example "WindowsPlayer".
		/// </summary>
		private string GetPlatform()
		{
			switch (Application.platform)
			{
				case RuntimePlatform.Android:
					return "Android";
				case RuntimePlatform.IPhonePlayer:
					return "IOS";
				case RuntimePlatform.OSXWebPlayer:
				case RuntimePlatform.WindowsWebPlayer:
					return "Web";
			}

			return Application.platform.ToString();
		}

		/// <summary>
		/// Game_type keeps the enum name's original casing here, as in the other events that send a
		/// game type.
		/// </summary>
		public JSON PrepareLevelUpEvent(int levelReached, int totalXp, int gamesPlayed, int GCWon, int GamesWon, GameTypes gameType)
		{
			var eventParameters = prepareBaseEvent(AnalyticsEventHelper.NAME_LEVEL_UP, AnalyticsEventHelper.CATEGORY_PLAYER_INFO);
			eventParameters.AddField("Level_reached", levelReached);
			eventParameters.AddField("Total_XP", totalXp);
			eventParameters.AddField("Games_played", gamesPlayed);
			eventParameters.AddField("GC_won", GCWon);
			eventParameters.AddField("Games_won", GamesWon);
			eventParameters.AddField("Game_type", gameType.ToString());

			return eventParameters;
		}

		public JSON PrepareAchievementUnlockedEvent(string achievementId)
		{
			var eventParameters = prepareBaseEvent(AnalyticsEventHelper.NAME_ACHIEVEMENT_UNLOCKED, AnalyticsEventHelper.CATEGORY_PLAYER_INFO);
			eventParameters.AddField("Achievement_id", achievementId);

			return eventParameters;
		}

		/// <summary>
		/// Produces a nested object with one field per game type, named after the enum and holding
		/// that type's level. An empty dictionary yields an empty object.
		/// </summary>
		private JSON PreparePlayerLevels(Dictionary<GameTypes, GameStatisticsModel> GameStatisticsModel)
		{
			var levelParameters = new JSON();

			foreach (var pair in GameStatisticsModel)
			{
				levelParameters.AddField(pair.Key.ToString(), pair.Value.Level);
			}

			return levelParameters;
		}

		/// <summary>
		/// Same shape as PreparePlayerLevels, but each field holds the game type's XP instead of
		/// its level.
		/// </summary>
		private JSON PreparePlayerXp(Dictionary<GameTypes, GameStatisticsModel> GameStatisticsModel)
		{
			var levelParameters = new JSON();

			foreach (var pair in GameStatisticsModel)
			{
				levelParameters.AddField(pair.Key.ToString(), pair.Value.Xp);
			}

			return levelParameters;
		}

		public JSON PreparePlayerEnteredEvent(PlayerGamestateModel playerGamestateModel)
		{
			var eventParameters = prepareBaseEvent(AnalyticsEventHelper.NAME_PLAYERD_ENTERED, AnalyticsEventHelper.CATEGORY_PLAYER_INFO);
			eventParameters.AddField("GC_state", (int)(long)playerGamestateModel.PlayerInventoryModel.Galsaro);
			eventParameters.AddField("GP_state", (int)(long)playerGamestateModel.PlayerInventoryModel.Gold);
			// Level and XP are sent as nested objects keyed by game type, not as single numbers.
			eventParameters.AddField("Level", PreparePlayerLevels(playerGamestateModel.GameStatisticsModel));
			eventParameters.AddField("XP", PreparePlayerXp(playerGamestateModel.GameStatisticsModel));
			eventParameters.AddField("Device_model", SystemInfo.deviceModel);
			eventParameters.AddField("Device_runs", ApplicationModel.DeviceRuns);

			return eventParameters;
		}

		public JSON PrepareDebugInfoEvent()
		{
			var eventParameters = prepareBaseEvent(AnalyticsEventHelper.NAME_DEBUG_INFO, AnalyticsEventHelper.CATEGORY_DEBUG);
			eventParameters.AddField("Resolution_width", Screen.width);
			eventParameters.AddField("Resolution_height", Screen.height);

			return eventParameters;
		}

		public JSON PrepareReconnectionEvent()
		{
			var eventParameters = prepareBaseEvent(AnalyticsEventHelper.NAME_RECONNECTION, AnalyticsEventHelper.CATEGORY_DEBUG);

			return eventParameters;
		}

		/// <summary>
		/// Game_stage depends on the app state when the call is made. PLAYING_GAME gives "started",
		/// and GAME_RESULTS gives "ended" plus Game_result. Any other state adds neither field.
		/// gameResult and its PlayerResultsModel are read in every state by the Win_type step
		/// below, so both must be non-null.
		/// </summary>
		public JSON PrepareGameStatusEvent(GameResultsModel gameResult, int stake, int GCstate, MatchTypes matchType, string activeCue, GameTypes gameType, RealGameTypes realGameType)
		{
			var eventParameters = prepareBaseEvent(AnalyticsEventHelper.NAME_GAME_STATUS, AnalyticsEventHelper.CATEGORY_GAMEPLAY);

			if (AppStateModel.FSM.CurrentState == AppStates.PLAYING_GAME)
			{
				eventParameters.AddField("Game_stage", GameStages.Started.ToString().ToLowerInvariant());
			}
			else if (AppStateModel.FSM.CurrentState == AppStates.GAME_RESULTS)
			{
				eventParameters.AddField("Game_stage", GameStages.Ended.ToString().ToLowerInvariant());
				eventParameters.AddField("Game_result", gameResult.PlayerResultsModel.IsWinner ? GameResults.Won.ToString().ToLowerInvariant() : GameResults.Lost.ToString().ToLowerInvariant());
			}

			eventParameters.AddField("Stake", stake);
			eventParameters.AddField("Game_type", gameType.ToString());
			eventParameters.AddField("Match_type", matchType.ToString().ToLowerInvariant());
			eventParameters.AddField("GC_state", GCstate);
			eventParameters.AddField("Cue_used", activeCue);

			// Game_mode is added only for Snooker, using the lower-cased realGameType. For other
			// game types realGameType is ignored.
			if (gameType == GameTypes.Snooker)
			{
				eventParameters.AddField("Game_mode", realGameType.ToString().ToLowerInvariant());
			}
			
			// Win_type is sent only for wins. A concede is checked before a disconnect, so an
			// opponent flagged with both is reported as "surrender". A lost game has no Win_type
			// field.
			if (gameResult.PlayerResultsModel.IsWinner)
			{
				if (gameResult.OpponentResultsModel.PlayerConceded)
				{
					eventParameters.AddField("Win_type", "surrender");
				}
				else if (gameResult.OpponentResultsModel.PlayerDisconnect)
				{
					eventParameters.AddField("Win_type", "disconnect");
				}
				else
				{
					eventParameters.AddField("Win_type", "regular");
				}
			}

			return eventParameters;
		}

		/// <summary>
		/// Game_type comes from AppStateModel.CurrentGame, not from a parameter. The level fields
		/// are sent only on Success, so their default of 0 never appears in other progress events.
		/// </summary>
		public JSON PrepareMatchingStatus(MatchingProgress matchingProgress, int playerLevel = 0, int opponentLevel = 0)
		{
			var eventParameters = prepareBaseEvent(AnalyticsEventHelper.NAME_MATCHING_STATUS, AnalyticsEventHelper.CATEGORY_GAMEPLAY);
			eventParameters.AddField("Matching_progress", matchingProgress.ToString().ToLowerInvariant());
			eventParameters.AddField("Game_type", AppStateModel.CurrentGame.Value.ToString());

			if (matchingProgress == MatchingProgress.Success)
			{
				eventParameters.AddField("Player_level", playerLevel);
				eventParameters.AddField("Opponent_level", opponentLevel);
			}

			return eventParameters;
		}

		/// <summary>
		/// Tutorial_step is added only for Progress and Start_type only for Start. Any other status
		/// carries just Tutorial_progress.
		/// </summary>
		public JSON PrepareTutorialStatusEvent(TutorialStatus tutorialStatus, int tutorialStep = 0, TutorialStartType startType = TutorialStartType.Regular)
		{
			var eventParameters = prepareBaseEvent(AnalyticsEventHelper.NAME_TUTORIAL_STATUS, AnalyticsEventHelper.CATEGORY_GAMEPLAY);
			eventParameters.AddField("Tutorial_progress", tutorialStatus.ToString().ToLowerInvariant());

			if (tutorialStatus == TutorialStatus.Progress)
			{
				eventParameters.AddField("Tutorial_step", tutorialStep);
			}
			else if (tutorialStatus == TutorialStatus.Start)
			{
				eventParameters.AddField("Start_type", startType.ToString().ToLowerInvariant());
			}

			return eventParameters;
		}

		/// <summary>
		/// Round_reached is added for Eliminated and Won only. GC_won is added only when a Won
		/// event has roundReached equal to 2. For example, Won with round 2 and GCWon 500 sends
		/// both fields, while Won with round 3 sends only Round_reached.
		/// </summary>
		public JSON PrepareTournamentStatusEvent(TournamentProgress tournamentProgress, int stake, GameTypes gameType, int roundReached = 0, int GCWon = 0)
		{
			var eventParameters = prepareBaseEvent(AnalyticsEventHelper.NAME_TOURNAMENT_STATUS, AnalyticsEventHelper.CATEGORY_GAMEPLAY);
			eventParameters.AddField("Tournament_progress", tournamentProgress.ToString().ToLowerInvariant());
			eventParameters.AddField("Stake", stake);
			eventParameters.AddField("Game_type", gameType.ToString());

			if (tournamentProgress == TournamentProgress.Eliminated)
			{
				eventParameters.AddField("Round_reached", roundReached);
			}
			else if (tournamentProgress == TournamentProgress.Won)
			{
				if (roundReached == 2)
				{
					eventParameters.AddField("GC_won", GCWon);
				}

				eventParameters.AddField("Round_reached", roundReached);
			}

			return eventParameters;
		}

		/// <summary>
		/// Button_ID is sent only while training is Ongoing. Game_type is read from the current app
		/// state afterwards in every case.
		/// </summary>
		public JSON PrepareTrainingStatusEvent(TrainingStatuses trainingStatus, string ButtonID = "")
		{
			var eventParameters = prepareBaseEvent(AnalyticsEventHelper.NAME_TRAINING_STATUS, AnalyticsEventHelper.CATEGORY_ACTIVITY);
			eventParameters.AddField("Training_status", trainingStatus.ToString().ToLowerInvariant());

			if (trainingStatus == TrainingStatuses.Ongoing)
			{
				eventParameters.AddField("Button_ID", ButtonID);
			}

			eventParameters.AddField("Game_type", AppStateModel.CurrentGame.Value.ToString());

			return eventParameters;
		}

		/// <summary>
		/// The purchase place arrives as an enum and is lower-cased by name.
		/// </summary>
		public JSON PreparePurchaseAttemptEvent(PurchasePlaces purchasePlace, PurchasedItems purchasedItem, int amountPurchased, string itemID)
		{
			var eventParameters = prepareBaseEvent(AnalyticsEventHelper.NAME_PURCHASE_ATTEMPT, AnalyticsEventHelper.CATEGORY_MONETISATION);
			eventParameters.AddField("Purchased_item", purchasedItem.ToString().ToLowerInvariant());
			eventParameters.AddField("Amount_purchased", amountPurchased);
			eventParameters.AddField("Item_ID", itemID);
			eventParameters.AddField("Purchase_place", purchasePlace.ToString().ToLowerInvariant());

			return eventParameters;
		}

		/// <summary>
		/// Unlike the attempt event, the purchase place arrives as a string and is lower-cased
		/// directly, so it must be non-null.
		/// </summary>
		public JSON PreparePurchaseSuccessEvent(string purchasePlace, PurchasedItems purchasedItem, int amountPurchased, string itemID, string currencyUsed, int currencySpend)
		{
			var eventParameters = prepareBaseEvent(AnalyticsEventHelper.NAME_PURCHASE_SUCCESS, AnalyticsEventHelper.CATEGORY_MONETISATION);
			eventParameters.AddField("Purchased_item", purchasedItem.ToString().ToLowerInvariant());
			eventParameters.AddField("Amount_purchased", amountPurchased);
			eventParameters.AddField("Item_ID", itemID);
			eventParameters.AddField("Currency_used", currencyUsed);
			eventParameters.AddField("Currency_spent", currencySpend);
			eventParameters.AddField("Purchase_place", purchasePlace.ToLowerInvariant());

			return eventParameters;
		}

		/// <summary>
		/// Gold amounts are reported as GP_collected. Every other currency type falls into
		/// GC_collected.
		/// </summary>
		public JSON PrepareBonusStatusEvent(BonusTypes bonusType, CurrencyTypes currencyType, int collectedAmount)
		{
			var eventParameters = prepareBaseEvent(AnalyticsEventHelper.NAME_BONUS_STATUS, AnalyticsEventHelper.CATEGORY_BONUS);
			eventParameters.AddField("Bonus_type", bonusType.ToString().ToLowerInvariant());

			if (currencyType == CurrencyTypes.Gold)
			{
				eventParameters.AddField("GP_collected", collectedAmount);
			}
			else
			{
				eventParameters.AddField("GC_collected", collectedAmount);
			}

			return eventParameters;
		}

		public JSON PrepareSessionFunnelStepEvent(FunnelSteps stepName)
		{
			var eventParameters = prepareBaseEvent(AnalyticsEventHelper.NAME_SESSION_FUNNEL_STEP, AnalyticsEventHelper.CATEGORY_FUNNEL);
			eventParameters.AddField("Step_name", stepName.ToString().ToLowerInvariant());

			return eventParameters;
		}

		public JSON PrepareLoginStatus(LoginStatuses loginStatus, string loginType)
		{
			var eventParameters = prepareBaseEvent(AnalyticsEventHelper.NAME_LOGIN_STATUS, AnalyticsEventHelper.CATEGORY_MOBILE_ONLY);
			eventParameters.AddField("Login_status", loginStatus.ToString().ToLowerInvariant());
			eventParameters.AddField("Login_type", loginType);

			return eventParameters;
		}

		public JSON PrepareAppUpdateStatus(UpdateStatus updateStatus, string updateVersion, string currentVersion)
		{
			var eventParameters = prepareBaseEvent(AnalyticsEventHelper.NAME_UPDATE_STATUS, AnalyticsEventHelper.CATEGORY_MOBILE_ONLY);
			eventParameters.AddField("Update_status", updateStatus.ToString().ToLowerInvariant());
			eventParameters.AddField("Update_version", updateVersion);
			eventParameters.AddField("Current_version", currentVersion);

			return eventParameters;
		}

		/// <summary>
		/// Tooltip_status is always the fixed value "displayed"; this event has no other status.
		/// </summary>
		public JSON PrepareTooltipStatusEvent(TooltipID tooltipID)
		{
			var eventParameters = prepareBaseEvent(AnalyticsEventHelper.NAME_TOOLTIP_STATUS, AnalyticsEventHelper.CATEGORY_UI);
			eventParameters.AddField("Tooltip_status", "displayed");
			eventParameters.AddField("Tooltip_ID", tooltipID.ToString().ToLowerInvariant());

			return eventParameters;
		}

		public JSON PrepareButtonClickedEvent(ButtonID buttonID)
		{
			var eventParameters = prepareBaseEvent(AnalyticsEventHelper.NAME_BUTTON_CLICKED, AnalyticsEventHelper.CATEGORY_UI);
			eventParameters.AddField("Button_ID", buttonID.ToString().ToLowerInvariant());
			// App_state is upper-cased, the opposite of the lower-casing applied to the other enum
			// values in this class.
			eventParameters.AddField("App_state", AppStateModel.FSM.CurrentState.ToString().ToUpperInvariant());

			return eventParameters;
		}

		/// <summary>
		/// Traffic_source is fixed to "push_notification". The notification id and the ids string
		/// are passed through unchanged.
		/// </summary>
		public JSON PrepareOpenedFromNotificationEvent(string notificationId, string ids)
		{
			var eventParameters = prepareBaseEvent(AnalyticsEventHelper.NAME_TRAFFIC_SOURCE, AnalyticsEventHelper.CATEGORY_PLAYER_INFO);
			eventParameters.AddField("Traffic_source", "push_notification");
			eventParameters.AddField("Notification_ID", notificationId);
			eventParameters.AddField("Push_IDS", ids);

			return eventParameters;
		}

		/// <summary>
		/// Shares the bonus status event name and category and is told apart by Bonus_type
		/// "scratch". The coin count is added as a float.
		/// </summary>
		public JSON PrepareScratchcardAwardedEvent(long coins)
		{
			var eventParameters = prepareBaseEvent(AnalyticsEventHelper.NAME_BONUS_STATUS, AnalyticsEventHelper.CATEGORY_BONUS);
			eventParameters.AddField("Bonus_type", "scratch");
			eventParameters.AddField("GC_collected", (float)coins);

			return eventParameters;
		}

		/// <summary>
		/// Also reports as a bonus status event. It sums coin rewards into GC_collected and lists
		/// scratch rewards in Goods_collected.
		/// </summary>
		public JSON PrepareDailyBonusCollectedEvent(int weekNumber, int dayNumber, List<IDailyBonusReward> rewards)
		{
			var eventParameters = prepareBaseEvent(AnalyticsEventHelper.NAME_BONUS_STATUS, AnalyticsEventHelper.CATEGORY_BONUS);
			eventParameters.AddField("Bonus_type", "daily_bonus");
			// Week and day become a compact label, for example week 2, day 5 gives "w2d5".
			eventParameters.AddField("Daily_bonus_day", string.Format("w{0}d{1}", weekNumber, dayNumber));

			long GCCollected = 0;
			var goodsCollected = new List<string>();

			// Only COINS and SCRATCH rewards are counted; any other reward type is skipped. For
			// example, coin rewards worth 10 and 5 plus one scratch reward of quantity 3 give
			// GC_collected 15 and Goods_collected "3 scratch".
			foreach (var reward in rewards)
			{
				if (reward.Item == DailyBonusRewardItemType.COINS)
				{
					// Each coin reward is converted with RealGalsaroValue and cast to int before
					// being summed, so fractions are dropped per reward, not on the total.
					GCCollected += (int)reward.Quantity.RealGalsaroValue();
					continue;
				}

				if (reward.Item == DailyBonusRewardItemType.SCRATCH)
				{
					goodsCollected.Add(string.Format("{0} scratch", reward.Quantity));
					continue;
				}
			}

			// GC_collected is omitted when no coins were collected. An empty reward list therefore
			// yields only the base fields, Bonus_type and Daily_bonus_day.
			if (GCCollected > 0)
			{
                // Player can hold fraction number of GC, but anyway we need whole number in analytics
                eventParameters.AddField("GC_collected", (float)GCCollected);
			}

			if (goodsCollected != null && goodsCollected.Count > 0)
			{
				// Several scratch rewards are joined into one comma-separated string, for example
				// "1 scratch, 2 scratch".
				eventParameters.AddField("Goods_collected", string.Join(", ", goodsCollected.ToArray()));
			}

			return eventParameters;
		}

		/// <summary>
		/// Action and window types are passed through as given, without the lower-casing applied to
		/// enum-based fields elsewhere.
		/// </summary>
		public JSON PrepareSpecialOfferWindow(int promotionId, string actionType, string windowType)
		{
			var eventParameters = prepareBaseEvent(AnalyticsEventHelper.NAME_SPECIAL_OFFER_WINDOW, AnalyticsEventHelper.CATEGORY_MONETISATION);
			eventParameters.AddField("Promotion_ID", promotionId);
			eventParameters.AddField("Action_type", actionType);
			eventParameters.AddField("Window_type", windowType);

			return eventParameters;
		}

		/// <summary>
		/// The test data string is attached unchanged under AB_test_data; its format is whatever
		/// the caller supplies.
		/// </summary>
		public JSON PrepareABTestGroups(string tests)
		{
			var eventParameters = this.prepareBaseEvent(AnalyticsEventHelper.NAME_AB_TEST_GROUPS, AnalyticsEventHelper.CATEGORY_PLAYER_INFO);
			eventParameters.AddField("AB_test_data", tests);
			return eventParameters;
		}

		/// <summary>
		/// Reports the selected lobby card under the UI category, with the card string added
		/// unchanged.
		/// </summary>
		public JSON PrepareMainLobbySelection(string card)
		{
			var eventParameters = this.prepareBaseEvent(AnalyticsEventHelper.NAME_MAIL_LOBBY_SELECTION, AnalyticsEventHelper.CATEGORY_UI);
			eventParameters.AddField("Selected_card", card);
			return eventParameters;
		}

		#endregion
	}
}
