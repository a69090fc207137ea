/*
 * Contract for player-side server requests. It covers loading the gamestate, config, profiles and
 * games info, and starting a session. It also stores social info and settings, and handles
 * tournament subscription, friend rankings, daily and progressive bonuses, and special offers.
 */
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;

namespace Assets.Scripts.Billiards.App.Services.Player
{
    public interface IPlayerService
    {
        void LoadGamestate();
        void LoadConfig();
        void StartSession();
        /// <summary>
        /// Differs from LoadGamestate above by taking a player ID and a game type.
        /// </summary>
        void LoadGameState(int playerID, string gameType);
        void LoadPlayerProfile(int playerID);
        void SetSocialInfo(string nick, string imgUrl, string country, string uid);
        void SetSettings(bool musicEnabled, bool soundEnabled, bool chatEnabled, bool autoReconnect, bool leftHand);
        void SubscribeToTournament(string nick, string imgUrl, string country, int configId, int tableId, string gameId);
        void LoadGamesInfo();
        void GetFriendRankings(string gameType);
        void LoadDailyBonus();
        void CollectProgressiveBonus();
        /// <summary>
        /// Takes its request as a GetSpecialOfferData object, while ClaimSpecialOffer needs only
        /// the promotion ID.
        /// </summary>
        void GetSpecialOffer(GetSpecialOfferData parameters);
        void ClaimSpecialOffer(int promotion_id);
    }
}
