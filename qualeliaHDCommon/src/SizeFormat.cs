using System.Globalization;

namespace qualelia.HD.Common
{
	public static class SizeFormat
	{
		private static readonly string[] units = { "B", "KB", "MB", "GB", "TB", "PB" };

		/// <summary>
		/// A byte count in the largest unit (base 1024) that keeps the value at 1 or more, e.g.
		/// 1536 gives "1.5 KB" and 500 gives "500 B".
		/// </summary>
		public static string FormatAsSize(this long bytes)
		{
			double value = bytes;
			int unit = 0;
			while (System.Math.Abs(value) >= 1024 && unit < units.Length - 1)
			{
				value /= 1024;
				unit++;
			}
			return value.ToString(unit == 0 ? "0" : "0.##", CultureInfo.CurrentCulture) + " " + units[unit];
		}
	}
}
