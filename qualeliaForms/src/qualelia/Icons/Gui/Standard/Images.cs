/*
 * All thirteen methods pass only their size to Blank.Image, which keeps the default mode None.
 * Each one returns a new transparent square bitmap of exactly that many pixels, with no DPI
 * scaling.
 */
using System.Drawing;

namespace qualelia.Icons.Gui.Standard
{
	/// <summary>
	/// The images of this icon set, each of the given edge length in pixels (blank placeholders).
	/// </summary>
	public static class Images
	{
		public static Image Copy(int size) => Blank.Image(size);
		public static Image Delete(int size) => Blank.Image(size);
		public static Image Error(int size) => Blank.Image(size);
		public static Image Export(int size) => Blank.Image(size);
		public static Image HdDataStoreConfiguration(int size) => Blank.Image(size);
		public static Image Import(int size) => Blank.Image(size);
		public static Image Info(int size) => Blank.Image(size);
		public static Image Plus(int size) => Blank.Image(size);
		public static Image Refresh(int size) => Blank.Image(size);
		public static Image Save(int size) => Blank.Image(size);
		public static Image Settings(int size) => Blank.Image(size);
		public static Image Visible(int size) => Blank.Image(size);
		/// <summary>
		/// A size of zero or less makes the Bitmap constructor throw ArgumentException.
		/// </summary>
		public static Image Warning(int size) => Blank.Image(size);
	}
}
