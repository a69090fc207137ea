/*
 * Holds the player's friends in two dictionaries: those not playing, keyed by string, and those
 * playing, keyed by int. Cleanup resets both.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.Modules.Friends;

namespace Assets.Scripts.Billiards.App.Models.PlayerModels
{
    public class PlayerFriendsModel : IModelCleaner
    {
        /// <summary>
        /// Key FB ID
        /// </summary>
        public Dictionary<string, FriendSocialModel> NotPlayingFriends;

        /// <summary>
        /// Key user ID
        /// </summary>
        public Dictionary<int, FriendSocialModel> PlayingFriends;

        public PlayerFriendsModel()
        {
            NotPlayingFriends = new Dictionary<string, FriendSocialModel>();
            PlayingFriends = new Dictionary<int, FriendSocialModel>();
        }

        #region IModelCleaner

        /// <summary>
        /// Assigns new dictionaries instead of calling Clear, so any holder of the old instances
        /// keeps its old entries.
        /// </summary>
        public void CleanUpModel()
        {
            NotPlayingFriends = new Dictionary<string, FriendSocialModel>();
            PlayingFriends = new Dictionary<int, FriendSocialModel>();
        }

        #endregion
    }
}
