/*
 * Dims an object's hierarchy tint to a target alpha, holds it, then restores full opacity within
 * the given total time. Each fade takes 20% of that time.
 */
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Actions
{
    public class FadeOutToValueForTimeAction : ATutorialAction
    {
        private HierarchyTinter objectHierarchyTinter;
        private float alpha;
        private float time;
        private float fadeTimePercentage = 0.2f;

        public FadeOutToValueForTimeAction(GameObject gameObject, float targetAlpha, float fadeTime)
        {
            objectHierarchyTinter = gameObject.GetComponent<HierarchyTinter>();
            alpha = targetAlpha;
            time = fadeTime;
        }

        public override void Perform()
        {
            // Example: a time of 5 gives 1-second fades, and the restore starts at 4 seconds so it
            // ends at 5.
            var fadeTime = time * fadeTimePercentage;
            FadeTo(alpha, fadeTime);

            DOVirtual.DelayedCall(time - fadeTime, () => FadeTo(1, fadeTime));
            // Finished is reported right away, so the next step runs while the dim is still in
            // progress.
            Finished(this);
        }

        private void FadeTo(float alpha, float time)
        {
            DOTween.To(
                () => objectHierarchyTinter.RawTint,
                x => objectHierarchyTinter.RawTint = x,
                new Color(1, 1, 1, alpha),
                time).SetEase(Ease.InOutSine);
        }
    }
}
