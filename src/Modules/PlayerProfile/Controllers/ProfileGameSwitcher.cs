/*
 * Maps the swipe carousel's selected index to a game type and back. Swipes on the serialized
 * SwipeSelectController become GameTypeChanged events carrying gameTypes[index], and SetGameType
 * moves the carousel to a game type's position in the same array. The swipe handlers are attached
 * in Start and detached in OnDestroy.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers
{
	public class ProfileGameSwitcher : StrangeBehaviour
	{
		[SerializeField]
		private SwipeSelectController GameSelectController;

		[SerializeField]
		public GameTypes[] gameTypes;

		public event Action<GameTypes> GameTypeChanged;

		protected override void Start()
		{
			base.Start();
			GameSelectController.LeftSwipe += onLeftSwipe;
			GameSelectController.RightSwipe += onRightSwipe;
			
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			GameSelectController.LeftSwipe -= onLeftSwipe;
			GameSelectController.RightSwipe -= onRightSwipe;
		}
		
		private void onRightSwipe(int newSelectedIndex)
		{
			GameTypeChanged(gameTypes[newSelectedIndex]);
		}
		
		private void onLeftSwipe(int newSelectedIndex)
		{
			GameTypeChanged(gameTypes[newSelectedIndex]);
		}

		/// <summary>
		/// Array.IndexOf finds the game type's position, and the carousel jumps there without
		/// raising a swipe event.
		/// </summary>
		public void SetGameType(GameTypes gameType)
		{
			var index = Array.IndexOf(gameTypes, gameType);
			GameSelectController.SetValue(index);
		}
	}
}
