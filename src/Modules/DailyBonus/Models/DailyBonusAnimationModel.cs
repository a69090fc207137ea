/*
 * Holds the shared daily-bonus animation state, starting as UNDEFINED, which the suitcase
 * controllers move to PLAYING_COLLECT and then DONE.
 */
namespace Assets.Scripts.Billiards.Modules.DailyBonus.Models {

	public class DailyBonusAnimationModel {
		public DailyBonusAnimationModel() {
			AnimationState = DailyBonusAnimationState.UNDEFINED;
		}

		public DailyBonusAnimationState AnimationState { get; set; }
		public DailyBonusScrollController ScrollController { get; set; }
	}
}
