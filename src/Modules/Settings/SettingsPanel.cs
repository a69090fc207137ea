/*
 * Slides a panel vertically between its starting anchored y (hidden) and -174.9 (shown) while
 * fading its CanvasGroup, over 0.5 s. Start records the hidden y and deactivates the object. Show
 * activates it, and Hide deactivates it once the slide ends. The isShown flag drives Toggle and
 * HideIfShown.
 */
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Settings
{
    public class SettingsPanel : StrangeBehaviour
    {
        private const float animationTime = 0.5f;
        private float hiddenPosition;
        private float shownPosition = -174.9f;
        private bool isShown;
        private RectTransform rectTransform;
        private CanvasGroup canvasGroup;

        protected override void Start()
        {
            base.Start();
            gameObject.SetActive(false);
            rectTransform = GetComponent<RectTransform>();
            canvasGroup = GetComponent<CanvasGroup>();
            // The hidden y is read from the layout at start, so the panel must be placed at its
            // hidden position in the scene.
            hiddenPosition = rectTransform.anchoredPosition.y;
        }

        protected override void OnDestroy()
        {
            canvasGroup.DOKill();
            base.OnDestroy();
        }

        public void Toggle()
        {
            if (isShown)
            {
                Hide();
            }
            else
            {
                Show();
            }
        }

        public void Hide()
        {
            // Stopping a running Show slide first keeps the two slides from fighting.
            KillTweens();

            rectTransform.DOAnchorPosY(hiddenPosition, animationTime, false).OnComplete(() =>
            {
                gameObject.SetActive(false);
            });
            canvasGroup.DOFade(0, animationTime);

            // The flag flips at once, not when the tween ends, so a Toggle during an animation
            // reverses it.
            isShown = false;
        }

        public void HideIfShown()
        {
            if (isShown)
            {
                Hide();
            }
        }

        public void Show()
        {
            // Killing a running Hide also drops its OnComplete, so the object is not deactivated
            // after this Show.
            KillTweens();

            rectTransform.DOAnchorPosY(shownPosition, animationTime, false);
            canvasGroup.DOFade(1, animationTime);
            gameObject.SetActive(true);

            isShown = true;
        }

        private void KillTweens()
        {
            rectTransform.DOKill();
            canvasGroup.DOKill();
        }
    }
}
