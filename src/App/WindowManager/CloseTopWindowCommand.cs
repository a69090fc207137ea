/*
 * Closes the top window: pops it from the stack, plays its out-animation when its content has one,
 * and then disposes of it through Remove, which the close-all command also uses. The shared
 * animation flag stays set for that time. Remove calls every IAfterWindowAnimationOut first and
 * skips content that is already destroyed.
 */
using Assets.Scripts.Billiards.App.WindowManager.Controllers;
using DG.Tweening;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.WindowManager
{
	public class CloseTopWindowCommand : Command
	{
		[Inject]
		public WindowManagerModel WindowManagerModel { get; set; }

		[Inject]
		public WindowAnimationModel WindowAnimationModel { get; set; }

		[Inject]
		public AllWindowClosedSignal AllWindowClosedSignal { get; set; }

		public override void Execute()
		{
			if (WindowManagerModel.Count == 0)
			{
				return;
			}

			var window = WindowManagerModel.Pop();
			var animation = window.Content.GetComponentInChildren<IWindowAnimationOut>();
			WindowAnimationModel.IsAnimationPlay.Value = true;
			if (animation == null)
			{
				Remove(window);
				WindowAnimationModel.IsAnimationPlay.Value = false;
			}
			else
			{
				animation.AnimationOut().OnComplete(() =>
				{
					WindowAnimationModel.IsAnimationPlay.Value = false;
					Remove(window);
				});
			}

			// This runs right after the pop, not after the animation, so the window below
			// reactivates, or the all-closed signal fires, while the old window is still animating
			// out.
			var top = WindowManagerModel.Top;
			if (top != null)
			{
				var controller = top.Content.GetComponent<WindowController>();
				if (controller != null)
				{
					controller.Activate();
				}
			}
			else
			{
				AllWindowClosedSignal.Dispatch();
			}
		}

		public static void Remove(WindowContentVO window)
		{
			if (window.Content == null)
			{
				return;
			}
			foreach (var after in window.Content.GetComponentsInChildren<IAfterWindowAnimationOut>())
			{
				after.AfterAnimationOut();
			}
			// Kept windows are only deactivated; all others are destroyed.
			if (window.KeepOnClose)
			{
				window.Content.SetActive(false);
			}
			else
			{
				Object.Destroy(window.Content);
			}
		}
	}
}
