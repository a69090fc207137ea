/*
 * Runs the rate-the-app window. It collects the child stars sorted by rateValue, lights every star
 * up to the hovered one, and on a choice closes the window and acts on the rating. Ratings up to 3
 * dispatch a suggestions feedback email signal, and higher ratings open the store page. Handlers
 * are removed at the first choice, so only one choice counts, and again on destroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Billiards.App.WindowManager;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.FeedbackWindow;

namespace Assets.Scripts.Billiards.Modules.RateYourApp
{
    public class RateYourAppControl : StrangeBehaviour
    {
        private List<RateAppStar> stars;

        [Inject]
        public CloseTopWindowSignal CloseTopWindowSignal { get; set; }

        [Inject]
        public SendFeedbackEmailSignal SendFeedbackEmailSignal { get; set; }

        protected override void Start()
        {
            base.Start();
            // Stars are gathered once at Start, so stars added to the hierarchy later are not
            // subscribed.
            stars = GetComponentsInChildren<RateAppStar>().OrderBy(x => x.rateValue).ToList();
            foreach (var star in stars)
            {
                star.MouseOver += onStarMouseOver;
                star.MouseClicked += onStarPressed;
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnregisterHandlers();
        }

        private void UnregisterHandlers()
        {
            foreach (var star in stars)
            {
                star.MouseOver -= onStarMouseOver;
                star.MouseClicked -= onStarPressed;
            }
        }

        private void onStarPressed(RateAppStar obj)
        {
            // Unsubscribing first keeps a follow-up pointer exit, which also raises MouseClicked,
            // from triggering a second choice.
            UnregisterHandlers();

            Action action = null;

            // For example, a rating of 3 sends feedback, while 4 opens the store.
            if (obj.rateValue <= 3)
            {
                action = () => { SendFeedbackEmailSignal.Dispatch(FeedbackType.SUGGESTIONS); };
            }
            else
            {
                action = () =>
                {
                    Application.OpenURL("market://details?id=com.example.billiardsapp");
                };
            }

            // Both outcomes wait 0.3 seconds, slightly longer than the 0.2-second star tweens,
            // then close the top window before running the chosen action.
            DOVirtual.DelayedCall(0.3f, () =>
            {
                CloseTopWindowSignal.Dispatch();

                if (action != null)
                {
                    action();
                }

            });

        }

        void onStarMouseOver(RateAppStar obj)
        {
            foreach (var star in stars)
            {
                // Hovering the star rated 3 shows stars 1 to 3 and hides the rest.
                if (star.rateValue <= obj.rateValue)
                {
                    star.ShowStar();
                }
                else
                {
                    star.HideStar();
                }
            }
        }
    }
}
