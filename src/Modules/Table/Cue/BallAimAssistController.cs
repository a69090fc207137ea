 /*
  * Shows or hides the IAimAsist on this object when the ghost ball hits another ball. The assist
  * is active only if aim assist is on, the ruler is enabled, and the laser-sight state equals
  * needsPowerUp. The ghost ball must also have hit a ball whose id the IGhostBallWrong rule
  * accepts. Collision signals place and show it, model changes re-check it, and Update hides it
  * whenever these conditions fail.
  */
 using UnityEngine;
 using Assets.Scripts.Common.Helpers;
 using Assets.Scripts.Billiards.Modules.Table.Model;
 using Assets.Scripts.Billiards.Modules.Table.Signals;

 namespace Assets.Scripts.Billiards.Modules.Table.Cue
 {
     /*
      * Класс предназначен для перемещения GhostBall прицела по его позиции на экран.
      */

     public class BallAimAssistController : StrangeBehaviour,IPoolableBehaviour
     {
		 [Inject]
		 public PowerUpModel PowersModel { get; set; }

	     [Inject]
	     public AimAssistModel AimAssistModel { get; set; }

	     [Inject]
	     public GhostBallCollidedSignal GhostBallCollided { get; set; }

	     [Inject]
	     public GhostBallView GhostBallView { get; set; }

	     [Inject]
	     public RullerModel RullerModel { get; set; }

		[Inject]
		public IGhostBallWrong GhostBallWrongModel { get; set; }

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
			GhostBallCollided.AddListener(OnGhostBallCollided);
			AimAssistModel.AimAssistChanged += OnAimAssistChanged;
			// Hides at start when the laser-sight state differs from needsPowerUp.
			if(PowersModel.LaserSightActive != needsPowerUp)
			{
				aimAsist.hide();
			}
		}

	    public void OnReturnToPool()
	    {
			GhostBallCollided.RemoveListener(OnGhostBallCollided);
			AimAssistModel.AimAssistChanged -= OnAimAssistChanged;
		}
	
        void OnGhostBallCollided(GhostBallView ghostBallView, RaycastHit2D obj)
        {
	        if (IsActive())
	        {
		        aimAsist.calculateAimPosition(ghostBallView,obj);
		        aimAsist.show();
	        }
        }
		private void Update()
		{
			if(!IsActive())
			{
				aimAsist.hide();
			}
		}

	    private bool IsActive()
	    {
			// Exact equality means an instance with needsPowerUp false is inactive while the laser
			// sight is on, and an instance with true needs it on.
			return AimAssistModel.AimAssistIsOn
				&& RullerModel.IsEnabled
				&& needsPowerUp == PowersModel.LaserSightActive
				&& this.GhostBallView.HasHitBall
				&& GhostBallWrongModel.IsMoveValid(this.GhostBallView.HitBall.Model.Id);
	    }

		private void OnAimAssistChanged()
	    {
		    if (IsActive())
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
