/*
 * Scales stored galsaro amounts by ten to their real value and formats numbers, either in full
 * with comma grouping or shortened with K, M or B.
 */
using System.Globalization;

namespace Assets.Scripts.Common.Helpers
{
	public static class GalsaroHelpers
	{
		private const long GALSARO_MULTIPLIER = 10L;

		public static long RealGalsaroValue(this long galsaro)
		{
			return galsaro * GALSARO_MULTIPLIER;
		}

		public static long RealGalsaroValue(this int galsaro)
		{
			// The multiplication widens the int to long, so large ints do not overflow.
			return galsaro * GALSARO_MULTIPLIER;
		}

		public static string RealGalsaroWithFormat(long galsaro)
		{
			return NumberWithFormat(RealGalsaroValue(galsaro));
		}

		public static string RealGalsaroShorthand(long galsaro)
		{
			return Shorthand(RealGalsaroValue(galsaro));
		}

		public static string NumberWithFormat(long value)
		{
			return value.ToString("#,0", CultureInfo.InvariantCulture);
		}

		public static string Shorthand(long value)
		{
			if (value >= 1000000000L)
			{
				return Short(value / 1000000000d) + "B";
			}
			if (value >= 1000000L)
			{
				return Short(value / 1000000d) + "M";
			}
			if (value >= 1000L)
			{
				return Short(value / 1000d) + "K";
			}
			return value.ToString(CultureInfo.InvariantCulture);
		}

		private static string Short(double value)
		{
			// Rounds down to one decimal: 1,250,000 gives 1.25, which shows as 1.2M, and 999,999
			// shows as 999.9K rather than rounding up.
			return (System.Math.Floor(value * 10d) / 10d).ToString("0.#", CultureInfo.InvariantCulture);
		}
	}
}
