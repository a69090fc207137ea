/*
 * Holds game configuration per game type for regular tables and for cups, lists of required XP per
 * game type, and fixed affiliate and app name strings. The constructor creates all three
 * dictionaries empty, so lookups fail until entries are added.
 */
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models
{
    public class ConfigModel
    {
        public const int COINS_TO_GALSARO_MULTIPLIER = 10;

        public Dictionary<GameTypes, GameConfigData> TableConfigs;
        public Dictionary<GameTypes, GameConfigData> CupConfigs;

        public Dictionary<GameTypes, List<int>> TableXPRequired;
        public string AffiliateId = "YOUR_AFFILIATE_ID";
        public string AppName = "PoolLivePRO-UnityMobile";

        public ConfigModel()
        {
            CupConfigs = new Dictionary<GameTypes, GameConfigData>();
            TableConfigs = new Dictionary<GameTypes, GameConfigData>();

            TableXPRequired = new Dictionary<GameTypes, List<int>>();
        }
    }
}
