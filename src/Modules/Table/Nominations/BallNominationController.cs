/*
 * Shows the nomination markers when ball selection turns on during the player's own turn, and
 * hides every marker when selection turns off or it is not the player's turn.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Nominations
{
    public class BallNominationController : StrangeBehaviour
    {
        [SerializeField]
        private List<NominatedBallController> balls = new List<NominatedBallController>();
        
        [Inject]
        public TableModel TableModel { get; set; }

        protected override void Start()
        {
            TableModel.SelectBall.ValueChanged += OnSelectBallValueChange;
        }

        protected override void OnDestroy()
        {
            TableModel.SelectBall.ValueChanged -= OnSelectBallValueChange;
        }

        private void OnSelectBallValueChange()
        {
            if(TableModel.SelectBall.Value && TableModel.IsMyTurn())
            {
                ShowNominableBalls();
            }
            else {
                foreach(var then in balls)
                {
                    then.Hide();
                }
            }
        }

        /// <summary>
        /// Markers that fail the checks are not hidden here, so they keep whatever state they had
        /// before.
        /// </summary>
        void ShowNominableBalls()
        {
            foreach(var ball in balls)
            {
                // ballId is offset by one for the table model, so a marker with ballId 3 is
                // checked as index 2. A ball is shown only if it can be nominated and is not
                // snooked.
                if(TableModel.CanBallBeNominated(ball.ballId - 1))
				{
					if(!TableModel.BallIsSnooked(ball.ballId - 1))
					{
						ball.Show();
					}
				}
            }
        }
    }
}
