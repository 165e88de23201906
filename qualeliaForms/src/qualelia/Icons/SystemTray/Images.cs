using System.Drawing;

namespace qualelia.Icons.SystemTray
{
	/// <summary>
	/// The images of this icon set, each of the given edge length in pixels (blank placeholders).
	/// </summary>
	public static class Images
	{
		public static Image QualeliaHdserverBorder1px(int size) => Blank.Image(size);
		public static Image QualeliaLogoInstallerBorder1px(int size) => Blank.Image(size);
		public static Image QualeliaPdaBorder1px(int size) => Blank.Image(size);
	}
}
