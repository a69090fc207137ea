/*
 * Attaches to a UI Button and, on click, stores the serialized ButtonID as lowercase text in
 * SessionActiveButtonModel, which then sends the analytics event.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Analytics.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.App.Analytics
{
    public class SessionActiveButton : StrangeBehaviour
    {
        [Inject]
        public SessionActiveButtonModel SessionActiveButtonModel { get; set; }

        [SerializeField]
        private ButtonID ButtonID;

        private Button button;

        protected override void Start()
        {
            base.Start();

            button = GetComponent<Button>();
            button.onClick.AddListener(() => OnClick());
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            
            if(button)
                button.onClick.RemoveListener(OnClick);
        }

        private void OnClick()
        {
            // A click is recorded only while the model holds no id, so repeat clicks within the
            // model's five-second reset are dropped and only the first one produces an event.
            if(SessionActiveButtonModel.ClickedButton == string.Empty)
                SessionActiveButtonModel.ClickedButton = ButtonID.ToString().ToLower();
        }
    }
}
