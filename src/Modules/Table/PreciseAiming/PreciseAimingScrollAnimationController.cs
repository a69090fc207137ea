/*
 * Slides the precise-aiming scroll horizontally in and out. Its width is read once in Awake: shown
 * puts the anchored x at minus half that width, and hidden at plus half. It starts hidden with no
 * animation, then follows both PreciseAimingModel.IsVisible and PreciseAimingScrollModel.IsActive,
 * so whichever value changed last decides the direction.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.PreciseAiming
{
    internal class PreciseAimingScrollAnimationController : StrangeBehaviour, IPoolableBehaviour
    {
        [Inject] public PreciseAimingScrollModel PreciseAimingScrollModel { get; set; }
        [Inject] public PreciseAimingModel PreciseAimingModel { get; set; }
        private float Width;

        protected override void Awake()
        {
            base.Awake();
            // Example: a width of 120 gives a shown x of -60 and a hidden x of 60.
            Width = GetComponent<RectTransform>().sizeDelta.x;
        }

        public void StartAfterPool()
        {
            // A zero duration snaps the scroll to the hidden spot at once.
            AnimationOut(0f);
            PreciseAimingScrollModel.IsActive.ValueChanged += OnPreciseAimingScrollActiveChanged;
            PreciseAimingModel.IsVisible.ValueChanged += OnIsVisibleChanged;
        }

        private void OnIsVisibleChanged()
        {
            if (PreciseAimingModel.IsVisible.Value)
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
            PreciseAimingModel.IsVisible.ValueChanged -= OnIsVisibleChanged;
            PreciseAimingScrollModel.IsActive.ValueChanged -= OnPreciseAimingScrollActiveChanged;
        }

        private void OnPreciseAimingScrollActiveChanged()
        {
            if (PreciseAimingScrollModel.IsActive.Value)
            {
                AnimationIn();
            }
            else
            {
                AnimationOut();
            }
        }

        private void AnimationIn(float time = 0.7f)
        {
            RectTransform scroll = GetComponent<RectTransform>();
            // Killing first stops an opposite slide that is still running from competing with this
            // one. Slides in bounce over 0.7 seconds; slides out ease over 0.3.
            DOTween.Kill(scroll);
            scroll.DOAnchorPosX(-(Width * 0.5f), time).SetEase(Ease.OutBounce);
        }

        private void AnimationOut(float time = 0.3f)
        {
            RectTransform scroll = GetComponent<RectTransform>();
            DOTween.Kill(scroll);
            scroll.DOAnchorPosX((Width * 0.5f), time).SetEase(Ease.InSine);
        }
    }
}
