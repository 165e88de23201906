/*
 * Provides the fixed internal column names of a time period table, each starting with an
 * underscore, plus a prefix for columns taken from dco's. GetDisplayName turns one of these names
 * into a localized label by dropping the underscore and looking up the rest in the project
 * resources.
 */
using System;
using System.Globalization;
using System.Resources;
using qualelia.HD.Common.Utils;
using qualelia.Logging;

namespace qualelia.HD.Common
{
    public static class TimePeriodColumnNames
    {
        public const string Id = "_Id";
        public const string StartTime = "_StartTime";
        public const string EndTime = "_EndTime";
        public const string StartTicks = "_StartTicks";
        public const string EndTicks = "_EndTicks";
        public const string StartTrigger = "_StartTrigger";
        public const string StopTrigger = "_StopTrigger";
        public const string Comment = "_Comment";
        public const string MetaId = "_MetaIdVersion";
        public const string Name = "_Name";
        public const string AutoClosed = "_AutoClosed";
        public const string DataMissing = "_DataMissing";

        /// <summary>
        /// prefix of columns from dco's
        /// </summary>
        public const string DcoPrefix = "dco_";

        public static string GetDisplayName(string columnName, string locale)
        {
            // The locale string is first turned into a CultureInfo by ResourceHelper, and the work
            // is then passed to the CultureInfo overload.
            return GetDisplayName(columnName, ResourceHelper.GetCultureInfo(locale));
        }

        /// <summary>
        /// returns display names for time period columns
        /// </summary>
        public static string GetDisplayName(string columnName, CultureInfo culture = null)
        {
            // Names without the leading underscore, such as "dco_" columns, get an empty label; a
            // null name throws here because this check runs before the try block.
            if (!columnName.StartsWith("_")) return "";
            try
            {
                // For example, "_StartTime" becomes the resource key "StartTime".
                string resourceName = columnName.Substring(1);
                // If the culture is null, ResourceManager uses the current UI culture; if the key
                // is missing, it returns null rather than "".
                return Properties.Resources.ResourceManager.GetString(resourceName, culture);
            }
            catch (Exception e)
            {
                // Lookup errors are logged and not rethrown, so callers get "" instead of an
                // exception.
                qualeliaLogger.Log(e);
            }
            return "";
        }
    }
}
