/*
 * Runs as a preloader step that asks the server for the latest mobile version and, if it is newer
 * than the running build, shows an update dialog before loading goes on. TaskCoroutine fetches and
 * parses the feed, and CheckVersion decides whether the server version is newer and may turn the
 * update into a forced one. The coroutine then opens either an optional or a forced modal window.
 * The version, force and updateLink fields are filled by the coroutine and read later by the
 * dialog callbacks. A request error marks the device as offline and finishes the task.
 */
using System;
using System.Collections;
using UnityEngine;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.Modules.Lobby.Models;
using Assets.Scripts.Billiards.App.Analytics.Event;
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.Analytics.Service;
using Assets.Scripts.Billiards.App.ControllersCommon;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
	public class CheckUpdatePreloaderTask : AbstractPreloaderTask
	{
		private bool force;
		private bool isDone;
		private string version = string.Empty;
		private string updateLink = string.Empty;

		[Inject] public IVocabularyService VocabularyService { get; set; }

		[Inject] public ConnectToInternetModel ConnectToInternetModel { get; set; }

		[Inject] public ModalWindowConstructor ModalWindowConstructor { get; set; }

		[Inject] public AnalyticsEvents AnalyticsEvents { get; set; }

		[Inject] public AnalyticsService AnalyticsService { get; set; }

		public override float Progress
		{
			// Progress jumps straight from 0 to 1 and reports no partial steps.
			get { return isDone ? 1 : 0; }
		}

		protected override IEnumerator TaskCoroutine()
		{
			var request = new WWW(WebAddress.UrlWithProvider() + "?r=datafeed/mobileVersion");
			yield return request;
			if (string.IsNullOrEmpty(request.error))
			{
				var result = JSON.Create(request.text);
				version = result["version"].str;
				// The server's flag is only a starting value, because CheckVersion can still raise
				// it to true.
				force = result["force"].str == "1";
				// Undoes JSON-escaped slashes, so "a\/b" becomes "a/b".
				updateLink = result["updateLink"].str.Replace("\\/", "/");
				// CheckVersion must run before force is read, because it may set it. A forced
				// update is shown even if the user refused that version before.
				if (CheckVersion(version, CurrentBundleVersion.version) && (force || !CheckVersionRefused(version)))
				{
					if (force)
					{
						ShowForceUpdateApplication();
					}
					else
					{
						ShowUpdateApplication();
					}
				}
				else
				{
					Done();
				}
			}
			else
			{
				ConnectToInternetModel.CanConnectToInternet.Value = false;
				Done();
			}
		}

		private bool CheckVersion(string actuall, string app)
		{
			// The Version constructor needs at least major.minor, so a bare "1" throws here.
			var actualVersion = new Version(actuall);
			var appVersion = new Version(app);
			if (actualVersion.CompareTo(appVersion) == 1)
			{
				if (!force)
				{
					// With app 1.4.7, server 1.5.0 raises the minor number and forces the update,
					// while server 1.4.9 changes only the build number and stays optional.
					if (actualVersion.Major > appVersion.Major ||
						actualVersion.Minor > appVersion.Minor)
					{
						force = true;
						
					}
				}
				return true;
			}
			return false;
		}

		private bool CheckVersionRefused(string app)
		{
			// Only the last refused version is kept, so any newer version is offered again.
			var v = PlayerPrefs.GetString("RefusedVersion", String.Empty);
			return v == app;
		}

		private void ShowUpdateApplication()
		{
			var button1 = ButtonFactory.GetButtonWithText(ModalButtonOption.BLUE, "IDS_CANCEL", () => RefuseUpdate(version));
			var button2 = ButtonFactory.GetButtonWithText(ModalButtonOption.BLUE, "IDS_OK", UpdateApplication);
			var uiElement1 = new TitleTextDialogWindowElement(WindowDescription);
			var uiElement2 = new AnswerButtonsDialogWindowElement(new[]
			{
				button1,
				button2
			});
			JSON eventJSON = AnalyticsEvents.PrepareAppUpdateStatus(UpdateStatus.Notification_Displayed, version, CurrentBundleVersion.version);
			AnalyticsService.SendEvent(eventJSON);
			// The task stays unfinished until one of the dialog's button callbacks calls Done.
			ModalWindowConstructor.CreateModalWindow(Window.MODAL, uiElement1, null, uiElement2);
		}

		private void UpdateApplication()
		{
			JSON eventJSON = AnalyticsEvents.PrepareAppUpdateStatus(UpdateStatus.Update_Click, version, CurrentBundleVersion.version);
			AnalyticsService.SendEvent(eventJSON);
			OpenMarket();
			Done();
		}

		private void RefuseUpdate(string version)
		{
			JSON eventJSON = AnalyticsEvents.PrepareAppUpdateStatus(UpdateStatus.Discard_notification, version, CurrentBundleVersion.version);
			AnalyticsService.SendEvent(eventJSON);
			PlayerPrefs.SetString("RefusedVersion", version);
			PlayerPrefs.Save();
			Done();
		}

		private void ShowForceUpdateApplication()
		{			
			var button = ButtonFactory.GetButtonWithText(ModalButtonOption.BLUE, "IDS_UPDATE", ForceUpdateApplication);
			var uiElement1 = new TitleTextDialogWindowElement(WindowDescription);
			var uiElement2 = new AnswerButtonsDialogWindowElement(new[]
			{
				button
			});
			JSON eventJSON = AnalyticsEvents.PrepareAppUpdateStatus(UpdateStatus.Notification_Displayed, version, CurrentBundleVersion.version);
			AnalyticsService.SendEvent(eventJSON);
			ModalWindowConstructor.CreateModalWindow(Window.MODAL, uiElement1, null, uiElement2);
		}

		private string WindowDescription
		{
			get
			{
				// The product name fills placeholder {0} and the server version fills {1}.
				string title = "Pool Live Pro";
				return string.Format(VocabularyService.GetIDS("IDS_UPDATE_AVAILABLE_DESCRIPTION"), title, version);
			}
		}

		public override bool IsDone
		{
			get { return isDone; }
		}

		private void ForceUpdateApplication()
		{
			JSON eventJSON = AnalyticsEvents.PrepareAppUpdateStatus(UpdateStatus.Update_Click, version, CurrentBundleVersion.version);
			AnalyticsService.SendEvent(eventJSON);
			OpenMarket();
			// Quits right after opening the store, so Done is never called on this path.
			Application.Quit();
		}

		private void OpenMarket()
		{
			Application.OpenURL(updateLink);
		}

		private void Done()
		{
			// The flag is set before OnTaskDone so that listeners already see IsDone as true.
			isDone = true;
			OnTaskDone();
		}
	}
}
