using System.Drawing;

namespace qualelia.Icons.SystemTray
{
	/// <summary>
	/// The window icons of this icon set (blank placeholders).
	/// </summary>
	public static class Ico
	{
		public static Icon QualeliaHdserverDisconnected() => Blank.Icon();
		public static Icon QualeliaHdserverStart() => Blank.Icon();
		public static Icon QualeliaHdserverStop() => Blank.Icon();
	}
}
