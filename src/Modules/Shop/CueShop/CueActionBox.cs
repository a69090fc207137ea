/*
 * Handles tap input on one cue in the cue shop list and announces the cue selection together with
 * the current window's purchase place. MouseDown records the press point in world space via the
 * list camera. MouseUp counts a release as a tap when it lands within 3 world units of that point,
 * at least a second after the last accepted tap, and the cue is neither owned nor marked not for
 * sale. Setup must run before any input, since it supplies both the cue and the camera. Table
 * input enable and disable signals toggle all handling.
 */
using Assets.Scripts.Billiards.App.Models.Helpers;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Model.Player;
using Assets.Scripts.Billiards.Modules.MyProfile.Models;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Billiards.Modules.Shop.Services;
using Assets.Scripts.Common.Helpers;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Shop.CueShop
{
    public class CueActionBox : StrangeBehaviour, IInputable
    {
        #region Injections

        [Inject]
        public CueItemSelectedSignal CueItemSelected { get; set; }

        [Inject]
        public DisableTableInputSignal DisableInputSignal { get; set; }

        [Inject]
        public EnableTableInputSignal EnableInputSignal { get; set; }

        [Inject]
        public WindowManagerModel WindowManagerModel { get; set; }
        #endregion

        public ShopCueItemVO cueItemVO;

        private Vector3 initialClickPosition = new Vector3();
        private Camera cueListCamera;
        private bool isInputEnabled = true;
        private float lastClick = -1f;
        private readonly float clickInterval = 1f; // 1 second

        [PostConstruct]
        public void BindListeners()
        {
            EnableInputSignal.AddListener(ActiveInput);
            DisableInputSignal.AddListener(DeactiveInput);
        }


        #region Handling Mouse events
        private void ActiveInput()
        {
            isInputEnabled = true;
        }

        private void DeactiveInput()
        {
            isInputEnabled = false;
        }

        public void MouseUp()
        {
            if (!isInputEnabled)
            {
                return;
            }
                
            // Owned and not-for-sale cues ignore taps, but the press point is still reset below.
            if (cueItemVO.CueItemStatus != Models.CueItemStatus.OWNED
                && cueItemVO.CueItemStatus != Models.CueItemStatus.NOT_FOR_SALE)
            {
                Vector3 clickPos = Input.mousePosition;
                clickPos.z = 10.0f;

                // The distance test separates taps from drags of the list, and CanClick drops
                // repeat taps. Both conditions must hold before lastClick is updated.
                if (Vector3.Distance(initialClickPosition, cueListCamera.ScreenToWorldPoint(clickPos)) < 3
                    && CanClick())
                {
                    lastClick = Time.time;
                    CueItemSelected.Dispatch(cueItemVO, WindowManagerModel.GetCurrentWindow().GetAnalyticsPurchasePlace());
                }
            }

            // The reset means a release without a fresh MouseDown is measured against the world
            // origin instead of a stale press point.
            initialClickPosition = Vector3.zero;
        }

        public void MouseUpOutside()
        { }

        public void MouseDown()
        {
            if (!isInputEnabled)
            {
                return;
            }

            initialClickPosition = Input.mousePosition;
            initialClickPosition.z = 10.0f;

            initialClickPosition = cueListCamera.ScreenToWorldPoint(initialClickPosition);
        }

        public void MouseDrag()
        {
            if (!isInputEnabled)
            { 
                return;
            }

            Vector3 clickPos = Input.mousePosition;
            clickPos.z = 10.0f;

            if (Vector3.Distance(initialClickPosition,cueListCamera.ScreenToWorldPoint(clickPos)) > 3)
            {
            }
        }
        #endregion

        internal void Setup(ShopCueItemVO cueItemVO)
        {
            this.cueItemVO = cueItemVO;
            // The camera comes from a CueShopList above this object's parent. MouseDown and
            // MouseUp convert screen points through it, so those calls need Setup first.
            cueListCamera = transform.parent.GetComponentInParent<CueShopList>().Camera;
        }

        private bool CanClick()
        {
            // A lastClick of -1 means no tap was accepted yet. For example, after a tap at time
            // 5.0, a tap at 5.6 is rejected and one at 6.0 is accepted.
            return (lastClick < 0) || (Time.time - lastClick >= clickInterval);
        }
    }
}
