/*
 * Links a swipe selector to the achievements list. Each left or right swipe sets the list's
 * GameType to the entry at the new index in gameTypes. SetCurrentGame moves the selector to a
 * given type's index. The swipe handlers are added in Start and removed in OnDestroy.
 */
using System;
using Assets.Scripts.Billiards.App.Models;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Achievements
{
	public class AchievementsGameSelector : MonoBehaviour
	{
		[SerializeField]
		private SwipeSelectController gameSelectController;

		[SerializeField]
		private GameTypes[] gameTypes;

		[SerializeField]
		private AchievementsController achievementsController;

		void Start()
		{
			gameSelectController.LeftSwipe += OnSwipe;
			gameSelectController.RightSwipe += OnSwipe;
		}

		void OnDestroy()
		{
			gameSelectController.LeftSwipe -= OnSwipe;
			gameSelectController.RightSwipe -= OnSwipe;
		}

		public void SetCurrentGame(GameTypes gameType)
		{
			gameSelectController.SetValue(Array.IndexOf(gameTypes, gameType));
		}

		private void OnSwipe(int newSelectedIndex)
		{
			achievementsController.GameType = gameTypes[newSelectedIndex];
		}
	}
}
