/*
 * Shows the time left until the next daily bonus as HH:MM:SS. The text is updated once in Start
 * and then on every server-time tick, and the tick listener is removed on destroy.
 */
using System;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Sounds;
using Assets.Scripts.Billiards.Modules.DailyBonus.Models;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Common.Managers.Audio;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.DailyBonus
{
	/// <summary>
	/// Time visible on daily bonus
	/// </summary>
	public class DailyBonusTimerController : StrangeBehaviour
	{
		[SerializeField]
		private UnityEngine.UI.Text clockText;


		[Inject]
		public DailyBonusModel DailyBonusModel { get; set; }

		[Inject]
		public ServerTimeModel ServerTimeModel { get; set; }


		protected  override void Start()
		{
			base.Start();
			UpdateTimer();
			ServerTimeModel.AddTickListener(UpdateTimer);
		}


		protected override void OnDestroy()
		{
			if (ServerTimeModel != null)
			{
				ServerTimeModel.RemoveTickListener(UpdateTimer);
			} 
			base.OnDestroy();
		}


		private void UpdateTimer()
		{
			clockText.text = GetFormattedRemainingTime();
		}


		private string GetFormattedRemainingTime()
		{
			long remainingTime = DailyBonusModel.CalculateNextDailyBonus();
			// A negative value, meaning the bonus is already due, is shown as 00:00:00.
			if (remainingTime < 0)
			{
				remainingTime = 0;
			}
			// Only the hours, minutes and seconds parts are used, so whole days are dropped: 90061
			// s (1 d 1 h 1 m 1 s) shows "01:01:01".
			TimeSpan t = TimeSpan.FromSeconds(remainingTime);
			string answer = string.Format("{0:D2}:{1:D2}:{2:D2}",
				t.Hours,
				t.Minutes,
				t.Seconds);
			return answer;
		}
	}
}
