/*
 * Loops a tap hint. Each waveInterval, the hand scales up to 1.1 and back to 1 over two halves of
 * the interval, and a radial wave is spawned as a child of this object. The method then schedules
 * itself again. The tweens and the delayed call are targeted at this object, so killing them on
 * destroy ends the loop.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Tutorial
{
    public class TapIndicator : MonoBehaviour
    {
        [SerializeField]
        private GameObject radialWavePrefab;

        [SerializeField]
        private float waveInterval;

        [SerializeField]
        private GameObject hand;

        public void Start()
        {
            CreateWaveAndDelayNext();
        }

        private void CreateWaveAndDelayNext()
        {
            var animationChain = hand.transform.DOScale(1.1f, waveInterval / 2).SetTarget(this);
            animationChain.SetEase(Ease.InOutSine);
            animationChain.OnComplete(() =>
            {
                var animationChainSmall = hand.transform.DOScale(1f, waveInterval / 2).SetTarget(this);
                animationChainSmall.SetEase(Ease.InOutSine);
            });


            var wave = Object.Instantiate(radialWavePrefab);
            // Passing false keeps the prefab's local position and scale relative to the indicator
            // instead of keeping its world placement.
            wave.transform.SetParent(transform, false);

            DOVirtual.DelayedCall(waveInterval, CreateWaveAndDelayNext).SetTarget(this);
        }

        protected void OnDestroy()
        {
            DOTween.Kill(this);
        }
    }
}
