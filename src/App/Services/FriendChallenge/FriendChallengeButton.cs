/*
 * Drives a challenge button for one friend in a list. It hides itself when the id is 0 or the
 * player's own. A click sends an invitation for the current game, then locks the button and swaps
 * its label until a DOTween delayed call restores it after reenableDelay seconds. The id can come
 * from the inspector or from SetUserId, and both paths rerun the visibility check.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.App.Services.FriendChallenge
{
    public class FriendChallengeButton : Common.Helpers.StrangeBehaviour
    {
        public int friendID;

        [SerializeField]
        private Image challengeButtonImage;

        public Button button;
        public VocabularyTextSetter buttonText;

        [Inject]
        public IFriendChallengeService FriendChallengeService { get; set; }

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public PlayerFriendsModel PlayerFriendsModel { get; set; }

        private Tween reenableChallengeTween;
        private float reenableDelay = 15f;

        /// <summary>
        /// Killing the pending delayed call stops ReenableChallange from running against a button
        /// that has already been destroyed.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (reenableChallengeTween != null)
            {
                reenableChallengeTween.Kill();
            }
        }

        protected override void Start()
        {
            base.Start();
            CheckButtonAvaliability();
        }

        private void CheckButtonAvaliability()
        {
            // Injected models can be missing when this runs, in which case the check is skipped
            // and the button keeps its current state.
            if (PlayerGamestateModel == null)
            {
                return;
            }
            // The button is only ever hidden here, so a later call with a valid id does not show
            // it again.
            if (friendID == PlayerGamestateModel.PlayerSocialModel.ID || friendID == 0)
            {
                button.gameObject.SetActive(false);
            }
        }

        public void OnClick()
        {
            // Without a current game nothing is sent and the button is left untouched.
            if (AppStateModel.CurrentGame != null)
            {
                if (button != null)
                {
                    button.interactable = false;
                    buttonText.Set("IDS_CHALLANGE_NOTIFICATION_SENT");
                    // With the default of 15, the button stays disabled and shows the sent text
                    // for 15 seconds after the click.
                    reenableChallengeTween = DOVirtual.DelayedCall(reenableDelay, ReenableChallange);
                }
                // The invitation is sent whether or not the button reference is set.
                var opponentData = PlayerFriendsModel.PlayingFriends[friendID];
                FriendChallengeService.SendInvitation(opponentData, AppStateModel.CurrentGame.Value);
            }
        }

        private void ReenableChallange()
        {
            button.interactable = true;
            buttonText.Set("IDS_CHALLENGE");
        }

        internal void SetUserId(int userID)
        {
            friendID = userID;
            CheckButtonAvaliability();
        }
    }
}
