/*
 * Shrinks a TextMesh font one step at a time until its rendered width fits a given limit.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Shop.CueShop {
	public class TextMeshResizer : MonoBehaviour {

		[SerializeField] private TextMesh textMesh;
		[SerializeField] private MeshRenderer meshRenderer;

		public void SetText(float maxTextWidth) {
			// A zero width leaves the font unchanged.
			if(Mathf.Approximately(maxTextWidth, 0)) {
				return;
			}
			// Stops at font size 1 even if the text still overflows.
			while(textMesh.fontSize > 1 && meshRenderer.bounds.size.x >= maxTextWidth) {
				textMesh.fontSize--;
			}
		}
	}
}
