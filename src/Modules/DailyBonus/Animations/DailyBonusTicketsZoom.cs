/*
 * Animates the daily-bonus ticket camera toward the ticket for the active day. Start first sets
 * the camera's depth from the screen-ratio parameter. After Delay seconds it tweens the camera
 * sideways and forward. It marks the shared animation model as PLAYING_ZOOM and then ZOOMED, and
 * dispatches the finished signal when the tween ends. The camera and tuning values are assigned
 * from outside, and Start reads them, so they must be set before Start runs.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.DailyBonus.Animations
{
    public class DailyBonusTicketsZoom : StrangeBehaviour
    {
        private const float ANIMATION_DURATION = 0.4f;

        [Inject]
        public DailyBonusModel DailyBonusModel { get; set; }
        [Inject]
        public DailyBonusAnimationModel DailyBonusAnimationModel { get; set; }
        [Inject]
        public DailyBonusZoomAnimationFinishedSignal DailyBonusZoomAnimationFinishedSignal { get; set; }
        [Inject]
        public ScreenDataModel ScreenDataModel { get; set; }

        public Camera TicketsCamera { get; set; }
        public float Delay { get; set; }
        public float ZoomDistanceWide { get; set; }
        public float ZoomDistanceNarrow { get; set; }
        public float NarrowCameraZ { get; set; }
        public float WideCameraZ { get; set; }

        /// <summary>
        /// Taken from the sibling DailyBonusTicketsList component; when it is null, Start neither
        /// positions the camera nor schedules the zoom.
        /// </summary>
        private List<GameObject> ticketList;
        private BoxCollider2D boxCollider;

        protected override void Start()
        {
            base.Start();
            ticketList = GetComponent<DailyBonusTicketsList>().Tickets;
            boxCollider = GetComponent<BoxCollider2D>();
            if (ticketList != null)
            {
                CalculateCameraZ();
                // SetTarget(this) ties the delayed call to this component, so the
                // DOTween.Kill(this) in OnDestroy cancels it if the object goes away first.
                DOVirtual.DelayedCall(Delay, ZoomToActiveDay).SetTarget(this);
            }
        }

        protected override void OnDestroy()
        {
            DOTween.Kill(this);
            base.OnDestroy();
        }

        /// <summary>
        /// Mathf.Lerp clamps its parameter to 0..1, so with NarrowCameraZ -10, WideCameraZ -20 and
        /// a ratio parameter of 0.5 the camera ends at z -15; x and y are kept.
        /// </summary>
        private void CalculateCameraZ()
        {
            float cameraZ = Mathf.Lerp(NarrowCameraZ, WideCameraZ, ScreenDataModel.ScreenRatioLerpParameter);
            TicketsCamera.transform.position = new Vector3(
                TicketsCamera.transform.position.x,
                TicketsCamera.transform.position.y,
                cameraZ);
        }

        /// <summary>
        /// Blends the two zoom distances by the same screen-ratio parameter as the camera depth, so
        /// narrow and wide screens zoom by different amounts.
        /// </summary>
        private float CalculateZoomDistance()
        {
            return Mathf.Lerp(ZoomDistanceNarrow, ZoomDistanceWide, ScreenDataModel.ScreenRatioLerpParameter);
        }

        private void ZoomToActiveDay()
        {
            DailyBonusAnimationModel.AnimationState = DailyBonusAnimationState.PLAYING_ZOOM;
            // ActiveDay is used as an index, so it must lie within the ticket list.
            Transform activeDayTransform = ticketList[DailyBonusModel.ActiveDay].transform;

            // Keeps the camera's target x inside the collider's horizontal bounds even when the
            // active ticket sits beyond them.
            float clampedX = Mathf.Clamp(activeDayTransform.position.x, boxCollider.bounds.min.x, boxCollider.bounds.max.x);

            // The zoom distance is added to the current z, which CalculateCameraZ has already set.
            Vector3 newCameraPosition = new Vector3(clampedX, TicketsCamera.transform.position.y, TicketsCamera.transform.position.z + CalculateZoomDistance());

            TicketsCamera.transform.DOMove(newCameraPosition, ANIMATION_DURATION)
                .SetEase(Ease.InOutSine).SetTarget(this).OnComplete(OnZoomComplete);
        }

        private void OnZoomComplete()
        {
            DailyBonusAnimationModel.AnimationState = DailyBonusAnimationState.ZOOMED;
            DailyBonusZoomAnimationFinishedSignal.Dispatch();
        }
    }
}
