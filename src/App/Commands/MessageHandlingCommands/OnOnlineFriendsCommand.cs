/*
 * Updates the logged-in state of playing friends from a list of online friend ids.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands.MessageHandlingCommands
{
    public class OnOnlineFriendsCommand : Command
    {
        [Inject]
        public string Message { get; set; }
        [Inject]
        public PlayerFriendsModel PlayerFriendsModel { get; set; }

        public override void Execute()
        {
            Debug.Log("Friends online: " + Message);
            // With no playing friends there is nothing to update, so the message is not even
            // parsed.
            if (PlayerFriendsModel.PlayingFriends == null || PlayerFriendsModel.PlayingFriends.Count <= 0)
            {
                return;
            }
            JSON json = new JSON(Message);
            JSON onlineFriendsId = json.GetField("online_friends_id");
            ChangeOnlineAvaliability(onlineFriendsId);
        }

        private void ChangeOnlineAvaliability(JSON onlinePlayersList)
        {
            var playersIDs = onlinePlayersList.list;

            // Every friend is first marked offline, so any friend missing from the list ends up
            // offline.
            foreach (var entry in PlayerFriendsModel.PlayingFriends)
            {
                entry.Value.IsLoggedIn.Value = false;
            }
            
            foreach(var id in playersIDs)
            {
                var userId = (int) id.n;
                FriendSocialModel playerSocialModel = null;

                // Ids in the list that are not playing friends are ignored.
                if (PlayerFriendsModel.PlayingFriends.TryGetValue(userId, out playerSocialModel))
                {
                    playerSocialModel.IsLoggedIn.Value = true;
                }
            }

        }
    }
}
