/*
 * Stages of the daily bonus animation, from entry through zoom and collect to done.
 */
namespace Assets.Scripts.Billiards.Modules.DailyBonus.Models {
	public enum DailyBonusAnimationState {
		UNDEFINED,
		ENTRY,
		PLAYING_ZOOM,
		ZOOMED,
		PLAYING_COLLECT,
		DONE
	}
}
