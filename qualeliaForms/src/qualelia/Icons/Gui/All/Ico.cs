/*
 * Every method returns what Blank.Icon makes, so all fifteen icons look the same: a fully
 * transparent 32 by 32 icon built from a fresh bitmap.
 */
using System.Drawing;

namespace qualelia.Icons.Gui.All
{
	/// <summary>
	/// The window icons of this icon set (blank placeholders).
	/// </summary>
	public static class Ico
	{
		/// <summary>
		/// Each call builds a new Icon object, so two calls never share an instance, and a caller
		/// that wants to reuse one must keep it itself.
		/// </summary>
		public static Icon Certificate() => Blank.Icon();
		public static Icon CircleInfoBlueFilledWhite() => Blank.Icon();
		public static Icon DatabaseAdd() => Blank.Icon();
		public static Icon DatabaseAttachment() => Blank.Icon();
		public static Icon DatabaseNew() => Blank.Icon();
		public static Icon DatabaseRefresh() => Blank.Icon();
		public static Icon DatastoreOutlineOrangeArrowOut() => Blank.Icon();
		public static Icon Edit() => Blank.Icon();
		public static Icon Mail() => Blank.Icon();
		public static Icon Opcua() => Blank.Icon();
		public static Icon PlusGreen() => Blank.Icon();
		public static Icon Refresh() => Blank.Icon();
		public static Icon ScheduleCalendarDate() => Blank.Icon();
		public static Icon ShieldGreenOk() => Blank.Icon();
		public static Icon UserPersonGroup() => Blank.Icon();
	}
}
