/*
 * Copies the progressive bonus interval duration from injected JSON into the daily-bonus model.
 */
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.Modules.DailyBonus.Commands
{
    public class ParseDailyBonusCommand : Command
    {
        [Inject]
        public JSON jsonData { get; set; }

        [Inject]
        public DailyBonusModel DailyBonusModel { get; set; }

        public override void Execute()
        {
            ParseDailyBonuses();
        }

        private void ParseDailyBonuses()
        {
            JSON progressiveBonuses = jsonData["progressive_bonus"];
            // When the progressive_bonus entry is null the model keeps its previous interval.
            if (progressiveBonuses != null)
            {
                // The number is cast to long, which drops any fraction; 3600.7 becomes 3600.
                DailyBonusModel.BonusIntervalDuration = (long) progressiveBonuses["bonus_interval_duration"].n;
            }
        }
    }
}
