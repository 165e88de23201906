using System.Drawing;

namespace qualelia.Icons.Gui.Standard
{
	/// <summary>
	/// The window icons of this icon set (blank placeholders).
	/// </summary>
	public static class Ico
	{
		public static Icon Import() => Blank.Icon();
		public static Icon Info() => Blank.Icon();
	}
}
