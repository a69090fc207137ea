/*
 * Show condition whose CanShow returns true only while the window manager's Count is zero.
 */
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Controllers
{
	public class CanShowNoWindowConditon : StrangeBehaviour, ICanShow
	{
		[Inject]
		public WindowManagerModel WindowManagerModel { get; set; }

		public bool CanShow()
		{
			return WindowManagerModel.Count == 0;
		}
	}
}
