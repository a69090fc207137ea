/*
 * Runs a stored action when the Button on this object is clicked, but only while
 * levelRequirementMeet is true. The listener is added in Start, and SetOnClickAction can replace
 * the action at any time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.Card
{
    public class CardButtonController : MonoBehaviour
    {
        public bool levelRequirementMeet = true;

        private Action onClickAction;

        /// <summary>
        /// Looked up on every access, so the object needs a Button component.
        /// </summary>
        private Button Button { get { return GetComponent<Button>(); } }

        void Start()
        {
            Button.onClick.AddListener(OnClick);
        }

        public void SetOnClickAction(Action action)
        {
            onClickAction = action;
        }

        public void SetButtonInteractable(bool interactable)
        {
            Button.interactable = interactable;
        }

        private void OnClick()
        {
            if (levelRequirementMeet)
            {
                onClickAction();
            }
        }
    }
}
