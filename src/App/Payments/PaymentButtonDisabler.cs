/*
 * Temporarily disables payment buttons after a click. Each click records the time and the button's
 * disable duration in a PaymentButtonsModel. Every disabler given the same model recomputes
 * IsActive each frame from those values, so one click disables all of those buttons for that
 * duration.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Billiards.App.Helpers;

namespace Assets.Scripts.Billiards.App.Payments
{
    public class PaymentButtonDisabler : StrangeBehaviour, IButtonActive
    {
        [Inject]
        public PaymentButtonsModel PaymentButtonsModel { get; set; }

        public NotifiableValue<bool> IsActive { get; set; }
        public float timeToDisableAfterClick;

        private float lastClickTime;
        private Button button;

        protected override void Awake()
        {
            base.Awake();
            IsActive = new NotifiableValue<bool>(true);
            button = GetComponent<Button>();
            button.onClick.AddListener(onButtonClick);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            button.onClick.RemoveListener(onButtonClick);
        }

        public void onButtonClick()
        {
            // Clicks are ignored while inactive, so repeated taps cannot extend the disabled
            // window.
            if (!IsActive.Value) return;
            
            PaymentButtonsModel.lastClickTime = Time.time;
            PaymentButtonsModel.duration = timeToDisableAfterClick;
            IsActive.Value = false;
        }

        void Update()
        {
            // For example, a click at time 10 with a duration of 2 keeps the button inactive until
            // Time.time passes 12.
            if (PaymentButtonsModel.lastClickTime + PaymentButtonsModel.duration < Time.time)
            {
                IsActive.Value = true;
            }
            else
            {
                IsActive.Value = false;
            }
        }
    }

    public class PaymentButtonsModel
    {
        public float lastClickTime;
        public float duration;
    }
}
