// Stand-in for Crownwood.DotNetMagic.Controls.TabControl/TabPage: a WinForms tab control raising SelectionChanged with the old and new page.
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;

namespace Crownwood.DotNetMagic.Controls
{
	public delegate void SelectTabHandler(TabControl sender, TabPage oldPage, TabPage newPage);

	public enum VisualAppearance
	{
		MultiDocument,
		MultiBox
	}

	public class TabControl : System.Windows.Forms.TabControl
	{
		private TabPage current;

		public event SelectTabHandler SelectionChanged;

		/// <summary>
		/// Appearance, Style and the flags down to MultilineSelectedAtBottom are only stored here
		/// and nothing reads them, so they show no close button or arrows and change no other part
		/// of the look, unlike DotNetMagic, whose tab control draws itself by these settings.
		/// </summary>
		public new VisualAppearance Appearance { get; set; }
		public VisualStyle Style { get; set; }
		public bool AllowCtrlTab { get; set; }
		public bool AllowDragReorder { get; set; }
		public bool MediaPlayerDockSides { get; set; }
		public bool OfficeDockSides { get; set; }
		public bool OfficePixelBorder { get; set; }
		public bool ShowArrows { get; set; }
		public bool ShowClose { get; set; }
		public bool ShowDropSelect { get; set; }
		public bool MultilineFullWidth { get; set; }
		public bool MultilineSelectedAtBottom { get; set; }

		public bool TextTips
		{
			get { return ShowToolTips; }
			set { ShowToolTips = value; }
		}

		public new TabPage SelectedTab
		{
			get { return base.SelectedTab as TabPage; }
			set { base.SelectedTab = value; }
		}

		protected override void OnSelectedIndexChanged(System.EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			TabPage old = current;
			current = SelectedTab;
			if (old != current)
				SelectionChanged?.Invoke(this, old, current);
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control is TabPage page)
				ShowImage(page);
			if (current == null)
				current = SelectedTab;
		}

		// A page's image is shown through the control's image list.
		internal void ShowImage(TabPage page)
		{
			if (page.Image == null)
				return;
			if (ImageList == null)
				ImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
			ImageList.Images.Add(page.Image);
			page.ImageIndex = ImageList.Images.Count - 1;
		}
	}

	public class TabPage : System.Windows.Forms.TabPage
	{
		private Image image;
		private Control control;

		public Color SelectBackColor { get; set; }
		public Color SelectTextColor { get; set; }
		public Color SelectTextBackColor { get; set; }
		public Color InactiveBackColor { get; set; }
		public Color InactiveTextColor { get; set; }
		public Color InactiveTextBackColor { get; set; }

		public Image Image
		{
			get { return image; }
			set
			{
				image = value;
				(Parent as TabControl)?.ShowImage(this);
			}
		}

		// The one control the page shows, filling it.
		public Control Control
		{
			get { return control; }
			set
			{
				if (control != null)
					Controls.Remove(control);
				control = value;
				if (value != null)
				{
					value.Dock = DockStyle.Fill;
					Controls.Add(value);
				}
			}
		}

		public bool Selected
		{
			get { return Parent is TabControl tc && tc.SelectedTab == this; }
			set
			{
				if (value && Parent is TabControl tc)
					tc.SelectedTab = this;
			}
		}
	}
}
