/*
 * Sits under a ball and stretches and rotates a scaled line from that ball towards the white ball.
 * The line shows whenever the two balls touch and no simulation is running. The owning ball and
 * the white ball (id 0) are looked up once at Start. Update then repositions the line every frame.
 * On return to the pool the object destroys itself instead of being reused.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using System.Linq;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Balls;

namespace Assets.Scripts.Billiards.Modules.Table
{
    public class TangentLineController : StrangeBehaviour, IPoolableBehaviour
    {
        [SerializeField]
        public Scale3Component Scale3Component;
		
		private BallController WhiteBall;
		private BallController currentBall;

        [Inject("AllBalls")]
        public BallsCollection OnTableBalls { get; set; }

		[Inject]
		public TableModel TableModel { get; set; }

		[Inject]
		public StateInTable StateInTable { get; set; }

        protected override void Start()
        {
            base.Start();

			currentBall = GetComponentInParent<BallController>();
			// First throws if no ball with id 0 is in the collection.
			WhiteBall = OnTableBalls.Balls.First(x => x.Model.Id == 0);
        }

		private void Update()
		{
			if (StateInTable.TableState != TableStates.Simulation &&
                TableModel.IsBallTouchingWhite(currentBall.Model.Id))
			{
				Scale3Component.Show();

				var whiteBallLocalPosition = new Vector2(WhiteBall.transform.position.x, WhiteBall.transform.position.y);
				var currentBallLocalPosition = new Vector2(transform.position.x, transform.position.y);
                
				// Adds 0.18 to the centre distance, then divides by world scale so Width is in
				// local units. Example: distance 0.5 at scale 2 gives width 0.34.
				var distance = Vector2.Distance(currentBallLocalPosition, whiteBallLocalPosition) + 0.18f;
				Scale3Component.Width = distance / transform.lossyScale.x;

				var targetDirection = whiteBallLocalPosition - new Vector2(transform.position.x, transform.position.y);
				// Atan2 gives the heading towards the white ball in radians; it is converted to
				// degrees as a Z rotation.
				var angle = Mathf.Atan2(targetDirection.y, targetDirection.x);
                transform.rotation = Quaternion.Euler(0,0,angle * Mathf.Rad2Deg);
            }
            else
            {
				Scale3Component.Hide();
            }
		}

		public void StartAfterPool()
		{
			// No need because destroyed on return to pool
		}

		public void OnReturnToPool()
		{
			Destroy(gameObject);
		}
    }
}
