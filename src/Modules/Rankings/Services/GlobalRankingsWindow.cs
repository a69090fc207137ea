/*
 * Renders a leaderboard list for the current game and the selected ranking period, reusing row
 * objects under the list and spawning more when needed. Start shows a loading indicator and
 * subscribes to the ready and period-change signals. Once rankings are ready, the indicator is
 * hidden and the list is drawn. Later activations and period switches redraw it. The game type
 * comes from the app state when it has one, otherwise from a value cached on activation or on the
 * last draw.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Achievements;
using Assets.Scripts.Billiards.Modules.Rankings.Models;
using Assets.Scripts.Billiards.Modules.Rankings.View;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.injector.api;

namespace Assets.Scripts.Billiards.Modules.Rankings.Services
{
    public class GlobalRankingsWindow : BaseRankingsWindow
    {
        [SerializeField] private GameObject         rankingPositionPrefab;
        [SerializeField] private GameObject         rankingList;
        [SerializeField] private GameObject         loadingIndicatorPrefab;
        [SerializeField] private GameObject         background;
        [SerializeField] private ScrollRect         listScrollRect;
        [SerializeField] private GameObject         TopPanel;

        /// <summary>
        /// Found under TopPanel in Start; its IDS key is swapped whenever the ranking period
        /// changes.
        /// </summary>
        private VocabularyTextSetter HeaderLabel;

        [Inject]
        public RankingsReadySignal RankingsReadySignal { get; set; }

        [Inject]
        public RankingsModel RankingsModel { get; set; }
        
        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public ShowRankingTypeSignal ShowRankingTypeSignal { get; set; }

        [Inject]
        public RankingShownSignal RankingShownSignal { get; set; }

        /// <summary>
        /// Stays false until RankingsReadySignal fires; until then Activate only caches the game
        /// type instead of drawing from a model that has no data yet.
        /// </summary>
        private bool rankingsReady;
        private GameObject loadingIndicator;
        private RankingTypes currentRankingType;

        [Inject]
        public IInjector Injector { get; set; }

        private GameTypes cachedGameType;

        /// <summary>
        /// Before any ShowRankingTypeSignal arrives, the header uses the default value of
        /// currentRankingType.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            HeaderLabel = TopPanel.GetComponentInChildren<VocabularyTextSetter>();
            // AddOnce means OnRankingsReady runs for the first dispatch only; later redraws come
            // from Activate or a period change.
            RankingsReadySignal.AddOnce(OnRankingsReady);
            ShowRankingTypeSignal.AddListener(OnShowRankingType);
            ShowLoadingIndicator();
            HeaderLabel.IDS = GetHeaderText(currentRankingType);
        }

        private void ShowLoadingIndicator()
        {
            loadingIndicator = Instantiate(loadingIndicatorPrefab);
            // Passing false keeps the indicator's local layout instead of its world position when
            // it is parented under the background.
            loadingIndicator.transform.SetParent(background.transform, false);
        }

        private void OnShowRankingType(RankingTypes rankingType)
        {
            currentRankingType = rankingType;
            HeaderLabel.IDS = GetHeaderText(this.currentRankingType);
            ShowRanking();
        }

        private string GetHeaderText(RankingTypes currentRankingType)
        {
            // Maps each period to a vocabulary key; any other value yields no key.
            switch (currentRankingType)
            {
                case RankingTypes.DAILY:
                    return "IDS_RANK_DAILY";
                case RankingTypes.WEEKLY:
                    return "IDS_RANK_WEEKLY";
                case RankingTypes.MONTHLY:
                    return "IDS_RANK_MONTHLY";
                case RankingTypes.YEARLY:
                    return "IDS_RANK_YEARLY";
                default:
                    return string.Empty;
            }
        }

        public override void Activate()
        {
            base.Activate();
            if (rankingsReady)
            {
                ShowRanking();
            }
            else
            {
                // Remembers the game while app state still has it, so ShowRanking can fall back to
                // it if CurrentGame is cleared before rankings arrive.
                cachedGameType = this.CurrentGameType;
            }
        }

        public void OnRankingsReady()
        {
            loadingIndicator.SetActive(false);
            rankingsReady = true;
            ShowRanking();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // The null checks cover signals that were never injected into this component.
            if (ShowRankingTypeSignal != null)
            {
                ShowRankingTypeSignal.RemoveListener(OnShowRankingType);
            }
            if (RankingsReadySignal != null)
            {
                RankingsReadySignal.RemoveListener(OnRankingsReady);
            }
        }

        private void ShowRanking()
        {
            cachedGameType = this.CurrentGameType;
            var gameRankings = RankingsModel.GameRankings[cachedGameType];
            // With no ranking for this period, every position row is hidden and the method returns
            // before the shown signal, the scroll reset and the panel snap.
            if (!gameRankings.Rankings.ContainsKey(currentRankingType))
            {
                DisableUnusedPositions(0);
                return;
            }

            var ranking = gameRankings.Rankings[currentRankingType].RankingPossitions;
            for (int i = 0; i < ranking.Count; i++)
            {
                ShowRankingPosition(ranking, i);
            }
            DisableUnusedPositions(ranking.Count);

            RankingShownSignal.Dispatch(currentRankingType);

            // A normalized vertical position of 1 scrolls the list to its top.
            listScrollRect.verticalNormalizedPosition = 1;

            var hideable = GetComponentInChildren<HideableTopPanelController>();
            if (hideable != null)
            {
                hideable.SnapDown();
            }
        }

        private void DisableUnusedPositions(int realyUsedPlaces)
        {
            // Child 0 of rankingList is never a position row, so row i sits at child i+1. Example:
            // 3 entries and 6 children leave children 1 to 3 active and hide children 4 and 5.
            for (int i = realyUsedPlaces + 1; i < rankingList.transform.childCount; i++)
            {
                var positionView = rankingList.transform.GetChild(i).gameObject;
                positionView.gameObject.SetActive(false);
            }
        }

        private void ShowRankingPosition(List<RankingPosition> ranking, int position)
        {
            GameObject positionView;
            // Reuses the existing child at position+1 when there is one. Otherwise a new row is
            // spawned, and since it is appended as the last child, it lands at that same index.
            if (position + 1 < rankingList.transform.childCount)
            {
                positionView = rankingList.transform.GetChild(position + 1).gameObject;
                positionView.gameObject.SetActive(true);
            }
            else
            {
                positionView = SpawnNewPosition();
            }

            // The displayed rank is one-based, so list index 0 is shown as rank 1.
            positionView.GetComponent<RankingPositionView>().SetData(position + 1, ranking[position]);
        }

        private GameObject SpawnNewPosition()
        {
            // The Injector is passed so the new row and its sub-prefabs get their dependencies.
            var newPosition = GameObjectHelper.InstantiateWithSubPrefabs(rankingPositionPrefab, Injector);
            newPosition.transform.SetParent(rankingList.transform, false);
            return newPosition;
        }

        private GameTypes CurrentGameType
        {
            get
            {
                if (AppStateModel.CurrentGame.HasValue)
                {
                    return AppStateModel.CurrentGame.Value;
                }
                return cachedGameType;
            }
        }
    }
}
