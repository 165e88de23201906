// Stands in for DevExpress.XtraGrid.Columns (GridColumn, its options, sort infos) and the XtraGrid summary items.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
	public enum ColumnSortMode { Default, Value, DisplayText, Custom }

	public class GridSummaryItem
	{
		internal GridSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
		{
			SummaryType = summaryType;
			FieldName = fieldName;
			DisplayFormat = displayFormat;
		}

		/// <summary>
		/// SummaryType and DisplayFormat are internal and read-only in this stub, unlike
		/// DevExpress, where both are public and settable.
		/// </summary>
		internal SummaryItemType SummaryType { get; }
		public string FieldName { get; set; }
		internal string DisplayFormat { get; }
	}

	public class GridColumnSummaryItem : GridSummaryItem
	{
		public GridColumnSummaryItem(SummaryItemType summaryType)
			: this(summaryType, null, null)
		{
		}

		public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
			: base(summaryType, fieldName, displayFormat)
		{
		}
	}

	public class GridColumnSummaryItemCollection : Collection<GridSummaryItem>
	{
		private readonly Columns.GridColumn column;

		internal GridColumnSummaryItemCollection(Columns.GridColumn column)
		{
			this.column = column;
		}

		public void AddRange(GridSummaryItem[] items)
		{
			foreach (var item in items)
				Add(item);
		}

		protected override void InsertItem(int index, GridSummaryItem item)
		{
			if (string.IsNullOrEmpty(item.FieldName))
				item.FieldName = column.FieldName;
			base.InsertItem(index, item);
		}
	}
}

namespace DevExpress.XtraGrid.Columns
{
	/// <summary>
	/// Only three conditions exist in this stub, unlike DevExpress, which also has Like, Contains,
	/// BeginsWith and others.
	/// </summary>
	public enum AutoFilterCondition { Default, Equals, DoesNotEqual }

	public class OptionsColumn
	{
		public bool AllowEdit { get; set; } = true;
		public bool AllowFocus { get; set; } = true;
		public DefaultBoolean AllowGroup { get; set; } = DefaultBoolean.Default;
		public bool AllowMove { get; set; } = true;
		public bool AllowSize { get; set; } = true;
		public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
		public bool FixedWidth { get; set; }
		public bool ReadOnly { get; set; }
		public bool ShowCaption { get; set; } = true;
	}

	public class OptionsColumnFilter
	{
		public bool AllowFilter { get; set; } = true;
	}

	/// <summary>One column of a grid view: the field it shows, its caption, place, width, editor and sorting.</summary>
	public class GridColumn : Component
	{
		private string fieldName = "", caption;
		private bool visible = true;
		private int visibleIndex = -1, width = 75;
		private ColumnSortOrder sortOrder;

		public GridColumn()
		{
			Summary = new GridColumnSummaryItemCollection(this);
		}

		/// <summary>The view whose Columns hold this column.</summary>
		internal GridView View { get; set; }

		public string Name { get; set; }
		public string ToolTip { get; set; }
		public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
		public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
		public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
		public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
		public FormatInfo DisplayFormat { get; } = new FormatInfo();
		public ColumnSortMode SortMode { get; set; }
		public ShowButtonModeEnum ShowButtonMode { get; set; }
		public UnboundColumnType UnboundType { get; set; }
		public Type UnboundDataType { get; set; }
		public int MinWidth { get; set; } = 20;
		public int MaxWidth { get; set; }
		public GridColumnSummaryItemCollection Summary { get; }

		private RepositoryItem columnEdit;

		public RepositoryItem ColumnEdit
		{
			get => columnEdit;
			set
			{
				columnEdit = value;
				Changed();
			}
		}

		public string FieldName
		{
			get => fieldName;
			set
			{
				fieldName = value ?? "";
				Changed();
			}
		}

		public string Caption
		{
			get => caption ?? SplitName(fieldName);
			set
			{
				caption = value;
				Changed();
			}
		}

		public bool Visible
		{
			get => visible;
			set
			{
				visible = value;
				if (!value)
					visibleIndex = -1;
				Changed();
			}
		}

		/// <summary>Place among the shown columns; -1 hides the column.</summary>
		public int VisibleIndex
		{
			get => visible ? visibleIndex : -1;
			set
			{
				visibleIndex = value;
				visible = value >= 0;
				Changed();
			}
		}

		internal int OrderKey => visibleIndex < 0 ? int.MaxValue : visibleIndex;

		public int Width
		{
			get => width;
			set
			{
				width = Math.Max(value, 1);
				Changed();
			}
		}

		public int AbsoluteIndex => View == null ? -1 : View.Columns.IndexOf(this);

		public ColumnSortOrder SortOrder
		{
			get => sortOrder;
			set
			{
				if (sortOrder == value)
					return;
				sortOrder = value;
				View?.SortInfo.SetColumnOrder(this, value);
			}
		}

		internal void SetSortOrder(ColumnSortOrder order) => sortOrder = order;

		/// <summary>Place among the grouping columns (the first GroupCount sort columns); -1 for none.</summary>
		public int GroupIndex
		{
			get => View?.GroupIndexOf(this) ?? -1;
			set => View?.SetGroupIndex(this, value);
		}


		/// <summary>Sets the width that fits the header and the shown cells.</summary>
		public void BestFit()
		{
			Width = GetBestWidth();
		}

		public int GetBestWidth()
		{
			return View?.CalcBestWidth(this) ?? Width;
		}

		private void Changed() => View?.OnColumnChanged(this);

		private static string SplitName(string name)
		{
			if (string.IsNullOrEmpty(name))
				return "";
			var sb = new System.Text.StringBuilder();
			for (int i = 0; i < name.Length; i++)
			{
				if (i > 0 && char.IsUpper(name[i]) && !char.IsUpper(name[i - 1]))
					sb.Append(' ');
				sb.Append(name[i]);
			}
			return sb.ToString();
		}

		public override string ToString() => Caption;
	}

	public class GridColumnCollection : Collection<GridColumn>
	{
		private readonly GridView view;

		internal GridColumnCollection(GridView view)
		{
			this.view = view;
		}

		public void AddRange(GridColumn[] columns)
		{
			foreach (var c in columns)
				Add(c);
		}

		public GridColumn ColumnByFieldName(string fieldName) => this.FirstOrDefault(c => c.FieldName == fieldName);

		protected override void InsertItem(int index, GridColumn item)
		{
			base.InsertItem(index, item);
			item.View = view;
			view.OnColumnChanged(item);
		}

		protected override void RemoveItem(int index)
		{
			var item = this[index];
			base.RemoveItem(index);
			item.View = null;
			view.SortInfo.Remove(item);
			view.OnColumnChanged(item);
		}

		protected override void ClearItems()
		{
			foreach (var c in this)
				c.View = null;
			base.ClearItems();
			view.SortInfo.Clear();
			view.OnColumnChanged(null);
		}
	}

	public class GridColumnSortInfo
	{
		public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
		{
			Column = column;
			SortOrder = sortOrder;
		}

		public GridColumn Column { get; }
		public ColumnSortOrder SortOrder { get; set; }
	}

	/// <summary>The columns a view sorts by, in order; the first GroupCount of them also group the rows.</summary>
	public class GridColumnSortInfoCollection : Collection<GridColumnSortInfo>
	{
		private readonly GridView view;

		internal GridColumnSortInfoCollection(GridView view)
		{
			this.view = view;
		}

		public void AddRange(GridColumnSortInfo[] infos)
		{
			foreach (var info in infos)
			{
				Remove(info.Column);
				Items.Add(info);
				info.Column.SetSortOrder(info.SortOrder);
			}
			view.OnDataLayoutChanged();
		}

		internal int IndexOf(GridColumn column)
		{
			for (int i = 0; i < Count; i++)
				if (this[i].Column == column)
					return i;
			return -1;
		}

		internal void Remove(GridColumn column)
		{
			int i = IndexOf(column);
			if (i >= 0)
			{
				column.SetSortOrder(ColumnSortOrder.None);
				Items.RemoveAt(i);
			}
		}

		internal void SetColumnOrder(GridColumn column, ColumnSortOrder order)
		{
			int i = IndexOf(column);
			if (order == ColumnSortOrder.None)
				Remove(column);
			else if (i >= 0)
				this[i].SortOrder = order;
			else
				Items.Add(new GridColumnSortInfo(column, order));
			column.SetSortOrder(order);
			view.OnDataLayoutChanged();
		}

		protected override void ClearItems()
		{
			foreach (var info in this)
				info.Column.SetSortOrder(ColumnSortOrder.None);
			base.ClearItems();
			view.OnDataLayoutChanged();
		}

		protected override void InsertItem(int index, GridColumnSortInfo item)
		{
			Remove(item.Column);
			base.InsertItem(Math.Min(index, Count), item);
			item.Column.SetSortOrder(item.SortOrder);
			view.OnDataLayoutChanged();
		}
	}
}
