/*
 * Shows a rotating mega-spin indicator driven by CueModel.HitX. Its spin speed is HitX × 300, and
 * its mirroring follows the sign of that speed. Child sprites are visible only while mega spin is
 * active and |HitX| is at least forceActivateSpinner. At StartAfterPool, visibility follows
 * MegaspinActive alone; the threshold is applied from the first change event on.
 */
using Assets.Scripts.Billiards.Modules.Table.Balls;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp
{
	public class MegaspinController : StrangeBehaviour, IPoolableBehaviour
	{
		[Inject]
		public BallsSpawner BallsHolder { get; set; }

		[Inject]
		public PowerUpModel PowersModel { get; set; }

		[Inject]
		public CueModel CueModel { get; set; }

		[Inject]
		public InputEnabledModel InputEnabledModel { get; set; }

		[SerializeField]
		private GameObject imageHolder;

		private float speedMultiplier = 300;

		public float forceActivateSpinner;

		private Rotator spinner;

		protected override void Awake() {
			base.Awake ();
			// Requires a Rotator on the same object; every HitX change writes its speed.
			spinner = GetComponent<Rotator>();
		}

		public void StartAfterPool() {
			PowersModel.MegaspinActive.ValueChanged += onSpinActiveChanged;
			CueModel.HitX.ValueChanged += onHitXChanged;
			setVisibilityOn (PowersModel.MegaspinActive);
		}

		public void OnReturnToPool() {
			PowersModel.MegaspinActive.ValueChanged -= onSpinActiveChanged;
			CueModel.HitX.ValueChanged -= onHitXChanged;
		}

		private void onHitXChanged()
		{
			onSpinForceChanged ();
		}

		private void onSpinForceChanged() {
			spinner.rotationSpeed = (float)CueModel.HitX * speedMultiplier;

			// Example: HitX −0.5 gives speed −150 and normal scale; HitX 0.2 gives 60 and a
			// mirrored image; HitX 0 gives 0, which also mirrors.
			if (spinner.rotationSpeed < 0)
				imageHolder.transform.localScale = new Vector3 (1f, 1f, 1f);
			else
				imageHolder.transform.localScale = new Vector3 (-1f, 1f, 1f);

			activeSpinner ();
		}

		private void onSpinActiveChanged() {
			activeSpinner ();
		}

		private void setVisibilityOn(bool value)
		{
			SpriteRenderer[] renderers = this.GetComponentsInChildren<SpriteRenderer>();

			foreach (SpriteRenderer renderer in renderers)
			{
				renderer.enabled = value;
			}
		}

		private void activeSpinner() {
			    
			// Example: with forceActivateSpinner 0.1, HitX −0.5 shows the indicator while mega
			// spin is active, and HitX 0.05 hides it.
			if (PowersModel.MegaspinActive && 
			    Mathf.Abs ((float)CueModel.HitX.Value) >= forceActivateSpinner) {
				setVisibilityOn (true);
			} else {
                setVisibilityOn(false);
            }
		}
	}
}
