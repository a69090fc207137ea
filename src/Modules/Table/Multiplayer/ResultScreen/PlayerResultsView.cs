/*
 * Fills one player's panel on the result screen. Init stores whether the panel belongs to the
 * local player and which results to show. It then shows the winner ribbon, plays the result sound
 * for the local player only, and writes the statistic texts. Snooker puts points and maximum break
 * into the two statistic fields. Other games, and the case with no current game, show balls
 * pocketed and longest run. Fouls are written in every case.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Multiplayer.PlayerAvatar.PlayerInformation;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table.Multiplayer.ResultScreen
{
    public class PlayerResultsView : StrangeBehaviour, IPlayerResults
    {
        [SerializeField]
        private GameObject Ribbon;

        [SerializeField]
        private Text PocketedBalls;

        [SerializeField]
        private Text LongestRun;

        [SerializeField]
        private Text Fouls;

        private bool isPlayer;

        private PlayerGameResultsModel resultsModel;

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public PlayResultsSoundSignal PlayResultsSoundSignal { get; set; }

        private void InitWinnerElements()
        {
            Ribbon.SetActive(resultsModel.IsWinner);

            // Only the local player's panel dispatches the sound signal; the opponent's panel
            // stays silent.
            PlayResultSound();
        }

        private void InitTexts()
        {
            GameTypes? gameType = AppStateModel.CurrentGame;

			// With no current game, the same fields as the default case are shown.
			if (gameType.HasValue)
            {
				switch (gameType.Value)
				{
					case GameTypes.Snooker:
                        PocketedBalls.text = resultsModel.Points.ToString();
                        LongestRun.text = resultsModel.MaxBreak.ToString();
						break;
					default:
                        PocketedBalls.text = resultsModel.BallsPocketed.ToString();
                        LongestRun.text = resultsModel.LongestRun.ToString();
                        break;
				}
            }
            else
            {
                PocketedBalls.text = resultsModel.BallsPocketed.ToString();
                LongestRun.text = resultsModel.LongestRun.ToString();
            }

            Fouls.text = resultsModel.Fouls.ToString();
        }

        private void PlayResultSound()
        {
            if (isPlayer)
            {
                PlayResultsSoundSignal.Dispatch(resultsModel.IsWinner);
            }
        }

        public void Init(bool isPlayer, PlayerGameResultsModel resultsModel, PlayerInformationModel playerInformationModel)
        {
            // Both fields must be stored before the calls below, which read them.
            this.isPlayer = isPlayer;
            this.resultsModel = resultsModel;

            InitWinnerElements();
            InitTexts();
        }
    }
}
