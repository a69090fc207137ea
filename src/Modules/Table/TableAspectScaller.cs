/*
 * Each frame, fits the table camera to the screen's aspect ratio by blending between a 4:3 setup
 * and a 16:9 setup.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Table
{
    using App.Helpers;
    using App.Models;
    using UnityEngine;

    public class TableAspectScaller : StrangeBehaviour
    {
        [SerializeField]
        private Camera cameraToScale;
        
        [Inject]
        public ScreenDataModel ScreenDataModel { get; set; }

        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }

        protected override void Awake()
        {
            base.Awake();
        }

        public void Update()
        {
            const float normalCameraSize = 4.9f;

            var clothOffset = new Vector3(0f, 0.65f, 0f);

            // Snooker gets a larger maximum size than the other game types.
            float maxCameraSize = GameTypesHelper.ConvertToGameType(TableConnectionModel.GameType) ==
                                  GameTypes.Snooker ? 6.1f : 5.9f;

            // The ratio maps to 0 at 4:3 and 1 at 16:9, clamped outside that range. Example: at
            // 16:9 the result is size 4.9 with the full 0.65 upward shift. At 4:3 it is 6.1 for
            // snooker or 5.9 otherwise, with no shift.
            var screenRatio = Mathf.Clamp01(Mathf.InverseLerp(4.0f / 3.0f, 16.0f / 9.0f, ScreenDataModel.Ratio));
            cameraToScale.orthographicSize = Mathf.Lerp(normalCameraSize, maxCameraSize, 1 - screenRatio);
            cameraToScale.transform.localPosition = Vector3.Lerp(Vector3.zero, clothOffset, screenRatio);
        }
    }
}
