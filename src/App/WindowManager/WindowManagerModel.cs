/*
 * Stack of open windows with the newest last. Count, Top and Find first drop entries whose content
 * object has been destroyed, so callers never see those; Push and Remove leave the list as it is.
 * Pop expects at least one window: it reads Top, after pruning, and removes that last entry.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.App.WindowManager
{
	public class WindowManagerModel
	{
		private readonly List<WindowContentVO> windows = new List<WindowContentVO>();

		public int Count
		{
			get
			{
				RemoveGone();
				return windows.Count;
			}
		}

		public WindowContentVO Top
		{
			// Reading Count prunes first, so the index always points at a live window.
			get { return Count == 0 ? null : windows[windows.Count - 1]; }
		}

		public void Push(WindowContentVO window)
		{
			windows.Add(window);
		}

		public WindowContentVO Pop()
		{
			var top = Top;
			windows.RemoveAt(windows.Count - 1);
			return top;
		}

		public WindowContentVO Find(System.Predicate<WindowContentVO> match)
		{
			RemoveGone();
			return windows.Find(match);
		}

		// a window whose content went with its scene is no longer open
		private void RemoveGone()
		{
			windows.RemoveAll(window => window.Content == null);
		}

		public void Remove(WindowContentVO window)
		{
			windows.Remove(window);
		}

		public Window GetCurrentWindow()
		{
			return Count == 0 ? Window.NONE : Top.WindowType;
		}

		public Window CurrentActiveWindow()
		{
			return GetCurrentWindow();
		}

		public T TopWindowGetComponent<T>()
		{
			return Count == 0 || Top.Content == null ? default(T) : Top.Content.GetComponentInChildren<T>();
		}
	}
}
