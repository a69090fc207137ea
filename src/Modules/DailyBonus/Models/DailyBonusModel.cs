/*
 * Keeps the player's daily-bonus state: whether a bonus is waiting, the active day and week, the
 * list of days with their rewards, and the Unix-second timestamps used to time the next bonus.
 * CalculateNextDailyBonus reads the injected server clock, so ServerTimeModel must be injected
 * before it is called.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.App.Models;
using DG.Tweening;
using Assets.Scripts.Billiards.DefsApi;

namespace Assets.Scripts.Billiards.Modules.DailyBonus.Models {
	public class DailyBonusModel {
		public DailyBonusModel() {
			HasBonusToCollect = false;
			HasDataToShow = false;
			WindowAlreadyShown = false;
			DailyBonusDays = new List<IDailyBonusDay>();
			// 24 hours in seconds, 86400, matching the Unix-second timestamps it is added to.
			BonusIntervalDuration = (long) TimeSpan.FromHours(24d).TotalSeconds;
			LocalLastProgressiveBonusAwardedTimestamp = DateTimeUtil.ToUnixTimestamp(DateTime.Now);
			LastProgressiveBonusAwardedTimestamp = 0;
			ScheduledDailyBonusCheckTween = null;
		}

		[Inject]
		public ServerTimeModel ServerTimeModel { get; set; }

		public bool HasBonusToCollect { get; set; }
		public bool HasDataToShow { get; set; }

		public int ActiveDay { get; set; }
		public int ActiveWeek { get; set; }

		public long LocalLastProgressiveBonusAwardedTimestamp { get; set; }
		public long LastProgressiveBonusAwardedTimestamp { get; set; }
		public long BonusIntervalDuration { get; set; }

		public List<IDailyBonusDay> DailyBonusDays { get; set; }

		public IDailyBonusDay TodayReward { get {
				// Indexes by ActiveDay, so ActiveDay must lie within DailyBonusDays; after
				// ResetRewards empties the list, this throws ArgumentOutOfRangeException.
				return DailyBonusDays[ActiveDay];
			}
		}

		public bool WindowAlreadyShown { get; set; }

		public long CalculateNextDailyBonus() {
			// Gives the seconds left until the next bonus. For example, a last award at 1000 with
			// an interval of 86400 and a server time of 50000 gives 37400; zero or negative means
			// the interval has passed.
			return (LastProgressiveBonusAwardedTimestamp + BonusIntervalDuration) - ServerTimeModel.Timestamp;
		}

		public void ResetRewards() {
			DailyBonusDays.Clear();
		}

		public Tween ScheduledDailyBonusCheckTween { get; set; }
	}
}
