/*
 * Waits half a second, reactivates the overlay and fades it to opaque black over half a second.
 * Reports Finished when the fade completes, the reverse of FadeInAction.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Actions
{
    public class FadeOutAction : ATutorialAction
    {
        private Image overlay;

        public FadeOutAction(Image fadeOverlay)
        {
            overlay = fadeOverlay;
        }

        public override void Perform()
        {
            DOVirtual.DelayedCall(0.5f, FadeOut);
        }

        private void FadeOut()
        {
            overlay.gameObject.SetActive(true);
            var tweenFadeOut = overlay.DOColor(new Color(0, 0, 0, 1), 0.5f);
            tweenFadeOut.OnComplete(() => { Finished(this); });
        }
    }
}
