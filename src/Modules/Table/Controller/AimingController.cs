/*
 * Turns taps and drags on the table into cue rotation. Each frame it checks the pointer against
 * the table collider, and a press starts a 0.2 tap timer. Releasing while the timer runs aims the
 * cue straight at the pointer. Letting the timer run out, or dragging more than 0.5 world units,
 * hands control to PreciseAimingController until release. Input is ignored over UI or a selectable
 * ball, while input is disabled, or while an overlay is open.
 */
using System;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;

namespace Assets.Scripts.Billiards.Modules.Table.Controller
{
	/*
	 * Поворачивает кий носком к положению, куда тыкнул пользователь
	 */
	public class AimingController : StrangeBehaviour,IBindable,IPoolableBehaviour
	{
		[SerializeField]
		private Collider2D TableBounds;
		[SerializeField]
		private PreciseAimingController preciseAimingController;
		private GameObject ballsHolder;

		[Inject("BallsContainer")]
		public GameObject BallsHolder 
		{ 
			set
			{
				ballsHolder = value;
				// Clearing the cached white ball on reinjection makes AimAtPosition look it up
				// again in the new container.
				whiteBall = null;
			}
			get
			{
				return ballsHolder;
			}
		}
		[Inject]
		public CueModel Cue { get; set; }
		[Inject]
		public InputEnabledModel InputEnabledModel { get; set; }
		private Camera Camera;

		private GameObject whiteBall;
		private Timer tapTimer;
		[Inject]
		public BallMoveStartSignal BallMoveStart { get; set; }
		[Inject]
		public RaycastedObjectsModel RaycastedObjectsModel { get; set; }

		[Inject("Main Camera")]
		public GameObject CameraObject { get; set; }

		/// <summary>
		/// World position of the press being tracked; null when there is none.
		/// </summary>
		private Vector2? pressPosition;

		public AimingController()
		{
			// If the timer finishes before release, onTapTimerFinished switches to precise aiming.
			tapTimer = new Timer(0.2f);
			tapTimer.Finished += onTapTimerFinished;
		}

		public void StartAfterPool()
		{
			// Camera is resolved here, and Update does nothing until it is set.
			Camera = CameraObject.GetComponent<Camera>();
			BallMoveStart.AddListener(onBallMoveStart);
		}

		public void OnReturnToPool()
		{
			BallMoveStart.RemoveListener(onBallMoveStart);
		}

		private void onBallMoveStart(Balls.BallController obj)
		{
			// A ball starting to move cancels a pending tap, so the tap neither aims the cue nor
			// starts precise aiming.
			tapTimer.Stop();
		}

		private void onTapTimerFinished(Timer obj)
		{
			preciseAimingController.StartAiming();
		}
		
	
		public void Update()
		{
			if (InputEnabledModel.IsEnabled && !InputEnabledModel.OverlayWindowOpened.Value)
			{
				if (Camera != null)
				{
					Vector2 pos = Vector2.zero;
					if(Input.touchCount>0)
					{
						pos = Camera.ScreenToWorldPoint(Input.touches[0].position);
					}else
					{
						pos = Camera.ScreenToWorldPoint(Input.mousePosition);
					}
					var cols = Physics2D.OverlapPointAll(pos);
					foreach (var col in cols)
					{
						// Break leaves the collider loop for this frame, so a pointer over UI or
						// over a selectable ball never starts or completes a tap.
						if (IsPointerOverUIObject())
							break;
						if (col.gameObject.GetComponentInParent<Balls.SelectBallController>() != null)
							break;
						if (col == TableBounds)
						{
							if (Input.GetMouseButtonDown(0))
							{
								pressPosition = pos;
								tapTimer.Start ();
							}
							if (Input.GetMouseButtonUp(0) && tapTimer.IsRunning)
							{
								pressPosition = null;
								AimAtPosition();
								tapTimer.Stop();
							}
						}
					}
					// Drag threshold: a press at (0,0) moved to (0.3,0.4) is exactly 0.5 away and
					// does not trigger. Anything farther while the timer runs switches to precise
					// aiming at once.
					if (pressPosition.HasValue && Vector2.Distance(pressPosition.Value,pos) > 0.5f && tapTimer.IsRunning)
					{
						preciseAimingController.StartAiming();
						tapTimer.Stop();
					}
					// Also runs in the same frame as a completed tap, because the tap branch has
					// already stopped the timer.
					if (Input.GetMouseButtonUp(0) && !tapTimer.IsRunning)
					{
						pressPosition = null;
						preciseAimingController.StopAiming();
					}
				
					// The timer advances only in frames where the camera exists and input is
					// allowed.
					tapTimer.AdvanceTimer();
				}
			}
			// Disabling input during a press drops the press and leaves precise aiming.
			if(!InputEnabledModel.IsEnabled)
			{
				if(pressPosition.HasValue)
				{
					pressPosition = null;
					preciseAimingController.StopAiming();
				}	
			}
		}
		private void AimAtPosition()
		{
			if (whiteBall == null)
			{
				whiteBall = BallsHolder.transform.FindChild("White").gameObject;
			}
			// Cue angle is the atan2, in radians, of the direction from the white ball to the
			// pointer. A pointer straight above the ball gives π/2.
			Vector2 clickPos = Camera.ScreenToWorldPoint(Input.mousePosition);
			Vector2 whiteBallPos = new Vector2(whiteBall.transform.position.x, whiteBall.transform.position.y);

			Vector2 dir = clickPos - whiteBallPos;
			dir.Normalize();
			float angle = Mathf.Atan2(dir.y, dir.x);
			this.Cue.Alpha = angle;
		}
		
		/// <summary>
		/// The pointer counts as over UI when the first raycasted object has a smaller z than this
		/// controller.
		/// </summary>
		private bool IsPointerOverUIObject()
		{
			var raycastedObjects = RaycastedObjectsModel.RaycastedObjects;
			return raycastedObjects.Count > 0
				&& raycastedObjects[0].gameObject.transform.position.z
					< this.transform.position.z;
		}
	}
}
