// Stand-in for Unity UI: Toggle; setting isOn to a new value invokes onValueChanged, a click flips it, a ToggleGroup keeps one on.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Toggle : Selectable, IPointerClickHandler
	{
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		[SerializeField] private bool m_IsOn;
		[SerializeField] private ToggleGroup m_Group;

		public ToggleEvent onValueChanged = new ToggleEvent();

		public ToggleGroup group
		{
			get { return m_Group; }
			set
			{
				if (m_Group != null)
					m_Group.UnregisterToggle(this);
				m_Group = value;
				if (m_Group != null && IsActive())
				{
					m_Group.RegisterToggle(this);
					if (m_IsOn)
						m_Group.NotifyToggleOn(this);
				}
			}
		}

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (!value && m_Group != null && IsActive() && !m_Group.allowSwitchOff && !m_Group.AnyOtherToggleOn(this))
					value = true;
				if (m_IsOn == value)
					return;
				m_IsOn = value;
				if (m_IsOn && m_Group != null && IsActive())
					m_Group.NotifyToggleOn(this);
				onValueChanged.Invoke(m_IsOn);
			}
		}

		protected virtual void OnEnable()
		{
			if (m_Group != null)
				m_Group.RegisterToggle(this);
		}

		protected virtual void OnDisable()
		{
			if (m_Group != null)
				m_Group.UnregisterToggle(this);
		}

		/// <summary>
		/// Any pointer button flips the toggle in this stub, while Unity's Toggle ignores clicks
		/// that are not the left button.
		/// </summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable())
				isOn = !isOn;
		}
	}
}
