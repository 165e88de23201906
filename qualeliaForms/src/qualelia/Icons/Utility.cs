using System.Drawing;
using System.Globalization;

namespace qualelia.Icons
{
	public static class Utility
	{
		/// <summary>
		/// The flag shown beside a language of the given width in pixels (a blank placeholder).
		/// </summary>
		public static Image GetLanguageFlag(CultureInfo culture, int width)
		{
			return Blank.Image(width);
		}
	}
}
