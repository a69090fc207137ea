/*
 * Draws a circular stat gauge as small fill pieces, one for each 0.05 of the value. The pieces are
 * placed around a circle of radius 1.06 and rotated to follow it. Fills only accumulate while the
 * object is in use, and returning it to the pool destroys them all. Text colour and image setters
 * are deliberately empty here, and only the icon is applied.
 */
using Assets.Scripts.Common.Helpers;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Shop.CueShop
{
    public class CircularStatsIndicatorController : StatsIndicatorController, IPoolableBehaviour
    {
        [SerializeField]
        private GameObject Percent5Fill;

        private const float valueStep = 0.05f;
        /// <summary>
        /// This equals 2π × valueStep, the angle covered by one fill piece. It is used to centre
        /// each piece in its slice.
        /// </summary>
        private const float angleValueStep = 0.31415926535897931f;
        private const float radius = 1.060f;
        private List<GameObject> indicatorFill = new List<GameObject>();

        public override void Awake()
        {
        }

        public void StartAfterPool()
        { }

        public void OnReturnToPool()
        {
            foreach (GameObject fill in indicatorFill)
            {
                Destroy(fill);
            }

            indicatorFill.Clear();
        }

        public override void SetValue(double value)
        {
            // A piece is created at each step below the value. For example, 0.12 creates pieces at
            // 0, 0.05 and 0.10. Existing fills are not cleared first, so a second call adds to
            // them.
            for (float i = 0; i < value; i += valueStep)
            {
                CreateFillStep(i);
            }
        }

        private void CreateFillStep(float currentValue)
        {
            GameObject newFill = Instantiate(Percent5Fill);
            indicatorFill.Add(newFill);
            newFill.transform.SetParent(transform);

            float angle = GetProgressAngle(currentValue);
            newFill.transform.localPosition = GetProgressStepPosition(angle);
            newFill.transform.localEulerAngles = GetProgressStepRotation(angle);
            newFill.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        private static float GetProgressAngle(float progress)
        {
            // The value maps to a full turn, and half a step is added so the piece is centred in
            // its slice. For example, progress 0 gives π/20, about 0.157 radians.
            return ((progress * Mathf.PI * 2f) + angleValueStep / 2);
        }

        private Vector3 GetProgressStepPosition(float angle)
        {
            float tan = Mathf.Tan(angle);
            float cos = Mathf.Cos(angle);

            float rSQR = Mathf.Pow(radius, 2);
            float temp = Mathf.Pow(tan, 2) + 1;

            // sqrt(r²/(tan²+1)) equals r·|cos|, and the sign restores cos, so this is
            // r·cos(angle). Multiplying by tan then gives r·sin(angle). The point (r·sin, r·cos)
            // runs clockwise from the top of the circle.
            float temp2 = Mathf.Sqrt(rSQR / temp) * Mathf.Sign(cos);
            float temp3 = temp2 * tan;

            return new Vector3(temp3, temp2, -1f);
        }

        private Vector3 GetProgressStepRotation(float angle)
        {
            // The negative angle turns each piece clockwise by the same amount its position moved,
            // so pieces stay aligned with the ring.
            return new Vector3(0, 0, -angle * Mathf.Rad2Deg);
        }

        public override void SetTextColor(Color color)
        {
        }

        public override void SetIcon(Sprite icon)
        {
            IconRenderer.sprite = icon;
        }

        public override void SetImage(Sprite sprite)
        {
        }
    }
}
