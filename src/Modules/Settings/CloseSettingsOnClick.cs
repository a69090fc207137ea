/*
 * Dispatches CloseSettingsSignal whenever the Button on the same object is clicked. The listener
 * is added in Awake and removed in OnDestroy.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Settings
{
    public class CloseSettingsOnClick : StrangeBehaviour
    {
        [Inject]
        public CloseSettingsSignal CloseSettingsSignal { get; set; }

        private Button Button;

        protected override void Awake()
        {
            base.Awake();
            // Requires a Button on this object, or the next line throws a null reference.
            Button = GetComponent<Button>();
            Button.onClick.AddListener(OnClick);
        }

        protected override void OnDestroy()
        {
            Button.onClick.RemoveListener(OnClick);
            base.OnDestroy();
        }

        private void OnClick()
        {
            CloseSettingsSignal.Dispatch();
        }
    }
}
