/*
 * Slides the chat dialog horizontally with DOTween. It remembers its resting local position and a
 * position shifted left by its own width, and tweens between the two on Show and Hide. It
 * deactivates itself once hidden. The isHidden flag makes repeated Show or Hide calls do nothing.
 */
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table.Chat
{
    public class SelectMessageDialogView : StrangeBehaviour, IPoolableBehaviour
    {

        [SerializeField]
        private ScrollRect scrollRect;

        private bool isHidden;
        private Vector3 startingValue;
        private Vector3 endingValue;

        public void StartAfterPool()
        {
            // In normalized scroll coordinates y 1 is the top, so the list starts scrolled to its
            // first entries.
            scrollRect.normalizedPosition = new Vector2(0f, 1f);
            // The zero-length delayed call captures the positions after StartAfterPool has
            // returned rather than during it; true makes the delay ignore Time.timeScale.
            DOVirtual.DelayedCall(0, () =>
            {
                startingValue = transform.localPosition;
                // Example: at local x 100 with a width of 300, the hidden position is x -200.
                endingValue = transform.localPosition + new Vector3(-this.GetComponent<RectTransform>().sizeDelta.x, 0, 0);
                // Zero time hides instantly and deactivates the object, so the dialog starts
                // closed.
                Hide(0);
            }, true);
        }

        public void OnReturnToPool()
        {
        }

        public void Show(float time = 0.3f)
        {
            if (isHidden)
            {
                // Activated before tweening so the slide-in is visible.
                gameObject.SetActive(true);
                isHidden = false;
                if (time > 0.0f)
                {
                    transform.DOLocalMoveX(startingValue.x, time);
                }
                else
                {
                    transform.localPosition = endingValue;
                }
            }
        }

        public void Hide(float time = 0.3f)
        {
            if (!isHidden)
            {
                isHidden = true;
                if (time > 0.0f)
                {
                    // The object is deactivated only when the slide completes, so the motion stays
                    // visible.
                    transform.DOLocalMoveX(endingValue.x, time).OnComplete(() =>
                    {
                        gameObject.SetActive(false);
                    });
                    // Stops any remaining scroll inertia as the dialog closes.
                    scrollRect.velocity = new Vector2(0f, 0f);
                }
                else
                {
                    transform.localPosition = endingValue;
                    gameObject.SetActive(false);
                }
            }

        }
    }
}
