using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using qualelia.User.Forms.Properties;


namespace qualelia.User.Forms.Controls
{
    /// <summary>
    /// A usercontrol to show the user rights for a user, this can be for group or user
    /// </summary>
    public class UserRightsControl : System.Windows.Forms.UserControl, IUserPropertyPane
    {
        /// <summary>
        /// provider to communicate with
        /// </summary>
        protected IUserProvider provider;
        /// <summary>
        /// the current user
        /// </summary>
        protected IUser user;
        /// <summary>
        /// list of permissions to show
        /// </summary>
        protected List<Permission> permissions;

        /// <summary>
        /// the version of the to display user/group, used to hide rows with minimum version > version of user/group
        /// </summary>
        protected int currentUserVersion;

        /// <summary>
        /// cached aou to which the user / group belongs
        /// </summary>
        protected ConcurrentDictionary<string, List<string>> cachedGroups;

        /// <summary>
        /// tooltip state of the grid
        /// </summary>
        #region DevExpress
        private ToolTipControlInfo ttCurrInfo;
        private int ttLastRowHandle;
        private GridColumn ttLastColumn;
        #endregion

        /// <summary>
        /// is pasting allowed?
        /// </summary>
        private bool bPasteAllowed;

        #region Properties and fields
        private IContainer components;
        /// <summary>
        /// editor used for the description column
        /// </summary>
        protected RepositoryItemTextEdit repositoryItemTextEdit1;
        /// <summary>
        /// tooltip controller of the grid
        /// </summary>
        protected ToolTipController toolTipController;
        /// <summary>
        /// grid showing the rights
        /// </summary>
        protected DevExpress.XtraGrid.GridControl grid;
        /// <summary>
        /// main gridview
        /// </summary>
        protected GridView gridView;
        /// <summary>
        /// column grouping the rights
        /// </summary>
        protected GridColumn colScope;
        /// <summary>
        /// column showing the description
        /// </summary>
        protected GridColumn colDescription;
        /// <summary>
        /// column showing the value
        /// </summary>
        protected GridColumn colValue;
        /// <summary>
        /// column showing the current value, which is assigned or inherited
        /// </summary>
        protected GridColumn colFinalValue;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem miCopyRights;
        private ToolStripMenuItem miPasteRights;
        #endregion
        #region standard form code

        /// <summary>
        /// default constructor
        /// </summary>
        protected UserRightsControl() {
            // This constructor does not create permissions or editors, so the grid stays without a
            // data source.
            InitializeComponent();
        }

        /// <summary>
        /// constructor with a provider
        /// </summary>
        /// <param name="provider">provider to communicate with</param>
        public UserRightsControl(IUserProvider provider) {
            InitializeComponent();
            this.provider = provider;
            // CreatePermissions must fill permissions before the editors are assigned and before
            // the list becomes the grid's data source. The base version throws, so only derived
            // classes can use this constructor.
            CreatePermissions();

            //setup editor
            RepositoryItemComboBox simpleBoolEditor 
                = CreateComboBoxEditor(new[] { global::qualelia.User.Forms.Properties.Resources.Permission_Denied, global::qualelia.User.Forms.Properties.Resources.Permission_Granted });
            foreach (var p in permissions)
            {
                // Editors already set by CreatePermissions are kept. List permissions get their
                // own combo box of value texts, and all others share one denied/granted editor.
                if (p.Editor == null)
                    if (p is PermissionWithList pwl)
                        p.Editor = CreateComboBoxEditor(pwl.Values.Select(pv => pv.Text));
                    else
                        p.Editor = simpleBoolEditor;
            }

            //hide "final" column, show it only for non-group users
            colFinalValue.Visible = false;

            cachedGroups = new ConcurrentDictionary<string, List<string>>();
            // Cached group lists belong to the previous directory connection, so a connection
            // change drops them all.
            provider.ADConnectionChanged += (s, e) => {
                cachedGroups.Clear();
            };
            grid.DataSource = permissions;
        }
        #endregion

        /// <summary>
        /// create and fills the permissions as proposed.
        /// </summary>
        protected virtual void CreatePermissions()
        {
            throw new NotImplementedException("The derived class should implement this!");
        }
        
        /// <summary>
        /// loads the users permission from the database
        /// </summary>
        /// <param name="user">user to load permissions for</param>
        protected virtual void LoadPermissions(IUser user)
        {
            throw new NotImplementedException("The derived class should implement this!");
        }

        /// <summary>
        /// saves the users permission into the database
        /// </summary>
        /// <param name="user">user to save the data for</param>
	    protected virtual void SavePermissions(IUser user)
        {
            throw new NotImplementedException("The derived class should implement this!");
        }

        /// <summary>
        /// shows or hides permissions based on user type
        /// </summary>
        protected virtual void ShowHidePermissions()
        {
            UserType userType = user?.GetUserType() ?? UserType.NONE;
            // A row is hidden when its VisibilityFilter shares no bit with the user type. Without
            // a user the type is UserType.NONE.
            foreach (var pm in permissions)
                pm.Hidden = (pm.VisibilityFilter & userType) == 0;
        }

        ///<inheritdoc/>
        public virtual void LoadDataSource(object dataSource)
        {
            // Anything that is not an IUser, including null, leaves user null, and LoadPermissions
            // still runs with it.
            user = dataSource as IUser;//null if dataSource == null

            // Permissions are loaded before ShowHidePermissions, which works on the loaded list.
            LoadPermissions(user);
            //apply user type to visibility
            ShowHidePermissions();

            //show "final" column for users, not for groups
            if (user is IADUser adUser && !adUser.IsGroup) {
                // This must run before UpdateFinalValueColumn. Otherwise a cached null from an
                // earlier failure would be reused instead of retried.
                ClearFailedGroupLists();

                //calculate final value for user
                UpdateFinalValueColumn();
                colFinalValue.Visible = true;
            }
            else {
                //hide "final" column, show it only for non-group users
                colFinalValue.Visible = false;
            }
            // This forces a repaint after Hidden flags and column visibility have changed.
            gridView.LayoutChanged();
        }

        ///<inheritdoc/>
        public virtual void SaveDataSource() {
            if (user == null)
                return;
            SavePermissions(user);
        }

        ///<inheritdoc/>
        public virtual void SetReadOnly(bool bReadOnly)
        {
            //apply user type to editability
            UserType userType = UserType.NONE;
            if (!bReadOnly && user != null)
                userType = user.GetUserType();

            // A row becomes read-only when its EditableFilter shares no bit with the user type.
            foreach (var pm in permissions)
                pm.ReadOnly = (pm.EditableFilter & userType) == 0;
            // Paste is allowed only when the user type shares a bit with the mask 28. A read-only
            // request or a missing user leaves userType at UserType.NONE.
            bPasteAllowed = ((int)userType & 28) != 0;

            gridView.LayoutChanged();
        }

        #region Final value column handling and determination
        /// <summary>
        /// clears cached entries for users/groups which aren't loaded, so that loading is retried
        /// </summary>
        private void ClearFailedGroupLists()
        {
            // Null values mark group lookups that failed. The keys are copied with ToArray before
            // any removal, so the loop works on a fixed snapshot.
            var nullentries = cachedGroups.Where(kvp => kvp.Value == null).Select(kvp => kvp.Key).ToArray();
            foreach (var key in nullentries)
            {
                cachedGroups.TryRemove(key, out _);
            }
        }

        /// <summary>
        /// updates the final value column based on user, user's cached aou, client groups
        /// </summary>
        protected virtual void UpdateFinalValueColumn() {
            if (!(user is IADUser adUser))
                return;

            //try retrieve AD groups for user from cache
            if (cachedGroups.TryGetValue(adUser.Domain + "\\" + adUser.Name, out var groupSids))
            {
                CalculateAndShowFinalValue(groupSids);
            }
            else
            {
                RetrieveGroupsForUser(adUser);
            }
        }

        /// <summary>
        /// retrieves the groups for the given user, async
        /// </summary>
        /// <param name="adUser">user to retrieve aou for</param>
        private void RetrieveGroupsForUser(IADUser adUser)
        {
            // Until the task finishes, every row shows the loading text, and gridView_RowCellStyle
            // paints it gray.
            foreach (Permission pm in permissions)
                pm.ClearFinalPermission(Resources.UM_Loading);
            gridView.LayoutChanged();

            // The lookup runs off the UI thread. Rows show the loading text until the result
            // arrives, and the cache write happens before the UI call so a later
            // UpdateFinalValueColumn finds the entry.
            System.Threading.Tasks.Task.Run(() =>
            {
                var groups = provider.GetADGroupsForUser(adUser);
                // AddOrUpdate replaces any earlier entry for this key, including a null left by a
                // failed load. A null result is cached as well, so CalculateAndShowFinalValue
                // shows the rows as unknown.
                cachedGroups.AddOrUpdate(adUser.Domain + "\\" + adUser.Name, groups, (key, oldValue) => groups);
                try
                {
                    // BeginInvoke moves the calculation onto the UI thread. It can still throw if
                    // the control is disposed or loses its handle after the IsDisposed check, and
                    // such exceptions end the background task without effect.
                    if (!IsDisposed)
                        BeginInvoke(new Action(() =>
                        {
                            // Only the user that is still shown receives the result.
                            if (user is IADUser current && current.Domain + "\\" + current.Name == adUser.Domain + "\\" + adUser.Name)
                                CalculateAndShowFinalValue(groups);
                        }));
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// calculates and shows final value based on list of groups; null groups are shown as unknown
        /// </summary>
        /// <param name="groupSids">sids of aou that user and client group belongs to</param>
        protected void CalculateAndShowFinalValue(List<string> groupSids)
        {
            // A null list means the groups could not be loaded.
            if (groupSids == null) {
                //groups could not be loaded, show as unknown
                foreach (Permission pm in permissions)
                    pm.ClearFinalPermission(Resources.UM_Unknown);
                gridView.LayoutChanged();
                return;
            }
            CalculateFinalValue(groupSids);
        }

        /// <summary>
        /// calculates the final value and updates the display (locally)
        /// </summary>
        /// <param name="groupSids">list of sids of groups the current user belongs to</param>
        protected virtual void CalculateFinalValue(List<string> groupSids)
        {
            throw new NotImplementedException("The derived class should implement this!");
        }
        #endregion // final permission
        
        /// <summary>
        /// creates a combobox editor for a permission
        /// </summary>
        /// <param name="values">permission values, must be the same strings as values of the permissions</param>
        /// <returns>a RepositoryItemComboBox</returns>
        private RepositoryItemComboBox CreateComboBoxEditor(IEnumerable<string> values) {
            var editor = new RepositoryItemComboBox() {
                TextEditStyle = TextEditStyles.DisableTextEditor
            };
            editor.Items.AddRange(values.ToArray());
            // One row per value lets the whole list show without scrolling. DisableTextEditor
            // restricts input to these items.
            editor.DropDownRows = editor.Items.Count;
            editor.EditValueChanged += OnComboboxEditValueChanged;
            editor.DoubleClick += OnComboboxDoubleClick;
            grid.RepositoryItems.Add(editor);
            return editor;
        }
        #region Combobox/grid events for editing

        /// <summary>
        /// event to close the editor and update final value column
        /// </summary>
        protected void OnComboboxEditValueChanged(object sender, EventArgs e) {
            // Closing the editor commits the chosen value to the row first, so the final value is
            // recalculated from the new value.
            gridView.CloseEditor();
            if (colFinalValue.Visible)
                UpdateFinalValueColumn();
        }

        /// <summary>
        /// handles double click event on editor
        /// </summary>
        protected void OnComboboxDoubleClick(object sender, EventArgs e) {
            HandleDoubleClickOnValue(gridView.FocusedRowHandle);
        }

        /// <summary>
        /// grid double click event, edit row if this is a double click on description, and the row's description is the active cell
        /// </summary>
        private void gridView_DoubleClick(object sender, EventArgs e) {
            var hi = gridView.CalcHitInfo(grid.PointToClient(Control.MousePosition));
            if (!hi.InRowCell || hi.Column != colDescription)
                return;

            //start editing the row
            HandleDoubleClickOnValue(hi.RowHandle);
        }

        /// <summary>
        /// handles double click on value of user rights
        /// </summary>
        /// <param name="rowHandle">the datagrid row handle to be edited</param>
        protected void HandleDoubleClickOnValue(int rowHandle) {
            var dr = gridView.GetRow(rowHandle) as Permission;
            if (dr == null || dr.ReadOnly)
                return;

            // A null result means there is no next value, and the row stays unchanged.
            var old = dr.GetNextValueAsText();

            if (old == null)
                return;

            //close editor before switching to another editor, to avoid controls reuse issues
            if (gridView.FocusedColumn == colValue && gridView.ActiveEditor != null)
                gridView.CloseEditor();

            // The value is written as text, since colValue is bound to ValueAsText.
            gridView.SetRowCellValue(rowHandle, colValue, old);
            if (colFinalValue.Visible)
                UpdateFinalValueColumn();
        }

        /// <summary>
        /// changes edit control if permission is changed
        /// </summary>
        private void gridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e) {
            if (e.Column == colValue) {
                var dr = gridView.GetRow(e.RowHandle) as Permission;
                if (dr != null) {
                    if (dr.Hidden)
                    {
                        // Hidden rows get no editor, and gridView_CustomDrawCell paints their
                        // value cells gray.
                        e.RepositoryItem = null;
                        return;
                    }
                    e.RepositoryItem = dr.Editor;
                    // Editors are shared across rows, so ReadOnly has to be set again for every
                    // row the grid asks about.
                    e.RepositoryItem.ReadOnly = dr.ReadOnly;
                }
            }
        }

        /// <summary>
        /// changes description, value, final values based on permission property and implemented functions in subclasses
        /// </summary>
        protected virtual void gridView_RowCellStyle(object sender, RowCellStyleEventArgs e) {
            var dr = gridView.GetRow(e.RowHandle) as Permission;
            if (dr == null)
                return;
            //property description
            if (e.Column == colDescription) {
                // Read-only rows stay gray even when focused. Other rows imitate the system
                // selection colors.
                var backColor = gridView.FocusedRowHandle == e.RowHandle ? SystemColors.Highlight : SystemColors.Window;
                var foreColor = gridView.FocusedRowHandle == e.RowHandle ? SystemColors.HighlightText : SystemColors.WindowText;
                e.Appearance.BackColor = dr.ReadOnly ? Color.LightGray : backColor;
                e.Appearance.ForeColor = dr.ReadOnly ? Color.Black : foreColor;
                return;
            }

            //values
            if (GetColumnValue(e.Column, dr, out int value))
            {
                // Zero is drawn as denied (salmon), and any other value as granted (green).
                e.Appearance.BackColor = value == 0 ? Color.DarkSalmon : Color.LightGreen;
                e.Appearance.ForeColor = Color.Black;
                return;
            }

            //values
            if (e.Column == colFinalValue)
            {
                // grey color if unknown
                string txtValue = dr.FinalValueAsText;
                // The placeholders are recognized by comparing against the same resource strings
                // that ClearFinalPermission received.
                if (txtValue == Resources.UM_Unknown)
                {
                    e.Appearance.BackColor = Color.LightGray;
                }
                else if (txtValue == Resources.UM_Loading)
                {
                    e.Appearance.BackColor = Color.LightGray;
                }
                else
                {
                    e.Appearance.BackColor = dr.FinalValue == 0 ? Color.DarkSalmon : Color.LightGreen;
                }

                e.Appearance.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// determines the value of column to be used in rowcellstyle
        /// </summary>
        /// <param name="col">column </param>
        /// <param name="pm">current permission</param>
        /// <param name="value">value of the row ans result</param>
        /// <returns>true if value is set, false if not / value is unknown</returns>
        protected virtual bool GetColumnValue(GridColumn col, Permission pm, out int value)
        {
            if (col == colValue) {
                value = pm.Value;
                return true;
            }
            value = 0;
            return false;
        }

        /// <summary>
        /// draws the value cells of hidden permissions as gray cells
        /// </summary>
        protected virtual void gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e) {
            var dr = gridView.GetRow(e.RowHandle) as Permission;
            if (dr == null)
                return;

            if (dr.Hidden && (e.Column == colValue || e.Column == colFinalValue))
                DrawGrayCell(e);
        }

        /// <summary>
        /// draws a gray cell
        /// </summary>
        protected void DrawGrayCell(RowCellCustomDrawEventArgs e)
        {
            // The rectangle is one pixel larger on each side so it also covers the cell borders.
            // Handled suppresses the default drawing.
            Rectangle r = new Rectangle(e.Bounds.X - 1, e.Bounds.Y - 1, e.Bounds.Width + 2, e.Bounds.Height + 2);
            e.Graphics.FillRectangle(Brushes.LightGray, r);
            e.Handled = true;
        }

        /// <summary>
        /// sorts the view on the correct order of enumeration, not alphabetically
        /// </summary>
        private void gridView_CustomColumnSort(object sender, CustomColumnSortEventArgs e) {
            if (e.Column != colScope)
                return;

            // Scopes sort by their enum number, not by the ScopeAsText shown in the column.
            int result = (int)permissions[e.ListSourceRowIndex1].Scope - (int)permissions[e.ListSourceRowIndex2].Scope;
            if (result < 0) {
                e.Result = -1;
            }
            else if (result > 0) {
                e.Result = 1;
            }
            else {
                // Equal scopes keep their order in the permissions list, so distinct rows never
                // compare as equal. Example: Scope 2 against 5 gives -3 and sorts first, while two
                // rows of Scope 4 at list indexes 7 and 3 give 1.
                e.Result = (e.ListSourceRowIndex1 < e.ListSourceRowIndex2) ? -1 : 1;
            }
            e.Handled = true;
        }
        #endregion

        /// <summary>
        /// provides tooltips with the grid cells
        /// </summary>
        private void toolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e) {
            // An Info already supplied by another handler is kept, and only the grid is handled
            // here.
            if (e.Info != null || e.SelectedControl != grid)
                return;

            GridHitInfo hi = gridView.CalcHitInfo(e.ControlMousePosition);
            if (hi.InRowCell) {
                // The tooltip is rebuilt only when the mouse enters a different cell. Otherwise
                // the cached info is returned again.
                if (ttLastRowHandle != hi.RowHandle || ttLastColumn != hi.Column) {
                    ttLastRowHandle = hi.RowHandle;
                    ttLastColumn = hi.Column;
                    Permission dr = gridView.GetRow(hi.RowHandle) as Permission;
                    string ttStr = GetColumnTooltip(ttLastColumn, dr);
                    if (!String.IsNullOrEmpty(ttStr))
                        ttCurrInfo = new DevExpress.Utils.ToolTipControlInfo(hi.ToString() + ttLastColumn.FieldName + ttLastRowHandle.ToString(), ttStr);
                    else
                        ttCurrInfo = null;
                }
                e.Info = ttCurrInfo;
            }
        }

        /// <summary>
        /// retrieves the text for the tooltip displayed on mouseover
        /// </summary>
        /// <param name="col">column to show tooltip for</param>
        /// <param name="pm">row / current permission</param>
        /// <returns>tooltip text</returns>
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

        /// <summary>
        /// serializes the permissions values to a string for copying
        /// </summary>
        /// <returns>serialized permissions</returns>
        protected virtual string SerializeRights() {
            throw new NotImplementedException("The derived class should implement this!");
        }

        /// <summary>
        /// deserializes a permissions value string and sets permissions values from it
        /// </summary>
        /// <param name="rights">serialized rights string to read</param>
        /// <returns>true when rights were set if valid, false if loading failed.</returns>
        protected virtual bool DeserializeRights(string rights)
        {
            throw new NotImplementedException("The derived class should implement this!");
        }

        /// <summary>
        /// copy permissions click event
        /// </summary>
        private void miCopyRights_Click(object sender, EventArgs e) {
            string serRights = SerializeRights();
            // The custom clipboard format name must match the one used in miPasteRights_Click and
            // contextMenuStrip1_Opening.
            Clipboard.SetData("qualeliaRights", serRights);
        }

        /// <summary>
        /// paste permissions click event
        /// </summary>
        private void miPasteRights_Click(object sender, EventArgs e) {
            // The paste flag is checked again here as well as when the menu opens.
            if (!bPasteAllowed)
                return;
            try {
                // Clipboard data of another type, or an empty string, is ignored.
                if (!(Clipboard.GetData("qualeliaRights") is string data) || data.Length == 0)
                    return;
                // Reloading reapplies visibility and recalculates the final value for the pasted
                // rights. Exceptions from the clipboard or deserialization end the paste without a
                // message.
                if (DeserializeRights(data))
                    LoadDataSource(user);

            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// context menu grid opening event, enable copy / paste if there is a user
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
            miCopyRights.Enabled = user != null;
            // Paste is enabled only when a user is loaded, pasting is allowed and the clipboard
            // holds the rights format.
            miPasteRights.Enabled = user != null && bPasteAllowed && Clipboard.ContainsData("qualeliaRights");
        }

        /// <summary>
        /// event to adapt the available rows based on user version
        /// </summary>
        private void gridView_CustomRowFilter(object sender, RowFilterEventArgs e)
        {
            FilterRow(e);
        }

        /// <summary>
        /// hides rows based on user versio not being compatible, so that they don't show the rights,
        /// this can only occur in client where an outdated user version was given
        /// </summary>
        /// <param name="e">event args to use for filtering</param>
        protected virtual void FilterRow(RowFilterEventArgs e)
        {
            var pwr = permissions[e.ListSourceRow];
            // Setting Handled makes the grid apply Visible = false. Rows that are not handled keep
            // the default filtering.
            if (pwr.MinimumUserVersion > currentUserVersion)
            {
                e.Visible = false;
                e.Handled = true;
            }
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            // components holds the context menu and the tooltip controller, which are disposed
            // with the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserRightsControl));
            this.grid = new DevExpress.XtraGrid.GridControl();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miCopyRights = new System.Windows.Forms.ToolStripMenuItem();
            this.miPasteRights = new System.Windows.Forms.ToolStripMenuItem();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colScope = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFinalValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.ContextMenuStrip = this.contextMenuStrip1;
            resources.ApplyResources(this.grid, "grid");
            this.grid.MainView = this.gridView;
            this.grid.Name = "grid";
            this.grid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1});
            this.grid.ToolTipController = this.toolTipController;
            this.grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miCopyRights,
            this.miPasteRights});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // miCopyRights
            // 
            this.miCopyRights.Name = "miCopyRights";
            resources.ApplyResources(this.miCopyRights, "miCopyRights");
            this.miCopyRights.Click += new System.EventHandler(this.miCopyRights_Click);
            // 
            // miPasteRights
            // 
            this.miPasteRights.Name = "miPasteRights";
            resources.ApplyResources(this.miPasteRights, "miPasteRights");
            this.miPasteRights.Click += new System.EventHandler(this.miPasteRights_Click);
            // 
            // gridView
            // 
            this.gridView.Appearance.HeaderPanel.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.HeaderPanel.Font")));
            this.gridView.Appearance.HeaderPanel.Options.UseFont = true;
            this.gridView.Appearance.Row.BackColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.Row.BackColor")));
            this.gridView.Appearance.Row.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.Row.ForeColor")));
            this.gridView.Appearance.Row.Options.UseBackColor = true;
            this.gridView.Appearance.Row.Options.UseForeColor = true;
            this.gridView.Appearance.SelectedRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridView.Appearance.SelectedRow.ForeColor")));
            this.gridView.Appearance.SelectedRow.Options.UseForeColor = true;
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colScope,
            this.colDescription,
            this.colValue,
            this.colFinalValue});
            this.gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView.GridControl = this.grid;
            this.gridView.GroupCount = 1;
            resources.ApplyResources(this.gridView, "gridView");
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.AutoExpandAllGroups = true;
            this.gridView.OptionsBehavior.AutoPopulateColumns = false;
            this.gridView.OptionsCustomization.AllowColumnMoving = false;
            this.gridView.OptionsCustomization.AllowFilter = false;
            this.gridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView.OptionsCustomization.AllowSort = false;
            this.gridView.OptionsMenu.EnableColumnMenu = false;
            this.gridView.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridView.OptionsNavigation.UseTabKey = false;
            this.gridView.OptionsView.GroupDrawMode = DevExpress.XtraGrid.Views.Grid.GroupDrawMode.Office;
            this.gridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.gridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.OptionsView.ShowIndicator = false;
            this.gridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colScope, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView_CustomDrawCell);
            this.gridView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridView_RowCellStyle);
            this.gridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridView_CustomRowCellEdit);
            this.gridView.CustomColumnSort += new DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler(this.gridView_CustomColumnSort);
            this.gridView.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.gridView_CustomRowFilter);
            this.gridView.DoubleClick += new System.EventHandler(this.gridView_DoubleClick);
            // 
            // colScope
            // 
            resources.ApplyResources(this.colScope, "colScope");
            this.colScope.FieldName = "ScopeAsText";
            this.colScope.Name = "colScope";
            this.colScope.OptionsColumn.AllowEdit = false;
            this.colScope.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // colDescription
            // 
            resources.ApplyResources(this.colDescription, "colDescription");
            this.colDescription.ColumnEdit = this.repositoryItemTextEdit1;
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.OptionsColumn.AllowEdit = false;
            // 
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // colValue
            // 
            resources.ApplyResources(this.colValue, "colValue");
            this.colValue.FieldName = "ValueAsText";
            this.colValue.Name = "colValue";
            // 
            // colFinalValue
            // 
            resources.ApplyResources(this.colFinalValue, "colFinalValue");
            this.colFinalValue.FieldName = "FinalValueAsText";
            this.colFinalValue.Name = "colFinalValue";
            this.colFinalValue.OptionsColumn.AllowEdit = false;
            this.colFinalValue.OptionsColumn.ReadOnly = true;
            // 
            // toolTipController
            // 
            this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController_GetActiveObjectInfo);
            // 
            // UserRightsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grid);
            this.Name = "UserRightsControl";
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
