/*
 * Streams arrows across a canvas. Every delayBetweenArrows a new arrow is spawned, rotated and
 * parented here. It moves linearly from the start marker to the end marker over animationTime and
 * is destroyed when it arrives. Its tint starts transparent, fades in to fadeInColor over
 * fadeTime, and begins fading out at animationTime minus fadeTime, so it is clear again as it
 * arrives. All tweens and delayed calls are targeted at this object and are killed on destroy.
 */
using DG.Tweening;
using UnityEngine;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    public class TutorialCanvasArrowSpawner : MonoBehaviour
    {
        [SerializeField]
        private GameObject arrowPrefab;

        [SerializeField]
        private RectTransform animationBeginning;

        [SerializeField]
        private RectTransform animationEnd;

        [SerializeField]
        private float animationTime;

        [SerializeField]
        private float delayBetweenArrows;

        [SerializeField]
        private float fadeTime;

        [SerializeField]
        private float arrowRotation;

        /// <summary>
        /// This is the peak tint an arrow reaches, white at 30% alpha by default; fadeOutColor is
        /// fully transparent.
        /// </summary>
        [SerializeField]
        private Color fadeInColor = new Color (1, 1, 1, 0.3f);

        private Color fadeOutColor = new Color (1, 1, 1, 0);

        private void Start()
        {
            CreateArrowAndDelayNext();
        }

        private void CreateArrowAndDelayNext()
        {
            var arrow = GameObject.Instantiate(arrowPrefab);
            // The rotation is about the local z axis and is applied before the arrow is parented.
            arrow.transform.Rotate (Vector3.forward, arrowRotation);

            AnimateMovement(arrow);
            AnimateColor(arrow);

            DOVirtual.DelayedCall(delayBetweenArrows, CreateArrowAndDelayNext).SetTarget(this);
        }

        private void AnimateMovement(GameObject arrow)
        {
            RectTransform arrowTransform = arrow.GetComponent<RectTransform>();
            arrowTransform.SetParent(transform, false);
            // The start and end positions are copied when the arrow spawns, so moving the markers
            // later does not affect arrows already in flight.
            arrowTransform.anchoredPosition = animationBeginning.anchoredPosition;

            Tweener animation = arrowTransform.DOAnchorPos(animationEnd.anchoredPosition, animationTime).SetTarget(this);

            animation.SetEase(Ease.Linear);
            animation.OnComplete(() =>
            {
                DOTween.Kill(arrow);
                // Each arrow lives for animationTime, so about animationTime / delayBetweenArrows
                // arrows are visible at once; for example, 3 s and 1 s give about three.
                Destroy(arrow.gameObject);
            });
        }

        private void AnimateColor(GameObject arrow)
        {
            HierarchyTinter tinter = arrow.GetComponent<HierarchyTinter>();
            tinter.RawTint = fadeOutColor;

            AnimateTinterColorTo(tinter, fadeInColor, fadeTime);

            // Example: with animationTime 3 and fadeTime 0.5, the arrow fades in over 0 to 0.5 s,
            // holds until 2.5 s, and fades out over 2.5 to 3 s.
            float stayTime = animationTime - fadeTime;
            DOVirtual.DelayedCall(stayTime, () => AnimateTinterColorTo(tinter, fadeOutColor, fadeTime)).SetTarget(this);
        }

        private void AnimateTinterColorTo(HierarchyTinter tinter, Color color, float animationTime)
        {
            DOTween.To(() => tinter.RawTint, x => tinter.RawTint = x, color, animationTime).SetTarget(this);
        }

        protected void OnDestroy()
        {
            DOTween.Kill(this);
        }
    }
}
