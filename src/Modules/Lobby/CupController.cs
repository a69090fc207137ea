/*
 * Button that moves the app state machine to SELECT_CUP_MODE and keeps the device screen from
 * sleeping while this object exists.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
	public class CupController : StrangeBehaviour
	{
		private Button button;

		[Inject]
		public AppStateModel AppStateModel { get; set; }

		protected override void Start()
		{
			base.Start();

			button = GetComponent<Button>();
			// The Button is optional; without one no listener is added, but the sleep timeout is
			// still changed.
			if (button)	button.onClick.AddListener(onButtonPressed);
			
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}
		protected override void OnDestroy()
		{
			base.OnDestroy();

			// Hands sleep control back to the system setting.
			Screen.sleepTimeout = SleepTimeout.SystemSetting;

			if (button)	button.onClick.RemoveListener(onButtonPressed);
		}

		private void onButtonPressed()
		{
			// Disabling the Button stops further clicks from requesting the same state change
			// again.
			button.enabled = false;
			AppStateModel.FSM.ChangeState(AppTransitions.SELECT_CUP_MODE);
		}
	}
}
