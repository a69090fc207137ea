/*
 * Closes every open window at once, newest first, without playing out-animations, then dispatches
 * the all-closed signal. With no window open it does nothing, so the signal is not sent.
 */
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.WindowManager
{
	public class CloseAllWindowsCommand : Command
	{
		[Inject]
		public WindowManagerModel WindowManagerModel { get; set; }

		[Inject]
		public AllWindowClosedSignal AllWindowClosedSignal { get; set; }

		public override void Execute()
		{
			if (WindowManagerModel.Count == 0)
			{
				return;
			}
			while (WindowManagerModel.Count > 0)
			{
				CloseTopWindowCommand.Remove(WindowManagerModel.Pop());
			}
			AllWindowClosedSignal.Dispatch();
		}
	}
}
