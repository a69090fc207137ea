/*
 * Keeps a UI Slider and the scene's SpriteScrollRect in sync both ways. Each frame the slider
 * takes the scroll rect's normalized position, and slider moves are pushed back to the rect.
 * Pointer down and up mark the rect as dragging and not dragging.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Shop.CueShop {
	public class SpriteScrollingSlider : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

		[SerializeField] private Slider slider;
		private SpriteScrollRect spriteScrollRect;

		private void Awake() {
			slider.onValueChanged.AddListener(SliderValueChanged);
		}

		public void Destroy() {
			slider.onValueChanged.RemoveListener(SliderValueChanged);
			spriteScrollRect.ScrollRangeInitialized -= OnScrollRangeInitialized;
		}

		private void OnScrollRangeInitialized() {
			gameObject.SetActive(false);
		}

		public void Update() {
			// The scroll rect is found lazily on the first frame. The slider hides itself at that
			// point, and again each time the scroll range is initialized.
			if (spriteScrollRect == null) {
				spriteScrollRect = FindObjectOfType<SpriteScrollRect>();
				spriteScrollRect.ScrollRangeInitialized += OnScrollRangeInitialized;
				OnScrollRangeInitialized();
			}

			if (spriteScrollRect.GetNormalizedPosition() != slider.normalizedValue){
				slider.normalizedValue = spriteScrollRect.GetNormalizedPosition();
			}
		}

		public void SliderValueChanged(float value){
			if (value != spriteScrollRect.GetNormalizedPosition()) {
				spriteScrollRect.SetNormalizedPosition(value);
			}
		}

		public void OnPointerDown (PointerEventData eventData){
			spriteScrollRect.isDragging = true;
		}
		public void OnPointerUp (PointerEventData eventData){
			spriteScrollRect.isDragging = false;
		}
	}
}
