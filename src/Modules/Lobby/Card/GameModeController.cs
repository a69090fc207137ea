/*
 * Drives the game-mode parts of a lobby card: its title, a coming-soon ribbon, the availability
 * look of the card image and a players-online counter. The card image controller is looked up on
 * this object or its parents on first use and then cached, and Start logs an error if none exists.
 * Both update-data overloads pass the game type and tournament flag to the players-online updater
 * and then enable that component.
 */
using System;
using UnityEngine;
using Assets.Scripts.Billiards.Models;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Lobby.Buttons.GameModeLobby;

namespace Assets.Scripts.Billiards.Modules.Lobby.Card
{
    public class GameModeController : MonoBehaviour
    {
        [SerializeField]
        private GameObject commingSoonRibbon;

        [SerializeField]
        private VocabularyTextSetter gameModeTitle;

        [SerializeField]
        private GameModePlayersOnlineUpdater playersOnlineUpdater;
        public CardImageController CardImage
        {
            get
            {
                if (cardImage == null)
                {
                    cardImage = transform.GetComponentInParent<CardImageController>();
                }

                return cardImage;
            }
        }
        private CardImageController cardImage;

        void Start()
        {
            if (CardImage == null)
            {
                Debug.LogError(String.Format("No {0} for gameObject {1}", typeof(CardImageController), gameObject.name));
            }
        }

        public void SetGameModeTitle(string title)
        {
            gameModeTitle.IDS = title;
        }

        public void SetActiveState(bool active)
        {
            CardImage.SetCardAvaliability(active);
            // Ribbon and title are opposites: an inactive mode shows the ribbon and hides its
            // title.
            commingSoonRibbon.SetActive(!active);
            gameModeTitle.gameObject.SetActive(active);

            SetActivePlayersOnline(active);
        }

        public void SetPlayersOnlineUpdateData(GameTypes? gameType, bool tournament)
        {
            // A missing game type is passed on as Undefined instead of null.
            var validGameType = gameType ?? GameTypes.Undefined;
            playersOnlineUpdater.SetUpdateData(validGameType, tournament);
            EnablePlayersOnlineView();
        }

        internal void SetActivePlayersOnline(bool isActive)
        {
            // Only toggles the counter text; the updater itself is switched on in
            // EnablePlayersOnlineView.
            playersOnlineUpdater.SetTextVisibility(isActive);
        }

        public void SetPlayersOnlineUpdateData(RealGameTypes realGameType, bool tournament)
        {
            playersOnlineUpdater.SetUpdateData(realGameType, tournament);
            EnablePlayersOnlineView();
        }

        private void EnablePlayersOnlineView()
        {
            playersOnlineUpdater.enabled = true;
        }
    }
}
