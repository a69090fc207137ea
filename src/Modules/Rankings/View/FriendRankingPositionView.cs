/*
 * One row in the friends ranking list, extending RankingPositionView with an online indicator, a
 * per-row background and a challenge button. FriendsRankingWindow calls SetData and then
 * SetFriendModel. From then on, the row follows the friend's IsLoggedIn value until it is
 * destroyed.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services.FriendChallenge;
using Assets.Scripts.Billiards.Modules.Rankings.Models;
using Assets.Scripts.Billiards.Modules.Rankings.Services;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Rankings.View
{
	public class FriendRankingPositionView : RankingPositionView
	{
		[SerializeField]
		private OnlineToggleIndicator OnlineToggle;

		[SerializeField]
		private RectTransform galsaroCounter;

		[SerializeField]
		private RectTransform challengeFriendButtonRect;

		[SerializeField]
		private RankingPositionController positionController;

		[SerializeField]
		private FriendsRankingPanelBackground background;

		private FriendSocialModel friendModel;

		[Inject]
		public strange.extensions.injector.api.IInjector Injector { get; set; }

		public override void SetData(int position, RankingPosition positionData)
		{
			// Injection runs first, so the members used while filling the row are already set.
			Injector.Inject(this, false);
			base.SetData(position, positionData);
			SetToggle(positionData.isOnline);

			SetChallenge(positionData.UserId);
		}

		protected override void SetBackground(int userId, int position)
		{
			// The current player's row is highlighted whatever its position.
			if(userId == PlayerGamestateModel.PlayerSocialModel.ID)
			{
				background.SetImageSprite(AssetManager.GetByName<Sprite>(highlightedBackgroundSprite));
			}
			else if(position % 2 == 0)
			{
				// Other rows alternate: even positions such as 2 and 4 get the regular sprite,
				// while odd positions get no image, which hides the background.
				background.SetImageSprite(AssetManager.GetByName<Sprite>(regularBackgroundSprite));
			}
			else
			{
				background.SetImageSprite(null);
			}
		}

		protected override void SetPosition(int position)
		{
			positionController.SetPosition(position);
		}

		public void SetFriendModel(FriendSocialModel friendModel)
		{
			this.friendModel = friendModel;
			// The handler is removed in OnDestroy.
			friendModel.IsLoggedIn.ValueChanged += OnlineChanged;
		}

		private void OnlineChanged()
		{
			SetToggle(friendModel.IsLoggedIn.Value);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			if (friendModel != null)
			{
				friendModel.IsLoggedIn.ValueChanged -= OnlineChanged;
			}
		}

		private void SetToggle(bool isOnline)
		{
			OnlineToggle.SetToggle(isOnline);
		}

		private void SetChallenge(int userID)
		{
			FriendChallengeButton button = GetComponentInChildren<FriendChallengeButton>();
			// Rows without a challenge button skip this step; when present, the button is injected
			// before it receives the user id.
			if (button != null)
			{
				Injector.Inject(button);
				button.SetUserId(userID);
			}
		}
	}
}
