/*
 * One reward: which item and how many of it.
 */
namespace Assets.Scripts.Billiards.Modules.DailyBonus.Models {
	public interface IDailyBonusReward {
		int Quantity { get; }
		DailyBonusRewardItemType Item { get; }
	}
}
