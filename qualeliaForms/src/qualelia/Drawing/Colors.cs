using System.Drawing;

namespace qualelia.Drawing
{
	/// <summary>
	/// The product's colour palette.
	/// </summary>
	public static class Colors
	{
		public static Color GreyLight(int alpha)
		{
			return Color.FromArgb(alpha, 0xE0, 0xE0, 0xE0);
		}
	}
}
