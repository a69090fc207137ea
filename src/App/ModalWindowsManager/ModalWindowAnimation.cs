/*
 * Fades the window content in and out by tweening the alpha of the CanvasGroup on the object
 * GetContent points to, both at the VeryFast speed. Each tween is tagged with this component so
 * OnDestroy can kill them together.
 */
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.ModalWindowsManager
{
    public class ModalWindowAnimation : StrangeBehaviour, IWindowAnimationIn, IWindowAnimationOut
    {
        [SerializeField] private GetContent Content;

        public Tweener AnimationOut()
        {
            var content = Content.Content.GetComponent<CanvasGroup>();
            return content.DOFade(0, WindowAnimationModel.AnimationSpeed.VeryFast).SetTarget(this);
        }

        public Tweener AnimationIn()
        {
            var content = Content.Content.GetComponent<CanvasGroup>();
            return content.DOFade(1, WindowAnimationModel.AnimationSpeed.VeryFast).SetTarget(this);
        }

        protected override void OnDestroy()
        {
            // Passing true completes the tagged tweens before killing them, so the content ends at
            // its target alpha.
            DOTween.Kill(this, true);
            base.OnDestroy();
        }
    }
}
