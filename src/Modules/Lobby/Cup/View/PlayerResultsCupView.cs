/*
 * Fills one side of a cup results panel from injected result and avatar models. The inspector flag
 * isPlayer decides whether the panel reads the player's data or the opponent's. Start runs Init
 * once, and Init fetches child controllers and picks the models before any other step reads them.
 * It then sets the winner ribbon and avatar highlight, the statistic numbers for the current game
 * type, the avatar, nickname and country flag, and the concede marker. Only a panel with isPlayer
 * set dispatches the result sound signal.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.View
{
	public class PlayerResultsCupView : StrangeBehaviour
	{
		/// <summary>
		/// True selects GameResultsModel.PlayerResultsModel with PlayerAvatarModel; false selects
		/// the opponent's results with OpponentAvatarModel.
		/// </summary>
		[SerializeField]
		private bool isPlayer;

		private FlagImageController Flag;
		private ResultsScreenAvatarController PlayerAvatar;
		private ResultsPlayerStatisticController Statistic;
		private Image Ribbon;
		private PlayerGameResultsModel resultsModel;
		private PlayerInformationModel playerInformationModel;

		[Inject]
		public GameResultsModel GameResultsModel { get; set; }

		[Inject("PlayerAvatarModel")]
		public PlayerInformationModel PlayerAvatarModel { get; set; }

		[Inject("OpponentAvatarModel")]
		public PlayerInformationModel OpponentAvatarModel { get; set; }

		[Inject]
		public AppStateModel AppStateModel { get; set; }

		[Inject]
		public PlayResultsSoundSignal PlayResultsSoundSignal { get; set; }

		protected override void Start()
		{
			base.Start();
			Init();
		}

		private void Init()
		{
			// These two calls must stay first: every later step reads the cached controllers and
			// resultsModel, which are null until then.
			GetViewComponents();
			InitModels();
			InitWinnerElements();
			InitStatistics();
			InitPlayerAvatar();
			InitConcedeFlag();
		}

		private void GetViewComponents()
		{
			Statistic = GetComponentInChildren<ResultsPlayerStatisticController>();
			PlayerAvatar = GetComponentInChildren<ResultsScreenAvatarController>();
			Flag = GetComponentInChildren<FlagImageController>();
			// The ribbon is the Image on this GameObject itself, while the other three controllers
			// may sit on any child.
			Ribbon = GetComponent<Image>();
		}

		private void InitModels()
		{
			if (isPlayer)
			{
				resultsModel = GameResultsModel.PlayerResultsModel;
				playerInformationModel = PlayerAvatarModel;
			}
			else
			{
				resultsModel = GameResultsModel.OpponentResultsModel;
				playerInformationModel = OpponentAvatarModel;
			}
		}

		private void InitWinnerElements()
		{
			// The ribbon and the avatar's winner elements are shown only when this side won.
			Ribbon.enabled = resultsModel.IsWinner;
			PlayerAvatar.ActiveWinnerElements(resultsModel.IsWinner);
			PlayResultSound();
		}

		private void InitStatistics()
		{
			// Snooker fills the pocketed-balls slot with Points and the longest-run slot with
			// MaxBreak; other games use BallsPocketed and LongestRun. Fouls are shown for every
			// game.
			if (AppStateModel.CurrentGame == GameTypes.Snooker)
			{
				Statistic.SetNumberPocketedBalls(resultsModel.Points);
				Statistic.SetNumberLongestRun(resultsModel.MaxBreak);
			}
			else
			{
				Statistic.SetNumberPocketedBalls(resultsModel.BallsPocketed);
				Statistic.SetNumberLongestRun(resultsModel.LongestRun);
			}

			Statistic.SetNumberFouls(resultsModel.Fouls);
		}

		private void InitPlayerAvatar()
		{
			PlayerAvatar.SetAvatar(playerInformationModel.Avatar.Value);
			PlayerAvatar.SetPlayerName(playerInformationModel.Nickname.Value);
			Flag.SetFlag((string)playerInformationModel.Country);
		}

		private void InitConcedeFlag()
		{
			PlayerAvatar.ActiveConcedeFlag(resultsModel.PlayerConceded);
		}

		private void PlayResultSound()
		{
			if (isPlayer)
			{
				// The sound signal carries IsWinner, so it can pick a win or loss sound.
				PlayResultsSoundSignal.Dispatch(resultsModel.IsWinner);
			}
		}
	}
}
