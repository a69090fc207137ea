namespace Assets.Scripts.Billiards.Modules.DailyBonus.Models {
	public static class DailyBonusHelper {

		// Returns the day type for the given online bonus_type.
		public static DailyBonusDayType GetDailyBonusTypeEnum(string type) {
			switch (type) {
				case "special":
					return DailyBonusDayType.SPECIAL;
				case "mega":
					return DailyBonusDayType.MEGA;
				default:
					return DailyBonusDayType.NORMAL;
			}
		}

		// Returns the reward type for the given online key of the rewards object.
		public static DailyBonusRewardTypes GetDailyBonusRewardTypeEnum(string type) {
			switch (type) {
				case "guaranteed":
					return DailyBonusRewardTypes.GUARANTEED;
				default:
					return DailyBonusRewardTypes.UNDEFINED;
			}
		}

		// Returns the reward item for the given online item name.
		public static DailyBonusRewardItemType GetDailyBonusRewardItemTypeEnum(string item) {
			switch (item) {
				case "coins":
					return DailyBonusRewardItemType.COINS;
				case "scratch_cards":
					return DailyBonusRewardItemType.SCRATCHES;
				default:
					return DailyBonusRewardItemType.UNDEFINED;
			}
		}
	}
}
