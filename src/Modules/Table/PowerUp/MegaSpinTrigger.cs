/*
 * Works the mega-spin button. Each MegaspinActive change enables onImage when active and
 * buttonImage when inactive, starting from the first change after StartAfterPool. ActiveteMegaSpin
 * only dispatches MegaSpinSelected, and only while mega spin is off; the model is changed
 * elsewhere.
 */
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.Modules.Table.Model;
using Assets.Scripts.Billiards.Modules.Table.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp
{
	public class MegaSpinTrigger : StrangeBehaviour, IPoolableBehaviour
	{
		[Inject]
		public SoundSystem SoundSystem { get; set; }

		[Inject]
		public PowerUpModel Model { get; set; }

		[Inject]
		public MegaSpinSelected MegaSpinSelected { get; set; }

		[SerializeField]
		public Image buttonImage;

		[SerializeField]
		public Image onImage;

		public void StartAfterPool()
		{
			this.Model.MegaspinActive.ValueChanged += this.OnValueChanged;
		}

		public void OnReturnToPool()
		{
			this.Model.MegaspinActive.ValueChanged -= this.OnValueChanged;
		}

		private void OnValueChanged()
		{
			buttonImage.enabled = !this.Model.MegaspinActive.Value;
			onImage.enabled = this.Model.MegaspinActive.Value;
		}

		public void ActiveteMegaSpin() {
			if (!this.Model.MegaspinActive) {
				MegaSpinSelected.Dispatch ();
			}
		}
	}
}
