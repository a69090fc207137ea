/*
 * Drives the on-table marker for one nominatable ball. Show fades in the ball image and shadow,
 * and the number unless the table is in free-ball mode, then loops a grow-and-shrink bump. Hide
 * kills those tweens, eases the scale back to one and fades everything out before deactivating the
 * marker. Clicking dispatches the ball's index. Free-ball mode is read from TableModel on every
 * call, so the number text is left alone while it holds.
 */
namespace Assets.Scripts.Billiards.Modules.Table.Nominations
{
    using Common.Helpers;
    using DG.Tweening;
    using Model;
    using Signals;
    using UnityEngine;
    using UnityEngine.UI;

    public class NominatedBallController : StrangeBehaviour
    {
        [Inject]
        public AfterBallNominationSignal AfterBallNomination { get; set; }

        [Inject]
        public TableModel TableModel { get; set; }

        [SerializeField]
        public int ballId;

        [SerializeField]
        private Image shadow;

        [SerializeField]
        private Text number;

        [SerializeField]
        private Image ballImage;

        [SerializeField]
        private Vector3 maxBumpScale = new Vector3(1.2f, 1.2f, 1);

        [SerializeField]
        private float fadeAnimationDuration = 0.5f;

        [SerializeField]
        private float bumpAnimationDuration = 0.75f;

        protected override void Start()
        {
            // Starts hidden: the fade-out ends by deactivating the elements.
            Hide();
        }

        protected override void OnDestroy()
        {
            number.DOKill();
            ballImage.DOKill();
            shadow.DOKill();

            base.OnDestroy();
        }

        public void OnClick()
        {
            // Dispatches a zero-based index, so ballId 3 sends 2.
            AfterBallNomination.Dispatch(ballId - 1);
        }

        public void Show()
        {
            // Killing running fades first lets Show interrupt a Hide in progress, so Hide's
            // Deactivate callback does not fire after the elements are reactivated.
            number.DOKill();
            ballImage.DOKill();
            shadow.DOKill();

            Activate();

            if (!TableModel.FreeBall)
            {
                number.DOFade(1, fadeAnimationDuration);
            }

            ballImage.DOFade(1, fadeAnimationDuration);

            // The bump begins only once the shadow has fully faded in.
            shadow.DOFade(1, fadeAnimationDuration).OnComplete(StartBumping);
        }

        private void StartBumping()
        {
            // A loop count of -1 repeats forever, and Yoyo alternates between the current scale
            // and maxBumpScale; only Hide's transform DOKill stops these tweens.
            shadow.transform.DOScale(maxBumpScale, bumpAnimationDuration).SetLoops(-1, LoopType.Yoyo);
            ballImage.transform.DOScale(maxBumpScale, bumpAnimationDuration).SetLoops(-1, LoopType.Yoyo);

            if (!TableModel.FreeBall)
            {
                number.transform.DOScale(maxBumpScale, bumpAnimationDuration).SetLoops(-1, LoopType.Yoyo);
            }
        }

        public void Hide()
        {
            number.DOKill();
            ballImage.DOKill();
            shadow.DOKill();

            if (!TableModel.FreeBall)
            {
                // Transform tweens are separate targets from the graphic fades, so the looping
                // scale is killed here and eased back to Vector3.one.
                number.transform.DOKill();
                number.transform.DOScale(Vector3.one, fadeAnimationDuration);

                ballImage.DOFade(0, fadeAnimationDuration);
            }

            shadow.transform.DOKill();
            ballImage.transform.DOKill();

            shadow.transform.DOScale(Vector3.one, fadeAnimationDuration);
            ballImage.transform.DOScale(Vector3.one, fadeAnimationDuration);

            shadow.DOFade(0, fadeAnimationDuration);

            // Deactivate runs when the number fade ends, even in free-ball mode, where the
            // number's own GameObject is not toggled.
            number.DOFade(0, fadeAnimationDuration).OnComplete(Deactivate);
        }

        private void Activate()
        {
            SetElementsActive(true);
        }

        private void Deactivate()
        {
            SetElementsActive(false);
        }

        private void SetElementsActive(bool status)
        {
            ballImage.gameObject.SetActive(status);
            shadow.gameObject.SetActive(status);

            if (!TableModel.FreeBall)
            {
                number.gameObject.SetActive(status);
            }
        }
    }
}
