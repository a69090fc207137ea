/*
 * Reward groups; DailyBonusHelper maps anything other than guaranteed to UNDEFINED.
 */
namespace Assets.Scripts.Billiards.Modules.DailyBonus.Models {
	public enum DailyBonusRewardTypes {
		UNDEFINED,
		GUARANTEED
	}
}
