/*
 * Turns an injected JSON list of friends into FriendSocialModel entries and files each one into
 * PlayerFriendsModel. Each entry with a positive ID goes into PlayingFriends keyed by ID, and
 * every other entry goes into NotPlayingFriends keyed by UID. A later entry with the same key
 * overwrites an earlier one.
 */
using strange.extensions.command.impl;
using System.Text.RegularExpressions;
using Assets.Scripts.Billiards.App.Models.PlayerModels;

using System.Collections.Generic;
using Assets.Scripts.Common.Services.Communication;

namespace Assets.Scripts.Billiards.App.Commands
{
	public class ParseFriendsCommand : Command
	{
		[Inject]
		public JSON FriendsDataJson { get; set; }

		[Inject]
		public PlayerFriendsModel PlayerFriendsModel { get; set; }

		public override void Execute()
		{
			ParseFriends();
		}

		private void ParseFriends()
		{
			List<JSON> friends = FriendsDataJson.list;

			for(int i = 0; i < friends.Count; i++)
			{
				JSON friend = friends[i];

				FriendSocialModel friendData = ParseFriendsData(friend);

				// Player is playing 
				if (friendData.ID > 0)
				{
					// An ID of 0 fails this test, so that friend is filed by UID like a
					// non-player.
					PlayerFriendsModel.PlayingFriends[friendData.ID] = friendData;
				}
				else
				{
					PlayerFriendsModel.NotPlayingFriends[friendData.UID] = friendData;
				}
			}
		}

		/// <summary>
		/// Parses the individual friend.	
		/// </summary>
		/// <param name="friend">Friend.</param>
		private FriendSocialModel ParseFriendsData(JSON friend)
		{
			// A null string here becomes ID -1, which sends the friend to NotPlayingFriends. A
			// non-numeric string makes int.Parse throw, which stops the whole loop.
			string userID = friend.GetField("user_id").str; // Player ID if player is playing
			
			// -1 when the player isn't playing
			FriendSocialModel friendSocial = new FriendSocialModel
			{
				Nickname = Regex.Unescape(friend.GetField("display_name").str),
				ID = userID == null ? -1 : int.Parse(userID), // UserID, not UID
				UID = friend.GetField("user_uid").str,
				Country = friend.GetField("country").str,
				AvatarURL = friend.GetField("pic").str
			};

			return friendSocial;
		}
	}
}
