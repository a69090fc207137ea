/*
 * Waits for the player to tap one indicator: a touch must both begin and end over the indicator's
 * collider. Perform subscribes to the touch signals, and Stop unsubscribes; Stop runs on success.
 * Reset unsubscribes and subscribes again.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace Assets.Scripts.Billiards.Modules.Tutorial.Actions
{
    public class TapAction : ATutorialAction
    {
        private Signal touchUpSignal;
        private Signal touchDownSignal;
        private TapIndicator indicator;
        private bool tapBegun;

        public TapAction(Signal onTouchUpSignal, Signal onTouchDownSignal, TapIndicator tapIndicator)
        {
            touchUpSignal = onTouchUpSignal;
            touchDownSignal = onTouchDownSignal;
            indicator = tapIndicator;
        }

        public override void Perform()
        {
            touchUpSignal.AddListener(OnTouchUp);
            touchDownSignal.AddListener(OnTouchDown);
        }

        public void Reset()
        {
            Stop();
            Perform();
        }

        public void Stop()
        {
            touchUpSignal.RemoveListener(OnTouchUp);
            touchDownSignal.RemoveListener(OnTouchDown);
        }

        private void OnTouchUp()
        {
            // tapBegun is cleared after any release, so a press that started elsewhere can't
            // complete the tap.
            if (tapBegun && IsTouchingIndicator())
            {
                Stop();
                Finished(this);
            }

            tapBegun = false;
        }

        private void OnTouchDown()
        {
            // Only a press that lands on the indicator arms the tap.
            tapBegun = IsTouchingIndicator();
        }

        private bool IsTouchingIndicator()
        {
            if (Camera.main == null)
            {
                return false;
            }

            // Casts a 3D physics ray from the main camera through the pointer. Only the nearest
            // hit is checked, so any collider in front of the indicator blocks the tap.
            var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo;
            if (!Physics.Raycast(ray, out hitInfo))
            {
                return false;
            }

            var colliderIndicator = hitInfo.collider.gameObject.GetComponent<TapIndicator>();
            return colliderIndicator == indicator;
        }
    }
}
