/*
 * Fades an overlay image to transparent black over half a second, then deactivates the overlay and
 * reports Finished.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Actions
{
    public class FadeInAction : ATutorialAction
    {
        private Image overlay;

        public FadeInAction(Image fadeOverlay)
        {
            overlay = fadeOverlay;
        }

        public override void Perform()
        {
            FadeIn();
        }

        private void FadeIn()
        {
            var tweenFadeIn = overlay.DOColor(new Color(0, 0, 0, 0f), 0.5f);
            // Finished fires only from the tween's completion, so the step lasts as long as the
            // fade.
            tweenFadeIn.OnComplete(OnComplete);
        }

        private void OnComplete()
        {
            overlay.gameObject.SetActive(false);
            Finished(this);
        }
    }
}
