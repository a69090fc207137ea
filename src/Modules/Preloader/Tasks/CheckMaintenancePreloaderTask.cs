/*
 * Asks the server's maintenance feed whether a maintenance window is active before loading
 * continues. If the status is "active", it dispatches the maintenance signal with the reply and a
 * callback. That callback closes the top window and repeats the check. Any other status, or a
 * request error, marks the task done, so Progress jumps straight from 0 to 1.
 */
using System.Collections;
using UnityEngine;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
	class CheckMaintenancePreloaderTask : AbstractPreloaderTask
	{
		[Inject] public CloseTopWindowSignal CloseTopWindowSignal { get; set; }
		[Inject] public ShowMaintenanceSignal ShowMaintenanceSignal { get; set; }

		private bool isDone;
		public override float Progress
		{
			get { return isDone ? 1f : 0f; }
		}

		public override bool IsDone
		{
			get { return isDone; }
		}

		protected override IEnumerator TaskCoroutine()
		{
			return CheckMaintenance();
		}

		private IEnumerator CheckMaintenance()
		{
			var request = new WWW(WebAddress.UrlWithProvider() + "?r=datafeed/gamesdown");
			yield return request;
			// The reply is parsed before the error check; its status is read only when the request
			// succeeded.
			var result = JSON.Create(request.text);
			if (string.IsNullOrEmpty(request.error))
			{
				var param = result["status"].str;
				if(param == "active")
				{
					ShowMaintenanceSignal.Dispatch(result, OnLeftTime);
				}
				else
				{
					Done();
				}
			}
			else
			{
				Done();
			}
		}

		private void OnLeftTime()
		{
			CloseTopWindowSignal.Dispatch();
			// The repeat check runs through CoroutineRunner and goes back through the same branch
			// logic.
			CoroutineRunner.StartCoroutine(CheckMaintenance());
		}

		private void Done()
		{
			isDone = true;
			OnTaskDone();
		}
	}
}
