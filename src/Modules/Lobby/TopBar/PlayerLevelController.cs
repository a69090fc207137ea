/*
 * Shows the player's level and the progress within that level for the current game type. It
 * refreshes on every app state change, reading the player's statistics and the config's cumulative
 * XP table. It subscribes in Start and unsubscribes in OnDestroy.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.TopBar
{
	public class PlayerLevelController : StrangeBehaviour
	{
		[SerializeField]
		private Slider levelProgress;

		[SerializeField]
		private Text levelLabel;

		[Inject]
		public AppStateModel AppStateModel { get; set; }

		[Inject]
		public PlayerGamestateModel PlayerGamestate { get; set; }

		[Inject]
		public ConfigModel ConfigModel { get; set; }

		protected override void Start()
		{
			base.Start();

			AppStateModel.FSM.StateChanged += OnStateChange;
		}

		protected override void OnDestroy()
		{
			AppStateModel.FSM.StateChanged -= OnStateChange;
			base.OnDestroy();
		}

		private void OnStateChange(object sender, FSMStateChangedArgs<AppStates, AppTransitions> e)
		{
			UpdateLevel();
		}

		private void UpdateLevel()
		{
			GameTypes? currentGameType = AppStateModel.CurrentGame;
			// Nothing is updated when no game is selected or when the player has no statistics for
			// it. The previous label and slider values then stay on screen.
			if (currentGameType.HasValue && PlayerGamestate.GameStatisticsModel.ContainsKey(currentGameType.Value))
			{
				int level = PlayerGamestate.GameStatisticsModel[currentGameType.Value].Level;
				SetLevel(level);
				// The table is indexed by level: entry level-1 is the XP where the current level
				// starts, and entry level is where the next one starts. With the table
				// [0,100,250], level 1 and 40 XP: 40-0=40, step 100-0=100, so the slider shows
				// 0.4.
				float xpWithinLevel = PlayerGamestate.GameStatisticsModel[currentGameType.Value].Xp - ConfigModel.TableXPRequired[currentGameType.Value][level - 1];
				float stepLenght = ConfigModel.TableXPRequired[currentGameType.Value][level] - ConfigModel.TableXPRequired[currentGameType.Value][level - 1];

				float sliderValue = xpWithinLevel / stepLenght;
				SetSliderValue(sliderValue);
			}
		}

		private void SetLevel(int level)
		{
			levelLabel.text = level.ToString();
		}

		private void SetSliderValue(float value)
		{
			levelProgress.value = value;
		}
	}
}
