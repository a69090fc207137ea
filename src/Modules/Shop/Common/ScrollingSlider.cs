/*
 * Keeps a Slider and a horizontal ScrollRect in step in both directions. Moving the slider scrolls
 * the content, and scrolling moves the slider and re-checks whether it should be shown. The Slider
 * must be on this GameObject and the Mask on the ScrollRect, because both are fetched in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Shop.Common
{
    public class ScrollingSlider : MonoBehaviour
    {
        #region Fields

        public ScrollRect scrollRect;

        private Slider slider;
        private Mask scrollRectMask;
        #endregion

        #region Unity Methods

        private void Awake()
        {
            slider = GetComponent<Slider>();
            slider.onValueChanged.AddListener(SliderValueChanged);

            scrollRect.onValueChanged.AddListener(ScrollRectValueChanged);

            scrollRectMask = scrollRect.GetComponent<Mask>();
        }

		private void OnDestroy()
		{
			slider.onValueChanged.RemoveListener(SliderValueChanged);

			scrollRect.onValueChanged.RemoveListener(ScrollRectValueChanged);
		}
        #endregion

        #region Public Methods

        public void SliderValueChanged(float value)
        {
            scrollRect.horizontalNormalizedPosition = value;
        }
        #endregion

        #region Private Methods

        private void ScrollRectValueChanged(Vector2 vector)
        {
            slider.value = vector.x;

            DetermineVisibility();
        }

        private void DetermineVisibility()
        {
            // The slider shows only when the content is wider than the visible mask area, meaning
            // there is something to scroll. This is evaluated only on scroll changes, not in
            // Awake.
            bool visible = scrollRect.content.rect.width > scrollRectMask.rectTransform.rect.width;
            slider.gameObject.SetActive(visible);
        }
        #endregion
    }
}
