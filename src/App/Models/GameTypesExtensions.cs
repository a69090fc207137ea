/*
 * Lets a game id string convert itself, so "snooker".GetGameTypeEnum() yields GameTypes.Snooker.
 */
using Assets.Scripts.Billiards.App.Helpers;

namespace Assets.Scripts.Billiards.App.Models
{
    public static class GameTypesExtensions
    {
        public static GameTypes GetGameTypeEnum(this string gameId)
        {
            return GameTypesHelper.GetTypeEnum(gameId);
        }
    }
}
