/*
 * Pins a copy of the player's own ranking row to the top or bottom edge of a scrolling list
 * whenever the real row scrolls out of view. SetData fills both pinned copies from a friend model,
 * records the player's row, and enables the per-frame check. Each frame, Update reads world
 * corners of the viewport and of the row and chooses which of the three visuals to show.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.Modules.Rankings.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using strange.extensions.injector.api;

namespace Assets.Scripts.Billiards.Modules.Rankings.View
{
    public class PlayerPanelController : StrangeBehaviour
    {
        [SerializeField] private RectTransform currentPanel;
        [SerializeField] private RectTransform scrollRect;
        [SerializeField] private GameObject    topBlackPanel;
        [SerializeField] private GameObject    bottomBlackPanel;

        private bool    checkPanelPosition = false;
        private Vector3 panelYMax;
        private Vector3 panelYMin;
        private Vector3 boundaryYMax;
        private Vector3 boundaryYMin;

        [Inject]
        public IInjector Injector { get; set; }

        private void Update()
        {
            // Nothing is checked until SetData has supplied a panel.
            if (!checkPanelPosition || currentPanel == null)
            {
                return;
            }
            CheckPanelPositionWithScrollRect();
        }
        
        private void CheckPanelPositionWithScrollRect()
        {
            GetWorldCorners();

            // Both edges are above the viewport's edges, so the row has scrolled off the top.
            // Example: viewport y 100 to 500 and row y 480 to 560 gives 560 > 500 and 480 > 100,
            // so the top copy is shown.
            if (panelYMax.y > boundaryYMax.y && panelYMin.y > boundaryYMin.y)
            {
                SetPanelsStatus(true, false);
            }
            else if (panelYMax.y < boundaryYMax.y && panelYMin.y < boundaryYMin.y)
            {
                SetPanelsStatus(false, true);
            }
            else
            {
                // This branch covers a row inside the viewport, or one spanning it, and shows
                // neither copy.
                SetPanelsStatus(false, false);
            }
        }

        private void SetPanelsStatus(bool topIsActive, bool bottomIsActive)
        {
            // The row's own background is hidden while either pinned copy is visible.
            currentPanel.Find("PanelBackground").gameObject.SetActive(!(topIsActive || bottomIsActive));
            topBlackPanel.gameObject.SetActive(topIsActive);
            bottomBlackPanel.gameObject.SetActive(bottomIsActive);
        }

        internal void SetData(FriendSocialModel friendModel, GameObject playerPanel, int position)
        {
            checkPanelPosition = true;
            var rankingPosition = CreateRankingPositionFromFriendModel(friendModel);

            currentPanel = playerPanel.GetComponent<RectTransform>();

            // Initializes the corner fields before the first Update runs.
            GetWorldCorners();
            
            // Injection runs first so the pinned views have their dependencies before SetData is
            // called on them.
            GameObjectHelper.InjectForceComponent(topBlackPanel, Injector);
            GameObjectHelper.InjectForceComponent(bottomBlackPanel, Injector);

            topBlackPanel.GetComponentInChildren<FriendRankingPositionView>(true).SetData(position, rankingPosition);
            bottomBlackPanel.GetComponentInChildren<FriendRankingPositionView>(true).SetData(position, rankingPosition);
        }

        private void GetWorldCorners()
        {
            Vector3[] corners = new Vector3[4];
            scrollRect.GetWorldCorners(corners);
            // Unity fills corners clockwise from bottom-left, so index 1 is the top-left corner
            // and index 3 is the bottom-right corner.
            boundaryYMax = corners[1];
            boundaryYMin = corners[3];

            currentPanel.GetWorldCorners(corners);
            panelYMax = corners[1];
            panelYMin = corners[3];
        }

        private RankingPosition CreateRankingPositionFromFriendModel(FriendSocialModel friendModel)
        {
            // Winnings are cast to int, which drops any fractional part. The entry is always
            // marked online.
            var rankingPosition = new RankingPosition
            {
                Country = friendModel.Country,
                Coins = (int) friendModel.Winnings,
                Nick = friendModel.Nickname,
                UserId = friendModel.ID,
                isOnline = true,
                ImgUrl = friendModel.AvatarURL
            };
            return rankingPosition;
        }
    }
}
