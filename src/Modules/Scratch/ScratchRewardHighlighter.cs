/*
 * Makes one reward symbol pulse while it is the awarded one. When the scratchcard-awarded signal
 * carries a symbol number equal to SymbolNumber, which the reward list assigns, it starts an
 * endless yo-yo scale tween. The next-scratch signal, window activation, return to the pool and
 * destruction all stop that tween.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager.Controllers;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Scratch
{
    public class ScratchRewardHighlighter : StrangeBehaviour, IWindowActivate, IForceInject, IPoolableBehaviour
    {
        //Signals

        [Inject]
        public ScratchcardAwardedSignal ScratchcardAwardedSignal { get; set; }

        [Inject]
        public NextScratchSignal NextScratchSignal { get; set; }

        //Properties

        public int SymbolNumber { get; set; }

        //Animation

        private Tweener highlightingAnimation;

        //Lifecycle

        protected override void Start()
        {
            base.Start();
            ScratchcardAwardedSignal.AddListener(OnScratchcardAwarded);
            NextScratchSignal.AddListener(OnNextScratch);
        }

        private void OnScratchcardAwarded(ScratchcardAwardedSignalVO signalVO)
        {
            // Every icon hears every award, and only the icon whose index matches the awarded
            // symbol reacts.
            if (signalVO.symbolNumber == SymbolNumber)
            {
                Highlight();
            }
        }

        private void OnNextScratch()
        {
            StopHighlighting();
        }

        private void StopHighlighting()
        {
            if (highlightingAnimation != null)
            {
                // Rewinding before the kill puts the transform back at the scale it had when the
                // tween started, so the icon is not left shrunk partway through a pulse.
                highlightingAnimation.Rewind();
                highlightingAnimation.Kill(true);
                // Clearing the reference makes later stop calls do nothing until Highlight runs
                // again.
                highlightingAnimation = null;
            }
        }

        private void Highlight()
        {
            // Scales toward 0.9 over 0.5 s and back again, with -1 meaning the loop repeats
            // forever.
            highlightingAnimation = transform.DOScale(0.9f, 0.5f).SetLoops(-1, LoopType.Yoyo);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            StopHighlighting();
            ScratchcardAwardedSignal.RemoveListener(OnScratchcardAwarded);
            NextScratchSignal.RemoveListener(OnNextScratch);
        }

        public void StartAfterPool()
        {
        }

        public void OnReturnToPool()
        {
            StopHighlighting();
        }

        public void Activate()
        {
            StopHighlighting();
            // Forces scale 1 so the icon starts each activation at full size whatever state a
            // tween left it in.
            transform.localScale = new Vector3(1, 1, 1);
        }
    }
}
