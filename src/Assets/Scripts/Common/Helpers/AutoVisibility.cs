/*
 * Each frame, activates or deactivates the GameObjects of a set of components depending on whether
 * this RectTransform's bottom edge lies inside a world-space rectangle.
 */
using UnityEngine;
using UnityEngine.UI;
using Rect = UnityEngine.Rect;

namespace Assets.Scripts.Common.Helpers
{
	public class AutoVisibility : MonoBehaviour 
	{
		private RectTransform myTransfrom;
		public Rect VisibleArea;
		public Component[] ToDisable;
		private readonly Vector3[] corners = new Vector3[4];
		public bool Enabled = true;

		private void Start()
		{
			myTransfrom = GetComponent<RectTransform>();
		}

		private void Update()
		{
			myTransfrom.GetWorldCorners(corners);
			// Corners 0 and 3 are bottom-left and bottom-right, and Rect.Contains uses only their
			// x and y.
			var visible = VisibleArea.Contains(corners[0]) || VisibleArea.Contains(corners[3]);
			if (Enabled == visible || ToDisable == null)
				return;

			foreach (var t in ToDisable)
			{
				t.gameObject.SetActive(visible);
				Enabled = visible;
			}
		}
	}
}
