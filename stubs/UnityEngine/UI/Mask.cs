// Stand-in for Unity UI: Mask, which clips its children to its rectangle (nothing is drawn here).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Mask : UIBehaviour
	{
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}
}
