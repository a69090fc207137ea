/*
 * Displays one bracket slot of the cup tree, made of left and right player controllers and an
 * optional balls-left counter. The winner methods mark one avatar as winner and the other as
 * defeated, and clear both turn markers. StartMatchAniamtion makes an overlay pulse for three
 * seconds and then animates it out.
 */
using Assets.Scripts.Billiards.Modules.Lobby.Cup.Controllers;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.View
{
    class CupSlotView : StrangeBehaviour
    {
        [SerializeField]
        public GameObject Overlay;
        [SerializeField]
        private CupTreePlayerController leftPlayerController;
        [SerializeField]
        private CupTreePlayerController rightPlayerController;
        [SerializeField]
        private BallsLeftOnMatchController totalBallsLeft;

        [Inject]
        public BilliardsAssetManager AssetManager { get; set; }

        public CupTreePlayerController LeftPlayer { get { return leftPlayerController; } }
        public CupTreePlayerController RightPlayer { get { return rightPlayerController; } }

        /// <summary>
        /// This property can only be set. The value is ignored when no counter is assigned.
        /// </summary>
        public int[] TotalBallsLeft { set
            {
                if (totalBallsLeft != null)
                    totalBallsLeft.SetBallsLeft(value);
            }
        }

        public void SetWaitingForNextRound()
        {
            LeftPlayer.SetWaitingForNextRound();
            RightPlayer.SetWaitingForNextRound();
        }

        public void SetRightWinner()
        {
            RightPlayer.AvatarView.SetWinner();
            LeftPlayer.AvatarView.SetDefeat();
            LeftPlayer.AvatarView.SetTurn(false);
            RightPlayer.AvatarView.SetTurn(false);
        }

        public void SetLeftWinner()
        {
            LeftPlayer.AvatarView.SetWinner();
            RightPlayer.AvatarView.SetDefeat();
            LeftPlayer.AvatarView.SetTurn(false);
            RightPlayer.AvatarView.SetTurn(false);
        }

        public void StartMatchAniamtion()
        {
            Overlay.SetActive(true);
            // Fades to full alpha over 0.6 s and yoyos without end (-1 loops). The tween targets
            // Overlay, so killing by Overlay stops it.
            Overlay.GetComponent<CanvasGroup>().DOFade(1.0f, 0.6f).SetLoops(-1, LoopType.Yoyo).SetTarget(Overlay);

            // The final true makes the delay ignore time scale. The call also targets Overlay, so
            // OnDestroy's kill cancels it if the view goes away first.
            DOVirtual.DelayedCall(3, () => 
            {
                DOTween.Kill(Overlay, true);
                AnimateActiveObjectHelper.AnimationOut(Overlay);
            }, true).SetTarget(Overlay);
        }

        public void HideBallsLeft()
        {
            if (totalBallsLeft != null)
                totalBallsLeft.gameObject.SetActive(false);
        }

        protected override void OnDestroy()
        {
            // Stops the pulse and any pending delayed call before the base teardown.
            DOTween.Kill(Overlay);
            base.OnDestroy();
        }
    }
}
