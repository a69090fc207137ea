/*
 * Lobby card for one game type showing the player's level, XP progress toward the next level and
 * an animated players-online count. SetGameType must run before Start, because every lookup is
 * keyed by GameType. Start subscribes the level label to PlayerInfoUpdatedSignal and fills the
 * online label, progress bar and level. It then starts a coroutine that re-reads the online count
 * every 15 seconds and tweens the label toward it.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.TextFormaters;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.GameChooseLobby
{
	public class GameTypeContentController : StrangeBehaviour
	{
		[Inject] public GamesInfoModel GamesInfoModel { get; set; }

		[Inject]
		public PlayerGamestateModel PlayerGamesatateModel { get; set; }

		[Inject] public PlayerInfoUpdatedSignal PlayerUpdated { get; set; }

		/// <summary>
		/// Holds the enum's default value until SetGameType is called.
		/// </summary>
		private GameTypes GameType;
		[SerializeField]
		private Text levelText;
		[SerializeField]
		private Slider levelProgresSlider;
		[SerializeField]
		private VocabularyTextSetter playersOnlineText;
		/// <summary>
		/// Animated counter: the tween in SetValue writes it and UpdatePlayersOnlineLabel reads it.
		/// </summary>
		private int playersOnline;

		[Inject]
		public ConfigModel ConfigModel { get; set; }


		protected override void Start()
		{
			base.Start();

			// Only the level text follows this signal; the XP bar is computed once here in Start.
			PlayerUpdated.AddListener(UpdatePlayerLevelStats);

			SetupPlayersOnlineLabel();
			UpdateXpProgressBar();
			UpdatePlayerLevelStats();
			StartCoroutine(UpdatePlayersOnline());
		}

		private void SetupPlayersOnlineLabel()
		{
			// The count shown is regular players plus tournament players for the same game type.
			playersOnline = GamesInfoModel.GetAllPlayersFor(GameType) + GamesInfoModel.GetAllTournamentPlayersFor(GameType);
			UpdatePlayersOnlineLabel();
		}

		private void UpdateXpProgressBar()
		{
			float currXp = GetCurrentXp();
			float maxXp = GetRequiredXp();
			// Example: thresholds of 100 for the previous level and 300 for the current one, with
			// 250 XP, give (250 - 100) / (300 - 100) = 0.75.
			float percentage = currXp / maxXp;
			levelProgresSlider.value = percentage;
		}

		private float GetCurrentXp()
		{
			// Subtracts the XP threshold stored at index level - 1, so level 1 reads index 0.
			return GetCurrentPlayerXp() - ConfigModel.TableXPRequired[GameType][GetPreviousPlayerLevel()];
		}

		private int GetCurrentPlayerXp()
		{
			return PlayerGamesatateModel.GameStatisticsModel[GameType].Xp;
		}

		private int GetPreviousPlayerLevel()
		{
			return GetCurrentPlayerLevel() - 1;
		}

		private float GetRequiredXp()
		{
			// Width of the current level's XP band, the difference between the threshold at the
			// current level and the one below it.
			return ConfigModel.TableXPRequired[GameType][GetCurrentPlayerLevel()] -
				   ConfigModel.TableXPRequired[GameType][GetPreviousPlayerLevel()];
		}

		private int GetCurrentPlayerLevel()
		{
			return PlayerGamesatateModel.GameStatisticsModel[GameType].Level;
		}

		protected override void OnDestroy()
		{
			if (PlayerUpdated != null)
			{
				PlayerUpdated.RemoveListener(UpdatePlayerLevelStats);	
			}
			
			base.OnDestroy();
		}

		private void UpdatePlayerLevelStats()
		{
			levelText.text = GetCurrentPlayerLevel().ToString();
		}

		IEnumerator UpdatePlayersOnline()
		{
			// Runs for the object's lifetime; Unity stops it when the object is destroyed or
			// deactivated.
			while (true)
			{
				yield return new WaitForSeconds(15);
				SetValue(GamesInfoModel.GetAllPlayersFor(GameType) + GamesInfoModel.GetAllTournamentPlayersFor(GameType));
			}
		}

		public void SetValue(int value)
		{
			// SetTarget(this) tags every counter tween, so this kill stops a running animation
			// before a new one starts from the current value.
			DOTween.Kill(this);
			// Tweens the integer linearly to the new value over 0.5 seconds, redrawing the label
			// on every update.
			DOTween.To(() => playersOnline, x => playersOnline = x, value,
				0.5f).SetEase(Ease.Linear).OnUpdate(UpdatePlayersOnlineLabel).SetTarget(this);			
		}

		private void UpdatePlayersOnlineLabel()
		{
			playersOnlineText.Set("IDS_PLAYERS_ONLINE", new AppendTextFormater(string.Empty, " {0}", playersOnline));
		}

		public void SetGameType(GameTypes gameType)
		{
			GameType = gameType;
		}
	}
}
