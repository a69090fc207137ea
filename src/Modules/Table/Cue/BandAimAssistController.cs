/*
 * Same show/hide scheme as BallAimAssistController, but for a ghost ball bouncing off a band. It
 * is driven by GhostBandCollidedSignal and HasHitBand and has no move-validity check.
 */
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Cue
{
	/*
	 * Отображение прицела в случае отскока мячика от борта.
	 */

	public class BandAimAssistController : StrangeBehaviour,IPoolableBehaviour
	{
		[Inject]
		public PowerUpModel PowersModel { get; set; }

		[Inject]
		public AimAssistModel AimAssistModel { get; set; }

		[Inject]
		public GhostBandCollidedSignal GhostBandCollided { get; set; }

		[Inject]
		public GhostBallView GhostBallView { get; set; }

		[Inject]
		public RullerModel RullerModel { get; set; }

		[SerializeField]
		private bool needsPowerUp;
		private IAimAsist aimAsist;
		
		protected override void Awake()
		{
			base.Awake();
			aimAsist = base.GetComponent<IAimAsist>();
		}

	    public void StartAfterPool()
	    {
			GhostBandCollided.AddListener(OnGhostBandCollided);
			AimAssistModel.AimAssistChanged += onAimAssistChanged;
		    // Hides at start when the laser-sight state differs from needsPowerUp; later
		    // visibility follows isActive.
		    if (PowersModel.LaserSightActive != needsPowerUp)
		    {
				aimAsist.hide();
		    }
	    }

	    public void OnReturnToPool()
	    {
			GhostBandCollided.RemoveListener(OnGhostBandCollided);
			AimAssistModel.AimAssistChanged -= onAimAssistChanged;
	    }
	
		void OnGhostBandCollided(GhostBallView ghostBallView, RaycastHit2D obj)
		{
			if (isActive())
			{
				aimAsist.calculateAimPosition(ghostBallView,obj);
				aimAsist.show();
			}
		}


		private void Update()
		{
			if(!isActive())
			{
				aimAsist.hide();
			}
		}
		private bool isActive()
		{
			// An instance with needsPowerUp false stays active whether or not the laser sight is
			// on; only instances set to true require it.
			return AimAssistModel.AimAssistIsOn
					&& this.GhostBallView.HasHitBand
					&& RullerModel.IsEnabled
					&& (!needsPowerUp || (needsPowerUp && PowersModel.LaserSightActive));
		}
		private void onAimAssistChanged()
		{
			if (isActive())
			{
				aimAsist.show();
			}
			else
			{
				aimAsist.hide();
			}
		}
	}
}
