using System;
using System.Drawing;

namespace qualelia.Icons
{
	/// <summary>
	/// The icon library's pictures are not part of this tree: every image and icon is a blank
	/// (transparent) placeholder of the size asked for.
	/// </summary>
	internal static class Blank
	{
		// Icons are made at the usual window icon size.
		private const int IconSize = 32;

		public static Image Image(int size, Gui.Standard.QualeliaIconsScalingModes mode = Gui.Standard.QualeliaIconsScalingModes.None)
		{
			if (mode == Gui.Standard.QualeliaIconsScalingModes.Scaled)
			{
				using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
					size = (int)Math.Round(size * g.DpiX / 96f);
			}
			return new Bitmap(size, size);
		}

		public static Icon Icon()
		{
			using (var bitmap = new Bitmap(IconSize, IconSize))
				return System.Drawing.Icon.FromHandle(bitmap.GetHicon());
		}
	}
}
