/*
 * Decides whether to open the rate-app window and, if so, dispatches the signal after a one-second
 * delay. There are two one-time triggers, each remembered in PlayerPrefs: UseCount being exactly
 * 5, or being on a game or mode select screen with 15 to 20 games played in total across
 * Billiard8, Billiard8UK and Billiard9. A static flag also limits the window to one showing while
 * the process runs.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using DG.Tweening;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class CheckRateAppCommand : Command
    {
        private int ShowOnNthSession = 5;
        private int ShowAfterXGames = 15;
        /// <summary>
        /// Static, so the flag is shared by all instances of the command.
        /// </summary>
        private static bool alreadyShown = false;

        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public OpenRateAppWindowSignal OpenRateAppWindowSignal { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        public override void Execute()
        {
            // In the editor both PlayerPrefs flags are cleared on every execution, so the triggers
            // can fire again there.
            if (Application.isEditor)
            {
                PlayerPrefs.SetInt("FIVE_SESSION_RATE", 0);
                PlayerPrefs.SetInt("X_GAMES_RATE", 0);
            }

            if (shouldShow())
            {
                alreadyShown = true;
                DOVirtual.DelayedCall(1f, () => {
                    OpenRateAppWindowSignal.Dispatch();
                });
            }
        }

        private bool shouldShow()
        {
            if(alreadyShown)
            {
                return false;
            }

            if(PlayerGamestateModel.GameStatisticsModel.Count == 0)
            {
                return false;
            }

            if (PlayerPrefs.GetInt("FIVE_SESSION_RATE", 0) == 0 &&
                    PlayerGamestateModel.PlayerGameplayModel.UseCount == ShowOnNthSession)
            {
                PlayerPrefs.SetInt("FIVE_SESSION_RATE", 1);
                return true;
            }

            // Example: 7 + 5 + 4 = 16 games falls within 15 to 20, so on a select screen this
            // trigger fires once; at 21 games it can no longer fire.
            int totalGamesPlayed = PlayerGamestateModel.GameStatisticsModel[GameTypes.Billiard8].GamesPlayed +
                       PlayerGamestateModel.GameStatisticsModel[GameTypes.Billiard8UK].GamesPlayed +
                       PlayerGamestateModel.GameStatisticsModel[GameTypes.Billiard9].GamesPlayed;
                           
            if (PlayerPrefs.GetInt("X_GAMES_RATE", 0) == 0 &&
                (AppStateModel.FSM.CurrentState == AppStates.GAME_MODE_SELECT || AppStateModel.FSM.CurrentState == AppStates.GAME_SELECT) &&
                totalGamesPlayed >= ShowAfterXGames && totalGamesPlayed <= ShowAfterXGames + 5)
            {
                PlayerPrefs.SetInt("X_GAMES_RATE", 1);
                return true;
            }

            return false;
        }
    }
}
