/*
 * Plain data for one ranking row. The server parse leaves isOnline false; only the friends window
 * sets it, from a friend's login state.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Rankings.Models
{
	public class RankingPosition
	{
		public int UserId;
		public int Coins;
		public string ImgUrl;
		public string Nick;
		public string Country;
		public Boolean isOnline;

		public override string ToString()
		{
			return "{ UserId: " + UserId + ", Coins: " + Coins + ", ImgUrl: " + ImgUrl + ", Nick: " + Nick + ", Country: " + Country + ", IsOnline: " + isOnline + "}";
		}
	}
}
