/*
 * Slides notification content in and out of a pooled window area using DOTween and keeps at most
 * one piece of content in it at a time. StartAfterPool must run first: it records the area's width
 * and parks the area at local X −Width, and every later slide is measured against that width. Show
 * parents the content under the area and either slides it in at once or, while other content is
 * still held, hides that content and retries after 0.3 s. Hide slides the area away and, when the
 * slide ends, destroys the held content and snaps the area back to −Width. Pending auto-hides and
 * retries are tweens targeted at windowArea, so any Hide or forceShow cancels them.
 */
using System;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Notifications
{
    public class OnTableNotificationsView : StrangeBehaviour, IPoolableBehaviour {
        [SerializeField]
        private RectTransform windowArea;

        /// <summary>
        /// Held from forceShow until a hide completes, including the whole slide-out; IsVisible and
        /// canShow depend on it.
        /// </summary>
        private GameObject currentWindowContent;

        /// <summary>
        /// Read from windowArea.sizeDelta.x in StartAfterPool; it stays 0 until then.
        /// </summary>
        private float Width;
        protected override void OnDestroy()
        {
            // Tweens still targeting this object must be killed before it goes away, or their
            // callbacks would run on a destroyed component.
            OnReturnToPool();
            base.OnDestroy();
        }

        public void StartAfterPool()
        {
            this.Width = this.windowArea.sizeDelta.x;
            this.windowArea.DOLocalMoveX(-this.Width, 0f, false);
        }

        public void OnReturnToPool()
        {
            DOTween.Kill(currentWindowContent, false);
            DOTween.Kill(windowArea, false);
        }

        public bool IsVisible
        {
            get
            {
                return this.currentWindowContent != null;
            }
        }

        public void Show(GameObject windowContent, float time)
        {
            windowContent.transform.SetParent(this.windowArea.transform, false);
            // Content stays inactive until forceShow, so content waiting for a retry is not drawn.
            windowContent.SetActive(false);
            if (this.canShow(windowContent))
            {
                this.forceShow(windowContent);
                // Created after forceShow's kill of windowArea tweens, so it survives; a later
                // Hide or forceShow on the area cancels it.
                DOVirtual.DelayedCall(time, () => this.Hide()).SetTarget(this.windowArea);
            }
            else
            {
                // A non-forced hide slides the area to +Width. The retry below uses the same 0.3 s
                // as the slide, and if the content is still held then, the retry hides and waits
                // again.
                this.Hide(false);
                DOVirtual.DelayedCall(0.3f, delegate
                {
                    this.Show(windowContent, time);
                }).SetTarget(this.windowArea);
            }
        }

        public void Show(GameObject windowContent)
        {
            windowContent.transform.SetParent(this.windowArea.transform, false);
            windowContent.SetActive(false);
            if (this.canShow(windowContent))
            {
                this.forceShow(windowContent);
            }
            else
            {
                // Unlike the timed overload, this one hides by sliding back to −Width and never
                // schedules an auto-hide.
                this.Hide(true);
                DOVirtual.DelayedCall(0.3f, delegate
                {
                    this.Show(windowContent);
                }).SetTarget(this.windowArea);
            }
        }

        private bool canShow(GameObject windowContent)
        {
            // Allows a show only when no content is held.
            return !this.IsVisible;
        }

        private void forceShow(GameObject windowContent)
        {
            this.currentWindowContent = windowContent;
            this.currentWindowContent.SetActive(true);
            RectTransform rectTransform = this.currentWindowContent.GetComponent<RectTransform>();
            this.currentWindowContent.transform.SetParent(this.windowArea, false);
            // Keeps the content's own X and places it at a fixed Y of −121 inside the area.
            rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, -121f);
            DOTween.Kill(this.windowArea, false);
			this.windowArea.DOLocalMoveX(0f, 0.3f, false).SetEase(Ease.OutBack).OnComplete(delegate
            {
                // Each IAction on the content runs once, only after the slide-in finishes.
                foreach (IAction item in windowContent.GetComponents<IAction>())
                {
                    item.Action();
                }
            });
        }

        public void Hide(bool force = false)
        {
            DOTween.Kill(this.currentWindowContent, false);
            DOTween.Kill(this.windowArea, false);
            // force sends the area back the way it came in (−Width); otherwise it leaves on the
            // far side (+Width). Example: Width 400 gives −400 or +400.
            float endValue = force ? (-this.Width) : this.Width;
			this.windowArea.DOLocalMoveX(endValue, 0.3f, false).SetEase(Ease.InBack).OnComplete(this.onHideComplete);
        }

        private void onHideComplete()
        {
            // A zero-length tween snaps the area to −Width, ready for the next slide-in from that
            // side.
            this.windowArea.DOLocalMoveX(-this.Width, 0f, false);
            if (this.currentWindowContent != null)
            {
                UnityEngine.Object.Destroy(this.currentWindowContent);
                this.currentWindowContent = null;
            }
        }
    }
}
