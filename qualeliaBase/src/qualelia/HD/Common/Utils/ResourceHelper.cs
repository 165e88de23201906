using System.Globalization;

namespace qualelia.HD.Common.Utils
{
	public static class ResourceHelper
	{
		/// <summary>
		/// The culture named by a locale such as "de-DE" or "en". An empty locale gives the current
		/// UI culture, an unknown one the invariant culture.
		/// </summary>
		public static CultureInfo GetCultureInfo(string locale)
		{
			if (string.IsNullOrEmpty(locale))
				return CultureInfo.CurrentUICulture;
			try
			{
				return CultureInfo.GetCultureInfo(locale);
			}
			catch (CultureNotFoundException)
			{
				return CultureInfo.InvariantCulture;
			}
		}
	}
}
