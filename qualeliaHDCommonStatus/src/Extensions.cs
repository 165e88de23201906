using System;
using System.Globalization;

namespace qualelia.HD.Common.Status
{
    /// <summary>
    /// Time texts of the OPC log and session views.
    /// </summary>
    internal static class Extensions
    {
        /// <summary>
        /// ISO 8601 with milliseconds and the offset of the value's kind, e.g.
        /// "2024-03-01T14:05:09.250+01:00".
        /// </summary>
        public static string ToIsoString(this DateTime time)
        {
            return time.ToString("yyyy-MM-dd'T'HH:mm:ss.fffK", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Date and time as the user's culture writes them, optionally with milliseconds.
        /// </summary>
        public static string ToGuiString(this DateTime time, bool milliseconds)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            if (milliseconds)
                return time.ToString(culture.DateTimeFormat.ShortDatePattern + " HH:mm:ss.fff", culture);
            return time.ToString("G", culture);
        }
    }
}
