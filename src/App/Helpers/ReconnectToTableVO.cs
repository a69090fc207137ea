/*
 * Payload for TryReconnectToTableSignal, holding the location, opponent, game type, table id and
 * match type of a reconnect. Its fields are readonly and set only by the constructor, so a
 * dispatched instance cannot change while listeners read it.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.App.Helpers
{
    public class ReconnectToTableVO
    {
        public readonly string LocationId;
        public readonly int OpponentId;
        public readonly GameTypes GameType;
        public readonly int TableId;
        public readonly MatchTypes MatchType;

        public ReconnectToTableVO(string locationId, int opponentId, GameTypes gameType, int tableId, MatchTypes matchType)
        {
            LocationId = locationId;
            OpponentId = opponentId;
            GameType = gameType;
            TableId = tableId;
            MatchType = matchType;
        }
    }
}
