// Stands in for the enums and event arguments of DevExpress.XtraGrid.Views.Base / .Views.Grid (focus, cell values, custom draw, styles, filters, menus).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
	public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow }

	/// <summary>
	/// Has only Default and Never, while the DevExpress enum also defines ShowAlways.
	/// </summary>
	public enum ShowFilterPanelMode { Default, Never }

	public enum ScrollVisibility { Never, Auto }

	public class FocusedRowChangedEventArgs : EventArgs
	{
		public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
		{
			PrevFocusedRowHandle = prevFocusedRowHandle;
			FocusedRowHandle = focusedRowHandle;
		}

		public int PrevFocusedRowHandle { get; }
		public int FocusedRowHandle { get; }
	}

	public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

	/// <summary>
	/// Carries no Value, unlike DevExpress, where e.Value holds the new cell value, so a
	/// CellValueChanging handler here cannot see the value about to be written.
	/// </summary>
	public class CellValueChangedEventArgs : EventArgs
	{
		internal CellValueChangedEventArgs(int rowHandle, GridColumn column)
		{
			RowHandle = rowHandle;
			Column = column;
		}

		public int RowHandle { get; }
		public GridColumn Column { get; }
	}

	public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

	public class CustomColumnDataEventArgs : EventArgs
	{
		internal CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object row, object value, bool isGetData)
		{
			Column = column;
			ListSourceRowIndex = listSourceRowIndex;
			Row = row;
			Value = value;
			IsGetData = isGetData;
		}

		public GridColumn Column { get; }
		public int ListSourceRowIndex { get; }
		public object Row { get; }
		public object Value { get; set; }
		public bool IsGetData { get; }
	}

	public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);

	public class CustomColumnDisplayTextEventArgs : EventArgs
	{
		internal CustomColumnDisplayTextEventArgs(GridColumn column, int listSourceRowIndex, object value, string displayText, bool isForGroupRow)
		{
			Column = column;
			ListSourceRowIndex = listSourceRowIndex;
			Value = value;
			DisplayText = displayText;
			IsForGroupRow = isForGroupRow;
		}

		public GridColumn Column { get; }
		public int ListSourceRowIndex { get; }
		public object Value { get; }
		public string DisplayText { get; set; }
		public bool IsForGroupRow { get; }
	}

	public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

	/// <summary>
	/// Unlike the DevExpress class, these arguments have no Value1 and Value2, so a handler must
	/// read both values itself through the two list source row indexes.
	/// </summary>
	public class CustomColumnSortEventArgs : EventArgs
	{
		internal CustomColumnSortEventArgs(GridColumn column, int listSourceRowIndex1, int listSourceRowIndex2)
		{
			Column = column;
			ListSourceRowIndex1 = listSourceRowIndex1;
			ListSourceRowIndex2 = listSourceRowIndex2;
		}

		public GridColumn Column { get; }
		public int ListSourceRowIndex1 { get; }
		public int ListSourceRowIndex2 { get; }
		public int Result { get; set; }
		public bool Handled { get; set; }
	}

	public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);

	public class RowFilterEventArgs : EventArgs
	{
		internal RowFilterEventArgs(int listSourceRow)
		{
			ListSourceRow = listSourceRow;
		}

		public int ListSourceRow { get; }
		public bool Visible { get; set; } = true;
		public bool Handled { get; set; }
	}

	public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);

	public class CustomDrawEventArgs : EventArgs
	{
		internal CustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance)
		{
			Cache = cache;
			Bounds = bounds;
			Appearance = appearance;
		}

		public GraphicsCache Cache { get; }
		public Graphics Graphics => Cache.Graphics;
		public Rectangle Bounds { get; }
		public AppearanceObject Appearance { get; }
		public bool Handled { get; set; }
	}

	public delegate void CustomDrawEventHandler(object sender, CustomDrawEventArgs e);

	public class RowCellCustomDrawEventArgs : CustomDrawEventArgs
	{
		internal RowCellCustomDrawEventArgs(GraphicsCache cache, int rowHandle, GridColumn column, string displayText, Rectangle bounds, AppearanceObject appearance)
			: base(cache, bounds, appearance)
		{
			RowHandle = rowHandle;
			Column = column;
			DisplayText = displayText;
		}

		public int RowHandle { get; }
		public GridColumn Column { get; }
		public string DisplayText { get; set; }
	}

	public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

	public class RowObjectCustomDrawEventArgs : CustomDrawEventArgs
	{
		internal RowObjectCustomDrawEventArgs(GraphicsCache cache, int rowHandle, ObjectPainter painter, ObjectInfoArgs info, AppearanceObject appearance)
			: base(cache, info.Bounds, appearance)
		{
			RowHandle = rowHandle;
			Painter = painter;
			Info = info;
		}

		public int RowHandle { get; }
		public ObjectPainter Painter { get; }
		public ObjectInfoArgs Info { get; }
	}

	public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);
}

namespace DevExpress.Utils.Drawing
{
	/// <summary>What a painter draws: bounds, graphics cache and appearance.</summary>
	public class ObjectInfoArgs
	{
		public GraphicsCache Cache { get; set; }
		public Rectangle Bounds { get; set; }
		public AppearanceObject Appearance { get; set; }
	}

	/// <summary>Draws the default look of an element.</summary>
	public class ObjectPainter
	{
		public virtual void DrawObject(ObjectInfoArgs e)
		{
			e.Appearance?.DrawBackground(e.Cache, e.Bounds);
		}
	}
}

namespace DevExpress.XtraGrid.Views.Grid
{
	public enum DrawFocusRectStyle { None, CellFocus, RowFocus }

	public enum GroupDrawMode { Default, Office }

	/// <summary>
	/// DevExpress also has Top, so here the new item row can only sit below the data rows.
	/// </summary>
	public enum NewItemRowPosition { None, Bottom }

	public enum RowVisibleState { Visible, Partially, Hidden }

	[Flags]
	public enum ScrollStyleFlags { None = 0, LiveVertScroll = 1 }

	public class CustomRowCellEditEventArgs : EventArgs
	{
		internal CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem repositoryItem)
		{
			RowHandle = rowHandle;
			Column = column;
			RepositoryItem = repositoryItem;
		}

		public int RowHandle { get; }
		public GridColumn Column { get; }
		public RepositoryItem RepositoryItem { get; set; }
	}

	public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);

	public class RowCellStyleEventArgs : EventArgs
	{
		internal RowCellStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance)
		{
			RowHandle = rowHandle;
			Column = column;
			Appearance = appearance;
		}

		public int RowHandle { get; }
		public GridColumn Column { get; }
		public AppearanceObject Appearance { get; }
	}

	public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

	public class RowStyleEventArgs : EventArgs
	{
		internal RowStyleEventArgs(int rowHandle, AppearanceObject appearance)
		{
			RowHandle = rowHandle;
			Appearance = appearance;
		}

		public int RowHandle { get; }
		public AppearanceObject Appearance { get; }
		public bool HighPriority { get; set; }
	}

	public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

	/// <summary>
	/// Only the mouse data is copied, whereas DevExpress also supplies RowHandle and Column, so a
	/// handler here has to find the cell with CalcHitInfo.
	/// </summary>
	public class RowCellClickEventArgs : MouseEventArgs
	{
		internal RowCellClickEventArgs(MouseEventArgs e)
			: base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
		{
		}
	}

	public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);

	public class RowIndicatorCustomDrawEventArgs : Base.RowObjectCustomDrawEventArgs
	{
		internal RowIndicatorCustomDrawEventArgs(GraphicsCache cache, int rowHandle, ObjectPainter painter, ObjectInfoArgs info, AppearanceObject appearance)
			: base(cache, rowHandle, painter, info, appearance)
		{
		}
	}

	public delegate void RowIndicatorCustomDrawEventHandler(object sender, RowIndicatorCustomDrawEventArgs e);

	public class PopupMenuShowingEventArgs : EventArgs
	{
		internal PopupMenuShowingEventArgs(GridViewMenu menu, GridHitInfo hitInfo)
		{
			Menu = menu;
			HitInfo = hitInfo;
		}

		public GridViewMenu Menu { get; set; }
		public GridHitInfo HitInfo { get; }
	}

	public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
}
