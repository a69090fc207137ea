/*
 * Lifecycle for a pooled error window. StartAfterPool hides the view, subscribes to
 * TableConnectionIssueSignal and deactivates the GameObject, and OnReturnToPool unsubscribes.
 * Start and OnDestroy call the same pair, so an instance used outside a pool follows the same
 * steps.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Lobby.ErrorWindow;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Lobby.GoWrongWindow
{
	class ErrorWindowController : StrangeBehaviour, IPoolableBehaviour
	{
		[SerializeField]
		GameObject simpleNotificationPrefab;

		[Inject] public TableConnectionIssueSignal ConnectionIssueSignal { get; set; }

		[Inject] public AppStateModel AppStateModel { get; set; }

		[SerializeField] ErrorWindowView view;

		public void StartAfterPool()
		{
			// Hide with its default duration of 0.
			view.Hide();
			ConnectionIssueSignal.AddListener(OnConnectionIssueSignal);
			// The whole GameObject is deactivated after subscribing, so the listener stays
			// attached while the window is hidden.
			gameObject.SetActive(false);
		}

		public void OnReturnToPool()
		{
			// The null check matters because this also runs from OnDestroy.
			if (ConnectionIssueSignal != null)
				ConnectionIssueSignal.RemoveListener(OnConnectionIssueSignal);
		}

		protected override void Start()
		{
			base.Start();
			StartAfterPool();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			OnReturnToPool();
		}

		void OnConnectionIssueSignal(ErrorWindow.ErrorTypes errorType)
		{

		}

		private void ChangeState(AppTransitions appTransition)
		{
			AppStateModel.FSM.ChangeState(appTransition);
		}

		private GameObject CreateSimpleNotification(string text)
		{
			// Builds a notification from the prefab and puts the text into the first Text found on
			// it or its children.
			var notification = Instantiate(simpleNotificationPrefab);
			notification.GetComponentInChildren<Text>().text = text;

			return notification;
		}
	}
}
