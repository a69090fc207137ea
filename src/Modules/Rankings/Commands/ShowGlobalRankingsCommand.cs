using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.App.WindowManager.Controllers;
using Assets.Scripts.Billiards.Modules.Rankings.Services;

namespace Assets.Scripts.Billiards.Modules.Rankings.Commands
{
	/**
	 * This command should validate if ranking is fresh, and if not - get rankings from server. Otherwise true rankings 
	 * should be displayed.
	 */

	public class ShowGlobalRankingsCommand : strange.extensions.command.impl.Command
	{
		[Inject]
		public GetRankingsSignal GetRankingsSignal { get; set; }

		[Inject]
		public GlobalRankingsWindow GlobalRankingsWindow { get; set; }

		[Inject]
		public ShowWindowSignal ShowWindowSignal { get; set; }


		public override void Execute()
		{
			WindowContentVO content = new WindowContentVO(GlobalRankingsWindow.gameObject, true, Window.RANKINGS, false);
			ShowWindowSignal.Dispatch(content);

			GetRankingsSignal.Dispatch();
		}
	}
}
