/*
 * Controls one scratch field. It takes strokes from the touch area, draws them into its
 * ScratchMaskController, and fades the cover out once the mask reports the field scratched. On
 * AutoscratchSignal it fades an unscratched field directly. Any scratching first marks
 * ScratchModel.BegunScratching. The signal listener is added when the object is taken from the
 * pool and removed when it returns.
 */
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.WindowManager.Controllers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Scratch
{
	public class ScratchController : StrangeBehaviour, IWindowActivate, IForceInject, IPoolableBehaviour
	{
		[Inject]
		public AutoscratchSignal AutoscratchSignal { get; set; }
		[Inject]
		public ScratchModel ScratchModel { get; set; }

		private ScratchMaskController ScratchMaskController;

		protected override void Awake()
		{
			base.Awake();
			ScratchMaskController = GetComponent<ScratchMaskController>();
		}

		public void Reset()
		{
			ScratchMaskController.Reset();
		}

		public void ResetWithAnimation()
		{
			// Resets the mask and brings the cover back over half a second instead of instantly.
			ScratchMaskController.Reset( 0.5f );
		}

		/// <summary>
		/// Pool hook: subscribing here and unsubscribing in OnReturnToPool ties the listener to the
		/// time the object is in use.
		/// </summary>
		public void StartAfterPool()
		{
			AutoscratchSignal.AddListener( OnAutoscratch );
		}

		public void OnReturnToPool()
		{
			AutoscratchSignal.RemoveListener( OnAutoscratch );
			// Returned fields are cleared, so the next use starts with a covered field.
			Reset();
		}

		private void OnAutoscratch()
		{
			// Skips fields that are already scratched, and does nothing while no card can be
			// scratched.
			if( ! ScratchMaskController.IsScratched.Value && ScratchModel.CanScratch )
			{
				SetScratchingStatus();
				ScratchMaskController.FadeOut();
			}
		}

		public void SetScratchingStatus()
		{
			// Only the first call sets the flag; the model's setter dispatches its signal on that
			// change.
			if( ! ScratchModel.BegunScratching )
			{
				ScratchModel.BegunScratching = true;
			}
		}

		private void UpdateScratchedStatus()
		{
			SetScratchingStatus();
			// Fades out once every completion point has dropped below the threshold; FadeOut does
			// not restart a fade already running.
			if( ScratchMaskController.CheckIsScratched() )
			{
				ScratchMaskController.FadeOut();
			}
		}

		public void Activate()
		{
			Reset();
		}

		public void UpdateMaskInPoint( Vector2 click )
		{
			// Strokes are ignored when there is no reward or no cards.
			if( ! ScratchModel.CanScratch )
			{
				return;
			}
			ScratchMaskController.UpdateMaskInPoint( click );
			UpdateScratchedStatus();
		}
	}
}
