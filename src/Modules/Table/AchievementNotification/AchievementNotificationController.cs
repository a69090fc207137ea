using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using UnityEngine.Events;

namespace Assets.Scripts.Billiards.Modules.Table.AchievementNotification
{
	// The window of the achievements unlocked in the match; its OK button closes it and goes on with the summary
	public class AchievementNotificationController : StrangeBehaviour
	{
		[Inject]
		public CloseTopWindowSignal CloseTopWindowSignal { get; set; }

		private UnityAction callbackAction;

		public void CallbackActionOnOK(UnityAction callbackAction)
		{
			this.callbackAction = callbackAction;
		}

		public void OnOK()
		{
			CloseTopWindowSignal.Dispatch();
			callbackAction();
		}
	}
}
