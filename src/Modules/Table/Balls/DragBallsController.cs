/*
 * Lets the player drag balls by hand. It listens to the InputController of every ball in AllBalls,
 * including balls added or removed later. A press starts a drag only if DragModel allows it for
 * that ball, and Update then moves the ball to the pointer, clamped into the drag area. A release,
 * a release outside the ball, or DragModel.IsBallBeingDragged turning false ends the drag. A drop
 * clear of other balls and inside the drop area sets z to OverTableZ; any other drop puts the ball
 * back where it was. BallMoveStart and BallMoveStop bracket each drag.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.Assertions;

namespace Assets.Scripts.Billiards.Modules.Table.Balls
{
	public class DragBallsController : StrangeBehaviour
	{
		/// <summary>
		/// Cached from the injected camera object in Start; Update needs it to map the pointer into
		/// the world.
		/// </summary>
		private new Camera Camera;
		

        [Inject("AllBalls")]
        public BallsCollection AllBalls { get; set; }


		[Inject]
		public DragModel DragModel { get; set; }
		

		[Inject]
		public BallMoveStartSignal BallMoveStart { get; set; }


		[Inject]
		public BallMoveStopSignal BallMoveStop { get; set; }

		//INIT

		[Inject("Main Camera")]
		public GameObject CameraObject { get; set; }


        protected override void Start()
        {
			base.Start();

			Camera = CameraObject.GetComponent<Camera>();

			// Balls already in the collection are hooked here; later ones arrive through
			// BallAdded.
			foreach(BallController ballController in AllBalls.Balls)
			{
				registerBallToMove(ballController);
			}

			DragModel.IsBallBeingDragged.ValueChanged += onIsBallBeingDraggedChanged;

			AllBalls.BallAdded += registerBallToMove;
			AllBalls.BallRemoved += unregisterBallFromMove;
        }

        protected override void OnDestroy()
        {
			base.OnDestroy();

			foreach(BallController ballController in AllBalls.Balls)
			{
				unregisterBallFromMove(ballController);
			}

			AllBalls.BallAdded -= registerBallToMove;
			AllBalls.BallRemoved -= unregisterBallFromMove;
			DragModel.IsBallBeingDragged.ValueChanged -= onIsBallBeingDraggedChanged;
		}

		private void onIsBallBeingDraggedChanged()
		{
			// Only a change to false ends a drag, and endDrag does nothing when no ball is held.
			if (!DragModel.IsBallBeingDragged)
			{
				endDrag();
			}
		}

		private void registerBallToMove(BallController ball)
		{
			InputController inputController = ball.GetComponent<InputController>();
			if (inputController != null)
			{
				inputController.Released += onReleased;
				inputController.Pressed += onPressed;
				inputController.ReleasedOutside += onReleasedOutside;
			}
		}

		private void unregisterBallFromMove(BallController ball)
		{
			// Skips null entries, which a destroyed Unity object also compares equal to.
			if (ball == null)
			{
				return;
			}

			InputController inputController = ball.GetComponent<InputController>();
			if (inputController != null)
			{
				inputController.Released -= onReleased;
				inputController.Pressed -= onPressed;
				inputController.ReleasedOutside -= onReleasedOutside;
			}
		}

		/// <summary>
		/// Local position saved at drag start and restored by dragFailure.
		/// </summary>
		Vector3 beforeDragPosition;
		BallController draggedBall;
		/// <summary>
		/// The setter swaps the held ball: the previous ball is re-enabled, and the new one is
		/// disabled so Unity stops calling its BallController's per-frame methods while the pointer
		/// moves it.
		/// </summary>
		BallController DraggedBall
		{
			set
			{
				if (draggedBall != null)
				{
					draggedBall.enabled = true;
					beforeDragPosition = Vector3.zero;
				}

				draggedBall = value;

				if (draggedBall != null)
				{
					draggedBall.enabled = false;
					// Captured after assignment, so this is the new ball's position.
					beforeDragPosition = draggedBall.transform.localPosition;
				}
			}
		}
		
		private void onPressed(InputController obj)
		{
			BallController ball = obj.GetComponent<BallController>();

			// Both checks must pass; otherwise the press is ignored and no signal is sent.
			if (DragModel.CanDrag && DragModel.CanBallBeDragged(ball.Model))
			{
				DraggedBall = ball;
				BallMoveStart.Dispatch(ball);
			}
		}

		private void onReleased(InputController obj)
		{
			endDrag();
		}

		private void onReleasedOutside(InputController obj)
		{
			endDrag();
		}

		private void endDrag()
		{
			if (draggedBall != null)
			{
				BallController ball = draggedBall.GetComponent<BallController>();
				
				if (isProperBallPosition())
				{
					dragSuccess();
				}
				else
				{
					dragFailure();
				}
				// Cleared only after the success or failure step, since both read draggedBall; the
				// setter also re-enables the ball.
				DraggedBall = null;

				// Stop is dispatched after the ball has been placed and re-enabled.
				BallMoveStop.Dispatch(ball);
			}
		}

		private bool isProperBallPosition()
		{
			CircleCollider2D draggedCircleCollider2D = draggedBall.GetComponent<CircleCollider2D>();
			Vector2 draggedBallPosition = new Vector2(draggedBall.transform.position.x,draggedBall.transform.position.y);
			// The radius is in world units: collider radius times the ball's x scale, for example
			// 0.5 × 0.2 = 0.1.
			Collider2D[] overlappingColliders = Physics2D.OverlapCircleAll(draggedBallPosition, draggedCircleCollider2D.radius*draggedBall.transform.lossyScale.x);
			foreach(Collider2D col in overlappingColliders)
			{
				// Any other object with a BallController inside that circle makes the spot
				// invalid; the ball's own collider is skipped.
				if(col.gameObject != draggedBall.gameObject && 
					col.gameObject.GetComponent<BallController>() != null)
				{
					return false;
				}
			}

			if (DragModel.GetDragArea().IsWithinDropableArea(draggedBall.transform.position))
			{
				return true;
			}

			return false;
		}

		private void dragFailure()
		{
			draggedBall.transform.localPosition = beforeDragPosition;
			draggedBall.SetViewPosition();
		}

		private void dragSuccess()
		{
			// Keeps the dragged x and y; only z moves to OverTableZ.
			draggedBall.transform.localPosition = new Vector3(draggedBall.transform.localPosition.x,
				draggedBall.transform.localPosition.y, draggedBall.OverTableZ);
			draggedBall.SetViewPosition();
		}

		private void Update()
		{
			if (draggedBall != null)
			{
				Vector2 mousePositionInWorld = Camera.ScreenToWorldPoint(Input.mousePosition);
				// The ball is held at z 2 during the drag; its final z is set on drop.
				Vector3 destination = new Vector3(mousePositionInWorld.x, mousePositionInWorld.y, 2f);

				// A pointer outside the area is pulled back to the edge point toward offsetPivot,
				// or to the ball's current position when no edge is found.
				if (!DragModel.GetDragArea().IsWithinDropableArea(destination))
				{
					Vector3 pos = DragModel.GetDragArea().GetMinimumValidPosition(draggedBall.transform.position, destination);
					destination = new Vector3(pos.x, pos.y, 2f);
				}

				draggedBall.transform.position = destination;
				// While the spot is invalid, SetViewPosition is skipped for that frame, though the
				// transform has still moved.
				if(isProperBallPosition())
				{
					draggedBall.SetViewPosition();
				}
			}
		}
	}
}
