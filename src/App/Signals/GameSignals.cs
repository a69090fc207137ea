/*
 * Declares the app's signal types for the Strange IoC signal system, where code dispatches a
 * signal and every listener added to it receives the payload. Most signals carry one string. A few
 * carry a JSON value, no payload, or a pair of Unity and special-offer objects. Each class adds no
 * members, so it differs from its neighbours only in its type and payload types.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;

namespace Assets.Scripts.Billiards.App.Signals
{
    /// <summary>
    /// The empty bodies still matter. Each subclass is its own type, so the injection binder can
    /// map and inject each one separately even when many share the same string payload. Merging two
    /// of them would route both events to the same listeners.
    /// </summary>
    public class OnLoadGamestateMessageSignal : Signal<string> { }
    public class OnGetPlayerProfileSignal : Signal<string> { }
    public class OnFindGameMessageSignal : Signal<string> { }
    public class OnGameCanceledMessageSignal : Signal<string> { }
    public class OnBuyItemMessageSignal : Signal<string> { }
    public class OnScratchCardsPurchasedMessageSignal : Signal<string> { }
    public class OnTricksPurchasedMessageSignal : Signal<string> { }
    public class OnBuyCueMessageSignal : Signal<string> { }
    public class OnSelectCueMessageSignal : Signal<string> { }
    public class OnGoldPurchasedMessageSignal : Signal<string> { }
    public class OnGalsaroPurchasedMessageSignal : Signal<string> { }
    public class OnGameEndedSignal : Signal<string> { }
    public class OnTrickUsed : Signal<string> { }
    public class OnGamestateGameResultsSignal : Signal<string> { }

    public class OnSetSocialInfoMessageSignal : Signal<string> { }
    /// <summary>
    /// This signal carries a JSON value rather than a string, so its listeners receive structured
    /// data instead of raw text.
    /// </summary>
    public class ParseSocialFriendsSignal : Signal<JSON> { }
    public class OnOnlineFriendsSignal : Signal<string> { }
    public class OnFriendsTotalWinnigsSignal : Signal<string> { }
    public class OnLoadGamesInfoMessageSignal : Signal<string> { }    
    public class OnInviteOponentMessageSignal : Signal<string> { }
    public class OnSubscribeToTournamentSignal : Signal<string> { }
    public class OnGetRankingsSignal : Signal<string> { }
    public class OnCancelInviteMessageSignal : Signal<string> { }
    public class OnAcceptInviteMessageSignal : Signal<string> { }
    public class OnChallengeMessageSignal : Signal<string> { }

    public class BonusCoinsClaimResponseSignal : Signal<string> { }
    public class RewardMobileMigrationSignal : Signal<string>{}
    public class WarmupBonusCollectedSignal : Signal<string>{}
    public class GetRetentionBonusSignal : Signal<string>{}
    public class OnAchievementsGrantedMessageSignal : Signal<string>{}
    public class OnChangeLanguageMessageSignal : Signal<string>{}
    public class OnWarmupBonusGrantedSignal : Signal<string>{}



    public class OnGetScratchSignal : Signal<string> { }
    public class OnScratchcardAwardedResponseSignal : Signal<string> { }
    public class OnScratchcardChargedResponseSignal : Signal<string> { }
    public class OnGetProgressiveBonusSignal : Signal<string> { }
    /// <summary>
    /// A signal with no type argument has no payload, so dispatching it only notifies its
    /// listeners.
    /// </summary>
    public class CollectProgressiveBonusSignal : Signal { }
    public class LoadDailyBonusSignal : Signal { }
    public class OnCollectProgressiveBonusSignal : Signal<string> { }
    public class GetSpecialOfferSignal : Signal { }
    public class OnGetSpecialOfferSignal : Signal<string> { }
    /// <summary>
    /// Dispatch passes both values in the order of the type arguments, so listeners must take them
    /// in the same order.
    /// </summary>
    public class ShowSpecialOfferWindowSignal : Signal<GameObject, SpecialOfferData> { }
    public class PrepareGoToSpecialOfferSignal : Signal<SpecialOfferData, Texture2D> { }   
}
