/*
 * A Graphic with an empty mesh: it draws nothing but still takes part in UI raycasts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.App.Components {
	public class InvisibleGraphic : Graphic {
		protected override void OnPopulateMesh(VertexHelper vh)
		{
			vh.Clear ();
		}
	}
}
