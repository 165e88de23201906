/*
 * Shows the readers and writers of the current connection in two read-only banded grids, with
 * footer totals and two toolbar buttons that open dialogs after an access check. The constructor
 * binds the grids to two lists. When a connection exists, it subscribes to the connection's reader
 * and writer events and fills the lists through hdstatl. Each event refills a whole list on the UI
 * thread, while hdstatq copies only the throughput and buffer figures into the existing rows by
 * position. hdstatk empties both grids and disables the toolbar, and hdstata detaches the handlers
 * before disposing the control.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using qualelia.HD.Common;
using qualelia.HD.Status;

/// <summary>
/// Two banded grids bound directly to the readers and writers lists. The lists are cleared and
/// refilled in place, never replaced, so the grid bindings made in the constructor stay valid.
/// </summary>
public class hdstatv : UserControl {
    /// <summary>
    /// Row i of this list is row i of gridRead, and hdstatq relies on that order when it copies
    /// figures by position.
    /// </summary>
    private readonly List<HdReaderInfo> readers;
    /// <summary>
    /// Indexed by ListSourceRowIndex in viewWrite_CustomUnboundColumnData and by position in
    /// hdstatq, so the entries keep the order the connection returned them in.
    /// </summary>
    private readonly List<HdWriterInfo> writers;

    private System.ComponentModel.IContainer components = null;
    private TableLayoutPanel tableLayout;
    private GroupBox groupWrite;
    private GridControl gridWrite;
    private BandedGridView viewWrite;
    private GridBand gridBand3;
    private BandedGridColumn colWriteStore;
    private RepositoryItemTextEdit textEditWrite;
    private BandedGridColumn colWriteBufferSize;
    private GridBand gridBand4;
    private BandedGridColumn colWriteSource;
    private BandedGridColumn colWriteVersion;
    private BandedGridColumn colWriteAddress;
    private BandedGridColumn colWriteUsername;
    private BandedGridColumn colWriteStamp;
    private RepositoryItemTextEdit timeEditWrite;
    private BandedGridColumn colWriteSignals;
    private RepositoryItemSpinEdit SpinEditWrite;
    private GridBand gridBand5;
    private BandedGridColumn colWriteBuffer;
    private BandedGridColumn colWriteDisk;
    private RepositoryItemCheckEdit checkEditWrite;
    private GroupBox groupRead;
    private GridControl gridRead;
    private BandedGridView viewRead;
    private GridBand gridBand1;
    private BandedGridColumn colReadSource;
    private RepositoryItemTextEdit textEditRead;
    private BandedGridColumn colReadVersion;
    private BandedGridColumn colReadAddress;
    private BandedGridColumn colReadUsername;
    private BandedGridColumn colReadStamp;
    private RepositoryItemTextEdit timeEditRead;
    private BandedGridColumn coReadLicense;
    private GridBand gridBand2;
    private BandedGridColumn colReadBuffer;
    private BandedGridColumn colReadDisk;
    private BandedGridColumn colReadTotal;
    private ToolStrip toolStrip;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripButton btnSystemInformation;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripButton btnServerAccess;
    private ToolStripSeparator toolStripSeparator3;

    public hdstatv() {
        readers = new List<HdReaderInfo>();
        writers = new List<HdWriterInfo>();

        InitializeComponent(); // DO NOT DELETE THIS LINE
        SetImages();

        // The lists are bound by reference once, before hdstatl fills them, so later fills need
        // only a RefreshData.
        gridRead.DataSource = readers;
        gridWrite.DataSource = writers;

        // Connection can be null before a server is set up. The handlers are attached only when it
        // exists, and the initial fill runs only in that case as well.
        if (Connection != null) {
            Connection.UpdateReadersEvent += OnReadersChanged;
            Connection.UpdateWritersEvent += OnWritersChanged;
            hdstatl();
        }
    }

    /// <summary>
    /// Unsubscribes from the connection before disposing, so the connection no longer calls back
    /// into a disposed control.
    /// </summary>
    public void hdstata() {
        if (Connection != null) {
            Connection.UpdateReadersEvent  -= OnReadersChanged;
            Connection.UpdateWritersEvent -= OnWritersChanged;
        }

        Dispose();
    }

    private void SetImages() {
        btnSystemInformation.Image = qualelia.Icons.Gui.All.Images.CircleInfoBlueFilledWhite(16);
        btnServerAccess.Image = qualelia.Icons.Gui.All.Images.ShieldGreenOk(16);
    }

    /// <summary>
    /// Read afresh on every access and null when hdstatag or its hdstatai is null, so later calls
    /// see the current connection. The event handlers, however, stay attached to whichever
    /// connection was present when the constructor ran.
    /// </summary>
    private static hdstatm Connection {
        get {
            return hdstatcf.hdstatag?.hdstatai;
        }
    }

    // you have to use the contrete types
    private static void CalculateSummary(CustomSummaryEventArgs a, bool b) {
        // Start seeds the total with new Bitrate(). Calculate adds each non-null cell with
        // Bitrate's + operator, first wrapping the long in a Bitrate when b is true. For byte
        // cells 1000 and 2000 the total becomes new Bitrate() + Bitrate(1000) + Bitrate(2000), and
        // Finalize then turns it into trimmed text.
        if (a.SummaryProcess == CustomSummaryProcess.Start) {
            a.TotalValue = new Bitrate();
        } else if (a.SummaryProcess == CustomSummaryProcess.Calculate) {
            // A cell whose value does not cast to the expected type throws here. The message goes
            // to Trace, and that row is left out of the total while the other rows still add up.
            try {
                if (a.FieldValue != null)
                    a.TotalValue = (Bitrate)a.TotalValue + (b ? new Bitrate((long)a.FieldValue) : (Bitrate)a.FieldValue); // b == bytes
            } catch (Exception e) {
                Trace.Write(e.Message);
            }
        } else if (a.SummaryProcess == CustomSummaryProcess.Finalize) {
            // A byte total is shown without the trailing "/s" rate suffix, because a buffer size
            // is not a rate. TrimEnd removes any trailing '/' and 's' characters, not only the
            // exact suffix.
            if (b && a.TotalValue != null)
                a.TotalValue = ((Bitrate)a.TotalValue).ToString().TrimEnd('/', 's');
            // Set for every summary, bytes or not, so the grid takes TotalValue as the footer
            // value.
            a.TotalValueReady = true;
        }
    }

    /// <summary>
    /// Every summarised reader column is treated as holding Bitrate values, so no field name check
    /// is made.
    /// </summary>
    private void viewRead_CustomSummaryCalculate(object a, CustomSummaryEventArgs b) {
        CalculateSummary(b, false);
    }

    private void viewWrite_CustomSummaryCalculate(object a, CustomSummaryEventArgs b) {
        // Only column footers are handled here. BufferBytes totals are byte counts; every other
        // summarised write column holds Bitrate values.
        if (!(b.Item is GridColumnSummaryItem c))
            return;
        if (c.FieldName == "BufferBytes") {
            CalculateSummary(b, true);
        } else {
            CalculateSummary(b, false);
        }
    }

    private void viewWrite_CustomUnboundColumnData(object a, CustomColumnDataEventArgs b) {
        // colWriteBufferSize is an unbound string column, so its text comes from each writer's
        // BufferText rather than from a bound property.
        if (b.Column != colWriteBufferSize)
            return;
        // The grid can ask for a row index that is no longer in writers after the list is cleared,
        // so out-of-range indices leave the cell empty.
        if (b.ListSourceRowIndex < 0 || b.ListSourceRowIndex >= writers.Count)
            return;

        HdWriterInfo wri = writers[b.ListSourceRowIndex];
        b.Value = wri.BufferText;
    }

    private void btnSystemInformation_Click(object a, EventArgs b) {
        // The dialog opens only when hdstatab returns true for the SystemStatus flag, and the
        // using block disposes it once the modal ShowDialog returns.
        if (!hdstatcf.hdstatag.
            hdstatab(this, PdaClientUser.ServerFlags.SystemStatus, out hdcfck dummy))
            return;
        using (hdstatbt a1 = new hdstatbt()) {
            a1.ShowDialog(this);
        }
    }

    private void btnServerAccess_Click(object a, EventArgs b) {
        // Same gate as the system information button, but checked with the Configuration flag
        // before hdstatbh is shown.
        if (!hdstatcf.hdstatag.
            hdstatab(this, PdaClientUser.ServerFlags.Configuration, out hdcfck stampChanged))
            return;
        using (hdstatbh a1 = new hdstatbh(true, false, this)) {
            a1.ShowDialog(this);
        }
    }

    private void OnReadersChanged(object a, EventArgs b) {
        // Connection events can arrive on a non-UI thread. They are marshalled with BeginInvoke so
        // the lists and the grid change only on the UI thread.
        if (InvokeRequired) {
            BeginInvoke(new EventHandler(OnReadersChanged), new[] { a, b });
            return;
        }
        UpdateReaders();
    }

    private void OnWritersChanged(object a, EventArgs b) {
        // Marshalled the same way as OnReadersChanged before the writers list is touched.
        if (InvokeRequired) {
            BeginInvoke(new EventHandler(OnWritersChanged), new[] { a, b });
            return;
        }
        UpdateWriters();
    }

    /// <summary>
    /// Clears both grids and disables the toolbar. The next reader or writer update turns the
    /// toolbar back on.
    /// </summary>
    public void hdstatk() {
        toolStrip.Enabled = false;
        readers.Clear();
        writers.Clear();
        // With both counts now zero, the refresh calls also hide both footers.
        RefreshReaders();
        RefreshWriters();
    }

    public void hdstatl() {
        // Both toolbar buttons need a connection that is online. Each button also runs its own
        // access check when clicked.
        bool f = ((hdstatn)Connection).hdstatd() && (Enumeration)Connection.hdstatb() == HdConnectionStatus.Online;
        btnSystemInformation.Enabled = f;
        btnServerAccess.Enabled = f;

        UpdateReaders();
        UpdateWriters();
    }

    private void UpdateReaders() {
        // Clearing before the fetch means a null result from hdstatd leaves an empty grid rather
        // than stale rows.
        toolStrip.Enabled = true;
        readers.Clear();
        List<HdReaderInfo> s = Connection.hdstatd();
        if (s != null) {
            readers.AddRange(s);
        }
        RefreshReaders();
    }

    private void RefreshReaders() {
        // List<T> raises no change notifications, so the grid sees Clear, AddRange and property
        // changes only after RefreshData.
        viewRead.RefreshData();
        // A footer total is shown only when there are at least two rows. With one row the total
        // would just repeat that row.
        viewRead.OptionsView.ShowFooter = readers.Count > 1;
    }

    void UpdateWriters() {
        toolStrip.Enabled = true;
        writers.Clear();
        // A null result from hdstate leaves the writers list empty, as in UpdateReaders.
        List<HdWriterInfo> q = Connection.hdstate();
        if (q != null)
            writers.AddRange(q);
        RefreshWriters();
    }

    private void RefreshWriters() {
        viewWrite.RefreshData();
        // Same footer rule as for readers: 0 or 1 writers hide the footer, and 2 or more show it.
        viewWrite.OptionsView.ShowFooter = writers.Count > 1;
    }

    /// <summary>
    /// Refreshes only the changing figures, matching rows by position. A list whose count differs
    /// from the current rows is ignored until the next full update realigns them.
    /// </summary>
    public void hdstatq() {
        List<HdReaderInfoVar> hri = Connection.hdstatg();
        // Readers and writers are checked separately. With 3 readers but 2 entries in hri, the
        // reader rows stay unchanged while the writer rows can still be updated.
        if (hri != null && hri.Count == readers.Count) {
            try {
                for (int h = 0; h < readers.Count; h++) {
                    readers[h].ThroughputDisk = hri[h].ThroughputDisk;
                    readers[h].ThroughputBuffer = hri[h].ThroughputBuffer;
                }
                viewRead.RefreshData();
            } catch { }
        }

        List<HdWriterInfoVar> wri =  Connection.hdstath();
        // Only these four buffer and throughput fields are copied, so names, addresses and stamps
        // keep the values from the last full update.
        if (wri != null && wri.Count == writers.Count) {
            try {
                for (int h = 0; h < writers.Count; h++) {
                    writers[h].BufferPct = wri[h].BufferPct;
                    writers[h].BufferBytes = wri[h].BufferBytes;
                    writers[h].ThroughputDisk = wri[h].ThroughputDisk;
                    writers[h].ThroughputBuffer = wri[h].ThroughputBuffer;
                }
                viewWrite.RefreshData();
            } catch { }
        }
    }

    protected override void Dispose(bool disposing) {
        // components is disposed only on an explicit Dispose, not from a finalizer.
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates the grids, bands and columns and binds each column by FieldName to a property of the
    /// row type. It also loads captions, layout and summary types from the resources. It must run
    /// before SetImages and the DataSource assignments, which use these fields.
    /// </summary>
    private void InitializeComponent() {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(hdstatv));
        this.tableLayout = new TableLayoutPanel();
        this.groupWrite = new GroupBox();
        this.gridWrite = new GridControl();
        this.viewWrite = new BandedGridView();
        this.gridBand3 = new GridBand();
        this.colWriteStore = new BandedGridColumn();
        this.textEditWrite = new RepositoryItemTextEdit();
        this.colWriteBufferSize = new BandedGridColumn();
        this.gridBand4 = new GridBand();
        this.colWriteSource = new BandedGridColumn();
        this.colWriteVersion = new BandedGridColumn();
        this.colWriteAddress = new BandedGridColumn();
        this.colWriteUsername = new BandedGridColumn();
        this.colWriteStamp = new BandedGridColumn();
        this.timeEditWrite = new RepositoryItemTextEdit();
        this.colWriteSignals = new BandedGridColumn();
        this.SpinEditWrite = new RepositoryItemSpinEdit();
        this.gridBand5 = new GridBand();
        this.colWriteBuffer = new BandedGridColumn();
        this.colWriteDisk = new BandedGridColumn();
        this.checkEditWrite = new RepositoryItemCheckEdit();
        this.groupRead = new GroupBox();
        this.gridRead = new GridControl();
        this.viewRead = new BandedGridView();
        this.gridBand1 = new GridBand();
        this.colReadSource = new BandedGridColumn();
        this.textEditRead = new RepositoryItemTextEdit();
        this.colReadVersion = new BandedGridColumn();
        this.colReadAddress = new BandedGridColumn();
        this.colReadUsername = new BandedGridColumn();
        this.colReadStamp = new BandedGridColumn();
        this.timeEditRead = new RepositoryItemTextEdit();
        this.coReadLicense = new BandedGridColumn();
        this.gridBand2 = new GridBand();
        this.colReadBuffer = new BandedGridColumn();
        this.colReadDisk = new BandedGridColumn();
        this.colReadTotal = new BandedGridColumn();
        this.toolStrip = new ToolStrip();
        this.toolStripSeparator2 = new ToolStripSeparator();
        this.btnSystemInformation = new ToolStripButton();
        this.toolStripSeparator1 = new ToolStripSeparator();
        this.btnServerAccess = new ToolStripButton();
        this.toolStripSeparator3 = new ToolStripSeparator();
        this.tableLayout.SuspendLayout();
        this.groupWrite.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.gridWrite)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.viewWrite)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEditWrite)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.timeEditWrite)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.SpinEditWrite)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.checkEditWrite)).BeginInit();
        this.groupRead.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.gridRead)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.viewRead)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEditRead)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.timeEditRead)).BeginInit();
        this.toolStrip.SuspendLayout();
        this.SuspendLayout();
        // 
        // tableLayout
        // 
        resources.ApplyResources(this.tableLayout, "tableLayout");
        this.tableLayout.Controls.Add(this.groupWrite, 0, 1);
        this.tableLayout.Controls.Add(this.groupRead, 0, 0);
        this.tableLayout.Name = "tableLayout";
        // 
        // groupWrite
        // 
        this.groupWrite.Controls.Add(this.gridWrite);
        resources.ApplyResources(this.groupWrite, "groupWrite");
        this.groupWrite.Name = "groupWrite";
        this.groupWrite.TabStop = false;
        // 
        // gridWrite
        // 
        resources.ApplyResources(this.gridWrite, "gridWrite");
        this.gridWrite.MainView = this.viewWrite;
        this.gridWrite.Name = "gridWrite";
        this.gridWrite.RepositoryItems.AddRange(new RepositoryItem[] {
            this.checkEditWrite,
            this.textEditWrite,
            this.SpinEditWrite,
            this.timeEditWrite});
        this.gridWrite.ViewCollection.AddRange(new BaseView[] {
            this.viewWrite});
        // 
        // viewWrite
        // 
        this.viewWrite.Bands.AddRange(new GridBand[] {
            this.gridBand3,
            this.gridBand4,
            this.gridBand5});
        this.viewWrite.Columns.AddRange(new BandedGridColumn[] {
            this.colWriteStore,
            this.colWriteBufferSize,
            this.colWriteSource,
            this.colWriteVersion,
            this.colWriteAddress,
            this.colWriteUsername,
            this.colWriteStamp,
            this.colWriteSignals,
            this.colWriteBuffer,
            this.colWriteDisk});
        this.viewWrite.GridControl = this.gridWrite;
        this.viewWrite.Name = "viewWrite";
        this.viewWrite.OptionsBehavior.AutoPopulateColumns = false;
        this.viewWrite.OptionsBehavior.Editable = false;
        this.viewWrite.OptionsCustomization.AllowColumnMoving = false;
        this.viewWrite.OptionsCustomization.AllowFilter = false;
        this.viewWrite.OptionsCustomization.AllowGroup = false;
        this.viewWrite.OptionsDetail.AllowZoomDetail = false;
        this.viewWrite.OptionsDetail.EnableMasterViewMode = false;
        this.viewWrite.OptionsDetail.ShowDetailTabs = false;
        this.viewWrite.OptionsDetail.SmartDetailExpand = false;
        this.viewWrite.OptionsFilter.AllowColumnMRUFilterList = false;
        this.viewWrite.OptionsFilter.AllowFilterEditor = false;
        this.viewWrite.OptionsFilter.AllowMRUFilterList = false;
        this.viewWrite.OptionsMenu.EnableColumnMenu = false;
        this.viewWrite.OptionsMenu.EnableFooterMenu = false;
        this.viewWrite.OptionsMenu.EnableGroupPanelMenu = false;
        this.viewWrite.OptionsSelection.EnableAppearanceFocusedCell = false;
        this.viewWrite.OptionsSelection.EnableAppearanceFocusedRow = false;
        this.viewWrite.OptionsSelection.EnableAppearanceHideSelection = false;
        this.viewWrite.OptionsSelection.UseIndicatorForSelection = false;
        this.viewWrite.OptionsView.ShowDetailButtons = false;
        this.viewWrite.OptionsView.ShowFooter = true;
        this.viewWrite.OptionsView.ShowGroupPanel = false;
        this.viewWrite.OptionsView.ShowIndicator = false;
        this.viewWrite.OptionsView.ShowPreviewRowLines = DefaultBoolean.False;
        this.viewWrite.CustomSummaryCalculate += new CustomSummaryEventHandler(this.viewWrite_CustomSummaryCalculate);
        this.viewWrite.CustomUnboundColumnData += new CustomColumnDataEventHandler(this.viewWrite_CustomUnboundColumnData);
        // 
        // gridBand3
        // 
        resources.ApplyResources(this.gridBand3, "gridBand3");
        this.gridBand3.Columns.Add(this.colWriteStore);
        this.gridBand3.Columns.Add(this.colWriteBufferSize);
        this.gridBand3.VisibleIndex = 0;
        // 
        // colWriteStore
        // 
        resources.ApplyResources(this.colWriteStore, "colWriteStore");
        this.colWriteStore.ColumnEdit = this.textEditWrite;
        this.colWriteStore.FieldName = "StoreName";
        this.colWriteStore.Name = "colWriteStore";
        this.colWriteStore.OptionsColumn.AllowFocus = false;
        // 
        // textEditWrite
        // 
        resources.ApplyResources(this.textEditWrite, "textEditWrite");
        this.textEditWrite.Name = "textEditWrite";
        // 
        // colWriteBufferSize
        // 
        this.colWriteBufferSize.AppearanceCell.Options.UseTextOptions = true;
        this.colWriteBufferSize.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(this.colWriteBufferSize, "colWriteBufferSize");
        this.colWriteBufferSize.ColumnEdit = this.textEditWrite;
        this.colWriteBufferSize.FieldName = "BufferSize";
        this.colWriteBufferSize.Name = "colWriteBufferSize";
        this.colWriteBufferSize.OptionsColumn.AllowFocus = false;
        this.colWriteBufferSize.Summary.AddRange(new GridSummaryItem[] {
            new GridColumnSummaryItem(((SummaryItemType)(resources.GetObject("colWriteBufferSize.Summary"))), resources.GetString("colWriteBufferSize.Summary1"), resources.GetString("colWriteBufferSize.Summary2"))});
        this.colWriteBufferSize.UnboundType = UnboundColumnType.String;
        // 
        // gridBand4
        // 
        resources.ApplyResources(this.gridBand4, "gridBand4");
        this.gridBand4.Columns.Add(this.colWriteSource);
        this.gridBand4.Columns.Add(this.colWriteVersion);
        this.gridBand4.Columns.Add(this.colWriteAddress);
        this.gridBand4.Columns.Add(this.colWriteUsername);
        this.gridBand4.Columns.Add(this.colWriteStamp);
        this.gridBand4.Columns.Add(this.colWriteSignals);
        this.gridBand4.VisibleIndex = 1;
        // 
        // colWriteSource
        // 
        resources.ApplyResources(this.colWriteSource, "colWriteSource");
        this.colWriteSource.ColumnEdit = this.textEditWrite;
        this.colWriteSource.FieldName = "Source";
        this.colWriteSource.Name = "colWriteSource";
        this.colWriteSource.OptionsColumn.AllowFocus = false;
        // 
        // colWriteVersion
        // 
        resources.ApplyResources(this.colWriteVersion, "colWriteVersion");
        this.colWriteVersion.ColumnEdit = this.textEditWrite;
        this.colWriteVersion.FieldName = "Version";
        this.colWriteVersion.Name = "colWriteVersion";
        this.colWriteVersion.OptionsColumn.AllowFocus = false;
        // 
        // colWriteAddress
        // 
        resources.ApplyResources(this.colWriteAddress, "colWriteAddress");
        this.colWriteAddress.ColumnEdit = this.textEditWrite;
        this.colWriteAddress.FieldName = "IpAddress";
        this.colWriteAddress.Name = "colWriteAddress";
        this.colWriteAddress.OptionsColumn.AllowFocus = false;
        // 
        // colWriteUsername
        // 
        resources.ApplyResources(this.colWriteUsername, "colWriteUsername");
        this.colWriteUsername.ColumnEdit = this.textEditWrite;
        this.colWriteUsername.FieldName = "Username";
        this.colWriteUsername.Name = "colWriteUsername";
        this.colWriteUsername.OptionsColumn.AllowFocus = false;
        // 
        // colWriteStamp
        // 
        this.colWriteStamp.AppearanceCell.Options.UseTextOptions = true;
        this.colWriteStamp.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(this.colWriteStamp, "colWriteStamp");
        this.colWriteStamp.ColumnEdit = this.timeEditWrite;
        this.colWriteStamp.FieldName = "StampConnect";
        this.colWriteStamp.Name = "colWriteStamp";
        this.colWriteStamp.OptionsColumn.AllowFocus = false;
        // 
        // timeEditWrite
        // 
        resources.ApplyResources(this.timeEditWrite, "timeEditWrite");
        this.timeEditWrite.DisplayFormat.FormatString = "g";
        this.timeEditWrite.DisplayFormat.FormatType = FormatType.Custom;
        this.timeEditWrite.Name = "timeEditWrite";
        // 
        // colWriteSignals
        // 
        resources.ApplyResources(this.colWriteSignals, "colWriteSignals");
        this.colWriteSignals.ColumnEdit = this.SpinEditWrite;
        this.colWriteSignals.FieldName = "SignalCount";
        this.colWriteSignals.Name = "colWriteSignals";
        this.colWriteSignals.OptionsColumn.AllowFocus = false;
        this.colWriteSignals.Summary.AddRange(new GridSummaryItem[] {
            new GridColumnSummaryItem(((SummaryItemType)(resources.GetObject("colWriteSignals.Summary"))))});
        // 
        // SpinEditWrite
        // 
        resources.ApplyResources(this.SpinEditWrite, "SpinEditWrite");
        this.SpinEditWrite.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
        this.SpinEditWrite.Name = "SpinEditWrite";
        // 
        // gridBand5
        // 
        resources.ApplyResources(this.gridBand5, "gridBand5");
        this.gridBand5.Columns.Add(this.colWriteBuffer);
        this.gridBand5.Columns.Add(this.colWriteDisk);
        this.gridBand5.VisibleIndex = 2;
        // 
        // colWriteBuffer
        // 
        this.colWriteBuffer.AppearanceCell.Options.UseTextOptions = true;
        this.colWriteBuffer.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(this.colWriteBuffer, "colWriteBuffer");
        this.colWriteBuffer.ColumnEdit = this.textEditWrite;
        this.colWriteBuffer.FieldName = "ThroughputBuffer";
        this.colWriteBuffer.Name = "colWriteBuffer";
        this.colWriteBuffer.OptionsColumn.AllowFocus = false;
        this.colWriteBuffer.Summary.AddRange(new GridSummaryItem[] {
            new GridColumnSummaryItem(((SummaryItemType)(resources.GetObject("colWriteBuffer.Summary"))))});
        // 
        // colWriteDisk
        // 
        this.colWriteDisk.AppearanceCell.Options.UseTextOptions = true;
        this.colWriteDisk.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(this.colWriteDisk, "colWriteDisk");
        this.colWriteDisk.ColumnEdit = this.textEditWrite;
        this.colWriteDisk.FieldName = "ThroughputDisk";
        this.colWriteDisk.Name = "colWriteDisk";
        this.colWriteDisk.OptionsColumn.AllowFocus = false;
        this.colWriteDisk.Summary.AddRange(new GridSummaryItem[] {
            new GridColumnSummaryItem(((SummaryItemType)(resources.GetObject("colWriteDisk.Summary"))))});
        // 
        // checkEditWrite
        // 
        resources.ApplyResources(this.checkEditWrite, "checkEditWrite");
        this.checkEditWrite.Name = "checkEditWrite";
        // 
        // groupRead
        // 
        this.groupRead.Controls.Add(this.gridRead);
        resources.ApplyResources(this.groupRead, "groupRead");
        this.groupRead.Name = "groupRead";
        this.groupRead.TabStop = false;
        // 
        // gridRead
        // 
        resources.ApplyResources(this.gridRead, "gridRead");
        this.gridRead.MainView = this.viewRead;
        this.gridRead.Name = "gridRead";
        this.gridRead.RepositoryItems.AddRange(new RepositoryItem[] {
            this.textEditRead,
            this.timeEditRead});
        this.gridRead.ViewCollection.AddRange(new BaseView[] {
            this.viewRead});
        // 
        // viewRead
        // 
        this.viewRead.Bands.AddRange(new GridBand[] {
            this.gridBand1,
            this.gridBand2});
        this.viewRead.Columns.AddRange(new BandedGridColumn[] {
            this.colReadSource,
            this.colReadVersion,
            this.colReadAddress,
            this.colReadUsername,
            this.colReadStamp,
            this.coReadLicense,
            this.colReadBuffer,
            this.colReadDisk,
            this.colReadTotal});
        this.viewRead.GridControl = this.gridRead;
        this.viewRead.Name = "viewRead";
        this.viewRead.OptionsBehavior.AutoPopulateColumns = false;
        this.viewRead.OptionsBehavior.Editable = false;
        this.viewRead.OptionsCustomization.AllowColumnMoving = false;
        this.viewRead.OptionsCustomization.AllowFilter = false;
        this.viewRead.OptionsCustomization.AllowGroup = false;
        this.viewRead.OptionsDetail.AllowZoomDetail = false;
        this.viewRead.OptionsDetail.EnableMasterViewMode = false;
        this.viewRead.OptionsDetail.ShowDetailTabs = false;
        this.viewRead.OptionsDetail.SmartDetailExpand = false;
        this.viewRead.OptionsFilter.AllowColumnMRUFilterList = false;
        this.viewRead.OptionsFilter.AllowFilterEditor = false;
        this.viewRead.OptionsFilter.AllowMRUFilterList = false;
        this.viewRead.OptionsMenu.EnableColumnMenu = false;
        this.viewRead.OptionsMenu.EnableFooterMenu = false;
        this.viewRead.OptionsMenu.EnableGroupPanelMenu = false;
        this.viewRead.OptionsSelection.EnableAppearanceFocusedCell = false;
        this.viewRead.OptionsSelection.EnableAppearanceFocusedRow = false;
        this.viewRead.OptionsSelection.EnableAppearanceHideSelection = false;
        this.viewRead.OptionsSelection.UseIndicatorForSelection = false;
        this.viewRead.OptionsView.ShowDetailButtons = false;
        this.viewRead.OptionsView.ShowFooter = true;
        this.viewRead.OptionsView.ShowGroupPanel = false;
        this.viewRead.OptionsView.ShowIndicator = false;
        this.viewRead.OptionsView.ShowPreviewRowLines = DefaultBoolean.False;
        this.viewRead.CustomSummaryCalculate += new CustomSummaryEventHandler(this.viewRead_CustomSummaryCalculate);
        // 
        // gridBand1
        // 
        resources.ApplyResources(this.gridBand1, "gridBand1");
        this.gridBand1.Columns.Add(this.colReadSource);
        this.gridBand1.Columns.Add(this.colReadVersion);
        this.gridBand1.Columns.Add(this.colReadAddress);
        this.gridBand1.Columns.Add(this.colReadUsername);
        this.gridBand1.Columns.Add(this.colReadStamp);
        this.gridBand1.Columns.Add(this.coReadLicense);
        this.gridBand1.OptionsBand.AllowMove = false;
        this.gridBand1.VisibleIndex = 0;
        // 
        // colReadSource
        // 
        resources.ApplyResources(this.colReadSource, "colReadSource");
        this.colReadSource.ColumnEdit = this.textEditRead;
        this.colReadSource.FieldName = "Source";
        this.colReadSource.Name = "colReadSource";
        this.colReadSource.OptionsColumn.AllowFocus = false;
        // 
        // textEditRead
        // 
        resources.ApplyResources(this.textEditRead, "textEditRead");
        this.textEditRead.Name = "textEditRead";
        // 
        // colReadVersion
        // 
        resources.ApplyResources(this.colReadVersion, "colReadVersion");
        this.colReadVersion.ColumnEdit = this.textEditRead;
        this.colReadVersion.FieldName = "Version";
        this.colReadVersion.Name = "colReadVersion";
        this.colReadVersion.OptionsColumn.AllowFocus = false;
        // 
        // colReadAddress
        // 
        resources.ApplyResources(this.colReadAddress, "colReadAddress");
        this.colReadAddress.ColumnEdit = this.textEditRead;
        this.colReadAddress.FieldName = "IpAddress";
        this.colReadAddress.Name = "colReadAddress";
        this.colReadAddress.OptionsColumn.AllowFocus = false;
        // 
        // colReadUsername
        // 
        resources.ApplyResources(this.colReadUsername, "colReadUsername");
        this.colReadUsername.ColumnEdit = this.textEditRead;
        this.colReadUsername.FieldName = "Username";
        this.colReadUsername.Name = "colReadUsername";
        this.colReadUsername.OptionsColumn.AllowFocus = false;
        // 
        // colReadStamp
        // 
        this.colReadStamp.AppearanceCell.Options.UseTextOptions = true;
        this.colReadStamp.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(this.colReadStamp, "colReadStamp");
        this.colReadStamp.ColumnEdit = this.timeEditRead;
        this.colReadStamp.FieldName = "StampConnect";
        this.colReadStamp.Name = "colReadStamp";
        this.colReadStamp.OptionsColumn.AllowFocus = false;
        // 
        // timeEditRead
        // 
        resources.ApplyResources(this.timeEditRead, "timeEditRead");
        this.timeEditRead.DisplayFormat.FormatString = "g";
        this.timeEditRead.DisplayFormat.FormatType = FormatType.Custom;
        this.timeEditRead.Name = "timeEditRead";
        // 
        // coReadLicense
        // 
        resources.ApplyResources(this.coReadLicense, "coReadLicense");
        this.coReadLicense.ColumnEdit = this.textEditRead;
        this.coReadLicense.FieldName = "Licenses";
        this.coReadLicense.Name = "coReadLicense";
        this.coReadLicense.OptionsColumn.AllowFocus = false;
        // 
        // gridBand2
        // 
        resources.ApplyResources(this.gridBand2, "gridBand2");
        this.gridBand2.Columns.Add(this.colReadBuffer);
        this.gridBand2.Columns.Add(this.colReadDisk);
        this.gridBand2.Columns.Add(this.colReadTotal);
        this.gridBand2.OptionsBand.AllowMove = false;
        this.gridBand2.VisibleIndex = 1;
        // 
        // colReadBuffer
        // 
        this.colReadBuffer.AppearanceCell.Options.UseTextOptions = true;
        this.colReadBuffer.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(this.colReadBuffer, "colReadBuffer");
        this.colReadBuffer.ColumnEdit = this.textEditRead;
        this.colReadBuffer.FieldName = "ThroughputBuffer";
        this.colReadBuffer.Name = "colReadBuffer";
        this.colReadBuffer.OptionsColumn.AllowFocus = false;
        this.colReadBuffer.Summary.AddRange(new GridSummaryItem[] {
            new GridColumnSummaryItem(((SummaryItemType)(resources.GetObject("colReadBuffer.Summary"))))});
        // 
        // colReadDisk
        // 
        this.colReadDisk.AppearanceCell.Options.UseTextOptions = true;
        this.colReadDisk.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(this.colReadDisk, "colReadDisk");
        this.colReadDisk.ColumnEdit = this.textEditRead;
        this.colReadDisk.FieldName = "ThroughputDisk";
        this.colReadDisk.Name = "colReadDisk";
        this.colReadDisk.OptionsColumn.AllowFocus = false;
        this.colReadDisk.Summary.AddRange(new GridSummaryItem[] {
            new GridColumnSummaryItem(((SummaryItemType)(resources.GetObject("colReadDisk.Summary"))))});
        // 
        // colReadTotal
        // 
        this.colReadTotal.AppearanceCell.Options.UseTextOptions = true;
        this.colReadTotal.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(this.colReadTotal, "colReadTotal");
        this.colReadTotal.ColumnEdit = this.textEditRead;
        this.colReadTotal.FieldName = "Throughput";
        this.colReadTotal.Name = "colReadTotal";
        this.colReadTotal.OptionsColumn.AllowFocus = false;
        this.colReadTotal.Summary.AddRange(new GridSummaryItem[] {
            new GridColumnSummaryItem(((SummaryItemType)(resources.GetObject("colReadTotal.Summary"))))});
        // 
        // toolStrip
        // 
        resources.ApplyResources(this.toolStrip, "toolStrip");
        this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
        this.toolStrip.Items.AddRange(new ToolStripItem[] {
            this.toolStripSeparator2,
            this.btnSystemInformation,
            this.toolStripSeparator1,
            this.btnServerAccess,
            this.toolStripSeparator3});
        this.toolStrip.Name = "toolStrip";
        // 
        // toolStripSeparator2
        // 
        this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
        this.toolStripSeparator2.Name = "toolStripSeparator2";
        resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
        // 
        // btnSystemInformation
        // 
        resources.ApplyResources(this.btnSystemInformation, "btnSystemInformation");
        this.btnSystemInformation.Name = "btnSystemInformation";
        this.btnSystemInformation.Click += new EventHandler(this.btnSystemInformation_Click);
        // 
        // toolStripSeparator1
        // 
        this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
        // 
        // btnServerAccess
        // 
        resources.ApplyResources(this.btnServerAccess, "btnServerAccess");
        this.btnServerAccess.Name = "btnServerAccess";
        this.btnServerAccess.Click += new EventHandler(this.btnServerAccess_Click);
        // 
        // toolStripSeparator3
        // 
        this.toolStripSeparator3.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
        this.toolStripSeparator3.Name = "toolStripSeparator3";
        resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
        // 
        // ControlConnections
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.tableLayout);
        this.Controls.Add(this.toolStrip);
        this.Name = "ControlConnections";
        this.tableLayout.ResumeLayout(false);
        this.groupWrite.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.gridWrite)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.viewWrite)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEditWrite)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.timeEditWrite)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.SpinEditWrite)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.checkEditWrite)).EndInit();
        this.groupRead.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.gridRead)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.viewRead)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEditRead)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.timeEditRead)).EndInit();
        this.toolStrip.ResumeLayout(false);
        this.toolStrip.PerformLayout();
        this.ResumeLayout(false);
    }
}
