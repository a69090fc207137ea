/*
 * Turns vertical drags on a measure strip into fine changes of the cue's Alpha and scrolls the
 * strip's texture along with the finger.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table.PreciseAiming
{
    internal class PreciseAimingScrollController : StrangeBehaviour, IDragHandler, IPoolableBehaviour
    {
        [Inject("MainCanvas")] public GameObject MainCanvas { get; set; }
        [Inject] public CueModel Cue { get; set; }

        [SerializeField] private RawImage Measure;

        private CanvasScaler canvasScaler;
        private const float PRECISE = 0.0002f;

        public void StartAfterPool()
        {
            canvasScaler = MainCanvas.GetComponent<CanvasScaler>();
        }

        public void OnReturnToPool()
        {
        }

        public void OnDrag(PointerEventData e)
        {
            MoveMesure(e);
        }

        private void MoveMesure(PointerEventData e)
        {
             // Converts screen pixels to canvas units by dividing the reference height by the
             // screen height. Example: a 1080 reference on a 2160-pixel screen gives 0.5, so a
             // 40-pixel drag becomes 20 units. That moves the texture's v by -0.02 and adds 0.004
             // to Alpha.
             float scaler = canvasScaler.referenceResolution.y / Screen.height;

            var delta = e.delta.y * scaler;
            var uvRect = Measure.uvRect;
            uvRect.y -= delta * 0.001f;
            Measure.uvRect = uvRect;
            Cue.Alpha += CalculateAlpha(delta);
        }

        private float CalculateAlpha(float input)
        {
            return input * PRECISE;
        }
    }
}
