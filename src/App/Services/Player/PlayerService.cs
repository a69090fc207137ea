/*
 * Sends player, bonus, tournament and offer requests to the game-state server and binds the
 * server's replies to signals. InitHandlers must run before any request: it replaces the injected
 * messageHandler with the given GamestateService and pairs each incoming message name with one
 * injected signal. Replies therefore reach listeners of those signals rather than the caller. Each
 * request method builds a JSON object, prints it to a string and sends it under a message name;
 * requests without parameters send an empty string. Some sent names, such as set_social_info,
 * change_settings, session_started and claim_crm_offer, have no signal paired here.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;

namespace Assets.Scripts.Billiards.App.Services.Player
{
    public class PlayerService : IGamestateServiceHandler, IPlayerService
    {
        [Inject]
        public OnLoadConfigMessageSignal OnLoadConfig { get; set; }
        [Inject]
        public OnLoadGamestateMessageSignal OnLoadGamestate { get; set; }
        [Inject]
        public OnGamestateGameResultsSignal OnGamestateGameResultsSignal { get; set; }
        [Inject]
        public OnGetPlayerProfileSignal OnGetPlayerProfile { get; set; }
        [Inject]
        public OnLoadGamesInfoMessageSignal OnLoadGameInfoMessage { get; set; }
        [Inject]
        public OnSubscribeToTournamentSignal OnSubscribeToTournament { get; set; }
        [Inject]
        public OnFriendsTotalWinnigsSignal OnFriendsTotalWinningsSignal { get; set; }
        [Inject]
        public OnOnlineFriendsSignal OnFriendsOnlineSignal { get; set; }
        [Inject]
        public OnAchievementsGrantedMessageSignal OnAchievementsGrantedMessageSignal { get; set; }
        [Inject]
        public OnChangeLanguageMessageSignal OnChangeLanguageMessageSignal { get; set; }
        [Inject]
        public OnWarmupBonusGrantedSignal OnWarmupBonusGrantedSignal { get; set; }
        [Inject]
        public OnGetProgressiveBonusSignal OnGetProgressiveBonusSignal { get; set; }
        [Inject]
        public OnGetSpecialOfferSignal OnGetSpecialOfferSignal { get; set; }
        [Inject]
        public ConfigModel ConfigModel { get; set; }
        [Inject]
        public OnCollectProgressiveBonusSignal OnCollectProgressiveBonusSignal { get; set; }
        /// <summary>
        /// Injected, but InitHandlers overwrites it with the GamestateService it receives, so after
        /// initialization every send goes through that instance.
        /// </summary>
        [Inject]
        public IMessageHandler messageHandler { get; set; }

        public void InitHandlers(GamestateService gamestateService)
        {
            // Assigning first is required because the registrations below and all later sends go
            // through messageHandler.
            messageHandler = gamestateService;
            // Where a sender below uses one of these names, request and reply share it, as with
            // load_config or get_crm_offers. gs_game_results, online_friends,
            // achievements_granted, change_language and bonus_warmup_granted are never sent by
            // this class, only received.
            messageHandler.AddMessageHandler("load_config", OnLoadConfig);
            messageHandler.AddMessageHandler("game_state_load", OnLoadGamestate);
            messageHandler.AddMessageHandler("gs_game_results", OnGamestateGameResultsSignal);
            messageHandler.AddMessageHandler("get_player_profile", OnGetPlayerProfile);
            messageHandler.AddMessageHandler("get_current_games_info", OnLoadGameInfoMessage);
            messageHandler.AddMessageHandler("subscribe_to_tournament_req", OnSubscribeToTournament);
            messageHandler.AddMessageHandler("get_friends_total_winnings", OnFriendsTotalWinningsSignal);
            messageHandler.AddMessageHandler("online_friends", OnFriendsOnlineSignal);
            messageHandler.AddMessageHandler("achievements_granted", OnAchievementsGrantedMessageSignal);
            messageHandler.AddMessageHandler("change_language", OnChangeLanguageMessageSignal);
            messageHandler.AddMessageHandler("get_progressive_bonus", OnGetProgressiveBonusSignal);
            messageHandler.AddMessageHandler("bonus_warmup_granted", OnWarmupBonusGrantedSignal);
            messageHandler.AddMessageHandler("collect_progressive_bonus", OnCollectProgressiveBonusSignal);
            messageHandler.AddMessageHandler("get_crm_offers", OnGetSpecialOfferSignal);
        }

        public void LoadGamestate()
        {
            messageHandler.SendMessage("game_state_load", string.Empty);
        }

        public void LoadConfig()
        {
            JSON data = new JSON();
            // int.Parse throws FormatException if AffiliateId is not a whole number and
            // ArgumentNullException if it is null, and then nothing is sent. A value such as "12"
            // is sent as the number 12, not as a string.
            data.AddField("affiliate_id", int.Parse(ConfigModel.AffiliateId));

            messageHandler.SendMessage("load_config", data.Print());
        }

        public void StartSession()
        {
            messageHandler.SendMessage("session_started", string.Empty);
        }

        /// <summary>
        /// Sends the same get_player_profile request as LoadPlayerProfile plus a game_id field, so
        /// replies to both methods arrive on the one signal paired with that name.
        /// </summary>
        public void LoadGameState(int playerID, string gameType)
        {
            JSON data = new JSON();
            data.AddField("user_id", playerID);
            data.AddField("game_id", gameType);

            messageHandler.SendMessage("get_player_profile", data.Print());
        }

        public void LoadPlayerProfile(int playerID)
        {
            JSON data = new JSON();
            data.AddField("user_id", playerID);
            messageHandler.SendMessage("get_player_profile", data.Print());
        }

        public void SetSocialInfo(string nick, string imgUrl, string country, string uid)
        {
            JSON data = new JSON();
            data.AddField("nick", nick);
            data.AddField("img_url", imgUrl);
            data.AddField("country", country);
            data.AddField("uid", uid);
            messageHandler.SendMessage("set_social_info", data.Print());
        }

        public void SetSettings(bool musicEnabled, bool soundEnabled, bool chatEnabled, bool autoReconnect, bool leftHand)
        {
            JSON data = new JSON();
            // Booleans are sent as 1 or 0 rather than JSON true/false; for example soundEnabled
            // true gives "sound_enabled":1.
            data.AddField("sound_enabled", (soundEnabled ? 1 : 0));
            data.AddField("music_enabled", (musicEnabled ? 1 : 0));
            data.AddField("chat_enabled", (chatEnabled ? 1 : 0));
            data.AddField("auto_reconnect_enabled", (autoReconnect ? 1 : 0));
            data.AddField("left_hand", (leftHand ? 1 : 0));

            messageHandler.SendMessage("change_settings", data.Print());
        }

        public void SubscribeToTournament(string nick, string imgUrl, string country, int configId, int tableId, string gameId)
        {
            JSON data = new JSON();
            data.AddField("user_name", nick);
            data.AddField("country", country);
            data.AddField("config_id", configId);
            data.AddField("table_id", tableId);
            data.AddField("img_url", imgUrl);
            data.AddField("game_id", gameId);
            // tournament_type is fixed to "cup" here; configId, tableId and gameId pass through
            // unchanged.
            data.AddField("tournament_type", "cup");

            messageHandler.SendMessage("subscribe_to_tournament_req", data.Print());
        }

        public void LoadGamesInfo()
        {
            messageHandler.SendMessage("get_current_games_info", string.Empty);
        }

        public void GetFriendRankings(string gameType)
        {
            JSON data = new JSON();
            data.AddField("game_id", gameType);
            messageHandler.SendMessage("get_friends_total_winnings", data.Print());
        }

        public void LoadDailyBonus()
        {
            messageHandler.SendMessage("get_progressive_bonus", string.Empty);
        }

        public void CollectProgressiveBonus()
        {
            messageHandler.SendMessage("collect_progressive_bonus", string.Empty);
        }

        public void GetSpecialOffer(GetSpecialOfferData parameters)
        {
            // The payload is whatever GetSpecialOfferData.ToString returns, not a JSON object
            // built here, so that class decides its format.
            messageHandler.SendMessage("get_crm_offers", parameters.ToString());
        }

        public void ClaimSpecialOffer(int promotion_id)
        {
            JSON data = new JSON();
            data.AddField("promotion_id", promotion_id);
            messageHandler.SendMessage("claim_crm_offer", data.Print());
        }
    }
}
