/*
 * Exposes the same underscore-prefixed time period column names as properties, along with two
 * store-kind keys. GetDisplayName resolves a label in two steps: it first tries the
 * underscore-stripped lookup in TimePeriodColumnNames, and if that gives nothing, it looks up the
 * full name in the resources.
 */
using System;
using System.Text;
using System.Globalization;
using qualelia.HD.Common.Utils;
using qualelia.Logging;
using qualelia.HD.Common.Properties;

namespace qualelia.HD.Common
{
    public static class TimePeriodResources
    {
        public static string Id => "_Id";
        public static string StartTime => "_StartTime";
        public static string EndTime => "_EndTime";
		public static string StartTicks => "_StartTicks";
		public static string EndTicks => "_EndTicks";
		public static string StartTrigger => "_StartTrigger";
		public static string StopTrigger => "_StopTrigger";
		public static string Comment => "_Comment";
		public static string MetaId => "_MetaIdVersion";
		public static string Name => "_Name";
        public static string AutoClosed => "_AutoClosed";
        public static string DataMissing => "_DataMissing";

        /// <summary>
        /// These keys have no leading underscore, so the first lookup in GetDisplayName returns ""
        /// and only the full-name fallback can find their labels.
        /// </summary>
        public const string HdStore = "HdStore";
        public const string TimePeriodStore = "TpStore";

        /// <summary>
        /// returns display names for time period columns
        /// </summary>
        /// <param name="columnName">column name corresponding to internal db table.</param>
        /// <param name="culture"></param>
        public static string GetDisplayName(string columnName, CultureInfo culture = null)
        {
            var name = TimePeriodColumnNames.GetDisplayName(columnName, culture);
            // A null or empty result from the first lookup falls through to the second lookup.
            if (!string.IsNullOrEmpty(name)) return name;
            try
            {
                // The key is the unchanged column name, for example "TpStore", and the call
                // returns null if no resource has that name.
                return Resources.ResourceManager.GetString(columnName, culture);
            }
            catch (Exception e)
            {
                // As in the first lookup, the error is logged and the method returns "".
                qualeliaLogger.Log(e);
            }
            return "";
        }
    }
}
