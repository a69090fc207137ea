// Stand-in for Unity UI: ToggleGroup, which keeps at most one of its toggles on.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ToggleGroup : UIBehaviour
	{
		[SerializeField] private bool m_AllowSwitchOff;

		private readonly List<Toggle> toggles = new List<Toggle>();

		public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }

		public void RegisterToggle(Toggle toggle)
		{
			if (!toggles.Contains(toggle))
				toggles.Add(toggle);
		}

		public void UnregisterToggle(Toggle toggle)
		{
			toggles.Remove(toggle);
		}

		/// <summary>
		/// This stub does not check that the toggle belongs to this group, while Unity's
		/// ToggleGroup throws an ArgumentException for a toggle it does not hold.
		/// </summary>
		public void NotifyToggleOn(Toggle toggle)
		{
			foreach (var other in toggles.ToArray())
				if (other != toggle)
					other.isOn = false;
		}

		public bool AnyOtherToggleOn(Toggle toggle)
		{
			return toggles.Exists(t => t != toggle && t.isOn);
		}

		public void SetAllTogglesOff()
		{
			bool oldAllowSwitchOff = m_AllowSwitchOff;
			m_AllowSwitchOff = true;
			foreach (var toggle in toggles.ToArray())
				toggle.isOn = false;
			m_AllowSwitchOff = oldAllowSwitchOff;
		}
	}
}
