/*
 * Base container that PlayerGamestate fills, grouping the player's social, gameplay, inventory,
 * per-game statistics and extras models; all of them start null here.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
    public class PlayerInfo
    {
        public PlayerInfo(){}
        public PlayerSocialModel PlayerSocialModel { get; set; }
        public PlayerGameplayModel PlayerGameplayModel { get; set; }
        public PlayerInventoryModel PlayerInventoryModel { get; set; }
        public Dictionary<GameTypes, GameStatisticsModel> GamesStatisticsModel { get; set; }
        public ExtrasModel ExtrasModel { get; set; }
    }
}
