/*
 * Flips a text panel away to reveal an answer object. Start moves Answer under this transform at
 * its anchor origin. Action waits 0.3 s, turns SimpleText 90 degrees on X, hides it, shows Answer
 * turning in from 90 degrees, then slides Answer to y = 541 with an OutBack ease.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Notifications
{
    using Common.Helpers;
    using UnityEngine;
    using DG.Tweening;

    public class MakeAnswertController : StrangeBehaviour, IAction
    {
        [SerializeField]
        private GameObject SimpleText;
        public GameObject Answer;

        private RectTransform AnswerRectTransform;

        protected override void Start()
        {
            base.Start();
            // Passing false keeps Answer's local layout values instead of its world position.
            Answer.transform.SetParent(transform, false);

            AnswerRectTransform = Answer.GetComponent<RectTransform>();
            AnswerRectTransform.anchoredPosition = Vector2.zero;
        }

        public void Action()
        {
            DOVirtual.DelayedCall(0.3f, () => { Animation(); });
        }

        private void Animation()
        {
            SimpleText.transform.DORotate(new Vector3(90, 0, 0), 0.3f, RotateMode.Fast).OnComplete(() => {
                SimpleText.SetActive(false);

                Answer.SetActive(true);
                // From() makes the tween start at 90 degrees and end at Answer's current rotation,
                // so it turns back into view.
                Answer.transform.DORotate(new Vector3(90, 0, 0), 0.3f, RotateMode.Fast).From().OnComplete(() => {
                    AnswerRectTransform.DOAnchorPosY(541f, 0.3f).SetEase(Ease.OutBack);
                });
            });
        }
    }
}
