/*
 * Reveals scroll cards one after another. Open collects every CanvasGroup below this object and,
 * inside one sequence targeted at this component, staggers a 0.3-second fade-in and a slide from
 * 350 units to the left for each card. Each group stays non-interactable until its fade ends or is
 * killed. Close kills that sequence, fades all groups out, then deactivates this object.
 */
using Assets.Scripts.Billiards.Modules.Lobby.Animations;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.StateAnimation
{
    public class ShowScrollElementsAnimator:StrangeBehaviour, IStateAnimation
    {
        [SerializeField]
        private float cardDelayMultipiler = 0.15f;

        public void Open()
        {
            CanvasGroup[] childs = GetComponentsInChildren<CanvasGroup>();
            int totalCount = childs.Length;
            Sequence sequence = DOTween.Sequence().SetTarget(this);
            foreach (CanvasGroup child in childs)
            {
                child.interactable = false;
                totalCount--;
                Sequence sequ = CreateSequenceForCard(child);
                // Delays run in reverse order: with three groups and a multiplier of 0.15, the
                // inserts land at 0.4, 0.25 and 0.1 seconds, so the last group found starts first.
                sequence.Insert(totalCount*cardDelayMultipiler + 0.1f, sequ);
            }
        }

        private Sequence CreateSequenceForCard(CanvasGroup canvasGroup)
        {
            Sequence sequence = DOTween.Sequence();
            CanvasGroup localCanvasGroup = canvasGroup;
            sequence.Insert(0, DOTween.To(() => localCanvasGroup.alpha, x => localCanvasGroup.alpha = x, 1f, 0.3f)
                .SetTarget(localCanvasGroup)
                .OnComplete(() =>
                {
                    // Unity's destroyed-object check, so the callback does nothing once the group
                    // is gone.
                    if (localCanvasGroup)
                    {
                        localCanvasGroup.interactable = true;
                    }
                })).OnKill(() =>
                {
                    if (localCanvasGroup)
                    {
                        localCanvasGroup.interactable = true;
                    }
                });
            // Each group needs an AnimationElement below it; the card is shifted left and then
            // tweened back to local x 0.
            GameObject card = localCanvasGroup.transform.GetComponentInChildren<AnimationElement>().gameObject;
            card.transform.localPosition += new Vector3(-350, 0, 0);
            sequence.Insert(0, card.transform.DOLocalMoveX(0, 0.3f));
            sequence.SetTarget(localCanvasGroup);
            return sequence;
        }

        public void Close()
        {
            this.DOKill(false);
            CanvasGroup[] childs = GetComponentsInChildren<CanvasGroup>();
            foreach (CanvasGroup child in childs)
            {
                CanvasGroup localVariable = child;
                DOTween.To(() => localVariable.alpha, x => localVariable.alpha = x, 0f, 0.3f)
                .SetTarget(localVariable).OnComplete(() => gameObject.SetActive(false)).SetTarget(this);
            }
        }
    }
}
