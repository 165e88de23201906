using System;
using System.Globalization;

namespace qualelia.HD.Common
{
	public static class Extensions
	{
		/// <summary>
		/// ISO 8601 text of the time, with its offset (round-trip format).
		/// </summary>
		public static string ToIsoString(this DateTime time)
		{
			return time.ToString("o", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The time as the user's culture shows date and time, with milliseconds when asked for.
		/// </summary>
		public static string ToGuiString(this DateTime time, bool milliseconds)
		{
			DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;
			string timePattern = milliseconds ? format.LongTimePattern.Replace("ss", "ss.fff") : format.LongTimePattern;
			return time.ToString(format.ShortDatePattern + " " + timePattern, CultureInfo.CurrentCulture);
		}
	}
}
