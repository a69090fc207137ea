/*
 * One bonus day: its type and its rewards, grouped by reward type.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.DailyBonus.Models {
	public interface IDailyBonusDay {
		DailyBonusDayType Type { get; }
		Dictionary<DailyBonusRewardTypes, List<IDailyBonusReward>> Rewards { get; }
	}
}
