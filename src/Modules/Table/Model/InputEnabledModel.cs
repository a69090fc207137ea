/*
 * Tracks whether table input is enabled, raising the enabled or disabled event only when the flag
 * changes. It also keeps overlay-window and cue-proximity flags.
 */
using System;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table.Model
{
	public class InputEnabledModel
	{
		public event Action<InputEnabledModel> InputEnabled;

		public event Action<InputEnabledModel> InputDisabled;

		[Inject]
		public WindowManagerModel WindowManagerModel { get; set; }

		private bool isEnabled;

		private NotifiableValue<bool> IsOverlayWindowOpened { get; set; }

		public InputEnabledModel ()
		{
			isEnabled = false;
			IsOverlayWindowOpened = new NotifiableValue<bool> (false);
			IsCueNextToBall = new NotifiableValue<bool> (false);
		}

		public NotifiableValue<bool> IsCueNextToBall { get; private set; }

		public bool IsEnabled {
			get {
				return isEnabled;
			}
			set {
				// Setting the same value again raises nothing. Because the flag starts false, the
				// first true raises InputEnabled.
				if (isEnabled != value) {
					isEnabled = value;

					if (value == true && InputEnabled != null)
						InputEnabled (this);
					else if (value == false && InputDisabled != null)
						InputDisabled (this);
				}
			}
		}

		public NotifiableValue<bool> OverlayWindowOpened {
			get {
				// While any window is open, each read returns a new true value rather than the
				// stored one, so listeners on that object are not notified of later changes.
				if (WindowManagerModel.Count > 0) {
					return new NotifiableValue<bool>(true);
				} else {
					return IsOverlayWindowOpened;
				}
			}
			set {
				IsOverlayWindowOpened = value;
			}
		}
	}
}
