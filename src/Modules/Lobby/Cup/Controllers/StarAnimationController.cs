/*
 * Pops a star in from zero scale to its authored size, then starts a particle burst when the scale
 * tween finishes.
 */
namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Controllers
{
    using DG.Tweening;
    using UnityEngine;

    public class StarAnimationController : MonoBehaviour
    {
        [SerializeField] private RectTransform Star;
        [SerializeField] private ParticleSystem StarsParticle;

        private void StartParticleEffect()
        {
            StarsParticle.Play();
        }

        public void Play(float duration, float delay = 0f)
        {
            // The current scale is read before zeroing, so it must hold the full size when Play is
            // called.
            Vector3 targetScale = Star.localScale;
            Star.localScale = Vector3.zero;
            gameObject.SetActive(true);
            Star.DOScale(targetScale, duration).OnComplete(StartParticleEffect).SetEase(Ease.InCirc).SetDelay(delay);
        }
    }
}
