// Stands in for DevExpress.XtraGrid.Views.Grid.ViewInfo, .XtraGrid.Drawing and .XtraGrid.Menu (hit tests, row and cell geometry, group row painter, popup menu).
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
	/// <summary>
	/// GridHitTest has only these six values in this stub. The DevExpress enum has many more, such
	/// as GroupPanel, GroupRow, RowEdge and Footer, so hits on those parts cannot be told apart
	/// here.
	/// </summary>
	public enum GridHitTest { None, Column, RowIndicator, RowCell, Row, EmptyRow }

	/// <summary>What lies under a point of the grid control.</summary>
	public class GridHitInfo
	{
		internal GridView View { get; set; }
		public Point HitPoint { get; internal set; }
		public GridHitTest HitTest { get; internal set; }
		public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
		public GridColumn Column { get; internal set; }
		public bool InRow => HitTest == GridHitTest.RowCell || HitTest == GridHitTest.Row || HitTest == GridHitTest.RowIndicator;
		public bool InRowCell => HitTest == GridHitTest.RowCell;
		public bool IsValid => View != null && HitTest != GridHitTest.None;

		public override string ToString() => HitTest + " " + RowHandle + " " + Column?.FieldName;
	}

	public class GridRowInfo : ObjectInfoArgs
	{
	}

	public class GridGroupRowInfo : GridRowInfo
	{
		public string GroupText { get; internal set; }
		public Rectangle ButtonBounds { get; internal set; }
	}

	public class GridCellInfo
	{
		public Rectangle Bounds { get; internal set; }
		public DevExpress.XtraEditors.Repository.RepositoryItem Editor { get; internal set; }
	}

	/// <summary>Geometry of the rows and cells shown by a view.</summary>
	public class GridViewInfo
	{
		private readonly GridView view;

		internal GridViewInfo(GridView view)
		{
			this.view = view;
		}

		public GridRowInfo GetGridRowInfo(int rowHandle) => view.GetRowInfo(rowHandle);

		public GridCellInfo GetGridCellInfo(int rowHandle, GridColumn column) => view.GetCellInfo(rowHandle, column);

		public GridCellInfo GetGridCellInfo(GridHitInfo hitInfo) => view.GetCellInfo(hitInfo.RowHandle, hitInfo.Column);
	}
}

namespace DevExpress.XtraGrid.Drawing
{
	public class GridElementsPainter
	{
		public OpenCloseButtonPainter OpenCloseButton { get; } = new OpenCloseButtonPainter();
	}

	/// <summary>Paints a group row: background, open/close button and group text.</summary>
	public class GridGroupRowPainter : ObjectPainter
	{
		public GridElementsPainter ElementsPainter { get; } = new GridElementsPainter();

		internal void DrawObject(GridGroupRowInfo info, AppearanceObject appearance, bool expanded, bool showButton)
		{
			appearance.DrawBackground(info.Cache, info.Bounds);
			if (showButton)
				ElementsPainter.OpenCloseButton.DrawObject(new OpenCloseButtonInfoArgs(info.Cache, info.ButtonBounds, expanded, appearance, ObjectState.Normal));
			var text = new Rectangle(info.ButtonBounds.Right + 4, info.Bounds.Y, info.Bounds.Right - info.ButtonBounds.Right - 4, info.Bounds.Height);
			var font = new Font(appearance.Font, FontStyle.Bold);
			TextRenderer.DrawText(info.Cache.Graphics, info.GroupText, font, text, appearance.ForeColorOr(SystemColors.ControlText), TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
			font.Dispose();
		}
	}
}

namespace DevExpress.XtraGrid.Menu
{
	/// <summary>Popup menu of a grid view, shown as a ContextMenuStrip over the grid control.</summary>
	public class GridViewMenu
	{
		public GridViewMenu(GridView view)
		{
			View = view;
		}

		private GridView View { get; set; }

		public List<DXMenuItem> Items { get; } = new List<DXMenuItem>();

		public void Init(GridView view)
		{
			View = view;
		}

		/// <summary>Shows the items at <paramref name="pt"/> in grid control coordinates.</summary>
		public void Show(Point pt)
		{
			var control = View?.GridControl;
			if (control == null || Items.Count == 0)
				return;
			// This stub builds a Windows Forms ContextMenuStrip from the items and disposes it
			// after it closes. DevExpress shows the grid menu as its own DevExpress popup menu
			// instead.
			var strip = new ContextMenuStrip();
			foreach (var item in Items)
				strip.Items.Add(item.CreateToolStripItem());
			strip.Closed += (s, e) => control.BeginInvoke(new System.Action(strip.Dispose));
			strip.Show(control, pt);
		}
	}
}
