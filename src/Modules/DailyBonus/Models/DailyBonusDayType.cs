/*
 * Kinds of daily bonus day, mapped from online bonus types by DailyBonusHelper.
 */
namespace Assets.Scripts.Billiards.Modules.DailyBonus.Models {
	public enum DailyBonusDayType {
		NORMAL,
		SPECIAL,
		MEGA
	}
}
