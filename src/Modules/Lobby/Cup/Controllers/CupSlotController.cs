/*
 * Drives one bracket slot, a match between a left and a right player, by forwarding state to its
 * CupSlotView. Each method sets names, avatars, turn markers, winners, points or remaining balls
 * on one or both sides. CupController decides which slot and which method to call.
 */
namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Controllers
{
    using UnityEngine;
    using Assets.Scripts.Common.Helpers;
    using UnityEngine.UI;
    using Assets.Scripts.Billiards.Modules.Cup;
    using strange.extensions.context.impl;
    using Assets.Scripts.Billiards.Modules.Lobby.Cup.View;
    using strange.extensions.mediation.impl;
    using Assets.Scripts.Billiards.Modules.Lobby.Cup.Data;

    internal class CupSlotController : EventView
    {
        [SerializeField] CupSlotView CupSlotView;

        public void SetWaitingForStart()
        {
            // IDS_WAITING is passed as a vocabulary key through each side's Name.
            string waitingText = "IDS_WAITING";
            CupSlotView.LeftPlayer.Name = waitingText;
            CupSlotView.RightPlayer.Name = waitingText;
        }

        public void SetWaitingForNextRound()
        {
            // A question mark stands in for a player not yet decided in a later round.
            CupSlotView.LeftPlayer.Name = "?";
            CupSlotView.RightPlayer.Name = "?";

            CupSlotView.SetWaitingForNextRound();
        }

        public void SetClearLeftPlayer()
        {
            CupSlotView.LeftPlayer.Name = "IDS_WAITING";
            // Clearing a side also hides its avatar, not only the name.
            CupSlotView.LeftPlayer.AvatarView.HidePlayer();
        }

        public void SetClearRightPlayer()
        {
            CupSlotView.RightPlayer.Name = "IDS_WAITING";
            CupSlotView.RightPlayer.AvatarView.HidePlayer();
        }

        public void SetLeftPlayer(PlayerInCup player)
        {
            CupSlotView.LeftPlayer.Name = player.UserName;
            CupSlotView.LeftPlayer.Setup(player);
        }

        public void SetRightPlayer(PlayerInCup player)
        {
            CupSlotView.RightPlayer.Name = player.UserName;
            CupSlotView.RightPlayer.Setup(player);
        }

        public void StartMatchAniamtion()
        {
            CupSlotView.StartMatchAniamtion();
        }

        public void SetRightWinner()
        {
            CupSlotView.SetRightWinner();
        }

        public void SetLeftWinner()
        {
            CupSlotView.SetLeftWinner();
        }

        public void SetRightTurn()
        {
            // Both sides are set every time, so only one side is marked as having the turn.
            CupSlotView.RightPlayer.AvatarView.SetTurn(true);
            CupSlotView.LeftPlayer.AvatarView.SetTurn(false);
        }

        public void SetLeftTurn()
        {
            CupSlotView.RightPlayer.AvatarView.SetTurn(false);
            CupSlotView.LeftPlayer.AvatarView.SetTurn(true);
        }

        public void SetBalls(int leftPlayerID, int[] players, int[] playerSides, int[] balls)
        {
        }

        public void HideBalls()
        {
            CupSlotView.HideBallsLeft();
        }

        internal void SetPoints(GameplayPoints points)
        {
            // Points are matched to a side through that side's Id; points for an id on neither
            // side are dropped.
            if (CupSlotView.LeftPlayer.Id == points.PlayerId)
            {
                CupSlotView.LeftPlayer.Points = points.Points;
            }
            else if (CupSlotView.RightPlayer.Id == points.PlayerId)
            {
                CupSlotView.RightPlayer.Points = points.Points;
            }
        }

        internal void SetBallsLeft(int[] balls)
        {
            // The whole remaining-ball array is handed to the view as is.
            CupSlotView.TotalBallsLeft = balls;
        }
    }
}
