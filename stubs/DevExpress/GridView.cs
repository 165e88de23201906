// Stands in for DevExpress.XtraGrid.Views.Base.BaseView and .Views.Grid.GridView: rows of the grid's data source, sorted, filtered and grouped, shown and edited in the grid control's DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
	/// <summary>A view of a grid control; GridView does the work.</summary>
	public abstract class BaseView : Component, ISupportInitialize
	{
		private GridControl gridControl;
		internal int initCount;

		public string Name { get; set; }
		public BorderStyles BorderStyle { get; set; }

		public GridControl GridControl
		{
			get => gridControl;
			set
			{
				if (gridControl == value)
					return;
				gridControl = value;
				if (value != null && !value.ViewCollection.Contains(this))
					value.ViewCollection.Add(this);
			}
		}

		public virtual object DataSource => GridControl?.DataSource;

		protected virtual string ViewName => "BaseView";

		public event EventHandler Click;
		public event EventHandler DoubleClick;
		public event MouseEventHandler MouseMove;

		internal void RaiseClick(EventArgs e) => Click?.Invoke(this, e);
		internal void RaiseDoubleClick(EventArgs e) => DoubleClick?.Invoke(this, e);
		internal void RaiseMouseMove(MouseEventArgs e) => MouseMove?.Invoke(this, e);

		/// <summary>Reads the data source again.</summary>
		public abstract void RefreshData();

		/// <summary>Rebuilds the shown columns and repaints.</summary>
		public abstract void LayoutChanged();

		public virtual void Invalidate()
		{
			GridControl?.Invalidate(true);
		}

		internal abstract void Attach(DataGridView grid);

		internal abstract void Detach(DataGridView grid);

		public void BeginInit()
		{
			initCount++;
		}

		public void EndInit()
		{
			if (initCount > 0 && --initCount == 0)
			{
				LayoutChanged();
				RefreshData();
			}
		}
	}
}

namespace DevExpress.XtraGrid.Views.Grid
{
	public class GridOptionsBehavior
	{
		public bool Editable { get; set; } = true;
		public bool ReadOnly { get; set; }
		public DefaultBoolean AllowAddRows { get; set; }
		public DefaultBoolean AllowDeleteRows { get; set; }
		public bool AutoExpandAllGroups { get; set; }
		public bool AutoPopulateColumns { get; set; } = true;
		public bool AutoSelectAllInEditor { get; set; } = true;
		public bool AutoUpdateTotalSummary { get; set; } = true;
		public EditorShowMode EditorShowMode { get; set; }
		public bool KeepGroupExpandedOnSorting { get; set; } = true;
		public bool SmartVertScrollBar { get; set; } = true;
	}

	public class GridOptionsCustomization
	{
		public bool AllowColumnMoving { get; set; } = true;
		public bool AllowColumnResizing { get; set; } = true;
		public bool AllowFilter { get; set; } = true;
		public bool AllowGroup { get; set; } = true;
		public bool AllowQuickHideColumns { get; set; } = true;
		public bool AllowRowSizing { get; set; }
		public bool AllowSort { get; set; } = true;
	}

	public class GridOptionsDetail
	{
		public bool AllowZoomDetail { get; set; } = true;
		public bool EnableMasterViewMode { get; set; } = true;
		public bool ShowDetailTabs { get; set; } = true;
		public bool SmartDetailExpand { get; set; } = true;
	}

	public class GridOptionsFilter
	{
		public bool AllowColumnMRUFilterList { get; set; } = true;
		public bool AllowFilterEditor { get; set; } = true;
		public bool AllowMRUFilterList { get; set; } = true;
	}

	public class GridOptionsHint
	{
		public bool ShowCellHints { get; set; } = true;
		public bool ShowColumnHeaderHints { get; set; } = true;
	}

	public class GridOptionsMenu
	{
		public bool EnableColumnMenu { get; set; } = true;
		public bool EnableFooterMenu { get; set; } = true;
		public bool EnableGroupPanelMenu { get; set; } = true;
		public bool ShowAutoFilterRowItem { get; set; } = true;
		public bool ShowDateTimeGroupIntervalItems { get; set; } = true;
		public bool ShowGroupSortSummaryItems { get; set; } = true;
	}

	public class GridOptionsNavigation
	{
		public bool AutoFocusNewRow { get; set; }
		public bool AutoMoveRowFocus { get; set; } = true;
		public bool UseTabKey { get; set; } = true;
	}

	public class GridOptionsPrint
	{
		public bool AutoWidth { get; set; } = true;
		public bool ExpandAllGroups { get; set; } = true;
		public bool PrintFooter { get; set; } = true;
		public bool PrintGroupFooter { get; set; } = true;
		public bool PrintHeader { get; set; } = true;
		public bool PrintHorzLines { get; set; } = true;
		public bool PrintVertLines { get; set; } = true;
	}

	public class GridOptionsSelection
	{
		public bool EnableAppearanceFocusedCell { get; set; } = true;
		public bool EnableAppearanceFocusedRow { get; set; } = true;
		public bool EnableAppearanceHideSelection { get; set; } = true;
		public bool MultiSelect { get; set; }
		public bool UseIndicatorForSelection { get; set; } = true;
	}

	/// <summary>
	/// GridView reads only some of these settings, such as ShowIndicator, ShowColumnHeaders, the
	/// line options, ShowFooter, ShowAutoFilterRow, NewItemRowPosition, the even and odd row flags
	/// and ColumnAutoWidth; others, ShowGroupPanel among them, change nothing, while DevExpress
	/// shows a group panel by default.
	/// </summary>
	public class GridOptionsView
	{
		public bool AllowHtmlDrawGroups { get; set; } = true;
		public bool ColumnAutoWidth { get; set; } = true;
		public bool EnableAppearanceEvenRow { get; set; }
		public bool EnableAppearanceOddRow { get; set; }
		public GroupDrawMode GroupDrawMode { get; set; }
		public NewItemRowPosition NewItemRowPosition { get; set; }
		public bool RowAutoHeight { get; set; }
		public bool ShowAutoFilterRow { get; set; }
		public bool ShowBands { get; set; } = true;
		public ShowButtonModeEnum ShowButtonMode { get; set; }
		public bool ShowColumnHeaders { get; set; } = true;
		public bool ShowDetailButtons { get; set; } = true;
		public DefaultBoolean ShowErrorPanel { get; set; }
		public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
		public bool ShowFooter { get; set; }
		public bool ShowGroupExpandCollapseButtons { get; set; } = true;
		public bool ShowGroupPanel { get; set; } = true;
		public DefaultBoolean ShowHorizontalLines { get; set; }
		public bool ShowIndicator { get; set; } = true;
		public DefaultBoolean ShowPreviewRowLines { get; set; }
		public DefaultBoolean ShowVerticalLines { get; set; }
	}

	public class GridViewAppearances
	{
		public AppearanceObject Row { get; } = new AppearanceObject();
		public AppearanceObject EvenRow { get; } = new AppearanceObject();
		public AppearanceObject OddRow { get; } = new AppearanceObject();
		public AppearanceObject FocusedRow { get; } = new AppearanceObject();
		public AppearanceObject FocusedCell { get; } = new AppearanceObject();
		public AppearanceObject SelectedRow { get; } = new AppearanceObject();
		public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
		public AppearanceObject Empty { get; } = new AppearanceObject();
	}

	/// <summary>
	/// Tabular view: reads the rows of the grid control's DataSource (IList, IListSource such as a DataTable,
	/// BindingList ...), filters (CustomRowFilter, ActiveFilterString, auto filter row), sorts (SortInfo,
	/// CustomColumnSort) and groups them, and shows them in the control's DataGridView, painting each cell
	/// itself so the style and custom draw events apply. Data row handles are positions in that order,
	/// group rows have negative handles.
	/// </summary>
	public class GridView : BaseView
	{
		private sealed class GroupRow
		{
			public int Level;
			public GridColumn Column;
			public object Value;
			public string Key;
			public bool Expanded;
			public int DataCount;
			public readonly List<int> Children = new List<int>();
		}

		private DataGridView grid;
		private IList list;
		private IBindingList boundList;
		private PropertyDescriptorCollection properties;
		private readonly Dictionary<string, PropertyDescriptor[]> propertyCache = new Dictionary<string, PropertyDescriptor[]>();
		private List<int> rows = new List<int>();
		private List<GroupRow> groups = new List<GroupRow>();
		private List<int> display = new List<int>();
		private readonly Dictionary<string, bool> expanded = new Dictionary<string, bool>();
		private readonly Dictionary<GridColumn, string> autoFilterTexts = new Dictionary<GridColumn, string>();
		private List<GridColumn> shownColumns = new List<GridColumn>();
		private int focusedRowHandle = GridControl.InvalidRowHandle;
		private GridColumn focusedColumn;
		private int dataUpdateCount;
		private bool syncing;
		private string activeFilterString = "";
		private bool activeFilterEnabled = true;
		private int groupCount;
		private BaseEdit activeEditor;
		private int editorRowHandle;
		private GridColumn editorColumn;
		private DataGridViewCellPaintingEventArgs indicatorArgs;

		public GridView()
		{
			Columns = new GridColumnCollection(this);
			SortInfo = new GridColumnSortInfoCollection(this);
		}

		public GridView(GridControl gridControl)
			: this()
		{
			GridControl = gridControl;
		}

		protected override string ViewName => "GridView";

		public GridColumnCollection Columns { get; }
		public GridColumnSortInfoCollection SortInfo { get; }
		public GridViewAppearances Appearance { get; } = new GridViewAppearances();
		public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
		public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
		public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
		public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
		public GridOptionsHint OptionsHint { get; } = new GridOptionsHint();
		public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
		public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
		public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
		public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
		public GridOptionsView OptionsView { get; } = new GridOptionsView();
		public DrawFocusRectStyle FocusRectStyle { get; set; } = DrawFocusRectStyle.CellFocus;
		public ScrollVisibility HorzScrollVisibility { get; set; } = ScrollVisibility.Auto;
		public ScrollStyleFlags ScrollStyle { get; set; }
		public int PreviewLineCount { get; set; } = -1;
		public int DetailHeight { get; set; } = 350;

		public event FocusedRowChangedEventHandler FocusedRowChanged;
		public event CellValueChangedEventHandler CellValueChanged;
		public event CellValueChangedEventHandler CellValueChanging;
		public event CustomColumnDataEventHandler CustomUnboundColumnData;
		public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
		public event CustomColumnSortEventHandler CustomColumnSort;
		public event RowFilterEventHandler CustomRowFilter;
		public event EventHandler<DevExpress.Data.SubstituteFilterEventArgs> SubstituteFilter;
		public event RowCellCustomDrawEventHandler CustomDrawCell;
		public event CustomDrawEventHandler CustomDrawEmptyForeground;
		public event RowObjectCustomDrawEventHandler CustomDrawGroupRow;
		public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;
		public event CustomRowCellEditEventHandler CustomRowCellEdit;
		public event RowCellClickEventHandler RowCellClick;
		public event RowCellStyleEventHandler RowCellStyle;
		public event RowStyleEventHandler RowStyle;
		public event PopupMenuShowingEventHandler PopupMenuShowing;
		public event SelectionChangedEventHandler SelectionChanged;
		public event CancelEventHandler ShowingEditor;
		public event EventHandler EndSorting;
		public event CustomSummaryEventHandler CustomSummaryCalculate;

		#region data

		public override object DataSource => list ?? base.DataSource;

		/// <summary>Number of rows shown (data and group rows).</summary>
		public int RowCount => display.Count;

		/// <summary>Number of data rows that pass the filter.</summary>
		public int DataRowCount => rows.Count;

		public void BeginDataUpdate() => dataUpdateCount++;

		public void EndDataUpdate()
		{
			if (dataUpdateCount > 0 && --dataUpdateCount == 0)
				RefreshData();
		}

		public override void RefreshData()
		{
			if (initCount > 0 || dataUpdateCount > 0)
				return;
			BindList();
			BuildRows();
		}

		internal void OnDataLayoutChanged()
		{
			if (initCount > 0 || dataUpdateCount > 0 || list == null)
				return;
			BuildRows();
		}

		private void BindList()
		{
			object source = base.DataSource;
			object data = source == null ? null : ListBindingHelper.GetList(source);
			// A plain sequence is shown read-only, as a copy of its items.
			IList newList = data as IList ?? (data is IEnumerable items && !(data is string) ? new ArrayList(items.Cast<object>().ToList()) : null);
			if (!ReferenceEquals(newList, list))
			{
				if (boundList != null)
					boundList.ListChanged -= OnListChanged;
				list = newList;
				boundList = list as IBindingList;
				if (boundList != null)
					boundList.ListChanged += OnListChanged;
			}
			properties = list == null ? new PropertyDescriptorCollection(null) : ListBindingHelper.GetListItemProperties(list);
			propertyCache.Clear();
			if (Columns.Count == 0 && OptionsBehavior.AutoPopulateColumns && properties.Count > 0)
			{
				foreach (PropertyDescriptor p in properties)
					if (p.IsBrowsable)
						Columns.Add(new GridColumn { FieldName = p.Name, Caption = p.DisplayName, Name = "col" + p.Name, VisibleIndex = Columns.Count });
			}
		}

		private void OnListChanged(object sender, ListChangedEventArgs e)
		{
			if (dataUpdateCount > 0 || e.ListChangedType == ListChangedType.PropertyDescriptorChanged)
				return;
			if (grid != null && grid.InvokeRequired)
			{
				grid.BeginInvoke(new Action(RefreshData));
				return;
			}
			if (e.ListChangedType == ListChangedType.ItemChanged)
				grid?.Invalidate();
			else
				RefreshData();
		}

		/// <summary>The properties leading from a row to <paramref name="fieldName"/>: one, or one per part of a path such as "Store.Name".</summary>
		private PropertyDescriptor[] FindPath(string fieldName)
		{
			if (string.IsNullOrEmpty(fieldName) || properties == null)
				return null;
			if (!propertyCache.TryGetValue(fieldName, out var path))
			{
				var whole = properties.Find(fieldName, true);
				var parts = whole != null ? new[] { fieldName } : fieldName.Split('.');
				path = new PropertyDescriptor[parts.Length];
				var props = properties;
				for (int i = 0; i < parts.Length && props != null; i++)
				{
					path[i] = props.Find(parts[i], true);
					props = path[i] == null ? null : TypeDescriptor.GetProperties(path[i].PropertyType);
				}
				propertyCache[fieldName] = path = path.All(x => x != null) ? path : null;
			}
			return path;
		}

		private Type FieldType(string fieldName) => FindPath(fieldName)?.Last().PropertyType;

		private object GetPathValue(object row, string fieldName)
		{
			var path = FindPath(fieldName);
			if (path == null)
				return null;
			foreach (var p in path)
				row = row == null ? null : p.GetValue(row);
			return row is DBNull ? null : row;
		}

		/// <summary>Value of <paramref name="column"/> in row <paramref name="sourceIndex"/> of the data source.</summary>
		private object GetListValue(int sourceIndex, GridColumn column)
		{
			if (list == null || sourceIndex < 0 || sourceIndex >= list.Count)
				return null;
			object row = list[sourceIndex];
			if (column.UnboundType != UnboundColumnType.Bound)
			{
				var e = new CustomColumnDataEventArgs(column, sourceIndex, row, null, true);
				CustomUnboundColumnData?.Invoke(this, e);
				return e.Value;
			}
			return GetPathValue(row, column.FieldName);
		}

		private object GetFieldValue(int sourceIndex, string fieldName)
		{
			var column = Columns.ColumnByFieldName(fieldName);
			if (column != null)
				return GetListValue(sourceIndex, column);
			return list == null ? null : GetPathValue(list[sourceIndex], fieldName);
		}

		private void BuildRows()
		{
			int count = list?.Count ?? 0;
			var filter = BuildFilter();
			var visible = new List<int>(count);
			for (int i = 0; i < count; i++)
			{
				if (CustomRowFilter != null)
				{
					var e = new RowFilterEventArgs(i);
					CustomRowFilter(this, e);
					if (e.Handled)
					{
						if (e.Visible)
							visible.Add(i);
						continue;
					}
				}
				int index = i;
				if (filter == null || filter.Fit(f => GetFieldValue(index, f)))
					visible.Add(i);
			}
			var groupColumns = GroupedColumns;
			var sortKeys = groupColumns.Select(c => new GridColumnSortInfo(c, c.SortOrder == ColumnSortOrder.Descending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending))
				.Concat(SortInfo.Where(s => s.SortOrder != ColumnSortOrder.None && !groupColumns.Contains(s.Column))).ToList();
			if (sortKeys.Count > 0)
			{
				var cache = new Dictionary<(int, GridColumn), object>();
				object Value(int row, GridColumn c)
				{
					if (!cache.TryGetValue((row, c), out var v))
						cache[(row, c)] = v = c.SortMode == ColumnSortMode.DisplayText ? GetDisplayText(row, c, GetListValue(row, c)) : GetListValue(row, c);
					return v;
				}
				var order = visible.Select((row, pos) => (row, pos)).ToList();
				order.Sort((a, b) =>
				{
					foreach (var key in sortKeys)
					{
						object v1 = Value(a.row, key.Column), v2 = Value(b.row, key.Column);
						int r;
						var e = new CustomColumnSortEventArgs(key.Column, a.row, b.row);
						if (key.Column.SortMode == ColumnSortMode.Custom && CustomColumnSort != null)
						{
							CustomColumnSort(this, e);
							r = e.Handled ? e.Result : CompareValues(v1, v2);
						}
						else
							r = CompareValues(v1, v2);
						if (r != 0)
							return key.SortOrder == ColumnSortOrder.Descending ? -r : r;
					}
					return a.pos.CompareTo(b.pos);
				});
				visible = order.Select(o => o.row).ToList();
			}
			rows = visible;
			BuildGroups(groupColumns);
			UpdateGridRows();
			if (sortKeys.Count > 0)
				EndSorting?.Invoke(this, EventArgs.Empty);
		}

		private static int CompareValues(object a, object b)
		{
			if (a == null || b == null)
				return a == null ? (b == null ? 0 : -1) : 1;
			if (a is string s1 && b is string s2)
				return string.Compare(s1, s2, StringComparison.CurrentCulture);
			if (a is IComparable c && a.GetType() == b.GetType())
				return c.CompareTo(b);
			return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
		}

		private List<GridColumn> GroupedColumns => SortInfo.Take(groupCount).Select(s => s.Column).ToList();

		private void BuildGroups(List<GridColumn> groupColumns)
		{
			groups = new List<GroupRow>();
			display = new List<int>();
			if (groupColumns.Count == 0)
			{
				for (int i = 0; i < rows.Count; i++)
					display.Add(i);
				return;
			}
			var top = new List<int>();
			var open = new GroupRow[groupColumns.Count];
			var values = new object[groupColumns.Count];
			for (int handle = 0; handle < rows.Count; handle++)
			{
				int changedLevel = -1;
				for (int level = 0; level < groupColumns.Count; level++)
				{
					object v = GetListValue(rows[handle], groupColumns[level]);
					if (changedLevel < 0 && (open[level] == null || CompareValues(values[level], v) != 0))
						changedLevel = level;
					values[level] = v;
				}
				if (changedLevel >= 0)
				{
					for (int level = changedLevel; level < groupColumns.Count; level++)
					{
						string key = (level > 0 ? open[level - 1].Key + "\u0001" : "") + Convert.ToString(values[level], CultureInfo.InvariantCulture);
						var g = new GroupRow { Level = level, Column = groupColumns[level], Value = values[level], Key = key };
						g.Expanded = expanded.TryGetValue(key, out bool x) ? x : OptionsBehavior.AutoExpandAllGroups;
						groups.Add(g);
						int groupHandle = -groups.Count;
						if (level == 0)
							top.Add(groupHandle);
						else
							open[level - 1].Children.Add(groupHandle);
						open[level] = g;
					}
				}
				open[groupColumns.Count - 1].Children.Add(handle);
				foreach (var g in open)
					g.DataCount++;
			}
			void Add(int h)
			{
				display.Add(h);
				if (h < 0 && groups[-h - 1].Expanded)
					foreach (int child in groups[-h - 1].Children)
						Add(child);
			}
			foreach (int h in top)
				Add(h);
		}

		internal int GroupIndexOf(GridColumn column)
		{
			int i = SortInfo.IndexOf(column);
			return i < Math.Min(groupCount, SortInfo.Count) ? i : -1;
		}

		/// <summary>Groups by <paramref name="column"/> at <paramref name="index"/>, or ungroups it for -1.</summary>
		internal void SetGroupIndex(GridColumn column, int index)
		{
			int current = GroupIndexOf(column);
			if (current >= 0)
			{
				SortInfo.Remove(column);
				groupCount--;
			}
			if (index >= 0)
			{
				var order = column.SortOrder == ColumnSortOrder.Descending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
				SortInfo.Insert(Math.Min(index, Math.Min(groupCount, SortInfo.Count)), new GridColumnSortInfo(column, order));
				groupCount++;
			}
			OnDataLayoutChanged();
		}

		public int GroupCount
		{
			get => Math.Min(groupCount, SortInfo.Count);
			set
			{
				groupCount = value;
				OnDataLayoutChanged();
			}
		}

		/// <summary>
		/// Internal in this stub, as are IsDataRow and IsValidRowHandle below, whereas DevExpress
		/// exposes all three publicly on the view.
		/// </summary>
		internal bool IsGroupRow(int rowHandle) => rowHandle < 0 && -rowHandle - 1 < groups.Count && rowHandle > GridControl.AutoFilterRowHandle;

		internal bool IsDataRow(int rowHandle) => rowHandle >= 0 && rowHandle < rows.Count;

		internal bool IsValidRowHandle(int rowHandle) => IsDataRow(rowHandle) || IsGroupRow(rowHandle);

		public bool GetRowExpanded(int rowHandle) => IsGroupRow(rowHandle) && groups[-rowHandle - 1].Expanded;

		/// <summary>
		/// Private here, while DevExpress offers SetRowExpanded publicly, so from outside this
		/// class groups can be expanded all at once through ExpandAllGroups but not one at a time.
		/// </summary>
		private void SetRowExpanded(int rowHandle, bool expand)
		{
			if (!IsGroupRow(rowHandle))
				return;
			var g = groups[-rowHandle - 1];
			g.Expanded = expand;
			expanded[g.Key] = expand;
			BuildRows();
		}

		public void ExpandAllGroups()
		{
			foreach (var g in groups)
			{
				g.Expanded = true;
				expanded[g.Key] = true;
			}
			if (groups.Count > 0)
				BuildRows();
		}

		public int GetChildRowHandle(int rowHandle, int childIndex)
		{
			if (!IsGroupRow(rowHandle))
				return GridControl.InvalidRowHandle;
			var children = groups[-rowHandle - 1].Children;
			return childIndex >= 0 && childIndex < children.Count ? children[childIndex] : GridControl.InvalidRowHandle;
		}

		private string GroupText(GroupRow g)
		{
			string value = GetDisplayText(-1, g.Column, g.Value, true);
			return g.Column.Caption + ": " + value + " (" + g.DataCount + ")";
		}

		public object GetRow(int rowHandle)
		{
			int i = GetDataSourceRowIndex(rowHandle);
			return i >= 0 && list != null && i < list.Count ? list[i] : null;
		}

		public object GetFocusedRow() => GetRow(FocusedRowHandle);

		public int GetDataSourceRowIndex(int rowHandle) => IsDataRow(rowHandle) ? rows[rowHandle] : GridControl.InvalidRowHandle;

		public int GetRowHandle(int dataSourceIndex)
		{
			int i = rows.IndexOf(dataSourceIndex);
			return i >= 0 ? i : GridControl.InvalidRowHandle;
		}

		public int FindRow(object row)
		{
			if (list == null)
				return GridControl.InvalidRowHandle;
			int i = list.IndexOf(row);
			return i >= 0 ? GetRowHandle(i) : GridControl.InvalidRowHandle;
		}

		public int GetVisibleRowHandle(int rowVisibleIndex) => rowVisibleIndex >= 0 && rowVisibleIndex < display.Count ? display[rowVisibleIndex] : GridControl.InvalidRowHandle;

		public object GetRowCellValue(int rowHandle, GridColumn column)
		{
			if (column == null)
				return null;
			if (rowHandle == GridControl.AutoFilterRowHandle)
				return autoFilterTexts.TryGetValue(column, out var t) ? t : null;
			if (IsGroupRow(rowHandle))
			{
				var g = groups[-rowHandle - 1];
				return g.Column == column ? g.Value : null;
			}
			return GetListValue(GetDataSourceRowIndex(rowHandle), column);
		}

		/// <summary>
		/// Internal here, whereas DevExpress makes GetRowCellDisplayText public.
		/// </summary>
		internal string GetRowCellDisplayText(int rowHandle, GridColumn column)
		{
			return GetDisplayText(GetDataSourceRowIndex(rowHandle), column, GetRowCellValue(rowHandle, column));
		}

		public void SetRowCellValue(int rowHandle, GridColumn column, object value)
		{
			if (column == null)
				return;
			if (rowHandle == GridControl.AutoFilterRowHandle)
			{
				SetAutoFilterText(column, Convert.ToString(value, CultureInfo.CurrentCulture));
				return;
			}
			int i = GetDataSourceRowIndex(rowHandle);
			if (i < 0)
				return;
			if (column.UnboundType != UnboundColumnType.Bound)
				CustomUnboundColumnData?.Invoke(this, new CustomColumnDataEventArgs(column, i, list[i], value, false));
			else
			{
				var path = FindPath(column.FieldName);
				object owner = list[i];
				for (int k = 0; path != null && k < path.Length - 1 && owner != null; k++)
					owner = path[k].GetValue(owner);
				var p = path?.Last();
				if (p == null || p.IsReadOnly || owner == null)
					return;
				p.SetValue(owner, ConvertTo(value, p.PropertyType));
			}
			CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column));
			RefreshRow(rowHandle);
		}

		private static object ConvertTo(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
				return value;
			var target = Nullable.GetUnderlyingType(type) ?? type;
			var converter = TypeDescriptor.GetConverter(target);
			if (value is string text && converter.CanConvertFrom(typeof(string)))
				return converter.ConvertFromString(null, CultureInfo.CurrentCulture, text);
			return value is IConvertible && typeof(IConvertible).IsAssignableFrom(target) && !target.IsEnum ? Convert.ChangeType(value, target, CultureInfo.CurrentCulture) : value;
		}


		/// <summary>Display text of a value: column format, editor (combo descriptions, custom display text), then CustomColumnDisplayText.</summary>
		private string GetDisplayText(int sourceIndex, GridColumn column, object value, bool forGroupRow = false)
		{
			string text;
			if (column.DisplayFormat.FormatType != FormatType.None && !string.IsNullOrEmpty(column.DisplayFormat.FormatString))
				text = column.DisplayFormat.Format(value);
			else if (column.ColumnEdit != null)
				text = column.ColumnEdit.GetDisplayText(value);
			else
				text = value is DateTime d ? d.ToString(CultureInfo.CurrentCulture) : value == null ? "" : Convert.ToString(value, CultureInfo.CurrentCulture);
			if (CustomColumnDisplayText != null)
			{
				var e = new CustomColumnDisplayTextEventArgs(column, sourceIndex, value, text, forGroupRow);
				CustomColumnDisplayText(this, e);
				text = e.DisplayText;
			}
			return text;
		}

		#endregion

		#region filter

		/// <summary>
		/// Holds only the text assigned here: values typed into the auto filter row stay in a
		/// separate map and are never added to it, whereas in DevExpress typing into the auto
		/// filter row changes the active filter string itself.
		/// </summary>
		public string ActiveFilterString
		{
			get => activeFilterString;
			set
			{
				activeFilterString = value ?? "";
				OnDataLayoutChanged();
			}
		}

		public bool ActiveFilterEnabled
		{
			get => activeFilterEnabled;
			set
			{
				activeFilterEnabled = value;
				OnDataLayoutChanged();
			}
		}

		private CriteriaOperator BuildFilter()
		{
			var parts = new List<CriteriaOperator>();
			if (activeFilterEnabled && !string.IsNullOrWhiteSpace(activeFilterString))
				parts.Add(CriteriaOperator.Parse(activeFilterString));
			if (OptionsView.ShowAutoFilterRow)
			{
				foreach (var pair in autoFilterTexts.Where(p => !string.IsNullOrEmpty(p.Value) && Columns.Contains(p.Key)))
				{
					object value = ParseFilterValue(pair.Key, pair.Value);
					parts.Add(CreateAutoFilterCriterion(pair.Key, AutoFilterCondition.Default, value, pair.Value));
				}
			}
			parts.RemoveAll(p => p == null);
			var e = new DevExpress.Data.SubstituteFilterEventArgs { Filter = parts.Count == 0 ? null : parts.Count == 1 ? parts[0] : new GroupOperator(GroupOperatorType.And, parts) };
			if (e.Filter != null)
				SubstituteFilter?.Invoke(this, e);
			return e.Filter;
		}

		/// <summary>Turns the text typed into the auto filter row into a value of the column's type where it converts.</summary>
		private object ParseFilterValue(GridColumn column, string text)
		{
			Type type = column.UnboundDataType;
			if (type == null && list != null && list.Count > 0)
				type = FieldType(column.FieldName) ?? GetListValue(0, column)?.GetType();
			if (type == null || type == typeof(string) || type == typeof(object))
				return text;
			try
			{
				return ConvertTo(text, type);
			}
			catch (Exception)
			{
				return text;
			}
		}

		/// <summary>The filter made from a value typed into the auto filter row: text matches at the start, a date at midnight matches that day, other values match exactly.</summary>
		protected virtual CriteriaOperator CreateAutoFilterCriterion(GridColumn column, AutoFilterCondition condition, object value, string strVal)
		{
			if (value is string s)
				return new BinaryOperator(column.FieldName, s + "%", BinaryOperatorType.Like);
			if (value is DateTime d && d.TimeOfDay == TimeSpan.Zero)
				return new BetweenOperator(column.FieldName, d, d.AddDays(1).AddTicks(-1));
			return new BinaryOperator(column.FieldName, value, BinaryOperatorType.Equal);
		}


		private void SetAutoFilterText(GridColumn column, string text)
		{
			autoFilterTexts[column] = text;
			BuildRows();
		}

		#endregion

		#region focus and selection

		public int FocusedRowHandle
		{
			get => focusedRowHandle;
			set
			{
				// Handing AutoFilterRowHandle to this setter gives InvalidRowHandle, because that
				// handle is neither a data nor a group row, while DevExpress can focus the auto
				// filter row this way.
				int h = IsValidRowHandle(value) || value == GridControl.NewItemRowHandle ? value : GridControl.InvalidRowHandle;
				SetFocus(h, true);
			}
		}

		private void SetFocus(int handle, bool moveGrid)
		{
			if (handle != focusedRowHandle && activeEditor != null)
				CloseEditor();
			int prev = focusedRowHandle;
			focusedRowHandle = handle;
			if (moveGrid)
				MoveCurrentCell();
			if (prev != handle)
				FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, handle));
		}

		public GridColumn FocusedColumn
		{
			get => focusedColumn;
			set
			{
				if (focusedColumn == value)
					return;
				if (activeEditor != null)
					CloseEditor();
				focusedColumn = value;
				MoveCurrentCell();
			}
		}

		public void Focus() => grid?.Focus();

		public int[] GetSelectedRows()
		{
			if (grid == null)
				return IsValidRowHandle(focusedRowHandle) ? new[] { focusedRowHandle } : new int[0];
			var handles = grid.SelectedRows.Cast<DataGridViewRow>().Select(r => HandleAt(r.Index)).Where(IsValidRowHandle).Distinct().ToList();
			if (handles.Count == 0 && IsValidRowHandle(focusedRowHandle))
				handles.Add(focusedRowHandle);
			handles.Sort((a, b) => display.IndexOf(a).CompareTo(display.IndexOf(b)));
			return handles.ToArray();
		}

		public bool IsRowSelected(int rowHandle)
		{
			int r = GridRowOf(rowHandle);
			return grid != null && r >= 0 && r < grid.RowCount ? grid.Rows.GetRowState(r).HasFlag(DataGridViewElementStates.Selected) : rowHandle == focusedRowHandle;
		}

		public void SelectRow(int rowHandle)
		{
			int r = GridRowOf(rowHandle);
			if (grid != null && r >= 0 && r < grid.RowCount)
				grid.Rows[r].Selected = true;
		}

		public void MakeRowVisible(int rowHandle, bool invalidate)
		{
			int r = GridRowOf(rowHandle);
			if (grid == null || r < 0 || r >= grid.RowCount)
				return;
			if (grid.Rows.GetRowState(r).HasFlag(DataGridViewElementStates.Displayed) && grid.GetRowDisplayRectangle(r, false).Height >= grid.Rows.SharedRow(r).Height)
				return;
			if (grid.DisplayedRowCount(false) > 0)
				grid.FirstDisplayedScrollingRowIndex = r;
			if (invalidate)
				grid.Invalidate();
		}

		/// <summary>
		/// Read-only here, whereas in DevExpress TopRowIndex can also be set to scroll the view.
		/// </summary>
		public int TopRowIndex => grid == null || grid.FirstDisplayedScrollingRowIndex < 0 ? 0 : Math.Max(0, grid.FirstDisplayedScrollingRowIndex - TopOffset);

		public RowVisibleState IsRowVisible(int rowHandle)
		{
			int r = GridRowOf(rowHandle);
			if (grid == null || r < 0 || r >= grid.RowCount || !grid.Rows.GetRowState(r).HasFlag(DataGridViewElementStates.Displayed))
				return RowVisibleState.Hidden;
			return grid.GetRowDisplayRectangle(r, true).Height < grid.Rows.SharedRow(r).Height ? RowVisibleState.Partially : RowVisibleState.Visible;
		}

		#endregion

		#region rows of the DataGridView

		private int TopOffset => OptionsView.ShowAutoFilterRow ? 1 : 0;

		private bool HasNewItemRow => OptionsView.NewItemRowPosition != NewItemRowPosition.None;

		/// <summary>Row handle shown in DataGridView row <paramref name="gridRow"/>.</summary>
		internal int HandleAt(int gridRow)
		{
			if (OptionsView.ShowAutoFilterRow && gridRow == 0)
				return GridControl.AutoFilterRowHandle;
			int i = gridRow - TopOffset;
			if (i >= 0 && i < display.Count)
				return display[i];
			if (HasNewItemRow && i == display.Count)
				return GridControl.NewItemRowHandle;
			return GridControl.InvalidRowHandle;
		}

		/// <summary>DataGridView row showing <paramref name="rowHandle"/>, or -1.</summary>
		internal int GridRowOf(int rowHandle)
		{
			if (rowHandle == GridControl.AutoFilterRowHandle)
				return OptionsView.ShowAutoFilterRow ? 0 : -1;
			if (rowHandle == GridControl.NewItemRowHandle)
				return HasNewItemRow ? display.Count + TopOffset : -1;
			int i = display.IndexOf(rowHandle);
			return i < 0 ? -1 : i + TopOffset;
		}

		internal GridColumn ColumnAt(int gridColumn) => gridColumn >= 0 && gridColumn < shownColumns.Count ? shownColumns[gridColumn] : null;

		private void UpdateGridRows()
		{
			if (grid == null)
				return;
			ApplyOptions();
			int prev = lastReportedFocus;
			syncing = true;
			try
			{
				int count = display.Count + TopOffset + (HasNewItemRow ? 1 : 0);
				if (grid.RowCount != count)
				{
					if (count < grid.RowCount)
						grid.Rows.Clear();
					grid.RowCount = count;
				}
				if (!IsValidRowHandle(focusedRowHandle) && focusedRowHandle != GridControl.NewItemRowHandle)
					focusedRowHandle = GridControl.InvalidRowHandle;
				if (focusedRowHandle == GridControl.InvalidRowHandle && display.Count > 0)
					focusedRowHandle = display[0];
				else if (IsDataRow(focusedRowHandle) && !display.Contains(focusedRowHandle))
					focusedRowHandle = display.Count > 0 ? display[0] : GridControl.InvalidRowHandle;
				MoveCurrentCell();
				grid.Invalidate();
				GridControl?.InvalidateFooter();
			}
			finally
			{
				syncing = false;
			}
			int shown = focusedRowHandle;
			if (prev != shown)
			{
				lastReportedFocus = shown;
				FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, shown));
			}
		}

		private int lastReportedFocus = GridControl.InvalidRowHandle;

		private void MoveCurrentCell()
		{
			if (grid == null || grid.ColumnCount == 0)
				return;
			int r = GridRowOf(focusedRowHandle);
			int c = focusedColumn != null ? shownColumns.IndexOf(focusedColumn) : -1;
			if (c < 0)
				c = grid.CurrentCell?.ColumnIndex ?? 0;
			bool was = syncing;
			syncing = true;
			try
			{
				if (r < 0 || r >= grid.RowCount)
				{
					grid.CurrentCell = null;
				}
				else if (grid.CurrentCell == null || grid.CurrentCell.RowIndex != r || grid.CurrentCell.ColumnIndex != c)
				{
					grid.CurrentCell = grid[Math.Max(0, Math.Min(c, grid.ColumnCount - 1)), r];
					if (!OptionsSelection.MultiSelect)
					{
						grid.ClearSelection();
						grid.Rows[r].Selected = true;
					}
				}
			}
			finally
			{
				syncing = was;
			}
			lastReportedFocus = focusedRowHandle;
		}

		/// <summary>The columns shown, in order.</summary>
		internal virtual List<GridColumn> GetShownColumns()
		{
			return Columns.Where(c => c.Visible).Select((c, i) => (c, i)).OrderBy(x => x.c.OrderKey).ThenBy(x => x.i).Select(x => x.c).ToList();
		}

		internal void OnColumnChanged(GridColumn column)
		{
			if (initCount > 0 || grid == null || inLayout)
				return;
			LayoutChanged();
		}

		private bool inLayout;

		public override void LayoutChanged()
		{
			if (grid == null || initCount > 0)
				return;
			inLayout = true;
			try
			{
				ApplyOptions();
				var shown = GetShownColumns();
				if (!shown.SequenceEqual(shownColumns) || grid.ColumnCount != shown.Count)
				{
					syncing = true;
					try
					{
						grid.Columns.Clear();
						shownColumns = shown;
						foreach (var c in shown)
							grid.Columns.Add(new DataGridViewTextBoxColumn { SortMode = DataGridViewColumnSortMode.Programmatic });
					}
					finally
					{
						syncing = false;
					}
				}
				for (int i = 0; i < shown.Count; i++)
				{
					var c = shown[i];
					var gc = grid.Columns[i];
					gc.HeaderText = c.OptionsColumn.ShowCaption ? c.Caption : "";
					gc.ToolTipText = c.ToolTip ?? "";
					gc.Resizable = c.OptionsColumn.AllowSize && !c.OptionsColumn.FixedWidth && OptionsCustomization.AllowColumnResizing ? DataGridViewTriState.True : DataGridViewTriState.False;
					gc.MinimumWidth = Math.Max(2, c.MinWidth);
					bool fill = OptionsView.ColumnAutoWidth && !c.OptionsColumn.FixedWidth;
					gc.AutoSizeMode = fill ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.None;
					if (fill)
						gc.FillWeight = Math.Max(1, c.Width);
					else
						gc.Width = c.Width;
					var header = c.AppearanceHeader;
					if (header.Options.UseTextOptions)
						gc.HeaderCell.Style.Alignment = ToCellAlignment(header.TextOptions.HAlignment, header.TextOptions.VAlignment);
					gc.HeaderCell.SortGlyphDirection = c.SortOrder == ColumnSortOrder.Ascending ? SortOrder.Ascending : c.SortOrder == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.None;
				}
				if (list != null)
					UpdateGridRows();
				grid.Invalidate();
			}
			finally
			{
				inLayout = false;
			}
		}

		private void ApplyOptions()
		{
			grid.RowHeadersVisible = OptionsView.ShowIndicator;
			grid.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
			grid.MultiSelect = OptionsSelection.MultiSelect;
			grid.AllowUserToResizeRows = OptionsCustomization.AllowRowSizing;
			grid.AllowUserToResizeColumns = OptionsCustomization.AllowColumnResizing;
			grid.BackgroundColor = Appearance.Empty.Options.UseBackColor ? Appearance.Empty.BackColor : SystemColors.Window;
			grid.ScrollBars = HorzScrollVisibility == ScrollVisibility.Never ? ScrollBars.Vertical : ScrollBars.Both;
			grid.CellBorderStyle = OptionsView.ShowHorizontalLines == DefaultBoolean.False && OptionsView.ShowVerticalLines == DefaultBoolean.False ? DataGridViewCellBorderStyle.None
				: OptionsView.ShowHorizontalLines == DefaultBoolean.False ? DataGridViewCellBorderStyle.SingleVertical
				: OptionsView.ShowVerticalLines == DefaultBoolean.False ? DataGridViewCellBorderStyle.SingleHorizontal : DataGridViewCellBorderStyle.Single;
			if (Appearance.HeaderPanel.Options.UseFont)
				grid.ColumnHeadersDefaultCellStyle.Font = Appearance.HeaderPanel.Font;
			var font = Appearance.Row.Options.UseFont ? Appearance.Row.Font : grid.Font;
			grid.RowTemplate.Height = Math.Max(20, font.Height + 6);
			GridControl?.SetFooterVisible(OptionsView.ShowFooter);
		}

		private static DataGridViewContentAlignment ToCellAlignment(HorzAlignment h, VertAlignment v)
		{
			int col = h == HorzAlignment.Center ? 1 : h == HorzAlignment.Far ? 2 : 0;
			int row = v == VertAlignment.Top ? 0 : 1;
			return (DataGridViewContentAlignment)(1 << (row * 4 + col));
		}

		public void RefreshRow(int rowHandle) => InvalidateRow(rowHandle);

		public void InvalidateRow(int rowHandle)
		{
			int r = GridRowOf(rowHandle);
			if (grid != null && r >= 0 && r < grid.RowCount)
				grid.InvalidateRow(r);
		}

		public void InvalidateRowCell(int rowHandle, GridColumn column)
		{
			int r = GridRowOf(rowHandle), c = shownColumns.IndexOf(column);
			if (grid != null && r >= 0 && r < grid.RowCount && c >= 0)
				grid.InvalidateCell(c, r);
		}

		public override void Invalidate()
		{
			grid?.Invalidate();
			GridControl?.InvalidateFooter();
		}

		internal int CalcBestWidth(GridColumn column)
		{
			var font = Appearance.Row.Options.UseFont ? Appearance.Row.Font : Control.DefaultFont;
			int w = TextRenderer.MeasureText(column.Caption ?? "", Control.DefaultFont).Width + 20;
			foreach (int h in display.Where(IsDataRow).Take(500))
				w = Math.Max(w, TextRenderer.MeasureText(GetRowCellDisplayText(h, column), font).Width + 10);
			return column.MaxWidth > 0 ? Math.Min(w, column.MaxWidth) : w;
		}

		#endregion

		#region hit test and view info

		public GridHitInfo CalcHitInfo(int x, int y) => CalcHitInfo(new Point(x, y));

		/// <summary>
		/// Reports only cells, row indicators, column headers and empty space, while DevExpress
		/// also reports hits on the footer, group panel and filter panel; the footer panel here
		/// lies outside this DataGridView, so points on it give None.
		/// </summary>
		public GridHitInfo CalcHitInfo(Point pt)
		{
			var info = new GridHitInfo { HitPoint = pt, View = this };
			if (grid == null)
				return info;
			var hit = grid.HitTest(pt.X, pt.Y);
			switch (hit.Type)
			{
				case DataGridViewHitTestType.Cell:
					info.RowHandle = HandleAt(hit.RowIndex);
					info.Column = ColumnAt(hit.ColumnIndex);
					info.HitTest = IsGroupRow(info.RowHandle) ? GridHitTest.Row : GridHitTest.RowCell;
					break;
				case DataGridViewHitTestType.RowHeader:
					info.RowHandle = HandleAt(hit.RowIndex);
					info.HitTest = GridHitTest.RowIndicator;
					break;
				case DataGridViewHitTestType.ColumnHeader:
					info.Column = ColumnAt(hit.ColumnIndex);
					info.HitTest = GridHitTest.Column;
					break;
				case DataGridViewHitTestType.None:
					info.HitTest = grid.ClientRectangle.Contains(pt) ? GridHitTest.EmptyRow : GridHitTest.None;
					break;
				default:
					info.HitTest = GridHitTest.None;
					break;
			}
			return info;
		}

		public GridViewInfo GetViewInfo() => new GridViewInfo(this);

		internal GridRowInfo GetRowInfo(int rowHandle)
		{
			int r = GridRowOf(rowHandle);
			if (grid == null || r < 0 || r >= grid.RowCount || !grid.Rows.GetRowState(r).HasFlag(DataGridViewElementStates.Displayed))
				return null;
			Rectangle bounds = grid.GetRowDisplayRectangle(r, false);
			if (grid.RowHeadersVisible)
			{
				bounds.X += grid.RowHeadersWidth;
				bounds.Width -= grid.RowHeadersWidth;
			}
			var appearance = GetRowAppearance(rowHandle, r);
			if (IsGroupRow(rowHandle))
			{
				var g = groups[-rowHandle - 1];
				int indent = g.Level * 16;
				return new GridGroupRowInfo
				{
					Bounds = bounds, Appearance = appearance, GroupText = GroupText(g),
					ButtonBounds = new Rectangle(bounds.X + indent + 4, bounds.Y + (bounds.Height - 11) / 2, 11, 11)
				};
			}
			return new GridRowInfo { Bounds = bounds, Appearance = appearance };
		}

		internal GridCellInfo GetCellInfo(int rowHandle, GridColumn column)
		{
			int r = GridRowOf(rowHandle), c = shownColumns.IndexOf(column);
			if (grid == null || r < 0 || r >= grid.RowCount || c < 0)
				return null;
			return new GridCellInfo
			{
				Bounds = grid.GetCellDisplayRectangle(c, r, false), Editor = GetRowCellRepositoryItem(rowHandle, column)
			};
		}

		#endregion

		#region editing

		public BaseEdit ActiveEditor => activeEditor;

		/// <summary>
		/// The new item row never passes this check, since it is neither a data row nor the auto
		/// filter row, so no record can be typed in through it as it can in DevExpress.
		/// </summary>
		private bool CanEdit(int rowHandle, GridColumn column)
		{
			if (column == null || !column.OptionsColumn.AllowEdit || column.OptionsColumn.ReadOnly || !column.OptionsColumn.AllowFocus)
				return false;
			if (rowHandle == GridControl.AutoFilterRowHandle)
				return column.OptionsFilter.AllowFilter;
			return IsDataRow(rowHandle) && OptionsBehavior.Editable && !OptionsBehavior.ReadOnly;
		}

		/// <summary>The editor of a cell: CustomRowCellEdit, else the column's ColumnEdit, else one fitting the value.</summary>
		internal RepositoryItem GetRowCellRepositoryItem(int rowHandle, GridColumn column)
		{
			if (rowHandle == GridControl.AutoFilterRowHandle)
				return filterItem;
			RepositoryItem item = column.ColumnEdit;
			if (CustomRowCellEdit != null && IsDataRow(rowHandle))
			{
				var e = new CustomRowCellEditEventArgs(rowHandle, column, item);
				CustomRowCellEdit(this, e);
				item = e.RepositoryItem;
			}
			if (item == null)
			{
				Type type = column.UnboundDataType ?? (column.UnboundType == UnboundColumnType.Bound ? FieldType(column.FieldName) : null);
				item = type == typeof(bool) ? defaultCheckItem
					: type != null && typeof(Image).IsAssignableFrom(type) ? defaultPictureItem : defaultTextItem;
			}
			return item;
		}

		private readonly RepositoryItemTextEdit filterItem = new RepositoryItemTextEdit();
		private readonly RepositoryItemTextEdit defaultTextItem = new RepositoryItemTextEdit();
		private readonly RepositoryItemCheckEdit defaultCheckItem = new RepositoryItemCheckEdit();
		private readonly RepositoryItemPictureEdit defaultPictureItem = new RepositoryItemPictureEdit();

		public void ShowEditor() => ShowEditor(focusedRowHandle, focusedColumn);

		/// <summary>Puts the cell's editor over the cell (a data cell or a cell of the auto filter row).</summary>
		private void ShowEditor(int rowHandle, GridColumn column)
		{
			if (activeEditor != null || grid == null || column == null || !CanEdit(rowHandle, column))
				return;
			var cancel = new CancelEventArgs();
			ShowingEditor?.Invoke(this, cancel);
			if (cancel.Cancel)
				return;
			int r = GridRowOf(rowHandle), c = shownColumns.IndexOf(column);
			if (r < 0 || c < 0)
				return;
			MakeRowVisible(rowHandle, false);
			var item = GetRowCellRepositoryItem(rowHandle, column);
			var editor = item.CreateEditor();
			editor.SetProperties(item);
			editor.EditValue = GetRowCellValue(rowHandle, column);
			editor.IsModified = false;
			editor.Bounds = grid.GetCellDisplayRectangle(c, r, false);
			editorRowHandle = rowHandle;
			editorColumn = column;
			activeEditor = editor;
			grid.Controls.Add(editor);
			editor.KeyDown += OnEditorKeyDown;
			editor.Leave += OnEditorLeave;
			editor.Focus();
		}

		private void OnEditorKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter && !(sender is MemoEdit))
			{
				CloseEditor();
				grid?.Focus();
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Escape)
			{
				HideEditor();
				grid?.Focus();
				e.Handled = true;
			}
		}

		private void OnEditorLeave(object sender, EventArgs e)
		{
			if (sender == activeEditor)
				grid?.BeginInvoke(new Action(() =>
				{
					if (sender == activeEditor && !activeEditor.ContainsFocus)
						CloseEditor();
				}));
		}

		/// <summary>Writes the editor's value into the cell.</summary>
		public bool PostEditor()
		{
			var editor = activeEditor;
			if (editor == null || !editor.IsModified)
				return true;
			if (editor.Properties is RepositoryItemTextEdit te && editor.EditValue is string s && !te.Mask.Accepts(s))
				return false;
			// Raised once, when the value is posted, whereas DevExpress raises CellValueChanging
			// while the user is still editing, for example on each typed character.
			CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(editorRowHandle, editorColumn));
			editor.IsModified = false;
			SetRowCellValue(editorRowHandle, editorColumn, editor.EditValue);
			return true;
		}

		public void CloseEditor()
		{
			if (activeEditor == null)
				return;
			PostEditor();
			HideEditor();
		}

		/// <summary>
		/// Private here, while DevExpress exposes HideEditor publicly for discarding an edit;
		/// outside code can only call CloseEditor, which posts the value first.
		/// </summary>
		private void HideEditor()
		{
			var editor = activeEditor;
			if (editor == null)
				return;
			activeEditor = null;
			editor.KeyDown -= OnEditorKeyDown;
			editor.Leave -= OnEditorLeave;
			editor.Visible = false;
			// the editor may be closing from one of its own events: remove it once they are done
			if (grid != null && grid.IsHandleCreated)
				grid.BeginInvoke(new Action(() =>
				{
					editor.Parent?.Controls.Remove(editor);
					editor.Dispose();
				}));
			else
			{
				editor.Parent?.Controls.Remove(editor);
				editor.Dispose();
			}
		}

		#endregion

		#region DataGridView events

		internal override void Attach(DataGridView g)
		{
			grid = g;
			g.CellValueNeeded += OnCellValueNeeded;
			g.CellPainting += OnCellPainting;
			g.RowPrePaint += OnRowPrePaint;
			g.CurrentCellChanged += OnCurrentCellChanged;
			g.SelectionChanged += OnGridSelectionChanged;
			g.CellMouseClick += OnCellMouseClick;
			g.ColumnHeaderMouseClick += OnColumnHeaderMouseClick;
			g.ColumnWidthChanged += OnColumnWidthChanged;
			g.Scroll += OnGridScroll;
			g.KeyDown += OnGridKeyDown;
			g.MouseUp += OnGridMouseUp;
			g.Paint += OnGridPaint;
			shownColumns = new List<GridColumn>();
			LayoutChanged();
			RefreshData();
		}

		internal override void Detach(DataGridView g)
		{
			HideEditor();
			g.CellValueNeeded -= OnCellValueNeeded;
			g.CellPainting -= OnCellPainting;
			g.RowPrePaint -= OnRowPrePaint;
			g.CurrentCellChanged -= OnCurrentCellChanged;
			g.SelectionChanged -= OnGridSelectionChanged;
			g.CellMouseClick -= OnCellMouseClick;
			g.ColumnHeaderMouseClick -= OnColumnHeaderMouseClick;
			g.ColumnWidthChanged -= OnColumnWidthChanged;
			g.Scroll -= OnGridScroll;
			g.KeyDown -= OnGridKeyDown;
			g.MouseUp -= OnGridMouseUp;
			g.Paint -= OnGridPaint;
			grid = null;
		}

		private void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			var column = ColumnAt(e.ColumnIndex);
			int h = HandleAt(e.RowIndex);
			if (column == null)
				return;
			if (IsGroupRow(h))
				e.Value = e.ColumnIndex == 0 ? GroupText(groups[-h - 1]) : "";
			else
				e.Value = h == GridControl.AutoFilterRowHandle ? GetRowCellValue(h, column) : IsDataRow(h) ? GetRowCellDisplayText(h, column) : "";
		}

		private void OnCurrentCellChanged(object sender, EventArgs e)
		{
			if (syncing || grid.CurrentCell == null)
				return;
			int h = HandleAt(grid.CurrentCell.RowIndex);
			var column = ColumnAt(grid.CurrentCell.ColumnIndex);
			if (h == GridControl.AutoFilterRowHandle)
			{
				// the auto filter row is edited in place but never becomes the focused row; the cell
				// moves back once the DataGridView has finished its own move (Mono's reads the new
				// current row after raising this event, and throws when it was taken away meanwhile)
				if (grid.IsHandleCreated)
					grid.BeginInvoke(new Action(MoveCurrentCell));
				return;
			}
			if (column != focusedColumn)
			{
				if (activeEditor != null)
					CloseEditor();
				focusedColumn = column;
			}
			SetFocus(h, false);
			lastReportedFocus = h;
		}

		private void OnGridSelectionChanged(object sender, EventArgs e)
		{
			if (!syncing)
				SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
		}

		private void OnCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.RowIndex < 0)
				return;
			int h = HandleAt(e.RowIndex);
			if (e.ColumnIndex < 0)
				return;
			var column = ColumnAt(e.ColumnIndex);
			var bounds = grid.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
			var args = new MouseEventArgs(e.Button, e.Clicks, e.X + bounds.X, e.Y + bounds.Y, e.Delta);
			if (IsGroupRow(h))
			{
				if (e.Button == MouseButtons.Left)
					SetRowExpanded(h, !GetRowExpanded(h));
				return;
			}
			if (IsDataRow(h) || h == GridControl.NewItemRowHandle)
				RowCellClick?.Invoke(this, new RowCellClickEventArgs(args));
			// OptionsBehavior.EditorShowMode is not consulted, so a left click on an editable cell
			// opens its editor at once, whereas DevExpress opens it at the moment that setting
			// selects.
			if (e.Button != MouseButtons.Left || !CanEdit(h, column))
				return;
			if (h != GridControl.AutoFilterRowHandle)
			{
				FocusedColumn = column;
				FocusedRowHandle = h;
			}
			var item = GetRowCellRepositoryItem(h, column);
			ShowEditor(h, column);
			if (activeEditor != null)
				item.RaiseClick(activeEditor);
			if (activeEditor is CheckEdit check)
			{
				check.Checked = !check.Checked;
				check.IsModified = true;
			}
			else if (activeEditor is TextEdit te && item is RepositoryItemButtonEdit be && be.TextEditStyle == TextEditStyles.HideTextEditor && be.Buttons.Count > 0)
			{
				te.OnButtonClick(be.Buttons[0]);
				CloseEditor();
			}
		}

		private void OnColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			var column = ColumnAt(e.ColumnIndex);
			if (e.Button != MouseButtons.Left || column == null || !OptionsCustomization.AllowSort || column.OptionsColumn.AllowSort == DefaultBoolean.False)
				return;
			CloseEditor();
			var order = column.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
			BeginDataUpdate();
			try
			{
				// Ctrl keeps the other sort columns here, whereas in DevExpress Shift adds a
				// column to the sorting and Ctrl with a click clears that column's sorting.
				if ((Control.ModifierKeys & Keys.Control) == 0)
					foreach (var other in SortInfo.Select(s => s.Column).Where(c => c != column && c.GroupIndex < 0).ToList())
						SortInfo.Remove(other);
				column.SortOrder = order;
			}
			finally
			{
				dataUpdateCount--;
			}
			BuildRows();
			LayoutChanged();
		}

		private void OnColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
		{
			if (inLayout || syncing)
				return;
			var column = ColumnAt(e.Column.Index);
			if (column != null && e.Column.AutoSizeMode != DataGridViewAutoSizeColumnMode.Fill)
			{
				inLayout = true;
				column.Width = e.Column.Width;
				inLayout = false;
			}
			GridControl?.InvalidateFooter();
		}

		private void OnGridScroll(object sender, ScrollEventArgs e)
		{
			CloseEditor();
			GridControl?.InvalidateFooter();
		}

		private void OnGridKeyDown(object sender, KeyEventArgs e)
		{
			// Only F2, Enter, Space on a check cell and the plus and minus keys on a group row are
			// handled; DevExpress also opens the editor when a printable character is typed into
			// the focused cell.
			if ((e.KeyCode == Keys.F2 || e.KeyCode == Keys.Enter) && activeEditor == null && CanEdit(focusedRowHandle, focusedColumn))
			{
				ShowEditor();
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.Space && CanEdit(focusedRowHandle, focusedColumn) && GetRowCellRepositoryItem(focusedRowHandle, focusedColumn) is RepositoryItemCheckEdit)
			{
				ShowEditor();
				if (activeEditor is CheckEdit check)
				{
					check.Checked = !check.Checked;
					check.IsModified = true;
				}
				e.Handled = true;
			}
			else if ((e.KeyCode == Keys.Add || e.KeyCode == Keys.Subtract) && IsGroupRow(focusedRowHandle))
			{
				SetRowExpanded(focusedRowHandle, e.KeyCode == Keys.Add);
				e.Handled = true;
			}
		}

		private void OnGridMouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
				return;
			var hit = CalcHitInfo(e.Location);
			if (hit.InRow && IsValidRowHandle(hit.RowHandle) && !IsRowSelected(hit.RowHandle))
				FocusedRowHandle = hit.RowHandle;
			var menu = new GridViewMenu(this);
			var args = new PopupMenuShowingEventArgs(menu, hit);
			PopupMenuShowing?.Invoke(this, args);
			if (args.Menu != null && args.Menu.Items.Count > 0)
				args.Menu.Show(e.Location);
		}

		#endregion

		#region painting

		private AppearanceObject GetRowAppearance(int rowHandle, int gridRow)
		{
			var a = Appearance.Row.Clone();
			if (IsGroupRow(rowHandle))
				return a;
			int visibleIndex = gridRow - TopOffset;
			if (OptionsView.EnableAppearanceEvenRow && visibleIndex % 2 == 0)
				a = Appearance.EvenRow.Combine(a);
			if (OptionsView.EnableAppearanceOddRow && visibleIndex % 2 == 1)
				a = Appearance.OddRow.Combine(a);
			return a;
		}

		private void OnRowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
		{
			int h = HandleAt(e.RowIndex);
			if (!IsGroupRow(h))
				return;
			e.PaintHeader(true);
			var info = GetRowInfo(h) as GridGroupRowInfo;
			if (info == null)
				return;
			using (var cache = new GraphicsCache(e.Graphics))
			{
				info.Cache = cache;
				var appearance = info.Appearance;
				if (!appearance.Options.UseBackColor)
					appearance.BackColor = SystemColors.Control;
				bool focused = h == focusedRowHandle;
				if (focused && OptionsSelection.EnableAppearanceFocusedRow)
					appearance = Appearance.FocusedRow.Combine(DefaultFocused(appearance));
				var painter = new GridGroupRowPainter();
				var args = new RowObjectCustomDrawEventArgs(cache, h, painter, info, appearance);
				CustomDrawGroupRow?.Invoke(this, args);
				if (!args.Handled)
					painter.DrawObject(info, appearance, GetRowExpanded(h) , OptionsView.ShowGroupExpandCollapseButtons);
			}
			e.Handled = true;
		}

		private static AppearanceObject DefaultFocused(AppearanceObject a)
		{
			var r = a.Clone();
			r.BackColor = SystemColors.Highlight;
			r.ForeColor = SystemColors.HighlightText;
			return r;
		}

		private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			if (e.RowIndex < 0)
				return;
			int h = HandleAt(e.RowIndex);
			if (e.ColumnIndex < 0)
			{
				PaintIndicator(e, h);
				return;
			}
			var column = ColumnAt(e.ColumnIndex);
			if (column == null || IsGroupRow(h))
				return;
			e.Handled = true;
			using (var cache = new GraphicsCache(e.Graphics))
			{
				var bounds = e.CellBounds;
				var a = GetRowAppearance(h, e.RowIndex);
				a = column.AppearanceCell.Combine(a);
				bool focusedRow = h == focusedRowHandle && grid.CurrentCell != null;
				bool selected = OptionsSelection.MultiSelect ? (e.State & DataGridViewElementStates.Selected) != 0 : focusedRow;
				bool focusedCell = focusedRow && column == focusedColumn;
				if (h == GridControl.AutoFilterRowHandle)
				{
					a.BackColor = Color.FromArgb(250, 250, 235);
					selected = focusedRow = false;
				}
				if (selected && (focusedRow ? OptionsSelection.EnableAppearanceFocusedRow : true))
					a = (focusedRow ? Appearance.FocusedRow : Appearance.SelectedRow).Combine(DefaultFocused(a));
				if (focusedCell && OptionsSelection.EnableAppearanceFocusedCell && FocusRectStyle == DrawFocusRectStyle.CellFocus)
					a = Appearance.FocusedCell.Combine(a);
				object value = GetRowCellValue(h, column);
				if (IsDataRow(h))
				{
					RowStyle?.Invoke(this, new RowStyleEventArgs(h, a));
					RowCellStyle?.Invoke(this, new RowCellStyleEventArgs(h, column, a));
				}
				string text = IsDataRow(h) ? GetDisplayText(rows[h], column, value) : h == GridControl.AutoFilterRowHandle ? Convert.ToString(value) : "";
				var args = new RowCellCustomDrawEventArgs(cache, h, column, text, bounds, a);
				if (IsDataRow(h) || h == GridControl.NewItemRowHandle)
					CustomDrawCell?.Invoke(this, args);
				if (!args.Handled)
				{
					a.DrawBackground(cache, bounds);
					if (IsDataRow(h) || h == GridControl.AutoFilterRowHandle)
						DrawCellContent(cache, bounds, a, h == GridControl.AutoFilterRowHandle ? filterItem : GetRowCellRepositoryItem(h, column), value, args.DisplayText);
				}
				if (grid.CellBorderStyle != DataGridViewCellBorderStyle.None)
				{
					using (var pen = new Pen(grid.GridColor))
					{
						if (grid.CellBorderStyle != DataGridViewCellBorderStyle.SingleHorizontal)
							e.Graphics.DrawLine(pen, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
						if (grid.CellBorderStyle != DataGridViewCellBorderStyle.SingleVertical)
							e.Graphics.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
					}
				}
				if (focusedCell && FocusRectStyle == DrawFocusRectStyle.CellFocus && grid.Focused)
					ControlPaint.DrawFocusRectangle(e.Graphics, Rectangle.Inflate(bounds, -1, -1));
			}
		}

		private static void DrawCellContent(GraphicsCache cache, Rectangle bounds, AppearanceObject a, RepositoryItem item, object value, string text)
		{
			var g = cache.Graphics;
			var inner = Rectangle.Inflate(bounds, -2, -1);
			switch (item)
			{
				case RepositoryItemCheckEdit check:
					bool on = value is bool b ? b : value is CheckState cs ? cs == CheckState.Checked : false;
					var image = on ? check.ImageOptions.ImageChecked : check.ImageOptions.ImageUnchecked;
					if (check.CheckStyle == CheckStyles.UserDefined && image != null)
						g.DrawImage(image, bounds.X + (bounds.Width - image.Width) / 2, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);
					else
					{
						var p = new Point(bounds.X + (bounds.Width - 13) / 2, bounds.Y + (bounds.Height - 13) / 2);
						if (check.CheckStyle == CheckStyles.Radio)
							RadioButtonRenderer.DrawRadioButton(g, p, on ? System.Windows.Forms.VisualStyles.RadioButtonState.CheckedNormal : System.Windows.Forms.VisualStyles.RadioButtonState.UncheckedNormal);
						else
							CheckBoxRenderer.DrawCheckBox(g, p, on ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
					}
					return;
				case RepositoryItemPictureEdit _:
					if (value is Image img)
					{
						float scale = Math.Min(1f, Math.Min((float)inner.Width / img.Width, (float)inner.Height / img.Height));
						int w = (int)(img.Width * scale), h = (int)(img.Height * scale);
						g.DrawImage(img, bounds.X + (bounds.Width - w) / 2, bounds.Y + (bounds.Height - h) / 2, w, h);
					}
					return;
				case RepositoryItemImageComboBox combo:
					var entry = combo.Items.GetItem(value);
					var icon = entry == null ? null : combo.GetImage(entry.ImageIndex);
					if (icon != null)
					{
						g.DrawImage(icon, inner.X, bounds.Y + (bounds.Height - icon.Height) / 2, icon.Width, icon.Height);
						inner = new Rectangle(inner.X + icon.Width + 3, inner.Y, Math.Max(0, inner.Width - icon.Width - 3), inner.Height);
					}
					break;
				case RepositoryItemButtonEdit buttons when buttons.TextEditStyle == TextEditStyles.HideTextEditor && buttons.Buttons.Count > 0:
					var button = buttons.Buttons[0];
					ButtonRenderer.DrawButton(g, Rectangle.Inflate(bounds, -1, -1), System.Windows.Forms.VisualStyles.PushButtonState.Normal);
					var picture = button.ImageOptions.Image;
					if (picture != null)
						g.DrawImage(picture, bounds.X + (bounds.Width - picture.Width) / 2, bounds.Y + (bounds.Height - picture.Height) / 2, picture.Width, picture.Height);
					else
						TextRenderer.DrawText(g, string.IsNullOrEmpty(button.Caption) ? text : button.Caption, a.Font, bounds, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
					return;
			}
			if (a.Options.UseImage && a.Image != null)
			{
				g.DrawImage(a.Image, inner.X, bounds.Y + (bounds.Height - a.Image.Height) / 2, a.Image.Width, a.Image.Height);
				inner = new Rectangle(inner.X + a.Image.Width + 3, inner.Y, Math.Max(0, inner.Width - a.Image.Width - 3), inner.Height);
			}
			using (var format = a.GetStringFormat())
			{
				if (!a.Options.UseTextOptions || a.TextOptions.HAlignment == HorzAlignment.Default)
					format.Alignment = IsNumber(value) ? StringAlignment.Far : StringAlignment.Near;
				if (item is RepositoryItemMemoEdit)
					format.FormatFlags &= ~StringFormatFlags.NoWrap;
				a.DrawString(cache, text, inner, cache.GetSolidBrush(a.ForeColorOr(SystemColors.WindowText)), format);
			}
		}

		private static bool IsNumber(object v) => v is int || v is long || v is short || v is double || v is float || v is decimal || v is uint || v is ulong || v is byte;

		private void PaintIndicator(DataGridViewCellPaintingEventArgs e, int rowHandle)
		{
			if (CustomDrawRowIndicator == null || !IsValidRowHandle(rowHandle))
				return;
			using (var cache = new GraphicsCache(e.Graphics))
			{
				var info = new ObjectInfoArgs { Cache = cache, Bounds = e.CellBounds, Appearance = new AppearanceObject() };
				indicatorArgs = e;
				var args = new RowIndicatorCustomDrawEventArgs(cache, rowHandle, new IndicatorPainter(this), info, info.Appearance);
				CustomDrawRowIndicator(this, args);
				indicatorArgs = null;
				e.Handled = args.Handled;
			}
		}

		/// <summary>Paints the row indicator as the DataGridView does.</summary>
		private sealed class IndicatorPainter : ObjectPainter
		{
			private readonly GridView view;

			public IndicatorPainter(GridView view)
			{
				this.view = view;
			}

			public override void DrawObject(ObjectInfoArgs e)
			{
				view.indicatorArgs?.Paint(view.indicatorArgs.ClipBounds, DataGridViewPaintParts.All);
			}
		}

		private void OnGridPaint(object sender, PaintEventArgs e)
		{
			if (display.Count > 0 || CustomDrawEmptyForeground == null)
				return;
			int top = grid.ColumnHeadersVisible ? grid.ColumnHeadersHeight : 0;
			top += grid.RowCount * grid.RowTemplate.Height;
			var bounds = new Rectangle(0, top, grid.ClientSize.Width, Math.Max(0, grid.ClientSize.Height - top));
			var appearance = Appearance.Empty.Clone();
			using (var cache = new GraphicsCache(e.Graphics))
				CustomDrawEmptyForeground(this, new CustomDrawEventArgs(cache, bounds, appearance));
		}

		/// <summary>Paints the footer: the column summaries below each column.</summary>
		internal void PaintFooter(Graphics g, Rectangle area)
		{
			var a = new AppearanceObject();
			g.FillRectangle(SystemBrushes.Control, area);
			if (grid == null)
				return;
			using (var cache = new GraphicsCache(g))
			{
				for (int i = 0; i < shownColumns.Count; i++)
				{
					var column = shownColumns[i];
					if (column.Summary.Count == 0)
						continue;
					var rect = grid.GetColumnDisplayRectangle(i, false);
					if (rect.Width <= 0)
						continue;
					var cell = new Rectangle(rect.X + 1, area.Y + 2, rect.Width - 2, area.Height - 4);
					string text = string.Join(" ", column.Summary.Select(s => FormatSummary(s, CalcSummary(s))));
					ControlPaint.DrawBorder3D(g, cell, Border3DStyle.SunkenOuter);
					using (var format = column.AppearanceCell.GetStringFormat())
						a.DrawString(cache, text, Rectangle.Inflate(cell, -2, 0), cache.GetSolidBrush(a.ForeColorOr(SystemColors.ControlText)), format);
				}
			}
		}

		private object CalcSummary(GridSummaryItem item)
		{
			var column = Columns.ColumnByFieldName(item.FieldName);
			IEnumerable<object> values = rows.Select(r => column != null ? GetListValue(r, column) : GetFieldValue(r, item.FieldName));
			switch (item.SummaryType)
			{
				case SummaryItemType.Count:
					return rows.Count;
				case SummaryItemType.Sum:
					return values.Where(v => v != null).Sum(v => Convert.ToDecimal(v, CultureInfo.CurrentCulture));
				case SummaryItemType.Average:
					var numbers = values.Where(v => v != null).Select(v => Convert.ToDecimal(v, CultureInfo.CurrentCulture)).ToList();
					return numbers.Count == 0 ? (object)null : numbers.Average();
				case SummaryItemType.Min:
					return values.Where(v => v != null).OrderBy(v => v, Comparer<object>.Create(CompareValues)).FirstOrDefault();
				case SummaryItemType.Max:
					return values.Where(v => v != null).OrderByDescending(v => v, Comparer<object>.Create(CompareValues)).FirstOrDefault();
				case SummaryItemType.Custom:
					var e = new CustomSummaryEventArgs { Item = item, SummaryProcess = CustomSummaryProcess.Start };
					CustomSummaryCalculate?.Invoke(this, e);
					for (int h = 0; h < rows.Count && !e.TotalValueReady; h++)
					{
						e.SummaryProcess = CustomSummaryProcess.Calculate;
						e.FieldValue = column != null ? GetListValue(rows[h], column) : GetFieldValue(rows[h], item.FieldName);
						CustomSummaryCalculate?.Invoke(this, e);
					}
					e.SummaryProcess = CustomSummaryProcess.Finalize;
					e.FieldValue = null;
					CustomSummaryCalculate?.Invoke(this, e);
					return e.TotalValue;
				default:
					return null;
			}
		}

		private static string FormatSummary(GridSummaryItem item, object value)
		{
			if (value == null)
				return "";
			return string.IsNullOrEmpty(item.DisplayFormat) ? Convert.ToString(value, CultureInfo.CurrentCulture) : string.Format(CultureInfo.CurrentCulture, item.DisplayFormat, value);
		}

		#endregion
	}
}
