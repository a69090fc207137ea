/*
 * Shows one cue stat as a colored icon, a percentage label and a shader-clipped fill bar.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Shop.CueShop {
	public class StatsIndicatorController : MonoBehaviour {

		[SerializeField] protected TextMesh ValueLabel;
		[SerializeField] protected SpriteRenderer IconRenderer;
		[SerializeField] protected SpriteRenderer Filler;

		private Material sharedMaterial;

		public virtual void Awake() {
			// Keeps the renderer's original shared material so that a zero value can restore it.
			sharedMaterial = Filler.sharedMaterial;
		}

		public virtual void SetTextColor(Color color) {
			ValueLabel.color = color;
			IconRenderer.color = color;
		}

		public virtual void SetValue(double value) {
			// A value of 0.25 displays +25% and sets _ClipValue to 0.30. Reading Filler.material
			// gives the renderer its own material instance.
			ValueLabel.text = "+" + (value * 100) + "%";
			if (value > 0) {
				Filler.material.SetFloat("_ClipValue", (float)value + 0.05f);
			} else {
				Filler.sharedMaterial = sharedMaterial;
			}
		}

		public virtual void SetIcon(Sprite icon) {
			IconRenderer.sprite = icon;
		}

		public virtual void SetImage(Sprite sprite) {
			Filler.sprite = sprite;
		}
	}
}
