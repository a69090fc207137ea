/*
 * Plays one expanding ring. On start it scales to endScale over time with an out-sine ease and
 * destroys itself when the scale tween completes. After timeToFadeOut it fades its tint to
 * transparent over the remaining time, so the fade and the growth end together.
 */
using DG.Tweening;
using UnityEngine;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    public class RadialWave : MonoBehaviour
    {
        [SerializeField]
        private float time;

        [SerializeField]
        private float timeToFadeOut;

        [SerializeField]
        private float endScale;

        /// <summary>
        /// Start reads endScale only once, so a value set after Start has run does not change the
        /// ring that is already growing.
        /// </summary>
        public float EndScale
        {
            set
            {
                endScale = value;
            }
        }

        private void Start()
        {
            var animationChain = transform.DOScale(endScale, time);
            animationChain.OnComplete(() => Destroy(gameObject));
            animationChain.SetEase(Ease.OutSine);

            DOVirtual.DelayedCall(timeToFadeOut, FadeOut).SetTarget(this);
        }

        private void FadeOut()
        {
            HierarchyTinter tinter = GetComponent<HierarchyTinter>();
            // The fade lasts time minus timeToFadeOut; for example, time 1 and timeToFadeOut 0.6
            // give a 0.4 s fade that ends as the scale tween completes.
            DOTween.To(() => tinter.RawTint, x => tinter.RawTint = x, new Color(1, 1, 1, 0), time - timeToFadeOut).SetTarget(this);
        }

        protected void OnDestroy()
        {
            DOTween.Kill(this);
        }
    }
}
