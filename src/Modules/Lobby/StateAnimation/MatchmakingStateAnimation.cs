/*
 * Fades every active CanvasGroup on this object and its children to alpha 1 on Open and to 0 on
 * Close, over 0.3 seconds. Each tween is targeted at its own group so it can be killed per group.
 */
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.StateAnimation
{
    public class MatchmakingStateAnimation: StrangeBehaviour, IStateAnimation
    {
        public void Open()
        {
            CanvasGroup[] childs = GetComponentsInChildren<CanvasGroup>();
            foreach (CanvasGroup child in childs)
            {
                CanvasGroup localVariable = child;
                DOTween.To(() => localVariable.alpha, x => localVariable.alpha = x, 1f, 0.3f).SetTarget(child);
            }
        }

        public void Close()
        {
            CanvasGroup[] childs = GetComponentsInChildren<CanvasGroup>();
            foreach (CanvasGroup child in childs)
            {
                CanvasGroup localVariable = child;
                DOTween.To(() => localVariable.alpha, x => localVariable.alpha = x, 0, 0.3f).SetTarget(child);
            }
        }
    }
}
