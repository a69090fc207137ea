/*
 * Base for the rankings windows. Activate defers to WindowController, while Deactivate is empty,
 * so the base deactivation never runs.
 */
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.App.WindowManager.Controllers;

namespace Assets.Scripts.Billiards.Modules.Rankings.View
{
	public class BaseRankingsWindow : WindowController
	{
		public override void Activate()
		{
			base.Activate();
		}

		public override void Deactivate()
		{
		}
	}
}
