/*
 * Each frame, hides the child sprites when the ghost ball is hidden or the ruler is disabled.
 * Otherwise it shows them while power shot is active. If power shot is inactive and both are
 * visible, the renderers keep their last state.
 */
using Assets.Scripts.Billiards.Modules.Table.Cue;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp
{
	class PowerShotBallController : StrangeBehaviour, IPoolableBehaviour {
		[Inject]
		public GhostBallView GhostBallView { get; set; }

		[Inject]
		public PowerUpModel PowerUpModel { get; set; }

		[Inject]
		public RullerModel RullerModel { get; set; }

		SpriteRenderer[] renderers;

		public void StartAfterPool()
		{
			// Cached once per pool start, so StartAfterPool must run before Update uses the array.
			renderers = GetComponentsInChildren<SpriteRenderer> ();
		}

		public void OnReturnToPool()
		{			
		}

		public void Update() {
			if (GhostBallView.IsHidden || !RullerModel.IsEnabled) {
				setVisibilityOn (false);
			} else if(PowerUpModel.PowerShotActive) {
				setVisibilityOn (true);
			}
		}

		private void setVisibilityOn(bool value)
		{
			foreach (SpriteRenderer renderer in renderers)
			{
				renderer.enabled = value;
			}
		}
	}
}
