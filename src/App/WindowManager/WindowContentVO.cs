/*
 * Immutable description of one window: its content object, whether closing hides rather than
 * destroys it, its kind, and whether it opens as a popup over the current window.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.App.WindowManager
{
	public class WindowContentVO
	{
		public readonly GameObject Content;
		public readonly bool KeepOnClose;
		public readonly Window WindowType;
		public readonly bool IsPopup;

		public WindowContentVO(GameObject content, bool keepOnClose, Window windowType, bool isPopup)
		{
			Content = content;
			KeepOnClose = keepOnClose;
			WindowType = windowType;
			IsPopup = isPopup;
		}
	}
}
