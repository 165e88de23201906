/*
 * A WinForms user control that lists the signals of one historical-data store in a tree and shows
 * the segments of the selected signal in a DevExpress grid. It can also delete the selected
 * signals and open a detail dialog for a segment. Setting the store or the source object
 * (hdstatmh) runs UpdateStore. UpdateStore finds a reader store, using an optional cache keyed by
 * type, name and path, passes it to the tree and reloads the grid through the refresh handler.
 * Change events from the source are moved to the UI thread before the rebuild. Deletion runs in a
 * progress dialog that polls for up to 30 seconds and then raises hdstata.
 */
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.HD.Status.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

partial class hdstatu : UserControl {
    /// <summary>
    /// hotRow of -1 means that no Id cell is hovered. InitializeComponent runs first, so the
    /// settings after it override the designer values: the tree's LogicalFilter goes from None to
    /// All, ContextOptions is reduced to Selection, and the time format "g" is replaced.
    /// </summary>
    public hdstatu() {
        hotRow = -1;
        storeCache = null;
        hdstatnl = null;
        store = null;
        showAllLevels = true;
        canDelete = false;
        InitializeComponent();
        string fmt = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
        // Adds milliseconds to the seconds field, so "M/d/yyyy h:mm:ss tt" becomes "M/d/yyyy
        // h:mm:ss.fff tt". A pattern without "ss" is left unchanged.
        timeEdit.DisplayFormat.FormatString = fmt.Replace("ss", "ss.fff");
        treeControl.ShowAttachments = false;
        treeControl.AttachedSignalFilter = false;
        treeControl.SetComparer(new PdaSignalComparer());
        treeControl.LogicalFilter = HdTreeLogicalFilter.All;
        treeControl.ContextOptions = HdTreeContextOptions.Selection;
    }
    /// <summary>
    /// For time stores this flag controls whether the Level column is visible and whether segments
    /// are requested with level -1 (all levels) or 0. The setter reloads at once.
    /// </summary>
    public bool hdstataeo {
        get {
            return showAllLevels;
        }
        set {
            showAllLevels = value;
            UpdateStore();
        }
    }
    /// <summary>
    /// True places the tree and grid directly in the splitter panels and hides both group boxes.
    /// False puts them back into the group boxes. The getter works out the state from the tree's
    /// current parent, so setting the current value does nothing.
    /// </summary>
    public bool hdstataep {
        get {
            return treeControl.Parent == splitter.Panel1;
        }
        set {
            if (value != hdstataep) {
                gbSignals.Visible = !value;
                gbSegments.Visible = !value;
                if (value) {
                    splitter.Panel1.Controls.Add(treeControl);
                    splitter.Panel2.Controls.Add(gridControl);
                } else {
                    gbSignals.Controls.Add(treeControl);
                    gbSegments.Controls.Add(gridControl);
                }
                treeControl.BringToFront();
                gridControl.BringToFront();
            }
        }
    }
    /// <summary>
    /// Unsubscribes the old source from both events before subscribing the new one, so a replaced
    /// source no longer triggers reloads. The value must also be an hdstatd, because of the casts.
    /// </summary>
    public hdstatc hdstatmh {
        set {
            if (hdstatnl != null) {
                hdstatnl.hdstatf -= OnReaderChanged;
                ((hdstatd)hdstatnl).hdstata -= OnReaderChanged;
            }
            hdstatnl = value;
            if (hdstatnl != null) {
                hdstatnl.hdstatf += OnReaderChanged;
                ((hdstatd)hdstatnl).hdstata += OnReaderChanged;
            }
            UpdateStore();
        }
    }
    /// <summary>
    /// canDelete is recomputed only when hdstataes is set, so the reader has to be assigned before
    /// the store for rights to take effect.
    /// </summary>
    public IHdReader hdstataeq {
        set {
            reader = value;
        }
    }
    /// <summary>
    /// The source can raise this from another thread. BeginInvoke posts the same method to the UI
    /// thread without waiting. The grid is cleared first so that stale segments are not shown
    /// during the rebuild.
    /// </summary>
    void OnReaderChanged() {
        if (InvokeRequired) {
            BeginInvoke(new Action(OnReaderChanged));
            return;
        }
        gridControl.DataSource = null;
        UpdateStore();
    }
    /// <summary>
    /// Any exception while reading the current user is swallowed and leaves user null, which makes
    /// canDelete false. Only the first right with the View flag is taken into account.
    /// </summary>
    void UpdateDeleteRight() {
        PdaClientUser user = null;
        try {
            user = reader?.UserManager?.GetCurrentUser() as PdaClientUser;
        } catch { }
        PdaClientUser.HdStoreRight rights = null;
        if (user != null) {
            foreach (PdaClientUser.HdStoreRight r in user.StoreRights) {
                if (r.StoreRight == PdaClientUser.StoreFlags.View) {
                    rights = r;
                    break;
                }
            }
        }
        // Deletion is allowed when a user exists and one of these holds: rights checking is
        // inactive, there is no View right, the range is All, or the current store's name is in
        // the allowed list. A non-null user implies reader and UserManager were non-null.
        canDelete = user != null && (!reader.UserManager.IsActive() || rights == null || rights.StoreRange == PdaClientUser.HdStoreRight.StoreRightRange.All || (store != null && rights.AllowedStores.Contains(store.Name)));
    }
    /// <summary>
    /// Setting this to true creates an empty cache if none exists. Setting it to false discards
    /// every cached reader store.
    /// </summary>
    public bool hdstataer {
        get {
            return storeCache != null;
        }
        set {
            if (value) {
                if (storeCache == null) {
                    storeCache = new Dictionary<HdStoreInfo, HdReaderStore>(new StoreInfoComparer());
                }
            } else {
                storeCache = null;
            }
        }
    }
    public HdStoreInfo hdstataes {
        get {
            return store;
        }
        set {
            store = value;
            UpdateStore();
            UpdateDeleteRight();
        }
    }
    /// <summary>
    /// Does nothing until a store is set. The grid is refreshed with the selection the tree still
    /// holds, before the tree is reloaded. A reader store is cached only when the lookup returns
    /// one, so a failed lookup is tried again next time. The tree then receives zero or one store.
    /// </summary>
    void UpdateStore() {
        if (store == null)
            return;
        treeControl.BeginStateChange();
        if (store.Type == HdStoreType.Time)
            colLevel.Visible = showAllLevels;
        else if (store.Type == HdStoreType.Event) {
            colLevel.Visible = false;
            btnRefresh.Enabled = true;
        } else if (store.Type == HdStoreType.Length)
            colLevel.Visible = false;
        btnRefresh_Click(btnRefresh, EventArgs.Empty);
        bool isRunning = false;
        List<HdReaderStore> rstores = new List<HdReaderStore>();
        if (hdstatnl != null) {
            HdReaderStore rstore = null;
            isRunning = hdstatnl.hdstatdu();
            if (storeCache != null)
                storeCache.TryGetValue(store, out rstore);
            if (rstore == null) {
                rstore = hdstatnl.hdstatbe(store.UncPath);
                if (storeCache != null && rstore != null)
                    storeCache[store] = rstore;
            }
            if (rstore != null)
                rstores.Add(rstore);
        }
        treeControl.EndStateChange();
        treeControl.hdcjy(rstores, isRunning);
        treeControl.hdcbbi(false, 1);
    }
    public event EventHandler hdstatb;
    public string hdstataet {
        get {
            return treeControl.SelectedSignalId;
        }
        set {
            treeControl.SelectedSignalId = value;
        }
    }
    void OnSelectionChanged() {
        gridControl.DataSource = null;
        btnDelete.Enabled = treeControl.hdclx(false).Length != 0;
        btnRefresh.Enabled = !string.IsNullOrEmpty(treeControl.SelectedSignalId);
        if (btnRefresh.Enabled)
            btnRefresh_Click(btnRefresh, EventArgs.Empty);
        if (hdstatb != null)
            hdstatb(this, EventArgs.Empty);
    }
    /// <summary>
    /// Builds a request that depends on the store type. Length stores also pass the hdchv part of
    /// the signal id. With no selected signal, or another store type, no request is made and the
    /// grid keeps its current data. The wait cursor is restored in the finally block even when the
    /// request throws.
    /// </summary>
    void btnRefresh_Click(object a, EventArgs b) {
        if (store == null || hdstatnl == null)
            return;
        Cursor oldCursor = Cursor;
        Cursor = Cursors.WaitCursor;
        try {
            HdSegmentRequest req = null;
            string sig = treeControl.SelectedSignalId;
            if (!string.IsNullOrEmpty(sig)) {
                if (store.Type == HdStoreType.Event)
                    req = new HdSegmentRequest(store.UncPath, hdcas.hdchq(sig), TimeRangeUtc.Infinite);
                else if (store.Type == HdStoreType.Time)
                    req = new TimeSegmentRequest(store.UncPath, hdcas.hdchq(sig), (showAllLevels ? -1 : 0), TimeRangeUtc.Infinite);
                else if (store.Type == HdStoreType.Length)
                    req = new LengthSegmentRequest(store.UncPath, hdcas.hdchv(sig), hdcas.hdchq(sig), TimeRangeUtc.Infinite);
            }
            if (req != null) {
                req.CheckAttachments = false;
                // A null result becomes an empty list. Null segments and segments with invalid
                // ranges are removed. gridView_DoubleClick later depends on DataSource being this
                // List.
                var segments = hdstatnl.hdstatbk(req) ?? new List<HdSegmentInfo>();
                segments.RemoveAll(x => x == null || !x.Range.IsValid());
                gridControl.DataSource = segments;
                gridControl.RefreshDataSource();
            }
        } finally {
            Cursor = oldCursor;
        }
    }
    /// <summary>
    /// Length stores identify a signal by merging its hdchv and hdchq parts. The names array is
    /// reused, which is fine because Merge is called on each pass.
    /// </summary>
    void DeleteSignals(hdcfh a) {
        bool failed = true;
        List<string> snames = new List<string>();
        if (store != null) {
            string[] sigs = treeControl.hdclx(false);
            if (store.Type == HdStoreType.Length) {
                string[] names = new string[2];
                foreach (string s in sigs) {
                    names[0] = hdcas.hdchv(s);
                    names[1] = hdcas.hdchq(s);
                    snames.Add(Escaper.Merge(names));
                }
            } else {
                foreach (string s in sigs)
                    snames.Add(hdcas.hdchq(s));
            }
        }
        using (hdstate dlg = new hdstate(hdstatnl.hdstatbvo, hdstatnl.hdstatbvn, false, reader.UserManager.UserType, reader.UserLoginInfo)) {
            if (dlg.hdstates(store.Name, snames, a.hdcddf)) {
                failed = false;
                // Polls every 500 ms until the dialog reports that it is done or more than 30
                // seconds separate now from a.hdcddl. Duration makes the difference absolute: for
                // example, 31 s in either direction ends the loop with failed set. If hdstates
                // returns false, failed stays true.
                while (!failed && !dlg.hdstateo()) {
                    System.Threading.Thread.Sleep(500);
                    failed = (DateTime.UtcNow - a.hdcddl).Duration() > TimeSpan.FromSeconds(30);
                }
            }
        }
        // signalsDeleted is raised whether or not the deletion succeeded. Only failure adds an
        // error message to a.
        if (signalsDeleted != null)
            signalsDeleted(this, EventArgs.Empty);
        if (failed)
            a.hdct(new HdValidationMessage(HdValidationType.Error, Resources.hdstatbmc));
    }
    /// <summary>
    /// Checks rights, then asks for confirmation with the number of selected signals. DeleteSignals
    /// is registered as the work of a modal hdcfh dialog. Afterwards OnSelectionChanged resets the
    /// grid and buttons.
    /// </summary>
    void btnDelete_Click(object a, EventArgs b) {
        string[] sigs = treeControl.hdclx(false);
        if (sigs.Length != 0) {
            if (!canDelete)
                MessageBox.Show(Resources.hdstatbrt, Resources.hdstatbmb, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            else {
                if (MessageBox.Show(string.Format(Resources.hdstatbmd, sigs.Length), Resources.hdstatbmb, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK) {
                    using (hdcfh dlg = new hdcfh(Resources.hdstatbmb)) {
                        dlg.hdcdde(DeleteSignals);
                        dlg.ShowDialog(this);
                    }
                    OnSelectionChanged();
                }
            }
        }
    }
    /// <summary>
    /// Tracks which row's Id cell is under the mouse. Only the old and new cells are repainted, and
    /// only when the hovered row changes.
    /// </summary>
    void gridView_MouseMove(object a, MouseEventArgs b) {
        int lastRow = hotRow;
        GridHitInfo info = gridView.CalcHitInfo(b.X, b.Y);
        if (info.InRow && info.Column == colId)
            hotRow = info.RowHandle;
        else
            hotRow = -1;
        if (lastRow != hotRow) {
            if (lastRow >= 0)
                gridView.InvalidateRowCell(lastRow, colId);
            if (hotRow >= 0)
                gridView.InvalidateRowCell(hotRow, colId);
        }
    }
    /// <summary>
    /// Draws Id cells by hand: the background, then the text inset by 2 px. On the hovered row it
    /// adds an image 1 px from the right edge, centred vertically; for example a 20 px cell and a
    /// 16 px image give a top offset of 2.
    /// </summary>
    void gridView_CustomDrawCell(object a, RowCellCustomDrawEventArgs b) {
        if (b.RowHandle >= 0 && b.Column == colId) {
            b.Handled = true;
            b.Appearance.DrawBackground(b.Cache, b.Bounds);
            Rectangle bnds = new Rectangle(b.Bounds.X + 2, b.Bounds.Y, b.Bounds.Width - 2, b.Bounds.Height);
            b.Appearance.DrawString(b.Cache, b.DisplayText, bnds);
            if (b.RowHandle == hotRow) {
                Image img = Resources.hdstatbpy;
                b.Graphics.DrawImageUnscaled(img, bnds.Right - img.Width - 1, bnds.Top + (bnds.Height - img.Height) / 2);
            }
        }
    }
    /// <summary>
    /// Hit-tests the same rectangle that gridView_CustomDrawCell draws, because the inset text
    /// rectangle has the same right edge as the cell. The row handle is mapped to the data-source
    /// index because the view is sorted by Start in descending order. If hdstatbl returns null, a
    /// file info built from the store name and segment id is used instead.
    /// </summary>
    void gridView_DoubleClick(object a, EventArgs b) {
        Point pt = gridControl.PointToClient(Cursor.Position);
        GridHitInfo info = gridView.CalcHitInfo(pt);
        if (info.InRow && info.Column == colId) {
            GridCellInfo cell = ((GridViewInfo)gridView.GetViewInfo()).GetGridCellInfo(info.RowHandle, info.Column);
            Image img = Resources.hdstatbpy;
            Rectangle lrec = new Rectangle(cell.Bounds.Right - img.Width - 1, cell.Bounds.Top + (cell.Bounds.Height - img.Height) / 2, img.Width, img.Height);
            if (lrec.Contains(info.HitPoint)) {
                int index = gridView.GetDataSourceRowIndex(info.RowHandle);
                if (index >= 0) {
                    HdSegmentInfo seg = ((List<HdSegmentInfo>)gridControl.DataSource)[index];
                    if (seg != null) {
                        HdSegmentFileInfo finfo = hdstatnl.hdstatbl(store.UncPath, seg.Id);
                        if (finfo == null)
                            finfo = new HdSegmentFileInfo(store.Name, seg.Id);
                        string signalName = "";
                        if (treeControl.SelectedSignalId != null)
                            signalName = hdcas.hdchq(treeControl.SelectedSignalId);
                        using (hdstatal dlg = new hdstatal(finfo, signalName)) {
                            dlg.ShowDialog(this);
                        }
                    }
                }
                hotRow = -1;
            }
        }
    }
    protected override void Dispose(bool a) {
        if (a && components != null) {
            components.Dispose();
        }
        base.Dispose(a);
    }
    void InitializeComponent() {
        var resources = new ComponentResourceManager(typeof(hdstatu));
        splitter = new System.Windows.Forms.SplitContainer();
        gbSignals = new System.Windows.Forms.GroupBox();
        treeControl = new hdcfk();
        panel1 = new System.Windows.Forms.Panel();
        btnDelete = new System.Windows.Forms.Button();
        gbSegments = new System.Windows.Forms.GroupBox();
        gridControl = new DevExpress.XtraGrid.GridControl();
        gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
        colLevel = new DevExpress.XtraGrid.Columns.GridColumn();
        colBegin = new DevExpress.XtraGrid.Columns.GridColumn();
        timeEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
        colEnd = new DevExpress.XtraGrid.Columns.GridColumn();
        colId = new DevExpress.XtraGrid.Columns.GridColumn();
        panel2 = new System.Windows.Forms.Panel();
        btnRefresh = new System.Windows.Forms.Button();
        btnOk = new System.Windows.Forms.Button();
        ((System.ComponentModel.ISupportInitialize)(this.splitter)).BeginInit();
        this.splitter.Panel1.SuspendLayout();
        this.splitter.Panel2.SuspendLayout();
        this.splitter.SuspendLayout();
        this.gbSignals.SuspendLayout();
        this.panel1.SuspendLayout();
        this.gbSegments.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.timeEdit)).BeginInit();
        this.panel2.SuspendLayout();
        this.SuspendLayout();
        resources.ApplyResources(this.splitter, "splitter");
        this.splitter.Name = "splitter";
        this.splitter.Panel1.Controls.Add(this.gbSignals);
        this.splitter.Panel2.Controls.Add(this.gbSegments);
        this.gbSignals.Controls.Add(this.treeControl);
        this.gbSignals.Controls.Add(this.panel1);
        resources.ApplyResources(this.gbSignals, "gbSignals");
        this.gbSignals.Name = "gbSignals";
        this.gbSignals.TabStop = false;
        this.treeControl.AggregateOptions = qualelia.HD.Client.Interfaces.HdTreeAggregateOptions.NonAggregated | qualelia.HD.Client.Interfaces.HdTreeAggregateOptions.Meta;
        this.treeControl.AllowDrag = false;
        this.treeControl.AttachedSignalFilter = false;
        this.treeControl.ContextOptions = qualelia.HD.Client.Interfaces.HdTreeContextOptions.Selection | qualelia.HD.Client.Interfaces.HdTreeContextOptions.Obsolete | qualelia.HD.Client.Interfaces.HdTreeContextOptions.SetProperties;
        resources.ApplyResources(this.treeControl, "treeControl");
        this.treeControl.hdcmt = System.Drawing.Color.Red;
        this.treeControl.LocationNameFilter = null;
        this.treeControl.LogicalFilter = qualelia.HD.Client.Interfaces.HdTreeLogicalFilter.None;
        this.treeControl.Mode = qualelia.HD.Client.Interfaces.HdTreeMode.Normal;
        this.treeControl.MultiSelect = false;
        this.treeControl.Name = "treeControl";
        this.treeControl.SelectedSignalId = null;
        this.treeControl.ShowAsterisks = false;
        this.treeControl.ShowAttachments = false;
        this.treeControl.ShowCheckboxes = false;
        this.treeControl.StoreNameFilters = ((System.Collections.Generic.List<string>)(resources.GetObject("treeControl.StoreNameFilters")));
        this.treeControl.StoreTypeFilter = qualelia.HD.Client.Interfaces.HdTreeTypeFilter.All;
        this.treeControl.TabIndex = 0;
        this.treeControl.WriteStatusFilter = qualelia.HD.Client.Interfaces.HdTreeWriteFilter.None;
        this.treeControl.SelectionChanged += this.OnSelectionChanged;
        this.panel1.Controls.Add(this.btnDelete);
        resources.ApplyResources(this.panel1, "panel1");
        this.panel1.Name = "panel1";
        resources.ApplyResources(this.btnDelete, "btnDelete");
        this.btnDelete.Image = Resources.hdstatbpf;
        this.btnDelete.Name = "btnDelete";
        this.btnDelete.UseVisualStyleBackColor = true;
        this.btnDelete.Click += this.btnDelete_Click;
        this.gbSegments.Controls.Add(this.gridControl);
        this.gbSegments.Controls.Add(this.panel2);
        resources.ApplyResources(this.gbSegments, "gbSegments");
        this.gbSegments.Name = "gbSegments";
        this.gbSegments.TabStop = false;
        resources.ApplyResources(this.gridControl, "gridControl");
        this.gridControl.MainView = this.gridView;
        this.gridControl.Name = "gridControl";
        this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.timeEdit});
        this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
        this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colLevel,
            this.colBegin,
            this.colEnd,
            this.colId});
        this.gridView.GridControl = this.gridControl;
        this.gridView.Name = "gridView";
        this.gridView.OptionsBehavior.AutoPopulateColumns = false;
        this.gridView.OptionsBehavior.Editable = false;
        this.gridView.OptionsCustomization.AllowColumnMoving = false;
        this.gridView.OptionsCustomization.AllowFilter = false;
        this.gridView.OptionsCustomization.AllowGroup = false;
        this.gridView.OptionsCustomization.AllowQuickHideColumns = false;
        this.gridView.OptionsDetail.AllowZoomDetail = false;
        this.gridView.OptionsDetail.EnableMasterViewMode = false;
        this.gridView.OptionsDetail.ShowDetailTabs = false;
        this.gridView.OptionsDetail.SmartDetailExpand = false;
        this.gridView.OptionsFilter.AllowColumnMRUFilterList = false;
        this.gridView.OptionsFilter.AllowFilterEditor = false;
        this.gridView.OptionsFilter.AllowMRUFilterList = false;
        this.gridView.OptionsMenu.EnableColumnMenu = false;
        this.gridView.OptionsMenu.EnableFooterMenu = false;
        this.gridView.OptionsMenu.EnableGroupPanelMenu = false;
        this.gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
        this.gridView.OptionsSelection.EnableAppearanceHideSelection = false;
        this.gridView.OptionsSelection.UseIndicatorForSelection = false;
        this.gridView.OptionsView.ShowDetailButtons = false;
        this.gridView.OptionsView.ShowGroupPanel = false;
        this.gridView.OptionsView.ShowIndicator = false;
        this.gridView.OptionsView.ShowPreviewRowLines = DevExpress.Utils.DefaultBoolean.False;
        this.gridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colBegin, DevExpress.Data.ColumnSortOrder.Descending)});
        this.gridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView_CustomDrawCell);
        this.gridView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridView_MouseMove);
        this.gridView.DoubleClick += new System.EventHandler(this.gridView_DoubleClick);
        resources.ApplyResources(this.colLevel, "colLevel");
        this.colLevel.FieldName = "Level";
        this.colLevel.Name = "colLevel";
        this.colLevel.OptionsColumn.AllowEdit = false;
        this.colLevel.OptionsColumn.AllowFocus = false;
        resources.ApplyResources(this.colBegin, "colBegin");
        this.colBegin.ColumnEdit = this.timeEdit;
        this.colBegin.FieldName = "Start";
        this.colBegin.Name = "colBegin";
        this.colBegin.OptionsColumn.AllowEdit = false;
        this.colBegin.OptionsColumn.AllowFocus = false;
        resources.ApplyResources(this.timeEdit, "timeEdit");
        this.timeEdit.DisplayFormat.FormatString = "g";
        this.timeEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
        this.timeEdit.Name = "timeEdit";
        resources.ApplyResources(this.colEnd, "colEnd");
        this.colEnd.ColumnEdit = this.timeEdit;
        this.colEnd.FieldName = "Stop";
        this.colEnd.Name = "colEnd";
        this.colEnd.OptionsColumn.AllowEdit = false;
        this.colEnd.OptionsColumn.AllowFocus = false;
        resources.ApplyResources(this.colId, "colId");
        this.colId.FieldName = "FileName";
        this.colId.Name = "colId";
        this.colId.OptionsColumn.AllowEdit = false;
        this.colId.OptionsColumn.AllowFocus = false;
        this.panel2.Controls.Add(this.btnRefresh);
        this.panel2.Controls.Add(this.btnOk);
        resources.ApplyResources(this.panel2, "panel2");
        this.panel2.Name = "panel2";
        resources.ApplyResources(this.btnRefresh, "btnRefresh");
        this.btnRefresh.Image = Resources.hdstatbqe;
        this.btnRefresh.Name = "btnRefresh";
        this.btnRefresh.UseVisualStyleBackColor = true;
        this.btnRefresh.Click += this.btnRefresh_Click;
        resources.ApplyResources(this.btnOk, "btnOk");
        this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btnOk.Name = "btnOk";
        this.btnOk.UseVisualStyleBackColor = true;
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.splitter);
        this.Name = "ControlStoreDetails";
        this.splitter.Panel1.ResumeLayout(false);
        this.splitter.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.splitter)).EndInit();
        this.splitter.ResumeLayout(false);
        this.gbSignals.ResumeLayout(false);
        this.panel1.ResumeLayout(false);
        this.gbSegments.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.timeEdit)).EndInit();
        this.panel2.ResumeLayout(false);
        this.ResumeLayout(false);
    }
    /// <summary>
    /// Stores are equal when their type, name and UNC path all match. The hash uses only UncPath,
    /// which stays consistent because equal stores share it; null hashes to 0.
    /// </summary>
    class StoreInfoComparer : IEqualityComparer<HdStoreInfo> {
        public bool Equals(HdStoreInfo a, HdStoreInfo b) {
            if (a == null)
                return b == null;
            if (b == null)
                return false;
            return a.Type == b.Type && a.Name == b.Name && a.UncPath == b.UncPath;
        }
        public int GetHashCode(HdStoreInfo a) {
            if (a != null)
                return a.UncPath.GetHashCode();
            return 0;
        }
    }
    /// <summary>
    /// When true, time stores show the Level column and request every level.
    /// </summary>
    bool showAllLevels;
    bool canDelete;
    HdStoreInfo store;
    IHdReader reader;
    /// <summary>
    /// Null means caching is off. See hdstataer.
    /// </summary>
    Dictionary<HdStoreInfo, HdReaderStore> storeCache;
    EventHandler signalsDeleted;
    /// <summary>
    /// The add and remove accessors update signalsDeleted without a lock. CompareExchange stores
    /// the combined delegate only if the field still holds the value that was read, and otherwise
    /// retries with the newer value.
    /// </summary>
    public event EventHandler hdstata {
        add {
            EventHandler h = signalsDeleted;
            EventHandler b;
            do {
                b = h;
                EventHandler c = (EventHandler)Delegate.Combine(b, value);
                h = System.Threading.Interlocked.CompareExchange(ref signalsDeleted, c, b);
            } while (h != b);
        }
        remove {
            EventHandler h = signalsDeleted;
            EventHandler b;
            do {
                b = h;
                EventHandler c = (EventHandler)Delegate.Remove(b, value);
                h = System.Threading.Interlocked.CompareExchange(ref signalsDeleted, c, b);
            } while (h != b);
        }
    }
    /// <summary>
    /// Row handle of the Id cell under the mouse, or -1 when there is none.
    /// </summary>
    int hotRow;
    IContainer components;
    SplitContainer splitter;
    GroupBox gbSignals;
    Button btnDelete;
    hdcfk treeControl;
    GroupBox gbSegments;
    DevExpress.XtraGrid.GridControl gridControl;
    GridView gridView;
    DevExpress.XtraGrid.Columns.GridColumn colBegin;
    RepositoryItemTextEdit timeEdit;
    DevExpress.XtraGrid.Columns.GridColumn colEnd;
    DevExpress.XtraGrid.Columns.GridColumn colId;
    DevExpress.XtraGrid.Columns.GridColumn colLevel;
    Button btnOk;
    Button btnRefresh;
    Panel panel1;
    Panel panel2;
}
