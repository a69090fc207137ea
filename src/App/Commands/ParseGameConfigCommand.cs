/*
 * Fills the config model from the game-config JSON. For each listed game it parses the table
 * configs, the cup configs and the XP list, then rebuilds the scratch reward list. A listed game
 * overwrites its earlier config, and a game that is not listed keeps what it had.
 */
using System.Collections.Generic;
using strange.extensions.command.impl;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;
using Assets.Scripts.Billiards.Modules.Scratch;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class ParseGameConfigCommand : Command
    {
        [Inject]
        public JSON jsonData { get; set; }

        [Inject]
        public ConfigModel ConfigModel { get; set; }

        [Inject]
        public ScratchModel ScratchModel { get; set; }

        public override void Execute()
        {
            foreach (JSON game in jsonData["games"].list)
            {
                // GetGameTypeEnum maps game_id to the enum. If two entries share an id, the later
                // entry's configs remain.
                GameTypes gameType = game.GetField("game_id").str.GetGameTypeEnum();
                ConfigModel.TableConfigs[gameType] = ParseGameConfig(game.GetField("tables"));
                ConfigModel.CupConfigs[gameType] = ParseGameConfig(game.GetField("cups"));
                // A new list replaces the old one, so XP thresholds never pile up across parses.
                // Each number is cast to int, so 1500.0 becomes 1500.
                ConfigModel.TableXPRequired[gameType] = new List<int>();
                foreach (JSON xp in game.GetField("xp_required").list)
                {
                    ConfigModel.TableXPRequired[gameType].Add((int)xp.n);
                }
            }
            // Rewards are cleared first, so the list matches this message exactly.
            ScratchModel.Rewards.Clear();
            foreach (JSON reward in jsonData["scratch_rewards"].list)
            {
                ScratchModel.Rewards.Add(new ScratchReward((int)reward.n));
            }
        }

        /// <summary>
        /// Builds one GameConfigData keyed by each entry's numeric id; a repeated id keeps the last
        /// entry. Numbers are cast from the JSON value, so any fraction is truncated, and turn is
        /// read as a long.
        /// </summary>
        private GameConfigData ParseGameConfig(JSON tables)
        {
            GameConfigData gameConfigData = new GameConfigData();
            foreach (JSON table in tables.list)
            {
                // This id is the stake index that other commands look up with CurrentStake or
                // TableId.
                gameConfigData.TableConfigs[(int)table.GetField("id").n] = new TableConfigData
                {
                    SubType = (int)table.GetField("sub_type").n,
                    Prize = (int)table.GetField("prize").n,
                    Rank = (int)table.GetField("rank").n,
                    Turn = (long)table.GetField("turn").n,
                    Cost = (int)table.GetField("cost").n,
                    TableTime = (int)table.GetField("table_time").n,
                    TricksAllowed = table.GetField("tricks_allowed").b,
                    PocketDeclaration = table.GetField("pocket_declaration").b,
                    ConstantPocketDeclaration = table.GetField("constant_pocket_declaration").b,
                    ShowRuler = table.GetField("show_ruler").b,
                    XpNeeded = (int)table.GetField("xp_needed").n,
                    LevelNeeded = (int)table.GetField("level_needed").n
                };
            }
            return gameConfigData;
        }
    }
}
