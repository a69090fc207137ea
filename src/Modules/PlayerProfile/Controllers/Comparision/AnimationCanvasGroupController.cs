/*
 * Fades this object's CanvasGroup in or out. Each call first kills the running tweens on it, so a
 * new fade never fights an old one.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Comparision
{
  public class AnimationCanvasGroupController : MonoBehaviour
  {
    private CanvasGroup CanvasGroup { get { return GetComponent<CanvasGroup>(); } }

    public void AnimationIn(float time, float delay)
    {
      CanvasGroup.DOKill();
      CanvasGroup.DOFade(1f, time).SetDelay(delay);
    }

    public void AnimationOut(float time)
    {
      CanvasGroup.DOKill();
      CanvasGroup.DOFade(0f, time);
    }
  }
}
