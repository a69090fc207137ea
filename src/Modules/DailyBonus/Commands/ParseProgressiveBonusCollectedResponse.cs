/*
 * Handles the server reply to a progressive-bonus collection. It clears the model's pending-bonus
 * flag and, on an OK status, turns awarded_bonuses into reward objects. It then stores the
 * collection time and dispatches them through ProgressiveBonusCollectedSignal.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.DailyBonus.Commands
{
    public class ParseProgressiveBonusCollectedResponse : Command
    {
        [Inject]
        public string response { get; set; }

        [Inject]
        public ProgressiveBonusCollectedSignal ProgressiveBonusCollectedSignal { get; set; }

        [Inject]
        public DailyBonusModel DailyBonusModel { get; set; }

        public override void Execute()
        {
            // Cleared before the status check, so a reply without an OK status also leaves the
            // flag false and no signal is sent.
            DailyBonusModel.HasBonusToCollect = false;
            JSON json = new JSON(response);
            if (json.HasField("status") && json["status"].str == "OK")
            {
                List<IDailyBonusReward> rewards = ParseRewards(json["awarded_bonuses"].list);
                // Uses the device's local clock, not a time from the response.
                DailyBonusModel.LocalLastProgressiveBonusAwardedTimestamp = DateTimeUtil.ToUnixTimestamp(System.DateTime.Now);
                ProgressiveBonusCollectedSignal.Dispatch(rewards);
            }
        }

        /// <summary>
        /// Returns one reward per entry, in order; an empty list yields an empty result.
        /// </summary>
        private List<IDailyBonusReward> ParseRewards(List<JSON> rewards)
        {
            List<IDailyBonusReward> parsedRewards = new List<IDailyBonusReward>();

            foreach (JSON reward in rewards)
            {
                IDailyBonusReward dailyBonusReward = new DailyBonusReward
                {
                    Item = DailyBonusHelper.GetDailyBonusRewardItemTypeEnum(reward["item"].str),
                    Quantity = (int)reward["quantity"].n
                };

                parsedRewards.Add(dailyBonusReward);
            }
            return parsedRewards;
        }
    }
}
