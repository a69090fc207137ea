/*
 * Slides a power-up panel in from the left when the model's visibility turns on and back out when
 * it turns off. On start it records the panel's anchored position as the shown spot, takes a spot
 * 200 units to the left as the hidden spot and parks the panel there. It then follows
 * PowerUpModel.IsVisible and applies the current value once. Hiding also tells the child
 * PowerUpContainer to close its list.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp
{
    public class PowerUpAnimationController : StrangeBehaviour, IPoolableBehaviour
    {
        [Inject] public PowerUpModel PowerUpModel { get; set; }

        private PowerUpContainer PowerUpContainer;
        private Vector2 startPosition;
        private Vector2 endPosition;
        private RectTransform rectTransform;

        public void StartAfterPool()
        {
            PowerUpContainer = GetComponentInChildren<PowerUpContainer>();
            // The positions are read and the subscription made on a later tween update, through a
            // zero-delay call, rather than during StartAfterPool. Example: shown at (50, -30)
            // gives hidden at (-150, -30).
            DOVirtual.DelayedCall(0f, () => { rectTransform = GetComponent<RectTransform>();
                startPosition = rectTransform.anchoredPosition;
                endPosition = startPosition - new Vector2(200, 0);
                rectTransform.anchoredPosition = endPosition;
                PowerUpModel.IsVisible.ValueChanged += OnIsVisibleChanged;
                OnIsVisibleChanged();
            });
        }

        private void OnIsVisibleChanged()
        {
            if (PowerUpModel.IsVisible.Value)
            {
                AnimationIn();
            }
            else
            {
                AnimationOut();
            }
        }

        public void OnReturnToPool()
        {
            PowerUpModel.IsVisible.ValueChanged -= OnIsVisibleChanged;
        }

        private void AnimationIn(float time = 0.7f)
        {
            // Tweens here are targeted at rectTransform, so this kill also drops a pending
            // slide-out whose completion would otherwise deactivate the panel after it was shown
            // again.
            DOTween.Kill(rectTransform);
            rectTransform.gameObject.SetActive(true);
            rectTransform.DOAnchorPos(startPosition, time).SetEase(Ease.OutBounce)
                .SetTarget(rectTransform);
        }
        
        private void AnimationOut(float time = 0.3f)
        {
            DOTween.Kill(rectTransform);
            rectTransform.DOAnchorPos(endPosition, time).SetEase(Ease.InSine)
                .SetTarget(rectTransform).OnComplete(() => { rectTransform.gameObject.SetActive(false); });
            if (PowerUpContainer != null)
            {
                PowerUpContainer.Hide();
            }
        }
    }
}
