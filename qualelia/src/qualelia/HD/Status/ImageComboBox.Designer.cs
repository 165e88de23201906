using System.Windows.Forms;

namespace qualelia.HD.Status
{
	partial class ImageComboBox : ComboBox
	{
		#region CUSTOM CODE

		private System.Drawing.SolidBrush _sb;

		private System.Drawing.Font _boldFont;

		#endregion
	}
}
