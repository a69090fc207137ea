/*
 * Reward item kinds; SCRATCH is an alias with the same value as SCRATCHES.
 */
namespace Assets.Scripts.Billiards.Modules.DailyBonus.Models {
	public enum DailyBonusRewardItemType {
		UNDEFINED,
		COINS,
		SCRATCHES,
		SCRATCH = SCRATCHES
	}
}
