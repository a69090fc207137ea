/*
 * Converts between Unix seconds and DateTime around one fixed UTC epoch.
 */
using System;

namespace Assets.Scripts.Common.Helpers {
	public static class DateTimeUtil
	{
		public static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public static DateTime UnixTimeStampToDateTime(long unixTimeStamp) {
			// Unix timestamp is seconds past epoch
			var dateTime = UnixEpoch.AddSeconds(unixTimeStamp);
			return dateTime.ToLocalTime();
		}

		public static long ToUnixTimestamp(DateTime time) {
			// The cast truncates toward zero, so 1.9 seconds past epoch gives 1.
			return (long)(time.ToUniversalTime() - UnixEpoch).TotalSeconds;
		}
	}
}
