/*
 * Turns all child sprites on when LaserSightActive equals needsPowerUp, and off otherwise. With
 * needsPowerUp false, the object shows only while the laser sight is off. Start subscribes and
 * sets the first state, and OnDestroy unsubscribes.
 */
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp
{
	public class LaserSightController : StrangeBehaviour
	{
		[Inject]
		public PowerUpModel PowersModel { get; set; }

		[SerializeField]
		private bool needsPowerUp;

		protected override void Start() {
			base.Start ();
			PowersModel.LaserSightActive.ValueChanged += onLaserSightActiveChanged;
			this.setVisibilityOn (PowersModel.LaserSightActive == needsPowerUp);
		}

		protected override void OnDestroy() {
			base.OnDestroy ();
			PowersModel.LaserSightActive.ValueChanged -= onLaserSightActiveChanged;
		}

		private void onLaserSightActiveChanged() {
			if(needsPowerUp == PowersModel.LaserSightActive) {
				this.setVisibilityOn (true);
			}
			else {
				this.setVisibilityOn (false);
			}
		}

		private void setVisibilityOn(bool value)
		{
			// Renderers are fetched on every call, so children added later are included.
			SpriteRenderer[] renderers = this.GetComponentsInChildren<SpriteRenderer>();

			foreach (SpriteRenderer renderer in renderers)
			{
				renderer.enabled = value;
			}
		}
	}
}
