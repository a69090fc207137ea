/*
 * Disables a camera when the change-value signal carries true and enables it when the signal
 * carries false. It listens from Start until OnDestroy.
 */
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table
{
	public class CameraActivator : StrangeBehaviour
	{
		[Inject]
		public CameraActivatorChangeValueSignal CameraActivatorChangeValue { get; set; }

		[SerializeField]
		private Camera Camera;

		protected override void Start() {
			base.Start();
			CameraActivatorChangeValue.AddListener(onChangeValue);
		}

		protected override void OnDestroy() {
			base.OnDestroy();
			CameraActivatorChangeValue.RemoveListener(onChangeValue);
		}

		private void onChangeValue(bool value) {
			// Unity's object check skips a camera that is unassigned or destroyed.
			if (Camera) {
				Camera.enabled = !value;
			}
		}
	}
}
