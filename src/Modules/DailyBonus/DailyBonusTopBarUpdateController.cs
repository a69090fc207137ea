/*
 * Dispatches false to the top bar state signal while the daily bonus model reports a bonus to
 * collect, and true otherwise, each time UpdateTopBar runs.
 */
using Assets.Scripts.Billiards.App.WindowManager.Controllers;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;

namespace Assets.Scripts.Billiards.Modules.DailyBonus {

	public class DailyBonusTopBarUpdateController : TopBarUpdateController {

		[Inject]
		public DailyBonusModel DailyBonusModel { get; set; }

		protected override void UpdateTopBar() {
			if (DailyBonusModel.HasBonusToCollect) {
				UpdateTopBarStateSignal.Dispatch(false);
			} else {
				UpdateTopBarStateSignal.Dispatch(true);
			}
		}
	}
}
