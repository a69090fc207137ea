/*
 * Rotates the cue by how far the pointer swings around the white ball between frames. StartAiming
 * enables this component and seeds both pointer positions. Update then adds each frame's angular
 * change to the cue angle, halved while two or more touches are down. StopAiming disables the
 * component and clears both flags in PreciseAimingModel.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Balls;

namespace Assets.Scripts.Billiards.Modules.Table.Controller
{
	/*
	 * Контроллер наведения кия.
	 * Отвечает за переход кия в режим точного наведения
	 * При двух пальцах, сенсивность прицеливания падает в два раза
	 * При одном пальце - регулирует скорость вращения кия в зависимости от скорости 
	 * движения пальца по экрану.
	 */
	public class PreciseAimingController : StrangeBehaviour
	{

		private GameObject ballsHolder;
		[Inject("BallsContainer")]
		public GameObject BallsHolder 
		{ 
			set
			{
				ballsHolder = value;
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
		public PreciseAimingModel PreciseAimingModel { get; set; }
		[Inject]
		public StrengthMetterModel StrengthMetterModel { get; set; }
		[Inject("Main Camera")]
		public GameObject CameraObject { get; set; }

		private Camera Camera;

		private bool isActive;
		/// <summary>
		/// Touch count from the previous frame. A frame where it differs skips rotation, so adding
		/// or lifting a finger does not make the cue jump.
		/// </summary>
		private int lastFrameTouchesCount;
		private Vector2 lastMouseInWorldSpace;
		private Vector2 currentMouseInWorldSpace;

		private GameObject whiteBall;


		public void StartAiming()
		{
			Camera = CameraObject.GetComponent<Camera>();
			this.enabled = true;
			// Mouse position is taken first and replaced by the first touch when there is one.
			Vector2 pos = Camera.ScreenToWorldPoint(Input.mousePosition);
			if(Input.touchCount>0)
			{
				pos = Camera.ScreenToWorldPoint(Input.touches[0].position);
			}
			// Seeding both positions with the same point makes the first frame's rotation zero.
			this.currentMouseInWorldSpace = this.lastMouseInWorldSpace = pos;
			PreciseAimingModel.IsBeingAimed.Value = true;
		}

		public void StopAiming()
		{
			this.enabled = false;
			PreciseAimingModel.PreciseAimingEnabled.Value = false;
			PreciseAimingModel.IsBeingAimed.Value = false;
		}
		
		public void Update()
		{
			// Re-evaluated every frame: two or more fingers switch on fine mode.
			PreciseAimingModel.PreciseAimingEnabled.Value = Input.touchCount > 1;
			if (Camera != null)
			{
				Vector2 pos = Camera.ScreenToWorldPoint(Input.mousePosition);
				if(Input.touchCount>0)
				{
					pos = Camera.ScreenToWorldPoint(Input.touches[0].position);
				}
				this.currentMouseInWorldSpace = pos;
				// Rotation is also skipped while the strength meter is in use.
				if (lastFrameTouchesCount == Input.touchCount && !StrengthMetterModel.IsUsed.Value)
				{
					PreciseAim();
				}
				// Both values are updated even when rotation is skipped, so the next frame
				// measures from here.
				lastMouseInWorldSpace = currentMouseInWorldSpace;
				lastFrameTouchesCount = Input.touchCount;
			}
		}

		private void PreciseAim()
		{
			if (whiteBall == null)
			{
				whiteBall = BallsHolder.transform.FindChild("White").gameObject;
			}
			Vector2 whiteBallPos = new Vector2(whiteBall.transform.position.x, whiteBall.transform.position.y);
		
			// Both vectors point from the pointer to the ball. Their signed angle about z is
			// converted to radians and added to Alpha. Swinging 10° around the ball adds 10°, or
			// 5° in fine mode.
			Vector2 dir1 = whiteBallPos - currentMouseInWorldSpace;
			Vector2 dir2 = whiteBallPos - lastMouseInWorldSpace;
			float angle = Vector3Helper.SignedAngleBetween(dir2.normalized, dir1.normalized, Vector3.forward);
			if (PreciseAimingModel.PreciseAimingEnabled.Value)
			{
				angle = angle / 2;
			}
			this.Cue.Alpha += angle * Mathf.Deg2Rad;
		}
	}
}
