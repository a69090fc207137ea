/*
 * Holds one list of integers, FriendRankingList, which nothing here initializes.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.Rankings.Models
{
	public class FriendsRankingListModel
	{
		public List<int> FriendRankingList;
	}
}
