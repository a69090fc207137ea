/*
 * Holds one daily-bonus day: its day type and its rewards grouped by reward type, with the map
 * created empty so a new day starts non-null.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.DailyBonus.Models {
	public class DailyBonusDay : IDailyBonusDay {
		public DailyBonusDay () {
			this.Rewards = new Dictionary<DailyBonusRewardTypes, List<IDailyBonusReward>>();
		}

		public DailyBonusDayType Type { get; set; }
		public Dictionary<DailyBonusRewardTypes, List<IDailyBonusReward>> Rewards { get; set; }
	}
}
