/*
 * Declares the app's Strange IoC signals, grouped by area: app state and focus, server connection,
 * table input, currency counts and purchases, shop and cues, scratch cards, daily bonus, rankings,
 * settings and UI state. Each class is an empty subclass of Signal, and its type arguments fix
 * what a dispatch carries. Because every signal is its own class, the injector can bind and inject
 * each one separately, even when two share a payload type. Several signals carry raw JSON, so
 * their listeners do the parsing.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Billiards.Modules.Lobby.ErrorWindow;
using Assets.Scripts.Billiards.Modules.QuickOffer;
using Assets.Scripts.Billiards.Modules.Rankings.Models;
using Assets.Scripts.Billiards.Modules.Scratch;
using Assets.Scripts.Billiards.Modules.Shop;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Shop.ValueObjects;
using Assets.Scripts.Common.Helpers;
using Gamedesire.SGS.Events;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.App.Signals
{
    /// <summary>
    /// Carries the state machine's change arguments, typed by AppStates and AppTransitions.
    /// </summary>
    public class ChangeStateSignal : Signal<FSMStateChangedArgs<AppStates, AppTransitions>> { }
    public class ParsePlayerInfoSignal : Signal<JSON> { }
    public class ParsePlayerProfileSignal : Signal<JSON> { }
    public class PlayerInfoUpdatedSignal : Signal { }
    public class GameConfigResultSignal : Signal<JSON> { }
    public class ChangeLanguageSignal : Signal<string> { }
    /// <summary>
    /// Generic, so each closed type such as NewNotificationSignal&lt;int&gt; is a separate class
    /// with its own binding.
    /// </summary>
    public class NewNotificationSignal<T> : Signal<T> { }
    public class AppInFocusSignal : Signal { }
    public class AppOutOfFocusSignal : Signal { }
    public class AndroidBackButtonClickedSignal : Signal { }
    public class SetBackButtonStateSignal : Signal<ButtonStateVO> { }
    public class PlayButtonClickSoundSignal : Signal { }
    public class CloseAllWindowsSignal : Signal { }
    public class HidePreloaderImageSignal : Signal { }
    public class IndicateBackButtonSignal : Signal { }

    /// <summary>
    /// The five SGS signals share one payload: the SgsService that raised the event and its
    /// ConnectionStatusArgs. This lets a listener tell which service changed state.
    /// </summary>
    public class SGSConnectedSignal : Signal<SgsService, ConnectionStatusArgs> { }
    public class SGSDisonnectedSignal : Signal<SgsService, ConnectionStatusArgs> { }
    public class SGSReconnectionBeginSignal : Signal<SgsService, ConnectionStatusArgs> { }
    public class SGSReconnectionSuccessSignal : Signal<SgsService, ConnectionStatusArgs> { }
    public class SGSReconnectionTimeoutSignal : Signal<SgsService, ConnectionStatusArgs> { }
    /// <summary>
    /// These three carry an ErrorTypes value and differ only in where the issue arose: player
    /// service, table, or cup.
    /// </summary>
    public class PlayerServiceConnectionIssueSignal : Signal<ErrorTypes> { }
    public class TableConnectionIssueSignal : Signal<ErrorTypes> { }
    public class CupConnectionIssueSignal : Signal<ErrorTypes> { }
    public class FailReconnectingToTableSignal : Signal { }
    public class ShowLostConnectionWindowSignal : Signal { }

    /// <summary>
    /// Payload-free table control signals. Disable and Enable are separate types, so their
    /// listeners are bound independently.
    /// </summary>
    public class ConcedeConfirmedSignal : Signal { }
    public class ShowConcedeWindowSignal : Signal { }
    public class DisableTableInputSignal : Signal { }
    public class EnableTableInputSignal : Signal { }

    /// <summary>
    /// Count signals carry the new amount as a long, while the purchased signals below carry a
    /// string.
    /// </summary>
    public class GoldCountChangedSignal : Signal<long> { }
    public class GalsaroCountChangedSignal : Signal<long> { }
    public class PowerUpsCountChangedSignal : Signal<long> { }
    public class ScratchCardsCountChangedSignal : Signal<long> { }
    public class GoldPurchasedSignal : Signal<string> { }
    public class GalsaroPurchasedSignal : Signal<string> { }
    public class TricksPurchasedSignal : Signal<string> { }
    public class ScratchCardsPurchasedSignal : Signal<string> { }
    public class GalsaroBonusClaimedSignal : Signal { }
    /// <summary>
    /// Both bonus animation signals carry a BonusAnimationSignalVO, one for gold and one for the
    /// other currency.
    /// </summary>
    public class GoldBonusAnimationSignal : Signal<BonusAnimationSignalVO> { }
    public class GalsaroBonusAnimationSignal : Signal<BonusAnimationSignalVO> { }
    public class NoGoldWarningSignal : Signal { }
    public class NoGalsaroWarningSignal : Signal { }
    /// <summary>
    /// Carries a NotEnoughResourcesVO describing the shortfall.
    /// </summary>
    public class NotHaveEnoughtGCSignal : Signal<NotEnoughResourcesVO> { }

    public class ShowShopSignal : Signal { }
    public class ShopStateChangedSignal : Signal<ShopType> { }
    /// <summary>
    /// Purchase signals carry the item value object together with the PurchasePlaces value naming
    /// where the purchase began.
    /// </summary>
    public class StartPaymentSignal : Signal<ShopItemBaseVO, PurchasePlaces> { }
    public class PerformInGamePurchaseSignal : Signal<ShopItemBaseVO, PurchasePlaces> { }
    /// <summary>
    /// Cue signals carry the specific ShopCueItemVO type instead of the base item type.
    /// </summary>
    public class CueItemSelectedSignal : Signal<ShopCueItemVO, PurchasePlaces> { }
    public class CuePurchaseAttemptSignal : Signal<ShopCueItemVO, PurchasePlaces> { }
    public class ActivateCueSignal : Signal<string> { }
    /// <summary>
    /// Both carry an ActiveCuesVO snapshot, one for bought cues and one for the selected cue.
    /// </summary>
    public class BoughtCueUpdatedSignal : Signal<ActiveCuesVO> { }
    public class SelectedCueUpdatedSignal : Signal<ActiveCuesVO> { }

    public class AutoscratchSignal : Signal { }
    public class NextScratchSignal : Signal { }
    public class BegunScratchingScratchcardSignal : Signal { }
    /// <summary>
    /// The only scratch signal with a payload: a ScratchcardAwardedSignalVO.
    /// </summary>
    public class ScratchcardAwardedSignal : Signal<ScratchcardAwardedSignalVO> { }
    public class ScratchcardChargedConfirmationSignal : Signal { }

    public class ShowDailyBonusTicketScreenSignal : Signal { }
    public class HideDailyBonusTicketsSignal : Signal { }
    public class DailyBonusReadySignal : Signal { }
    public class DailyBonusZoomAnimationFinishedSignal : Signal { }
    public class PlayNormalDailyBonusRewardSignal : Signal { }
    public class ScheduleDailyBonusCheckSignal : Signal { }
    /// <summary>
    /// Delivers every collected reward as a list of IDailyBonusReward.
    /// </summary>
    public class ProgressiveBonusCollectedSignal : Signal<List<IDailyBonusReward>> { }

    public class ShowGlobalRankingsSignal : Signal { }
    public class ShowFriendsRankingsSignal : Signal { }
    /// <summary>
    /// Both carry a RankingTypes value. As separate classes, they keep their listeners apart.
    /// </summary>
    public class ShowRankingTypeSignal : Signal<RankingTypes> { }
    public class RankingShownSignal : Signal<RankingTypes> { }
    public class RankingsReadySignal : Signal { }
    public class FinishedParsingTotalWinningsSignal : Signal { }

    /// <summary>
    /// Settings and feedback signals carry no payload, so listeners react only to the dispatch
    /// itself.
    /// </summary>
    public class SettingsButtonClickedSignal : Signal { }
    public class OpenSettingsWindowSignal : Signal { }
    public class CloseSettingsSignal : Signal { }
    public class OpenFeedbackWindowSignal : Signal { }
    public class FeedbackWindowOpenedSignal : Signal { }
    public class FeedbackWindowClosedSignal : Signal { }
    public class OpenRateAppWindowSignal : Signal { }

    /// <summary>
    /// These two carry a bool state flag for the avatar and for the back button.
    /// </summary>
    public class UpdateAvatarStateSignal : Signal<bool> { }
    public class UpdateBackButtonStateSignal : Signal<bool> { }
}
