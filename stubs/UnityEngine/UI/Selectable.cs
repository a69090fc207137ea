// Stand-in for Unity UI: Selectable, the base of the interactable controls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		[SerializeField] private bool m_Interactable = true;
		[SerializeField] private Graphic m_TargetGraphic;

		/// <summary>
		/// Setting interactable only stores the flag; Unity also refreshes the control's transition
		/// look.
		/// </summary>
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

		public Image image { get { return m_TargetGraphic as Image; } set { m_TargetGraphic = value; } }

		public virtual bool IsInteractable()
		{
			foreach (var group in GetComponentsInParent<CanvasGroup>())
			{
				if (!group.interactable)
					return false;
				if (group.ignoreParentGroups)
					break;
			}
			return m_Interactable;
		}
	}
}
