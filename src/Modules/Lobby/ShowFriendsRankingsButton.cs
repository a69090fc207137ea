/*
 * Forwards clicks on the serialized button to ShowFriendsRankingsSignal. The listener is added in
 * Start, once injection has supplied the signal, and removed in OnDestroy. The button must be
 * assigned in the inspector, since Start uses it without a check.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
    public class ShowFriendsRankingsButton : StrangeBehaviour
    {
        [Inject]
        public ShowFriendsRankingsSignal ShowFriendsRankignsSignal { get; set; }

        [SerializeField]
        private Button button;

        protected override void Start()
        {
            base.Start();
            button.onClick.AddListener(ShowFriendsRankings);
        }

        protected override void OnDestroy()
        {
            button.onClick.RemoveListener(ShowFriendsRankings);
            base.OnDestroy();
        }

        private void ShowFriendsRankings()
        {
            ShowFriendsRankignsSignal.Dispatch();
        }
    }
}
