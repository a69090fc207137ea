/*
 * Describes the table being joined: game type, opponent details, match type and tournament round,
 * with helpers derived from the match type.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models
{
    public class TableConnectionModel
    {
        public RealGameTypes GameType;
        public string Location;
        public int OpponentUserID;
        public string OpponentNick;
        public Texture OpponentAvatarTexture;
        public int OpponentXp;
        public string OpponentCountry;
        public bool Reconnect;
        public MatchTypes MatchType = MatchTypes.Regular;
        public TableConfigData TableConfig;
        public int TournamentRound = 0;

        public bool IsTournament
        {
            get
            {
                return MatchType == MatchTypes.Tournament;
            }
        }

        /// <summary>
        /// Only Regular matches count as ranked; any other match type, including Tournament, gives
        /// false.
        /// </summary>
        public bool IsRankedGame
        {
            get
            {
                return MatchType == MatchTypes.Regular;
            }
        }

        /// <summary>
        /// True only when TournamentRound equals 2; the default round is 0.
        /// </summary>
        public bool IsLastRound()
        {
            return TournamentRound == 2;
        }
    }
}
