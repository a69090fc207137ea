/*
 * Shows a blocking retry dialog while internet access is unavailable and keeps probing a server
 * endpoint until it answers. Start and later connectivity changes call CheckConnection; a canceled
 * login triggers a silent probe that opens the dialog only on failure. A successful probe sets
 * CanConnectToInternet and closes the top window. A failed one re-enables the retry button and
 * schedules another probe in 5 s. The pending retry and the running coroutine are tracked, so
 * Clean can stop them before each new probe and on destroy.
 */
using System.Collections;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Analytics.Signals;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Lobby.Login
{
	public class CheckInternetConnectionStatusController:StrangeBehaviour
	{
		/// <summary>
		/// Retry button of the dialog; its click action is empty, and only its interactable flag
		/// shows whether a probe is running.
		/// </summary>
		private Common.Helpers.IInteractable TryAgainButton;

		private Coroutine Coroutine;

		[Inject]
		public ConnectToInternetModel ConnectToInternetModel { get; set; }
		
		[Inject]
		public ModalWindowConstructor ModalWindowConstructor { get; set; }
		
		[Inject]
		public CloseTopWindowSignal CloseWindowSignal { get; set; }

		[Inject]
		public LoginStatusSignal LoginStatusSignal { get; set; }

		protected override void Start ()
		{
			base.Start ();

			ConnectToInternetModel.CanConnectToInternet.ValueChanged += CheckConnection;
			LoginStatusSignal.AddListener (CheckConnection);
			CheckConnection ();
		}

		protected override void OnDestroy()
		{
			if (LoginStatusSignal != null)
			{
				LoginStatusSignal.RemoveListener (CheckConnection);
			}

			if (ConnectToInternetModel != null)
			{
				ConnectToInternetModel.CanConnectToInternet.ValueChanged -= CheckConnection;
			}

			Clean ();
			base.OnDestroy ();
		}

		private void CheckConnection ()
		{
			if (!ConnectToInternetModel.CanConnectToInternet.Value)
			{
				ShowInformation ();
				TryConnect ();
			}
		}

		private void ShowInformation()
		{
			var button = ButtonFactory.GetButtonWithText (ModalButtonOption.BLUE, "IDS_LOADING_RETRY", () => {}, AdditionalButtonOption.DISABLE_CLOSE_ON_CLICK);
			TryAgainButton = button.GetComponent<Assets.Scripts.Common.Helpers.IInteractable> ();
			var textElement = new TitleTextDialogWindowElement (GetStatus);
			var buttonElement = new AnswerButtonsDialogWindowElement (button);
			ModalWindowConstructor.CreateModalWindow (Window.MODAL, textElement, buttonElement: buttonElement);	
		}

		private string GetStatus
		{
			get
			{
				// A device with no reachability gets the network-needed text; otherwise the error
				// is reported as a lost connection.
				if (Application.internetReachability == NetworkReachability.NotReachable)
					return "IDS_NETWORK_IS_NEEDED";

				return "IDS_ERROR_LOST_CONNECTION";
			}
		}

        private void Clean()
		{
            this.DOKill();
            if (Coroutine != null)
                StopCoroutine(Coroutine);
        }

		private void TryConnect()
		{
			Clean ();

			TryAgainButton.Interactable = false;
			Coroutine = StartCoroutine (Connecting (() => {
				// Setting the model true re-runs CheckConnection, which then does nothing because
				// the value is true.
				ConnectToInternetModel.CanConnectToInternet.Value = true;
				CloseWindowSignal.Dispatch();
			}, () => {
				TryAgainButton.Interactable = true;
				// The retry tween targets this so Clean can cancel it.
				DOVirtual.DelayedCall(5,()=>
				{
					TryConnect ();
				}).SetTarget (this);
			}));
		}

		private void CheckConnection(LoginStatuses status, string provider)
		{
			// Only canceled logins start a probe; other statuses are ignored.
			if (status == LoginStatuses.Canceled)
			{
				Clean ();

				Coroutine = StartCoroutine (Connecting (() => { }, () => {
					ShowInformation ();
					TryConnect();
				}));
			}
		}

		private IEnumerator Connecting (System.Action Connect, System.Action NotConnct)
		{
			WWW url = new WWW (WebAddress.UrlWithProvider () + "?r=datafeed/mobileVersion");
			yield return url;
			
			// Any non-empty WWW error counts as no connection; the response content is not
			// inspected.
			if (string.IsNullOrEmpty(url.error))
			{
				Connect.Invoke ();
			}
			else
			{
				NotConnct.Invoke ();
			}
			
			// Clearing the field keeps Clean from stopping an already finished coroutine.
			Coroutine = null;
		}
	}
}
