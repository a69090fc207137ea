/*
 * Holds the message id strings exchanged with the gamestate server. They serve as the msg_id of
 * outgoing messages and as the keys GamestateService matches incoming message ids against.
 */
namespace Assets.Scripts.Billiards.App.Services
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal and usable only inside its own
    /// assembly.
    /// </summary>
    class LogicMessage
    {
        /// <summary>
        /// Each value must match the server's id exactly, because incoming ids are looked up as
        /// exact dictionary keys. Changing a value's spelling stops that message from being routed
        /// to its signal.
        /// </summary>
        public const string SESSION_STARTED = "session_started";
        public const string LOAD_CONFIG = "load_config";
        public const string LOAD_GAMESTATE = "game_state_load";
        public const string SET_SOCIAL_INFO = "set_social_info";
        public const string CHANGE_SETTINGS = "change_settings";
        public const string FIND_GAME = "find_game";
        public const string FIND_GAME_EXIT = "find_game_exit";
        public const string BUY_ITEM = "buy_item";
        public const string BUY_CUE = "buy_cue";
        /// <summary>
        /// SELECT_CUE, USE_TRICK and the three scratch card ids below are the ones ItemService both
        /// sends and registers handlers for.
        /// </summary>
        public const string SELECT_CUE = "select_cue";
        public const string SCRATCH_CARDS_PURCHASED = "scratch_cards_purchased";
        public const string TRICKS_PURCHASED = "tricks_purchased";
        /// <summary>
        /// CUE_PURCHASED has the same value as BUY_CUE, so a handler registered under either name
        /// replaces one registered under the other.
        /// </summary>
        public const string CUE_PURCHASED = "buy_cue";
        /// <summary>
        /// Only the value reaches the server, and several values differ from their names. For
        /// example, GOLD_PURCHASED sends gift_points_purchased and GET_FRIENDS_RANKINGS sends
        /// get_friends_total_winnings.
        /// </summary>
        public const string GOLD_PURCHASED = "gift_points_purchased";
        public const string GALSARO_PURCHASED = "coins_purchased";
        public const string GET_PLAYER_PROFILE = "get_player_profile";
        public const string GAME_ENDED = "game_ended";
        public const string GAME_CANCELED = "game_cancelled";
        public const string RESULTS = "results";
        public const string USE_TRICK = "use_trick";
        public const string GET_CURRENT_GAMES_INFO = "get_current_games_info";
        public const string GAMESTATE_GAME_RESULTS = "gs_game_results";
        public const string REMATCH = "rematch";
        public const string ONLINE_FRIENDS = "online_friends";
        public const string FRIENDS_AVAILABILITY_UPDATE = "friends_availability_updated";
        public const string SUBSCRIBE_TO_TOURNAMENT = "subscribe_to_tournament_req";
        public const string GET_FRIENDS_RANKINGS = "get_friends_total_winnings";
        public const string GET_RANKINGS = "get_rankings";
        public const string INVITE_OPONENT = "invite_oponent";
        public const string CANCEL_INVITE = "cancel_invite";
        public const string ACCEPT_INVITE = "accept_invite";
        public const string CHALLENGE = "challenge";
        public const string COLLECT_COINS_BONUS = "collect_coins_bounus";
        public const string REWARD_MOBILE_MIGRATION = "reward_mobile_migration";
        public const string COLLECT_WARMUP_BONUS = "collect_warmup_bonus";
        public const string GET_RETENTION_BONUS = "get_retention_bonus";
        /// <summary>
        /// COLLECT_RETENTION_BONUS uses claim_retention_bonus while its GET counterpart uses
        /// get_retention_bonus, so the two do not share a common stem.
        /// </summary>
        public const string COLLECT_RETENTION_BONUS = "claim_retention_bonus";
        public const string ACHIEVEMENTS_GRANTED = "achievements_granted";
        public const string BONUS_WARMUP_GRANTED = "bonus_warmup_granted";
        public const string CHANGE_LANGUAGE = "change_language";
        public const string GET_SCRATCH_CARD = "get_scratch_card";
        public const string SCRATCH_CARD_CHARGED = "scratch_card_charged";
        public const string AWARD_SCRATCH_CARD_PRIZE = "award_scratch_card_prize";
        public const string GET_PROGRESSIVE_BONUS = "get_progressive_bonus";
        public const string COLLECT_PROGRESSIVE_BONUS = "collect_progressive_bonus";
        public const string GET_CRM_OFFERS = "get_crm_offers";
        public const string CLAIM_CRM_OFFER = "claim_crm_offer";
    }
}
