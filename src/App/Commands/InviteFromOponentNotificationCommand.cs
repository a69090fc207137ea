/*
 * Shows a yes/no modal when an opponent's game invite notification arrives, and answers the invite
 * through the friend challenge service. Execute resolves the opponent into a FriendSocialModel: it
 * reuses the entry in PlayerFriendsModel.PlayingFriends or creates one from the notification and
 * stores it. It then starts an avatar download that fills the texture in later. After opening the
 * window the command retains itself, and whichever button is pressed sends acceptance or
 * cancellation for the same opponent id and game type, then releases it.
 */
using System;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Services.FriendChallenge;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.App.Utils.VO;
using Assets.Scripts.Billiards.App.Helpers;
using Assets.Scripts.Billiards.Modules.Notifications;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class InviteFromOponentNotificationCommand : Command
    {
        [Inject]
        public IVocabularyService VocabularyService { get; set; }
        [Inject]
        public InviteFromOponentNotification InviteFromOponentNotification { get; set; }
        [Inject]
        public AppStateModel AppStateModel { get; set; }
        [Inject]
        public TableConnectionModel TableConnectionModel { get; set; }
        [Inject]
        public IFriendChallengeService FriendChallengeService { get; set; }
        [Inject]
        public PlayerFriendsModel PlayerFriendsModel { get; set; }
        [Inject]
        public ICoroutineRunner CoroutineRunner { get; set; }
        [Inject]
        public AvatarCacheModel AvatarCacheModel { get; set; }
        [Inject]
        public ModalWindowConstructor ModalWindowConstructor { get; set; }
        [Inject]
        public BilliardsAssetManager AssetManager { get; set; }

        public override void Execute()
        {
            // if gameType is not on the list, don't do anything
            if (!Enum.IsDefined(typeof(AvailableGameTypes), (int)InviteFromOponentNotification.GameType))
            {
                // Returning here happens before Retain, so an unsupported game type ends the
                // command at once with no window and no reply.
                return;
            }
            int oponentId = InviteFromOponentNotification.OponentId;
            FriendSocialModel friend;
            // An existing entry keeps its stored nickname and avatar URL; the notification's name
            // and image URL are used only when the opponent is not yet in the dictionary.
            if (PlayerFriendsModel.PlayingFriends.ContainsKey(oponentId))
            {
                friend = PlayerFriendsModel.PlayingFriends[oponentId];
            }
            else
            {
                friend = new FriendSocialModel() 
                {
                    ID = InviteFromOponentNotification.OponentId,
                    Nickname = InviteFromOponentNotification.OpponentName,
                    Country = string.Empty,
                    AvatarURL = InviteFromOponentNotification.OpponentImgUrl,
                    AvatarTexture = null
                };
                // The new model is keyed by opponent id, so a later invite from the same player
                // takes the ContainsKey branch instead of adding a second entry.
                PlayerFriendsModel.PlayingFriends.Add(friend.ID, friend);
            }

            // Backslashes are stripped in place on the shared model, so the cleaned URL is both
            // stored and passed to the avatar loader.
            friend.AvatarURL = friend.AvatarURL.Replace("\\", string.Empty);
            SetAvatar(friend);

            var title = string.Format(VocabularyService.GetIDS("IDS_CHALLENGE_INVITE_NOTIFICATION"),
                friend.Nickname, GameTypesHelper.GetNiceName(InviteFromOponentNotification.GameType));

            var noButton = ButtonFactory.GetButtonWithText(ModalButtonOption.RED, "IDS_NO", OnChallengeDecline);
            var yesButton = ButtonFactory.GetButtonWithText(ModalButtonOption.GREEN, "IDS_YES", OnChallengeConfirm);

            var titleElement = new TitleTextDialogWindowElement(title);
            var buttonsElement = new AnswerButtonsDialogWindowElement(new GameObject[] { noButton, yesButton });

            ModalWindowConstructor.CreateModalWindow(Window.MODAL, titleElement, null, buttonsElement);

            // Retain keeps the command alive after Execute returns so the button callbacks can
            // still use its injected services; each callback ends with Release.
            Retain();
        }

        private void SetAvatar(FriendSocialModel friend)
        {
            // The callback writes the texture onto the same FriendSocialModel instance held in
            // PlayingFriends, so other readers of the dictionary see the avatar once the callback
            // runs.
            CoroutineRunner.StartCoroutine(AssetManager.GetAvatar(friend.ID, friend.AvatarURL, 
                t => friend.AvatarTexture = t));
        }

        private void OnChallengeConfirm()
        {
            FriendChallengeService.SendChallengeAcceptation(InviteFromOponentNotification.OponentId, InviteFromOponentNotification.GameType);
            Release();
        }

        private void OnChallengeDecline()
        {
            FriendChallengeService.SendChallengeCancelation(InviteFromOponentNotification.OponentId, InviteFromOponentNotification.GameType);
            Release();
        }
    }
}
