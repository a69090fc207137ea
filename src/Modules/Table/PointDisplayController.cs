/*
 * Shows one side's score as two animated texts: a total and a bracketed break value. The
 * playerPoints flag picks between the user and opponent values in TableModel. Each points change
 * starts two DOTween tweens that move the shown floats toward the model values and redraw the
 * texts on every update. A start-turn signal for the same side zeroes the break display. Start
 * adds the listeners and OnDestroy removes them.
 */
using System;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table
{
    public class PointDisplayController : StrangeBehaviour
    {
        [Inject]
        public TableModel TableModel {get;set;}

        [Inject]
        public StartTurnSignal PlayerTurn { get; set;}

        [SerializeField]
        private Text currentPointText;

        [SerializeField]
        private Text totalPointText;

        [SerializeField]
        private bool playerPoints;

        private float totalPoints;

        private float currentPoints;

        private float duration;

        protected override void Start() {
            base.Start ();
            PlayerTurn.AddListener (this.onPlayerTurn);
            if (this.playerPoints) {
                TableModel.UserPoints.ValueChanged += this.onPointsChanged;
            } else {
                TableModel.OpponentPoints.ValueChanged += this.onPointsChanged;
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            PlayerTurn.RemoveListener (this.onPlayerTurn);
            if (playerPoints) {
                TableModel.UserPoints.ValueChanged -= onPointsChanged;
            } else {
                TableModel.OpponentPoints.ValueChanged -= onPointsChanged;
            }
        }

        private void onPointsChanged() {
            if (playerPoints) {
                // Duration grows with the gap to cover, at 0.15 s per point, so going from 10 to
                // 30 takes 3 s. The break tween reuses this same duration.
                duration = 0.15f * ((float)TableModel.UserPoints.Value - totalPoints);
                DOTween.To(() => totalPoints, x => totalPoints = x, (float)TableModel.UserPoints.Value, duration).OnUpdate(totalPointsDisplay);
                DOTween.To(() => currentPoints, x => currentPoints = x, (float)TableModel.UserPointsBreak, duration).OnUpdate(currentPointsDisplay);
            } else {
                duration = 0.15f * ((float)TableModel.OpponentPoints.Value - totalPoints);
                DOTween.To(() => totalPoints, x => totalPoints = x, (float)TableModel.OpponentPoints.Value, duration).OnUpdate(totalPointsDisplay);
                DOTween.To(() => currentPoints, x => currentPoints = x, (float)TableModel.OpponentPointsBreak, duration).OnUpdate(currentPointsDisplay);
            }
        }

        private void currentPointsDisplay() {
            // The tweening float is rounded for display, so 4.6 shows as (5).
            currentPointText.text = "(" + Math.Round(currentPoints).ToString() + ")";
        }

        private void totalPointsDisplay () {
            totalPointText.text = Math.Round(totalPoints).ToString();
        }

        private void onPlayerTurn(int id) {
            // The break display is reset only when the side whose turn it is matches this
            // display's side, so the user's panel clears on the user's turn.
            if(TableModel.IsMyTurn() == playerPoints)
            resetCurrentPoints ();
        }

        private void resetCurrentPoints() {
            this.currentPoints = 0;
            currentPointsDisplay ();
        }
    }
}
