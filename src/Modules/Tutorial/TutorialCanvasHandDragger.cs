/*
 * Loops a drag-gesture hint. The hand grows to 1.4 scale and slides over 2 s to the end marker,
 * then grows to 1.5 and returns to the start marker in 0.5 s. The completion of each move starts
 * the other. All tweens are targeted at this object, so killing them on destroy ends the loop.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    public class TutorialCanvasHandDragger : MonoBehaviour
    {
        private RectTransform rectTransform;

        [SerializeField]
        private RectTransform animationStartPosition;

        [SerializeField]
        private RectTransform animationEndPosition;

        private void Start()
        {
            // The rect transform is cached before the first move because both moves tween it.
            rectTransform = GetComponent<RectTransform>();
            MoveDown();
        }

        private void MoveDown()
        {
            rectTransform.DOScale(1.4f, 0.4f).SetTarget(this).SetEase(Ease.OutCubic);

            Tweener anim =  rectTransform.DOAnchorPos(animationEndPosition.anchoredPosition, 2f).SetTarget(this).SetEase(Ease.InOutSine);
            anim.OnComplete(MoveUp);
        }

        private void MoveUp()
        {
            rectTransform.DOScale(1.5f, 0.4f).SetTarget(this).SetEase(Ease.InOutSine);

            Tweener anim = rectTransform.DOAnchorPos(animationStartPosition.anchoredPosition, 0.5f).SetTarget(this).SetEase(Ease.InOutSine);
            anim.OnComplete(MoveDown);
        }

        protected void OnDestroy()
        {
            DOTween.Kill(this);
        }
    }
}
