/*
 * Draws the cup bracket and keeps it in step with the cup model. The slots for the three rounds
 * are serialized lists indexed by row, each holding a CupSlotController. Start registers for
 * player status, winner and gameplay signals. PrepareAtStart then resets every slot and replays
 * the model's current state through the same handlers the signals use, so a bracket opened mid-cup
 * shows players, live games and winners at once. Slots are always found by the round and row
 * stored in the model.
 */
namespace Assets.Scripts.Billiards.Modules.Lobby.Cup.Controllers
{
    using System.Collections.Generic;
    using DG.Tweening;
    using UnityEngine;
    using Assets.Scripts.Common.Helpers;
    using UnityEngine.UI;
    using Assets.Scripts.Billiards.Modules.Cup;
    using strange.extensions.context.impl;
    using Assets.Scripts.Billiards.Modules.Lobby.Cup.View;
    using Assets.Scripts.Billiards.App.Signals;
    using strange.extensions.mediation.impl;
    using Assets.Scripts.Billiards.App.Analytics.Signals;
    using Assets.Scripts.Billiards.App.Analytics.Helper;
    using Assets.Scripts.Billiards.Modules.Lobby.Cup.Data;
    using strange.extensions.mediation.api;
    using Assets.Scripts.Billiards.App.Models;

    public class CupController : EventView
    {
        /// <summary>
        /// Round0 is the first round; its slots start as waiting for players, while Round1 and
        /// Round2 start with question-mark placeholders.
        /// </summary>
        [SerializeField] private List<GetContent> Round0 = new List<GetContent>();
        [SerializeField] private List<GetContent> Round1 = new List<GetContent>();
        [SerializeField] private List<GetContent> Round2 = new List<GetContent>();

        [Inject] public PlayersStatusUpdateSignal PlayersStatusUpdateSignal { get; set; }
        [Inject] public NewWinnerInCupSignal NewWinnerInCupSignal { get; set; }
        [Inject] public CupGameplayUpdateSignal CupGameplayUpdateSignal { get; set; }
        [Inject] public CupModel CupModel { get; set; }
        [Inject] public SetBackButtonStateSignal SetBackButtonStateSignal { get; set; }
        [Inject] public AppStateModel AppStateModel { get; set; }

        protected override void Start()
        {
            base.Start();
            PlayersStatusUpdateSignal.AddListener(OnPlayersStatusUpdate);
            NewWinnerInCupSignal.AddListener(OnNewWinner);
            CupGameplayUpdateSignal.AddListener(OnCupGameplayUpdate);

            PrepareAtStart();
        }

        protected override void OnDestroy()
        {
            // Listeners are removed only when the view registered with its context; otherwise the
            // signal removal is skipped.
            if (registeredWithContext)
            {
                NewWinnerInCupSignal.RemoveListener(OnNewWinner);
                PlayersStatusUpdateSignal.RemoveListener(OnPlayersStatusUpdate);
                CupGameplayUpdateSignal.RemoveListener(OnCupGameplayUpdate);
            }

            base.OnDestroy();
        }

        private void PrepareAtStart()
        {
            // Back navigation is blocked for the first five seconds the bracket is shown. It is
            // then reopened through both the model flag and the button state signal.
            CupModel.canGoBack = false;
            SetBackButtonStateSignal.Dispatch(new ButtonStateVO() { interactable = false });
            DOVirtual.DelayedCall(5.0f, () =>
            {
                CupModel.canGoBack = true;
                SetBackButtonStateSignal.Dispatch(new ButtonStateVO() { interactable = true });
            });

            foreach (var slot in Round0)
            {
                slot.Content.GetComponent<CupSlotController>().SetWaitingForStart();
            }
            foreach (var slot in Round1)
            {
                slot.Content.GetComponent<CupSlotController>().SetWaitingForNextRound();
            }
            foreach (var slot in Round2)
            {
                slot.Content.GetComponent<CupSlotController>().SetWaitingForNextRound();
            }

            // Replays what the model already holds, since updates sent before the listeners above
            // were added never reached this view.
            OnPlayersStatusUpdate();
        }

        private void OnPlayersStatusUpdate()
        {
            foreach (var cup in CupModel.PlayersStatus.Cups)
            {
                if (cup == null)
                {
                    continue;
                }

                var cupSlotController = GetCupSlotController(cup.Round, cup.Row);

                // A player id of -1 marks an empty side. Only first-round slots are reset to
                // waiting; later rounds keep their question-mark placeholders until a player
                // arrives.
                if (cup.LeftPlayerId != -1)
                {
                    cupSlotController.SetLeftPlayer(CupModel.PlayersStatus.Players[cup.LeftPlayerId]);
                }
                else if (cup.Round == 0)
                {
                    cupSlotController.SetClearLeftPlayer();
                }

                if (cup.RightPlayerId != -1)
                {
                    cupSlotController.SetRightPlayer(CupModel.PlayersStatus.Players[cup.RightPlayerId]);
                }
                else if (cup.Round == 0)
                {
                    cupSlotController.SetClearRightPlayer();
                }

                // Each cup's last gameplay status is replayed so a match already in progress shows
                // its turn and balls.
                if (cup.lastStatus != null)
                {
                    OnCupGameplayUpdate(cup.lastStatus);
                }
            }

            foreach (var winner in CupModel.PlayersStatus.Winners)
            {
                OnNewWinner(winner);
            }
        }

        private void OnNewWinner(WinnersInCup winner)
        {
            // The winner's slot is looked up by player id within the winner's round; an unknown
            // pair leaves the bracket untouched.
            SlotInCup cup = CupModel.PlayersStatus.GetSlotWithPlayerID(winner.Winner, winner.Round);
            if (cup == null)
            {
                return;
            }

            CupSlotController cupSlotController = GetCupSlotController(cup.Round, cup.Row);
            // Marking the game ended makes later gameplay updates for this slot skip the ball and
            // turn display.
            cup.IsGameEnded = true;
            if (winner.Winner == cup.LeftPlayerId)
            {
                cupSlotController.SetLeftWinner();
            }
            else
            {
                // Any winner id other than the left player's is drawn on the right side.
                cupSlotController.SetRightWinner();
            }
            cupSlotController.HideBalls();
        }

        private List<GetContent> GetRound(int round)
        {
            // Only rounds 0, 1 and 2 have slot lists; any other round yields null.
            switch (round)
            {
                case 0:
                    return Round0;
                case 1:
                    return Round1;
                case 2:
                    return Round2;
                default:
                    return null;
            }
        }

        private CupSlotController GetCupSlotController(int round, int row)
        {
            return GetRound(round)[row].Content.GetComponent<CupSlotController>();
        }

        private void OnCupGameplayUpdate(GameplayInCup status)
        {
            // The slot is found through the player whose turn it is, within the status's round.
            SlotInCup cup = CupModel.PlayersStatus.GetSlotWithPlayerID(status.CurrentId, status.Round);

            if (cup == null)
            {
                return;
            }

            CupSlotController cupSlotController = GetCupSlotController(cup.Round, cup.Row);
            if (!cup.IsGameStarted)
            {
                cupSlotController.StartMatchAniamtion();
            }
            switch (AppStateModel.CurrentGame)
            {
                case GameTypes.Snooker:
                    // In snooker both Points entries are passed on. SetPoints matches each one to
                    // a side by player id, so their order does not matter.
                    if (status.Points != null && status.Points.Length > 1)
                    {
                        cupSlotController.SetPoints(status.Points[0]);
                        cupSlotController.SetPoints(status.Points[1]);
                    }
                    break;
            }
            if (!cup.IsGameEnded)
            {
                cupSlotController.SetBalls(cup.LeftPlayerId, status.Players, status.PlayerSides, status.Balls);
                cupSlotController.SetBallsLeft(status.Balls);
                // The turn marker goes left when the current player is the slot's left player, and
                // right for any other id.
                if (status.CurrentId == cup.LeftPlayerId)
                {
                    cupSlotController.SetLeftTurn();
                }
                else
                {
                    cupSlotController.SetRightTurn();
                }
            }
        }
    }
}
