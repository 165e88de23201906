/*
 * Each method passes its edge length to Blank.Image and returns the new square bitmap it makes,
 * which starts fully transparent; the method name does not change the picture. Sizes are in pixels
 * as given, except for the two grid methods that pass a scaling mode on. Each call returns a
 * separate Image that the caller owns.
 */
using System.Drawing;

namespace qualelia.Icons.Gui.All
{
	/// <summary>
	/// The images of this icon set, each of the given edge length in pixels (blank placeholders).
	/// </summary>
	public static class Images
	{
		/// <summary>
		/// With the default mode None the size is used unchanged, so AttachmentAdd(16) gives a 16
		/// by 16 bitmap; a size of zero or less makes the Bitmap constructor throw
		/// ArgumentException.
		/// </summary>
		public static Image AttachmentAdd(int size) => Blank.Image(size);
		public static Image Certificate(int size) => Blank.Image(size);
		public static Image CertificateMultiple(int size) => Blank.Image(size);
		public static Image CertificateNew(int size) => Blank.Image(size);
		public static Image CertificateRemove(int size) => Blank.Image(size);
		public static Image CheckmarkGreen(int size) => Blank.Image(size);
		public static Image CircleCheckFilledGreen(int size) => Blank.Image(size);
		public static Image CircleCrossFilledRed(int size) => Blank.Image(size);
		public static Image CircleInfoBlueFilledWhite(int size) => Blank.Image(size);
		public static Image CircleQuestionFilledBlue(int size) => Blank.Image(size);
		public static Image CircleWarningFilledRed(int size) => Blank.Image(size);
		public static Image Copy(int size) => Blank.Image(size);
		public static Image CrossRed(int size) => Blank.Image(size);
		public static Image Database(int size) => Blank.Image(size);
		public static Image DatabaseAdd(int size) => Blank.Image(size);
		public static Image DatabaseAttachment(int size) => Blank.Image(size);
		public static Image DatabaseNew(int size) => Blank.Image(size);
		public static Image DatabaseRefresh(int size) => Blank.Image(size);
		public static Image DatastoreOutlineOrangeArrowOut(int size) => Blank.Image(size);
		public static Image Delete(int size) => Blank.Image(size);
		public static Image Edit(int size) => Blank.Image(size);
		public static Image FileDat(int size) => Blank.Image(size);
		public static Image FileDocumentOutline(int size) => Blank.Image(size);
		public static Image FileDocumentOutlineEmpty(int size) => Blank.Image(size);
		public static Image FlashOutline(int size) => Blank.Image(size);
		public static Image FolderClosed(int size) => Blank.Image(size);
		public static Image FolderOpen(int size) => Blank.Image(size);
		public static Image FolderOpenTest(int size) => Blank.Image(size);
		/// <summary>
		/// Only this method and the next forward a scaling mode. With Scaled, Blank.Image
		/// multiplies the size by the screen's horizontal DPI over 96 and rounds: size 16 at 144
		/// DPI gives 16 * 1.5 = 24 pixels, and at 120 DPI gives 20.
		/// </summary>
		public static Image GridRasterRemove(int size, Gui.Standard.QualeliaIconsScalingModes mode) => Blank.Image(size, mode);
		/// <summary>
		/// Takes the same size and mode as GridRasterRemove, so both images come out the same size
		/// on a given screen.
		/// </summary>
		public static Image GridRasterRemoveSelection(int size, Gui.Standard.QualeliaIconsScalingModes mode) => Blank.Image(size, mode);
		public static Image KeyFilledOrange(int size) => Blank.Image(size);
		public static Image LockClosedOrange(int size) => Blank.Image(size);
		public static Image Mail(int size) => Blank.Image(size);
		public static Image MailMultiple(int size) => Blank.Image(size);
		public static Image Opcua(int size) => Blank.Image(size);
		public static Image PauseRegular(int size) => Blank.Image(size);
		public static Image Placeholder(int size) => Blank.Image(size);
		public static Image Plus(int size) => Blank.Image(size);
		public static Image PlusGreen(int size) => Blank.Image(size);
		public static Image Report(int size) => Blank.Image(size);
		public static Image RetrieveFromDatabase(int size) => Blank.Image(size);
		public static Image ScheduleCalendarDate(int size) => Blank.Image(size);
		public static Image ServerHd(int size) => Blank.Image(size);
		public static Image SettingsGearsGray(int size) => Blank.Image(size);
		public static Image ShieldGreenOk(int size) => Blank.Image(size);
		public static Image ShieldRedWrong(int size) => Blank.Image(size);
		public static Image ShieldTrust(int size) => Blank.Image(size);
		public static Image Snmp(int size) => Blank.Image(size);
		public static Image StarOrange(int size) => Blank.Image(size);
		public static Image StartPlayFilledGreen(int size) => Blank.Image(size);
		/// <summary>
		/// Showing the image in several places takes one call per place, and each call gives its
		/// own object, so disposing one leaves the others usable.
		/// </summary>
		public static Image Table(int size) => Blank.Image(size);
		public static Image TagBlueOutline(int size) => Blank.Image(size);
		public static Image ToolboxService(int size) => Blank.Image(size);
		public static Image UserPersonGroup(int size) => Blank.Image(size);
		public static Image UserPersonGroupBlue(int size) => Blank.Image(size);
		public static Image UserPersonSingle(int size) => Blank.Image(size);
		public static Image UserPersonSingleAdd(int size) => Blank.Image(size);
		public static Image UserPersonSingleBlue(int size) => Blank.Image(size);
		public static Image UserPersonSingleBlueAdd(int size) => Blank.Image(size);
		public static Image UserPersonSingleBlueDelete(int size) => Blank.Image(size);
		public static Image UserPersonSingleBoxedFilledBlue(int size) => Blank.Image(size);
		public static Image UserPersonSingleDelete(int size) => Blank.Image(size);
		public static Image UserPersonSingleGray(int size) => Blank.Image(size);
		public static Image WarningYellowFilled(int size) => Blank.Image(size);
		/// <summary>
		/// Like the rest, this method uses nothing but its size, and the image it returns has Width
		/// and Height both equal to that size.
		/// </summary>
		public static Image WorldGlobe(int size) => Blank.Image(size);
	}
}
