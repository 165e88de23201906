// Stands in for DevExpress.XtraLayout (LayoutControl, groups and items): a panel that places each item's control in the item's area, stretched with the panel.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraLayout.Utils
{
	public struct Padding
	{
		public Padding(int left, int right, int top, int bottom)
		{
			Left = left;
			Right = right;
			Top = top;
			Bottom = bottom;
		}

		public int Left { get; set; }
		public int Right { get; set; }
		public int Top { get; set; }
		public int Bottom { get; set; }
	}
}

namespace DevExpress.XtraLayout
{
	public class BaseLayoutItem : ISupportInitialize
	{
		internal LayoutControl Owner;

		public string Name { get; set; }
		public bool TextVisible { get; set; } = true;
		public Size TextSize { get; set; }
		public Point Location { get; set; }
		public Size Size { get; set; }
		public Utils.Padding Padding { get; set; } = new Utils.Padding(5, 5, 5, 5);

		public void BeginInit() => Owner?.SuspendLayout();

		public void EndInit() => Owner?.ResumeLayout(true);
	}

	public class LayoutControlItem : BaseLayoutItem
	{
		public Control Control { get; set; }
	}

	public class LayoutItemImageOptions
	{
		public Image Image { get; set; }
	}

	public class LayoutControlGroup : BaseLayoutItem
	{
		public LayoutGroupItemCollection Items { get; } = new LayoutGroupItemCollection();
		public bool GroupBordersVisible { get; set; } = true;
		public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
		public LayoutItemImageOptions CaptionImageOptions { get; } = new LayoutItemImageOptions();
		public Image CaptionImage { get => CaptionImageOptions.Image; set => CaptionImageOptions.Image = value; }
	}

	public class LayoutGroupItemCollection : Collection<BaseLayoutItem>
	{
		public void AddRange(BaseLayoutItem[] items)
		{
			foreach (var item in items)
				Add(item);
		}
	}

	/// <summary>Places the controls of Root's items: each item's area (minus its padding) scaled from Root's size to the panel's.</summary>
	public class LayoutControl : Panel, ISupportInitialize
	{
		private LayoutControlGroup root;

		public bool AllowCustomization { get; set; } = true;

		public LayoutControlGroup Root
		{
			get => root;
			set
			{
				root = value;
				root.Owner = this;
			}
		}

		public void BeginInit() => SuspendLayout();

		public void EndInit() => ResumeLayout(true);

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			if (Root == null)
				return;
			Size designed = Root.Size.IsEmpty ? ClientSize : Root.Size;
			double sx = designed.Width > 0 ? (double)ClientSize.Width / designed.Width : 1, sy = designed.Height > 0 ? (double)ClientSize.Height / designed.Height : 1;
			// Only LayoutControlItems placed directly in Root are positioned. Items inside nested
			// groups and item captions are not laid out or drawn. Each area is stretched in
			// proportion to the panel: with Root 400x300 and a panel of 800x300, an item at
			// (10,20) sized 100x30 gets the area (20,20,200,30), and its control gets
			// (25,25,190,20). DevExpress instead lays out the whole item tree with size
			// constraints and draws the item text.
			foreach (var item in Root.Items.OfType<LayoutControlItem>().Where(i => i.Control != null))
			{
				var area = new Rectangle((int)(item.Location.X * sx), (int)(item.Location.Y * sy), (int)(item.Size.Width * sx), (int)(item.Size.Height * sy));
				var p = item.Padding;
				item.Control.Bounds = new Rectangle(area.X + p.Left, area.Y + p.Top, Math.Max(0, area.Width - p.Left - p.Right), Math.Max(0, area.Height - p.Top - p.Bottom));
			}
		}
	}
}
