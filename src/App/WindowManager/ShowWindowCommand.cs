/*
 * Opens a window. It deactivates the current top window unless the new one is a popup, then pushes
 * and shows the new window and activates its controller and every IWindowActivate in its content.
 * If the content has an in-animation, the shared animation flag stays set while it plays.
 * Afterwards, or at once without an animation, AfterAnimationIn clears the flag and notifies the
 * IAfterWindowAnimationIn components.
 */
using Assets.Scripts.Billiards.App.WindowManager.Controllers;
using DG.Tweening;
using strange.extensions.command.impl;

namespace Assets.Scripts.Billiards.App.WindowManager
{
	public class ShowWindowCommand : Command
	{
		[Inject]
		public WindowContentVO Window { get; set; }

		[Inject]
		public WindowManagerModel WindowManagerModel { get; set; }

		[Inject]
		public WindowAnimationModel WindowAnimationModel { get; set; }

		public override void Execute()
		{
			var previous = WindowManagerModel.Top;
			if (previous != null && !Window.IsPopup)
			{
				var previousController = previous.Content.GetComponent<WindowController>();
				if (previousController != null)
				{
					previousController.Deactivate();
				}
			}

			WindowManagerModel.Push(Window);
			var content = Window.Content;
			content.SetActive(true);

			var controller = content.GetComponent<WindowController>();
			if (controller != null)
			{
				// The order is the stack depth after the push: with two windows already open, the
				// new one gets 3 and sorts above them.
				controller.SetWindowOrder(WindowManagerModel.Count);
				controller.Activate();
			}
			foreach (var activate in content.GetComponentsInChildren<IWindowActivate>())
			{
				activate.Activate();
			}

			var animation = content.GetComponentInChildren<IWindowAnimationIn>();
			if (animation == null)
			{
				AfterAnimationIn();
				return;
			}
			WindowAnimationModel.IsAnimationPlay.Value = true;
			animation.AnimationIn().OnComplete(AfterAnimationIn);
		}

		private void AfterAnimationIn()
		{
			WindowAnimationModel.IsAnimationPlay.Value = false;
			// The content may already be destroyed by the time the tween completes.
			if (Window.Content == null)
			{
				return;
			}
			foreach (var after in Window.Content.GetComponentsInChildren<IAfterWindowAnimationIn>())
			{
				after.AfterAnimationIn();
			}
		}
	}
}
