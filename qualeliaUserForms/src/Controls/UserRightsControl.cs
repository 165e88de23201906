/*
 * Grid editor for one user's permissions, built as a base class. Derived classes supply the
 * permission list, loading, saving, final-value calculation and copy/paste serialization, and the
 * base versions of these throw. The constructor has the derived class create the list, gives each
 * permission a combo box editor and binds the list to the grid. LoadDataSource then loads the
 * values and hides rows whose filter excludes the user type. For a non-group AD user it fetches
 * group SIDs in the background to show the effective value. Double-clicks cycle a value, and a
 * context menu copies and pastes rights through the clipboard.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using qualelia.User.Forms.Properties;

namespace qualelia.User.Forms.Controls
{
	public partial class UserRightsControl : UserControl, IUserPropertyPane
	{
		protected IUserProvider provider;
		protected IUser user;
		/// <summary>
		/// The sort and filter handlers index this list with the grid's list-source row indices, so
		/// it is expected to be the same list that is bound as DataSource.
		/// </summary>
		protected List<Permission> permissions;
		/// <summary>
		/// Compared with each permission's MinimumUserVersion in FilterRow. This class never
		/// assigns it, so it stays 0 unless a derived class sets it.
		/// </summary>
		protected int currentUserVersion;
		/// <summary>
		/// The key is an AD user's domain and name joined by a backslash. A null value comes from a
		/// lookup that returned no list and shows as unknown; ClearFailedGroupLists removes such
		/// entries so the next load fetches them again.
		/// </summary>
		protected ConcurrentDictionary<string, List<string>> cachedGroups;

		/// <summary>
		/// The last tooltip built, reused while the mouse stays in the same cell (ttLastRowHandle,
		/// ttLastColumn) so the text is not recomputed on every mouse move.
		/// </summary>
		private ToolTipControlInfo ttCurrInfo;
		private int ttLastRowHandle;
		private GridColumn ttLastColumn;
		/// <summary>
		/// Set only by SetReadOnly, so paste stays disabled until SetReadOnly runs with an editable
		/// local or AD user or group.
		/// </summary>
		private bool bPasteAllowed;

		/// <summary>
		/// Builds only the designer controls and leaves provider, permissions and the group cache
		/// null.
		/// </summary>
		protected UserRightsControl()
		{
			InitializeComponent();
		}


		public UserRightsControl(IUserProvider provider)
		{
			InitializeComponent();

			this.provider = provider;
			// CreatePermissions must fill permissions before the loop below. That loop gives each
			// permission without its own Editor a combo box: a PermissionWithList gets its list
			// texts, and all others share one Denied/Granted editor.
			CreatePermissions();

			//setup combobox items and editor
			var boolEditor = CreateComboBoxEditor(new string[] { Resources.Permission_Denied, Resources.Permission_Granted });
			foreach (var perm in permissions)
			{
				if (perm.Editor != null)
					continue;

				var permList = perm as PermissionWithList;
				if (permList != null)
					perm.Editor = CreateComboBoxEditor(permList.Values.Select(pv => pv.Text));
				else
					perm.Editor = boolEditor;
			}

			//hide column initially until it is sure an AD user is loaded
			colFinalValue.Visible = false;

			//clear cached groups if connection has changed
			cachedGroups = new ConcurrentDictionary<string, List<string>>();
			// The handler is attached once per control, and clearing makes the next load fetch
			// group lists again from the new connection.
			provider.ADConnectionChanged += (s, e) =>
			{
				cachedGroups.Clear();
			};

			//bind data source
			grid.DataSource = permissions;
		}


		protected virtual void CreatePermissions()
		{
			throw new NotImplementedException("The derived class should implement this!");
		}


		protected virtual void LoadPermissions(IUser user)
		{
			throw new NotImplementedException("The derived class should implement this!");
		}


		protected virtual void SavePermissions(IUser user)
		{
			throw new NotImplementedException("The derived class should implement this!");
		}


		protected virtual void ShowHidePermissions()
		{
			UserType userType = user?.GetUserType() ?? UserType.None;
			foreach (Permission perm in permissions)
			{
				// The filters are used as flag sets, so a permission is hidden when its
				// VisibilityFilter shares no flag with the user's type.
				perm.Hidden = ((perm.VisibilityFilter & userType) == 0);
			}
		}


		#region IUserPropertyPane Members

		public virtual void LoadDataSource(object dataSource)
		{
			// A data source that is not an IUser gives null, which is passed on to LoadPermissions
			// as is.
			user = dataSource as IUser;

			LoadPermissions(user);

			ShowHidePermissions();

			var adUser = user as IADUser;
			// The final-value column applies only to AD users that are not groups. Failed cache
			// entries are cleared first so this load retries them.
			if (adUser != null && !adUser.IsGroup)
			{
				ClearFailedGroupLists();
				UpdateFinalValueColumn();
				colFinalValue.Visible = true;
			}
			else
			{
				colFinalValue.Visible = false;
			}

			// Re-layouts the grid so changed Hidden flags and final values are repainted.
			gridView.LayoutChanged();
		}


		public virtual void SaveDataSource()
		{
			if (user == null)
				return;

			SavePermissions(user);
		}


		public virtual void SetReadOnly(bool bReadOnly)
		{
			UserType userType = UserType.None;
			// In read-only mode the type stays None. Each permission is then read-only when its
			// EditableFilter shares no flag with that type.
			if (!bReadOnly && user != null)
				userType = user.GetUserType();

			foreach (Permission perm in permissions)
			{
				perm.ReadOnly = ((perm.EditableFilter & userType) == 0);
			}

			//copy/paste is only allowed for local users and AD users/groups
			bPasteAllowed = ((userType & (UserType.Local | UserType.ADUser | UserType.ADGroup)) != 0);

			gridView.LayoutChanged();
		}

		#endregion

		private void ClearFailedGroupLists()
		{
			//clean empty group cache -> failed retrievelation was retried
			foreach (var sidsToDelete in (from kvp in cachedGroups where kvp.Value == null select kvp.Key).ToArray())
			{
				List<string> oldValue;
				// ToArray above takes a snapshot of the keys, so entries are not removed while the
				// query is still enumerating the dictionary.
				cachedGroups.TryRemove(sidsToDelete, out oldValue);
			}
		}

		protected virtual void UpdateFinalValueColumn()
		{
			var adUser = user as IADUser;
			if (adUser == null)
				return;

			//check cache
			List<string> sids;
			// The key is built the same way as in RetrieveGroupsForUser; for example, domain D and
			// name U give D\U.
			if (cachedGroups.TryGetValue(adUser.Domain + "\\" + adUser.Name, out sids))
			{
				CalculateAndShowFinalValue(sids);
				return;
			}

			//retrieve from AD -> async
			RetrieveGroupsForUser(adUser);
		}


		private void RetrieveGroupsForUser(IADUser adUser)
		{
			foreach (Permission perm in permissions)
			{
				// Every final value shows the loading text until the background lookup returns.
				perm.ClearFinalPermission(Resources.UM_Loading);
			}
			gridView.LayoutChanged();

			// The lookup runs off the UI thread. The cache is written from the worker, hence the
			// ConcurrentDictionary, and the result goes back to the UI thread through BeginInvoke.
			Task.Run(() =>
			{
				//retrieve all group sid current user is a member
				List<string> sids = provider.GetADGroupsForUser(adUser);

				//save/update in cache
				cachedGroups.AddOrUpdate(adUser.Domain + "\\" + adUser.Name, sids, (key, oldValue) => sids);

				//show/update final value
				try
				{
					// The control can still be disposed between this check and BeginInvoke, which
					// is why the surrounding catch exists.
					if (!IsDisposed)
						BeginInvoke(new Action(() =>
						{
							// Results for a user that is no longer loaded are not shown.
							if (ReferenceEquals(user, adUser))
								CalculateAndShowFinalValue(sids);
						}));
				}
				// ReSharper disable once EmptyGeneralCatchClause
				catch (Exception)
				{
					//prevent race conditions between BeginInvoke and Disposed state (ObjectDisposedException, InvalidOperationException, ... possible)
				}
			});
		}


		protected void CalculateAndShowFinalValue(List<string> groupSids)
		{
			// A null list marks every final value unknown instead of calculating it.
			if (groupSids == null)
			{
				foreach (Permission perm in permissions)
				{
					perm.ClearFinalPermission(Resources.UM_Unknown);
				}
				gridView.LayoutChanged();
				return;
			}

			CalculateFinalValue(groupSids);
		}


		protected virtual void CalculateFinalValue(List<string> groupSids)
		{
			throw new NotImplementedException("The derived class should implement this!");
		}


		private RepositoryItemComboBox CreateComboBoxEditor(IEnumerable<string> values)
		{
			var editor = new RepositoryItemComboBox();
			// Typing is disabled, so only the listed values can be chosen.
			editor.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			editor.Items.AddRange(values.ToArray());
			// Showing as many rows as there are items lets the whole list appear without
			// scrolling.
			editor.DropDownRows = editor.Items.Count;
			editor.EditValueChanged += OnComboboxEditValueChanged;
			editor.DoubleClick += OnComboboxDoubleClick;
			grid.RepositoryItems.Add(editor);
			return editor;
		}

		protected void OnComboboxEditValueChanged(object sender, EventArgs e)
		{
			// Closing the editor commits the chosen value to the permission before the final value
			// is recomputed from it.
			gridView.CloseEditor();

			if (colFinalValue.Visible)
				UpdateFinalValueColumn();
		}

		protected void OnComboboxDoubleClick(object sender, EventArgs e)
		{
			HandleDoubleClickOnValue(gridView.FocusedRowHandle);
		}

		private void gridView_DoubleClick(object sender, EventArgs e)
		{
			GridHitInfo hitInfo = gridView.CalcHitInfo(grid.PointToClient(Control.MousePosition));
			// Only double-clicks on the description cell cycle the value here. The value cell's
			// combo box reports its own double-clicks through OnComboboxDoubleClick.
			if (hitInfo.InRowCell && hitInfo.Column == colDescription)
			{
				HandleDoubleClickOnValue(hitInfo.RowHandle);
			}
		}

		protected void HandleDoubleClickOnValue(int rowHandle)
		{
			var perm = gridView.GetRow(rowHandle) as Permission;
			if (perm == null || perm.ReadOnly)
				return;

			var newValue = perm.GetNextValueAsText();
			// A null next value means there is nothing to switch to, so the row is left unchanged.
			if (newValue == null)
				return;

			// An open combo box on the value cell is closed first, so its pending edit cannot
			// overwrite the value set below.
			if (gridView.FocusedColumn == colValue && gridView.ActiveEditor != null)
				gridView.CloseEditor();

			gridView.SetRowCellValue(rowHandle, colValue, newValue);

			if (colFinalValue.Visible)
				UpdateFinalValueColumn();
		}

		private void gridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
		{
			if (e.Column == colValue)
			{
				var perm = gridView.GetRow(e.RowHandle) as Permission;
				if (perm != null)
				{
					if (perm.Hidden)
					{
						// Hidden rows get no editor, and gridView_CustomDrawCell paints their
						// value cells gray.
						e.RepositoryItem = null;
						return;
					}

					e.RepositoryItem = perm.Editor;
				}
			}
		}

		private void gridView_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
		{
			var perm = gridView.GetFocusedRow() as Permission;
			// Read-only permissions never open an editor.
			if (perm != null && perm.ReadOnly)
				e.Cancel = true;
		}

		protected virtual void gridView_RowCellStyle(object sender, RowCellStyleEventArgs e)
		{
			var perm = gridView.GetRow(e.RowHandle) as Permission;
			if (perm == null)
				return;

			if (e.Column == colDescription)
			{
				// The description cell imitates the system selection colors for the focused row,
				// but read-only rows stay light gray.
				var backColor = gridView.FocusedRowHandle == e.RowHandle ? SystemColors.Highlight : SystemColors.Window;
				var foreColor  = gridView.FocusedRowHandle == e.RowHandle ? SystemColors.HighlightText : SystemColors.WindowText;
				e.Appearance.BackColor = perm.ReadOnly ? Color.LightGray : backColor;
				e.Appearance.ForeColor = perm.ReadOnly ? Color.Black : foreColor;
				return;
			}

			int value;
			// Value cells are green for nonzero and salmon for zero. Derived classes can color
			// more columns this way by overriding GetColumnValue.
			if (GetColumnValue(e.Column, perm, out value))
			{
				e.Appearance.BackColor = (value != 0) ? Color.LightGreen : Color.DarkSalmon;
				e.Appearance.ForeColor = Color.Black;
				return;
			}

			if (e.Column == colFinalValue)
			{
				string finalValue = perm.FinalValueAsText;
				// Loading and unknown are placeholder texts, so they are grayed rather than
				// colored by FinalValue.
				if (finalValue == Resources.UM_Unknown)
					e.Appearance.BackColor = Color.LightGray;
				else if (finalValue == Resources.UM_Loading)
					e.Appearance.BackColor = Color.LightGray;
				else
					e.Appearance.BackColor = (perm.FinalValue != 0) ? Color.LightGreen : Color.DarkSalmon;
				e.Appearance.ForeColor = Color.Black;
			}

		}


		protected virtual bool GetColumnValue(GridColumn col, Permission pm, out int value)
		{
			if (col == colValue)
			{
				value = pm.Value;
				return true;
			}

			value = 0;
			return false;
		}




		protected virtual void gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			var perm = gridView.GetRow(e.RowHandle) as Permission;
			if (perm == null)
				return;

			if (perm.Hidden && (e.Column == colValue || e.Column == colFinalValue))
			{
				DrawGrayCell(e);
			}
		}

		protected void DrawGrayCell(RowCellCustomDrawEventArgs e)
		{
			// The rectangle grows by one pixel on each side to also cover the cell's grid lines,
			// and Handled stops the default painting.
			Rectangle cellRectExt = new Rectangle(e.Bounds.X - 1, e.Bounds.Y - 1, e.Bounds.Width + 2, e.Bounds.Height + 2);
			e.Graphics.FillRectangle(Brushes.LightGray, cellRectExt);
			e.Handled = true;
		}


		private void gridView_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
		{
			if (e.Column != colScope)
				return;

			// Groups are sorted by the numeric Scope, not the shown ScopeAsText. Ties fall back to
			// list order: two rows with equal scope at indices 3 and 5 give -1, keeping the bound
			// list's order.
			int diff = (int)permissions[e.ListSourceRowIndex1].Scope - (int)permissions[e.ListSourceRowIndex2].Scope;
			if (diff < 0)
				e.Result = -1;
			else if (diff > 0)
				e.Result = 1;
			else
				e.Result = (e.ListSourceRowIndex1 < e.ListSourceRowIndex2) ? -1 : 1;
			e.Handled = true;
		}

		private void toolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			// Skips the lookup if another source already supplied the info or the mouse is over
			// some other control.
			if (e.Info != null || e.SelectedControl != grid)
				return;

			GridHitInfo hitInfo = gridView.CalcHitInfo(e.ControlMousePosition);
			if (hitInfo.InRowCell)
			{
				if (ttLastRowHandle != hitInfo.RowHandle || ttLastColumn != hitInfo.Column)
				{
					ttLastRowHandle = hitInfo.RowHandle;
					ttLastColumn = hitInfo.Column;

					var perm = gridView.GetRow(hitInfo.RowHandle) as Permission;
					var tooltip = GetColumnTooltip(ttLastColumn, perm);

					//create new tooltip, prevent empty tooltips
					if (!string.IsNullOrEmpty(tooltip))
						ttCurrInfo = new ToolTipControlInfo(hitInfo.ToString() + ttLastColumn.FieldName + ttLastRowHandle, tooltip);
					else
						ttCurrInfo = null;
				}
				e.Info = ttCurrInfo;
			}

		}

		protected virtual string GetColumnTooltip(GridColumn col, Permission pm)
		{
			if (col == colDescription)
				return pm.Tooltip;

			if (col == colValue)
				return pm.ValueTooltip;

			if (col == colFinalValue)
				return pm.FinalValueSources;

			return null;
		}


		#region copy paste rights

		protected virtual string SerializeRights()
		{
			throw new NotImplementedException("The derived class should implement this!");
		}

		protected virtual bool DeserializeRights(string rights)
		{
			throw new NotImplementedException("The derived class should implement this!");
		}


		private void miCopyRights_Click(object sender, EventArgs e)
		{
			string rights = SerializeRights();
			// Stored under a custom clipboard format name that paste and the menu's Opening
			// handler also look up.
			Clipboard.SetData("qualeliaRights", rights);
		}

		private void miPasteRights_Click(object sender, EventArgs e)
		{
			if (!bPasteAllowed)
				return;

			// Clipboard and deserialization exceptions are swallowed, so unusable clipboard
			// content has no visible effect.
			try
			{
				var rights = Clipboard.GetData("qualeliaRights") as string;
				if (string.IsNullOrEmpty(rights))
					return;

				// On success the control reloads from the user object, which re-reads permissions,
				// hidden flags and final values.
				if (DeserializeRights(rights))
					LoadDataSource(user);
			}
			// ReSharper disable once EmptyGeneralCatchClause
			catch (Exception)
			{ }

		}

		private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
		{
			miCopyRights.Enabled = (user != null);
			// Paste needs a loaded user, an editable allowed user type and the custom format on
			// the clipboard.
			miPasteRights.Enabled = (user != null && bPasteAllowed && Clipboard.ContainsData("qualeliaRights"));
		}

		#endregion

		private void gridView_CustomRowFilter(object sender, RowFilterEventArgs e)
		{
			FilterRow(e);
		}


		protected virtual void FilterRow(RowFilterEventArgs e)
		{
			//hide permissions if worker has incompatible to old version minimum (backward compatibility)
			if (permissions[e.ListSourceRow].MinimumUserVersion > currentUserVersion)
			{
				// Handled makes the grid use this decision instead of its own filter.
				e.Visible = false;
				e.Handled = true;
			}
		}

	}
}
