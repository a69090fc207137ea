/*
 * Shows a player count for one game mode and refreshes it periodically. Either SetUpdateData
 * overload stores a query into GamesInfoModel, for the tournament count or the regular count, and
 * resets the timer. Because the timer is reset, the next Update writes the text at once, and after
 * that Update refreshes it every 15 seconds. Nothing is written until SetUpdateData has been
 * called.
 */
using System;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.TextFormaters;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Buttons.GameModeLobby
{
    public class GameModePlayersOnlineUpdater : StrangeBehaviour
    {
        private const float UPDATE_INTERVAL = 15f;

        [Inject]
        public GamesInfoModel GamesInfoModel { get; set; }

        [SerializeField]
        private VocabularyTextSetter playersOnlineText;

        private Func<int> playersOnline;
        private float timeToUpdate;

        public void SetUpdateData(GameTypes gameType, bool tournament)
        {
            // The lambda reads the model again on each call, so each refresh shows the current
            // count, not the count at setup.
            playersOnline = () => tournament ? GamesInfoModel.GetAllTournamentPlayersFor(gameType) : GamesInfoModel.GetAllPlayersFor(gameType);
            timeToUpdate = 0f;
        }

        public void SetUpdateData(RealGameTypes realGameType, bool tournament)
        {
            playersOnline = () => tournament ? GamesInfoModel.GetAllTournamentPlayersFor(realGameType) : GamesInfoModel.GetAllPlayersFor(realGameType);
            timeToUpdate = 0f;
        }

        public void SetTextVisibility(bool visible)
        {
            playersOnlineText.gameObject.SetActive(visible);
        }

        void Update()
        {
            timeToUpdate -= Time.deltaTime;
            if (playersOnline != null && timeToUpdate <= 0f)
            {
                // The timer is reset to the full interval rather than having it added, so a long
                // frame causes no catch-up refreshes.
                timeToUpdate = UPDATE_INTERVAL;
                playersOnlineText.Set("IDS_PLAYERS_ONLINE", new AppendTextFormater(string.Empty, " {0}", playersOnline()));
            }
        }
    }
}
