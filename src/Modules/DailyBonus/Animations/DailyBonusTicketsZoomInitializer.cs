/*
 * Copies values set in the Unity inspector onto the DailyBonusTicketsZoom component of a spawned
 * object. This must happen before that component's Start, which reads the camera, delay and
 * distances.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.DailyBonus.Animations
{
    public class DailyBonusTicketsZoomInitializer : StrangeBehaviour, IInitializer
    {
        [SerializeField]
        private Camera camera;
        [SerializeField]
        private float delay;
        [SerializeField]
        private float zoomDistanceWide;
        [SerializeField]
        private float zoomDistanceNarrow;
        [SerializeField]
        private float narrowCameraZ;
        [SerializeField]
        private float wideCameraZ;

        public int InitializeOrder { get; set; }

        public void Initialize(GameObject spawnedObject)
        {
            // The spawned object must carry a DailyBonusTicketsZoom component, or the assignments
            // below have no target.
            DailyBonusTicketsZoom dailyBonusTicketsZoom = spawnedObject.GetComponent<DailyBonusTicketsZoom>();
            dailyBonusTicketsZoom.TicketsCamera = camera;
            dailyBonusTicketsZoom.Delay = delay;
            dailyBonusTicketsZoom.ZoomDistanceNarrow = zoomDistanceNarrow;
            dailyBonusTicketsZoom.ZoomDistanceWide = zoomDistanceWide;
            dailyBonusTicketsZoom.NarrowCameraZ = narrowCameraZ;
            dailyBonusTicketsZoom.WideCameraZ = wideCameraZ;
        }
    }
}
