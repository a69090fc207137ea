/*
 * Holds one reward entry: an item kind and how many of it are granted.
 */
namespace Assets.Scripts.Billiards.Modules.DailyBonus.Models {
	public class DailyBonusReward:IDailyBonusReward {
		public DailyBonusReward() {

		}

		public int Quantity { get; set; }
		public DailyBonusRewardItemType Item { get; set; }
	}
}
