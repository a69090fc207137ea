/*
 * Sets a Realpher to half alpha while precise aiming is enabled and back to full alpha when it
 * turns off. It reacts only to the model's change event.
 */
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Balls;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.Controller
{
	public class PreciseAimAlpha : StrangeBehaviour
	{
		[Inject]
		public PreciseAimingModel PreciseAimingModel { get; set; }
		[SerializeField]
		private Realpher Realpher;

		protected override void Start()
		{
			base.Start();
			PreciseAimingModel.PreciseAimingEnabled.ValueChanged += onPreciseAimingChanged;
		}
		protected override void OnDestroy()
		{
			// Unsubscribing on destroy stops the model's event from calling into a destroyed
			// object.
			PreciseAimingModel.PreciseAimingEnabled.ValueChanged -= onPreciseAimingChanged;
			base.OnDestroy();
		}
		private void onPreciseAimingChanged()
		{
			float alpha = PreciseAimingModel.PreciseAimingEnabled.Value ? 0.5f : 1f;
			this.Realpher.SetAlpha(alpha);
		}
	}
}
