/*
 * Turns a JSON progressive-bonus message into DailyBonusModel state and then signals the rest of
 * the app. Execute parses the injected message string. An "error" field marks no bonus to collect,
 * and missing day, week or bonus fields mark nothing to show. Otherwise the day and week are
 * stored and the model's days are rebuilt one per array element. After the model is filled, a
 * bonus check is scheduled, and the ready signal fires when a bonus can be collected.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.DailyBonus.Commands
{
    public class OnGetProgressiveBonusCommand : Command
    {
        [Inject]
        public string messageParams { get; set; }

        [Inject]
        public DailyBonusModel DailyBonusModel { get; set; }

        [Inject]
        public ScheduleDailyBonusCheckSignal ScheduleDailyBonusCheckSignal { get; set; }

        [Inject]
        public DailyBonusReadySignal DailyBonusReadySignal { get; set; }

        public override void Execute()
        {
            ParseProgressiveBonuses();
        }

        private void ParseProgressiveBonuses()
        {
            JSON json = new JSON(messageParams);

            // This is set before the field check, so an error reply still updates
            // HasBonusToCollect even when no day data follows.
            bool hasBonusToCollect = !json.HasField("error");
            DailyBonusModel.HasBonusToCollect = hasBonusToCollect;

            if (!(json.HasField("active_day") && json.HasField("active_week") && json.HasField("progressive_bonus")))
            {
                DailyBonusModel.HasDataToShow = false;
                return;
            }

            DailyBonusModel.ActiveDay = (int)json["active_day"].n;
            DailyBonusModel.ActiveWeek = (int)json["active_week"].n;

            // Called before the loop, which only appends days to DailyBonusDays.
            DailyBonusModel.ResetRewards();

            foreach (JSON dailyBonusElement in json["progressive_bonus"].list)
            {
                ParseProgressiveBonus(dailyBonusElement);
            }

            // The timestamp is optional; when it is absent, the model keeps whatever value it
            // already held.
            if (json.HasField("last_progressive_bonus_awarded_timestamp"))
            {
                DailyBonusModel.LastProgressiveBonusAwardedTimestamp = (long) json["last_progressive_bonus_awarded_timestamp"].n;
            }
            DailyBonusModel.HasDataToShow = true;

            // Dispatched only after HasDataToShow is set, so listeners see the filled model.
            ScheduleDailyBonusCheckSignal.Dispatch();

            if (DailyBonusModel.HasBonusToCollect)
            {
                DailyBonusReadySignal.Dispatch();
            }
        }

        private void ParseProgressiveBonus(JSON data)
        {
            JSON rewards = data["rewards"];
            DailyBonusDay dailyBonusDay = new DailyBonusDay();

            dailyBonusDay.Type = DailyBonusHelper.GetDailyBonusTypeEnum(data["bonus_type"].str);

            // Each key of the rewards object becomes one entry, holding the list parsed from that
            // key's array.
            foreach (string rewardType in rewards.keys)
            {
                dailyBonusDay.Rewards[DailyBonusHelper.GetDailyBonusRewardTypeEnum(rewardType)] =
                    ParseRewardsForType(rewards[rewardType]);
            }

            DailyBonusModel.DailyBonusDays.Add(dailyBonusDay);
        }

        private List<IDailyBonusReward> ParseRewardsForType(JSON data)
        {
            List<IDailyBonusReward> rewards = new List<IDailyBonusReward>();
            foreach (JSON jsonReward in data.list)
            {
                // The quantity is cast from the JSON number to int, so a value such as 2.7 becomes
                // 2.
                IDailyBonusReward reward = new DailyBonusReward
                {
                    Quantity = (int) jsonReward["quantity"].n,
                    Item = DailyBonusHelper.GetDailyBonusRewardItemTypeEnum(jsonReward["item"].str)
                };
                rewards.Add(reward);
            }
            return rewards;
        }
    }
}
