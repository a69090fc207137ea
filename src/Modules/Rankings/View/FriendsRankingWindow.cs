/*
 * Builds a friends leaderboard. When total winnings finish parsing, it takes the playing friends
 * plus a row for the current player, sorts them by winnings and shows one prefab panel per entry
 * inside a scroll view. A loading indicator replaces the list at start-up and again after each
 * login flow, which also drops the cached entries and panels. Panels are reused between refreshes
 * and only rebuilt when the entry count changes. The current player's row is also handed to a
 * separate player panel controller.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Lobby;
using Assets.Scripts.Billiards.Modules.Rankings.Models;
using UnityEngine;
using UnityEngine.UI;
using UnityObject = UnityEngine.Object;

namespace Assets.Scripts.Billiards.Modules.Rankings.View
{
	public class FriendsRankingWindow : BaseRankingsWindow
	{
		[SerializeField]
		public GameObject indicator;
		
		[SerializeField]
		private ScrollRect scrollRect;
		
		[SerializeField]
		private GameObject rankingPanelPrefab;

		[SerializeField]
		private PlayerPanelController playerPanelController;
		
		/// <summary>
		/// Entries in display order, so an entry's rank is its index plus one; each winnings
		/// refresh replaces the whole list.
		/// </summary>
		private List<FriendSocialModel> playerFriendsList;

		/// <summary>
		/// Holds panels that match playerFriendsList by index; FillRankingPositionsWithData relies
		/// on both having the same count.
		/// </summary>
		private List<GameObject> panels;

		[Inject]
		public LoginFlowFinishedSignal LoginFlowFinishedSignal { get; set; }

		[Inject]
		public PlayerFriendsModel PlayerFriendsModel { get; set; }

		[Inject]
		public FinishedParsingTotalWinningsSignal FinishedParsingTotalWinningsSignal { get; set; }

		[Inject]
		public strange.extensions.injector.api.IInjector Injector { get; set; }

		[Inject]
		public PlayerGamestateModel PlayerGamestateModel { get; set; }

		protected override void Start()
		{
			playerFriendsList = new List<FriendSocialModel>();
			panels = new List<GameObject>();
			FinishedParsingTotalWinningsSignal.AddListener(OnFinishedParsingWinnings);
			LoginFlowFinishedSignal.AddListener(onLoginFinished);
			// Starts in the loading state, with the list hidden and the indicator shown, until
			// OnFinishedParsingWinnings calls ShowRanking.
			scrollRect.gameObject.SetActive(false);
			indicator.gameObject.SetActive(true);
		}

		protected override void OnDestroy()
		{
			if(FinishedParsingTotalWinningsSignal != null)
			{
				FinishedParsingTotalWinningsSignal.RemoveListener(OnFinishedParsingWinnings);
			}
			if (LoginFlowFinishedSignal != null)
			{
				LoginFlowFinishedSignal.RemoveListener(onLoginFinished);
			}
			base.OnDestroy();
		}

		private void onLoginFinished()
		{
			// A new login invalidates the shown ranking, so the window returns to the loading
			// state until winnings are parsed again.
			playerFriendsList.Clear();
			ClearAllPanels();
			scrollRect.gameObject.SetActive(false);
			indicator.gameObject.SetActive(true);
		}

		private void ShowRanking()
		{
			// With equal counts the existing panels are refilled in place; otherwise all are
			// destroyed and one is created per entry.
			if (playerFriendsList.Count == panels.Count)
			{
				FillRankingPositionsWithData();
			}
			else
			{
				ClearAllPanels();
				CreateRankingPositions();
				FillRankingPositionsWithData();
			}

			scrollRect.gameObject.SetActive(true);
			// A value of 1 scrolls to the top, so the first rank is visible.
			scrollRect.verticalNormalizedPosition = 1;
			indicator.gameObject.SetActive(false);
		}

		private void ClearAllPanels()
		{
			foreach (GameObject panel in panels)
			{
				UnityObject.Destroy(panel);
			}
			panels.Clear();
		}

		private void CreateRankingPositions()
		{
			for (int i = 0; i < playerFriendsList.Count; i++)
			{
				GameObject panel = UnityObject.Instantiate(rankingPanelPrefab);
				// Passing false keeps the prefab's local transform instead of its world position,
				// so the content's layout places the panel.
				panel.transform.SetParent(scrollRect.content.transform, false);

				panels.Add(panel);
			}
		}

		private void FillRankingPositionsWithData()
		{
			for(int i = 0; i < playerFriendsList.Count; i++)
			{
				FriendSocialModel model = playerFriendsList[i];
				GameObject panel = panels[i];

				FillwithData(panel, model, i + 1);

				// The current player's own row is also passed, with its rank, to the separate
				// player panel.
				if(model.ID == PlayerGamestateModel.PlayerSocialModel.ID)
				{
					playerPanelController.SetData(model, panel, i + 1);
				}
			}
		}

		private void FillwithData(GameObject panel, FriendSocialModel friendModel, int position)
		{
			FriendRankingPositionView view = panel.GetComponent<FriendRankingPositionView>();
			// Panels come from Instantiate, so the view gets its dependencies injected here before
			// SetData uses them.
			Injector.Inject(view);
			RankingPosition rankingPosition = new RankingPosition();
			rankingPosition.Coins = (int)friendModel.Winnings;
			rankingPosition.Country = friendModel.Country;
			rankingPosition.ImgUrl = friendModel.AvatarURL.Replace("\\", string.Empty);
			rankingPosition.Nick = friendModel.Nickname;
			rankingPosition.UserId = friendModel.ID;
			rankingPosition.isOnline = friendModel.IsLoggedIn.Value;
			view.SetData(position, rankingPosition);
			view.SetFriendModel(friendModel);
		}

		private void OnFinishedParsingWinnings()
		{
			playerFriendsList = PlayerFriendsModel.PlayingFriends.Values.ToList();
			// A row for the local player is built from the gamestate model and appended, so the
			// player is ranked among the friends.
			FriendSocialModel currentPlayerModel = new FriendSocialModel();
			currentPlayerModel.ID = PlayerGamestateModel.PlayerSocialModel.ID;
			currentPlayerModel.Nickname = PlayerGamestateModel.PlayerSocialModel.Nickname;
			currentPlayerModel.IsLoggedIn.Value = true;
			currentPlayerModel.Winnings = PlayerGamestateModel.PlayerSocialModel.Winnings;
			currentPlayerModel.AvatarURL = PlayerGamestateModel.PlayerSocialModel.AvatarURL;
			currentPlayerModel.Country = PlayerGamestateModel.PlayerSocialModel.Country;

			playerFriendsList.Add(currentPlayerModel);
			if (playerFriendsList != null && playerFriendsList.Count > 0)
			{
				// Negative winnings sort after all others, and the rest go highest first; for
				// example 50, -1, 200 becomes 200, 50, -1.
				playerFriendsList.Sort((first, second) =>
				{
					if (first.Winnings < 0 && second.Winnings < 0)
					{
						return 0;
					}
					else if (first.Winnings < 0)
					{
						return 1;
					}
					else if (second.Winnings < 0)
					{
						return -1;
					}
					else
					{
						return second.Winnings.CompareTo(first.Winnings);
					}
				});
			}
			ShowRanking();
		}
	}
}
