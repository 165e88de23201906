/*
 * Shows the state of a locally configured server through a connection client held by the program
 * object, across tabs for general status, connections, backup, import, SNMP, API, users and log.
 * The lists of stores, readers, writers and log entries are bound once as grid data sources and
 * then refilled in place whenever the client raises a change event or the connection status
 * changes. Client events may arrive on other threads, so each handler re-posts itself to the UI
 * thread before touching controls, and only the selected tab is redrawn. A 2-second timer polls
 * throughput figures for the visible tab. Client events are subscribed in OnLoad, released in
 * OnClosed, and moved over whenever the HdServer property is assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.ServiceProcess;
using System.Windows.Forms;

using qualelia.HD.Common;
using qualelia.HD.Status.Properties;
using qualelia.HD.Client.Interfaces;

using qualelia.User.Forms;

using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;

using TabControl = Crownwood.DotNetMagic.Controls.TabControl;
using TabPage = Crownwood.DotNetMagic.Controls.TabPage;
using Timer = System.Windows.Forms.Timer;
using CheckState = System.Windows.Forms.CheckState;

internal class FormStatus : System.Windows.Forms.Form
{
    /// <summary>
    /// Null until license data has been fetched, and reset to null on every status change;
    /// ShowLicensePage shows placeholder values while it is null.
    /// </summary>
    HdLicenseInfo licenseInfo;

    /// <summary>
    /// These four lists are the grids' data sources from the constructor onward, so they are only
    /// ever cleared and refilled in place, never replaced; after a change the matching view needs
    /// RefreshData to show it.
    /// </summary>
    List<HdStoreInfo>   listStoring;
    List<HdReaderInfo>  listReading;
    List<HdWriterInfo>  listWriting;
    List<HdLogEntry>    listLog;
    /// <summary>
    /// Indexed by a log entry's Type in viewLog_CustomDrawCell; a null slot means no icon is drawn
    /// for that level.
    /// </summary>
    Image[] imagesLog;

    UserImageList m_images;

    LicenseControl m_cLicenseControl;

    /// <summary>
    /// True while code writes checkAutoStart itself, so AutoStart_Changed can tell that change
    /// apart from a user click and skip sending an autostart request.
    /// </summary>
    bool m_updatingCheckbox = false;

    /// <summary>
    /// Advanced on every refresh tick and wraps from 99 to 0; because 100 is a multiple of 4, the
    /// SNMP tab's "every fourth tick" rule stays evenly spaced across the wrap.
    /// </summary>
    int refreshCounter;

    const int m_nRefreshSignals = 6;
    const int m_nRefreshConnections = 2;

    /// <summary>
    /// Set in WndProc when a mouse click activated the window and consumed by OnActivated, which
    /// forwards that click to the toolstrip item under the cursor.
    /// </summary>
    bool m_bActivated;

    #region Controls
    IContainer components;
    ToolTip toolTip;
    StatusStrip statusStrip;
    TabControl tabControl;
    TabPage pageGeneral;
    GroupBox gbLicense;
    Label lblStores;
    Label lblReaders;
    Label lblLicenseTime;
    Label lblLicenseNr;
    Label lblCustomer;
    Label label11;
    Label label4;
    Label label8;
    Label label7;
    Label lblLicenseTimeText;
    Label label5;
    GroupBox groupService;
    Button btnStop;
    Button btnStart;
    Label lblServiceStatus;
    Label label2;
    CheckBox checkAutoStart;
    Label label1;
    TabPage pageConnections;
    TableLayoutPanel tableLayout;
    GroupBox groupWrite;
    GridControl gridWrite;
    RepositoryItemTextEdit textEditWrite;
    RepositoryItemTextEdit timeEditWrite;
    RepositoryItemSpinEdit spinEditWrite;
    RepositoryItemCheckEdit checkEditWrite;
    GroupBox groupRead;
    GridControl gridRead;
    RepositoryItemTextEdit textEditRead;
    RepositoryItemTextEdit timeEditRead;
    TabPage pageLog;
    GridControl gridLog;
    GridView viewLog;
    GridColumn colLogLevel;
    GridColumn colLogStamp;
    RepositoryItemTextEdit stampEditLog;
    GridColumn colLogMessage;
    RepositoryItemMemoEdit memoEditLog;
    ToolStripStatusLabel statusLabel;
    Timer timerStatus;
    Timer timerRefresh;
    Label lblReadersFree;
    Label label6;
    Panel pnlProgress;
    BandedGridView viewRead;
    BandedGridColumn colReadSource;
    BandedGridColumn colReadStamp;
    BandedGridColumn colReadBuffer;
    BandedGridColumn colReadDisk;
    BandedGridColumn colReadTotal;
    BandedGridView viewWrite;
    BandedGridColumn colWriteStore;
    BandedGridColumn colWriteSource;
    BandedGridColumn colWriteStamp;
    BandedGridColumn colWriteSignals;
    BandedGridColumn colWriteBuffer;
    BandedGridColumn colWriteDisk;
    BandedGridColumn colWriteBufferSize;
    BandedGridColumn colReadAddress;
    BandedGridColumn colWriteAddress;
    Label label3;
    GroupBox groupStore;
    GridControl gridStores;
    GridView viewStores;
    GridColumn colStoreName;
    RepositoryItemTextEdit textEditStores;
    GridColumn colStorePath;
    GridColumn colStoreSize;
    GridColumn colStoreSpan;
    GridColumn colStoreActive;
    RepositoryItemCheckEdit checkEditStores;
    ListBox lbLicenseOptions;
    BandedGridColumn colReadLicense;
    TabPage pageBackup;
    BackupControl ctrlBackup;
    TabPage pageImport;
    ImportControl ctrlImport;
    ToolStrip toolStrip1;
    ToolStripSeparator toolStripSeparator4;
    ToolStripButton btnConfig;
    ToolStripSeparator toolStripSeparator5;
    ToolStripSeparator toolStripSeparator6;
    ToolStripButton btnLoadProject;
    ToolStripButton btnSaveProject;
    ToolStripSeparator toolStripSeparator1;
    ToolStripButton btnSupport;
    ToolStripSeparator toolStripSeparator2;
    ToolStrip toolStrip2;
    ToolStripSeparator toolStripSeparator3;
    ToolStripButton btnOpenLogFile;
    ToolStripSeparator toolStripSeparator7;
    ToolStripButton btnOpenLogDir;
    ToolStripSeparator toolStripSeparator8;
    GridColumn colStoreDetails;
    RepositoryItemPictureEdit picEditStores;
    GridColumn colStoreSignals;
    Label lblEupVersionValue;
    Label lblEupVersion;
    Label lblEupPeriodValue;
    Label lblEupPeriod;
    Label lblEupGrace;
    Label lblEupGraceValue;
    Button btnEupGrace;
    TabPage pageSnmp;
    SnmpControl ctrlSnmp;
    GridColumn colStoreTempStorage;
    Button btnRestart;
    ToolStripButton btnTest;
    UsersControl m_cUsersControl;
    BandedGridColumn colWriteUsername;
    BandedGridColumn colReadUsername;
    GridBand gridBand3;
    GridBand gridBand4;
    GridBand gridBand5;
    LayoutControl layoutControl1;
    LayoutControlGroup layoutControlGroup1;
    LayoutControlItem layoutControlItem3;
    Label lblPort;
    Button btnChangePort;
    GridBand gridBand1;
    BandedGridColumn colReadVersion;
    GridBand gridBand2;
    TabPage pageHdApi;
    HdApiControl ctrlHdApi;
    TabPage pageUsers;
    ToolStripStatusLabel btStatusUser;
    #endregion

    #region Constructor/ Destructor
    public FormStatus()
    {
        // Must run first, because every later line reads or moves controls that it creates.
        InitializeComponent();

        Icon = Program.IconOffline;

        //Configuration shortcut only for debug visible
        btnTest.Visible = Debugger.IsAttached;

        // The grace button sits exactly over the grace value label; ShowLicensePage makes one of
        // the two visible and hides the other.
        btnEupGrace.Location = lblEupGraceValue.Location;

        // The license control takes over the bounds, anchoring and tab order of pnlProgress and
        // replaces it inside the license group box, so pnlProgress only reserves the layout slot.
        m_cLicenseControl = new LicenseControl();
        m_cLicenseControl.Bounds = pnlProgress.Bounds;
        m_cLicenseControl.Anchor = pnlProgress.Anchor;
        m_cLicenseControl.TabIndex = pnlProgress.TabIndex;
        gbLicense.Controls.Remove(pnlProgress);
        gbLicense.Controls.Add(m_cLicenseControl);

        licenseInfo = null;
        listStoring = new List<HdStoreInfo>();
        listReading = new List<HdReaderInfo>();
        listWriting = new List<HdWriterInfo>();
        listLog     = new List<HdLogEntry>();
        // Slots 0 and 3 are null, so log entries of those types get no icon in the level column.
        imagesLog = new Image[] { null,
                                  Resources.hdstatbpg,  // warning
                                  Resources.hdstatbqw,  // error
                                  null,
                                  Resources.hdstatbpt }; // critical

        // Bound once here; the rest of the code relies on these same list instances staying bound.
        gridRead.DataSource    = listReading;
        gridWrite.DataSource   = listWriting;
        gridStores.DataSource  = listStoring;
        gridLog.DataSource     = listLog;

        m_images = new UserImageList();

        m_cUsersControl = new UsersControl();
        pageUsers.Control = m_cUsersControl;
        // The users tab uses picture 16 of the shared user image list; ShowUser picks its
        // status-bar pictures from the same list.
        pageUsers.Image = m_images.ImageList.Images[16];

        // Called once now and again on every UserChanged event; ShowUser itself handles calls from
        // other threads and from a disposed form.
        ShowUser();
        Program.TheProgram.UserChanged += ShowUser;
    }
    
    protected override void OnLoad(EventArgs a)
    {
        // Handlers are attached before the initial status query, so a status change raised after
        // the query still reaches HandleStatusChanged.
        SubscribeEvents(true);

        // Error stands for "not connected"; GetStatus is asked only when a connection exists.
        HdConnectionStatus cs = HdConnectionStatus.Error;
        if (HdServer.IsConnected())
        { 
            cs = HdServer.GetStatus();
        }
        WhenConnected(cs);

        // A fresh config object supplies the port shown in lblPort; from here on ApplyConfig reads
        // the port back from that label.
        HdServerConfig hdservercfg = new HdServerConfig();

        pageGeneral.Selected = true;

        lblPort.Text = hdservercfg.Port.ToString();

        base.OnLoad(a);
    }

    /// <summary>
    /// Does nothing unless the users tab is showing; the update is queued with BeginInvoke so it
    /// runs on the UI thread.
    /// </summary>
    public void RefreshUsersPage()
    {
        if (tabControl.SelectedTab == pageUsers)
        {
            BeginInvoke(new MethodInvoker(RefreshUsersControl));
        }
    }

    /// <summary>
    /// Users-page cleanup happens only while that page is selected; Page_Hit covers the case of
    /// leaving the page.
    /// </summary>
    public void CleanupUsersPage()
    {
        if (tabControl.SelectedTab == pageUsers)
        {
            m_cUsersControl.Cleanup();
        }
    }

    void RefreshUsersControl()
    {
        m_cUsersControl.TabUpdate();
    }

    /// <summary>
    /// A running import is cancelled and all client handlers are detached before the base close, so
    /// the client stops calling into a closed form.
    /// </summary>
    protected override void OnClosed(EventArgs a)
    {
        ctrlImport.Cancel(this, EventArgs.Empty);
        SubscribeEvents(false);

        base.OnClosed(a);
    }

    /// <summary>
    /// Disposes the component container that holds non-control parts such as the timers and
    /// tooltip, then the form itself.
    /// </summary>
    protected override void Dispose(bool a)
    {
        if (a)
        {
            if (components != null)
            {
                components.Dispose();
            }
            components = null;
        }
        base.Dispose(a);
    }
    #endregion

    #region Event handling
    /// <summary>
    /// Attaches or detaches the same set of handlers; the two halves must list identical pairs, or
    /// a handler stays attached after close or after a client swap. Backup, validation, rebuild and
    /// cleanup events go straight to ctrlBackup and configuration changes go straight to the SNMP
    /// and API controls, so they do not pass through this form's InvokeRequired handlers.
    /// </summary>
    void SubscribeEvents(bool subscribe)
    {
        if (subscribe)
        {
            HdServer.StatusChanged += HandleStatusChanged;
            HdServer.ErrorMessage += HandleErrorMessage;
            HdServer.LicenseInfoChanged += HandleLicenseInfoChanged;
            HdServer.ReaderInfoChanged += HandleReaderInfoChanged;
            HdServer.WriterInfoChanged += HandleWriterInfoChanged;
            HdServer.StoreInfoChanged += HandleStoreInfoChanged;
            HdServer.LogChanged += HandleLogChanged;
            HdServer.BackupStarted += ctrlBackup.OnBackupStarted;
            HdServer.BackupFinished += ctrlBackup.OnBackupFinished;
            HdServer.BackupProgress += ctrlBackup.OnBackupProgress;
            HdServer.ValidationStarted += ctrlBackup.OnValidationStarted;
            HdServer.ValidationMessage += ctrlBackup.OnValidationMessage;
            HdServer.RebuildStarted += ctrlBackup.OnRebuildStarted;
            HdServer.RebuildMessage += ctrlBackup.OnRebuildMessage;
            HdServer.CleanupStarted += ctrlBackup.OnCleanupStarted;
            HdServer.CleanupMessage += ctrlBackup.OnCleanupMessage;
            HdServer.SnmpConfigurationChanged += ctrlSnmp.UpdateInfo;
            HdServer.HdApiConfigurationChanged += ctrlHdApi.UpdateInfo;
            return;
        }

        // Detach path, mirroring the attach list above one for one.
        HdServer.StatusChanged -= HandleStatusChanged;
        HdServer.ErrorMessage -= HandleErrorMessage;
        HdServer.LicenseInfoChanged -= HandleLicenseInfoChanged;
        HdServer.ReaderInfoChanged -= HandleReaderInfoChanged;
        HdServer.WriterInfoChanged -= HandleWriterInfoChanged;
        HdServer.StoreInfoChanged -= HandleStoreInfoChanged;
        HdServer.LogChanged -= HandleLogChanged;
        HdServer.BackupStarted -= ctrlBackup.OnBackupStarted;
        HdServer.BackupFinished -= ctrlBackup.OnBackupFinished;
        HdServer.BackupProgress -= ctrlBackup.OnBackupProgress;
        HdServer.ValidationStarted -= ctrlBackup.OnValidationStarted;
        HdServer.ValidationMessage -= ctrlBackup.OnValidationMessage;
        HdServer.RebuildStarted -= ctrlBackup.OnRebuildStarted;
        HdServer.RebuildMessage -= ctrlBackup.OnRebuildMessage;
        HdServer.CleanupStarted -= ctrlBackup.OnCleanupStarted;
        HdServer.CleanupMessage -= ctrlBackup.OnCleanupMessage;
        HdServer.SnmpConfigurationChanged -= ctrlSnmp.UpdateInfo;
        HdServer.HdApiConfigurationChanged -= ctrlHdApi.UpdateInfo;
    }

    /// <summary>
    /// The client lives on the program object, so every form sees the same instance. The setter
    /// detaches from the old client before swapping and attaches to the new one after; in any other
    /// order the handlers would stay on the old client.
    /// </summary>
    public HdClient HdServer
    {
        get
        {
            return Program.TheProgram.HdServer;
        }

        set
        {
            SubscribeEvents(false);
            Program.TheProgram.HdServer = value;
            SubscribeEvents(true);
        }
    }
    #endregion

    #region Update
    /// <summary>
    /// Adds the range only when the server returned a list, so a null answer leaves the target list
    /// empty rather than throwing.
    /// </summary>
    static void AddToList<T>(List<T> c, List<T> list)
    {
        if (list != null)
        {
            c.AddRange(list);
        }
    }
    
    /// <summary>
    /// Rebuilds all cached state from the given status. Everything is cleared first; Error only
    /// sets icon and caption, every other status fetches license info and new log entries, and only
    /// Online also loads stores, readers and writers and updates the backup, SNMP and API controls.
    /// The selected tab is redrawn at the end.
    /// </summary>
    void WhenConnected(HdConnectionStatus st)
    {
        // Clearing up front means a weaker status, such as Offline after Online, never leaves
        // stale rows or license data on screen.
        licenseInfo = null;

        listStoring.Clear();
        listReading.Clear();
        listWriting.Clear();
        ctrlBackup.ResetInfo();
        ctrlSnmp.ResetInfo();
        ctrlHdApi.ResetInfo();

        // Caption is the product text plus " v" and the version; the Error and Offline branches
        // append a status suffix after " - ".
        string textCaption = Resources.hdstatbnp + " v" + HdVersionInfo.GetVersion();
        if (st == HdConnectionStatus.Error)
        {
            Icon = Program.IconError;
            Text = textCaption + " - " + Resources.hdstatblv;
        }
        else
        {
            // License data is fetched for Offline, NoReadWrite and Online alike.
            licenseInfo = HdServer.GetLicenseInfo();

            if (st == HdConnectionStatus.Offline)
            {
                Icon = Program.IconOffline;
                Text = textCaption + " - " + Resources.hdstatblw;
            }
            else if (st == HdConnectionStatus.NoReadWrite)
            {
                Icon = Program.IconOnline;
                Text = textCaption;
            }
            else if (st == HdConnectionStatus.Online)
            {
                Icon = Program.IconOnline;
                Text = textCaption;

                // A null store list becomes an empty list, so AddRange never receives null.
                listStoring.AddRange(HdServer.GetStoreListDirect(true, false, false) ?? new List<HdStoreInfo>());
                AddToList<HdReaderInfo>(listReading, HdServer.GetReaderListDirect());
                AddToList<HdWriterInfo>(listWriting, HdServer.GetWriterListDirect());
                ctrlBackup.UpdateInfo();
                ctrlSnmp.UpdateInfo();
                ctrlHdApi.UpdateInfo();
            }
            // Reached for every non-Error status; RefreshLog fetches only entries newer than the
            // last one held.
            RefreshLog();
        }
        // Redraws whichever tab is showing and updates the server's log subscription to match it.
        TabSelectionUpdate(tabControl.SelectedTab);
    }

    /// <summary>
    /// Takes no status argument and asks the client again, so a handler queued late still acts on
    /// the current status.
    /// </summary>
    private void HandleStatusChanged()
    {
        if (InvokeRequired)
        {
            BeginInvoke(new Action(HandleStatusChanged));
            return;
        }
        HdConnectionStatus st = HdConnectionStatus.Error;
        if (HdServer.IsConnected())
        {
            st = HdServer.GetStatus();
        }
        WhenConnected(st);
    }

    /// <summary>
    /// Stop followed by Start restarts the 5000 ms timer, so each new message stays visible for a
    /// full five seconds after the latest error.
    /// </summary>
    private void HandleErrorMessage(string s)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new Action<string>(HandleErrorMessage), s);
            return;
        }
        statusLabel.Text = s;
        statusStrip.Visible = true;

        timerStatus.Stop();
        timerStatus.Start();
    }

    /// <summary>
    /// Stopping in the tick makes the timer fire once per message; only the text is cleared, the
    /// status strip stays visible.
    /// </summary>
    private void TimerStatusCleanup_Tick(object sender, EventArgs e)
    {
        timerStatus.Stop();
        statusLabel.Text = string.Empty;
    }

    /// <summary>
    /// The new license info is applied only if the General tab is showing; otherwise it is drawn
    /// the next time that tab is selected.
    /// </summary>
    private void HandleLicenseInfoChanged(object sender, EventArgs e)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new EventHandler(HandleLicenseInfoChanged), sender, e);
            return;
        }
        licenseInfo = HdServer.GetLicenseInfo();
        UpdateGeneralTab(tabControl.SelectedTab);
    }

    /// <summary>
    /// Reader changes affect both the reader counts on the General tab and the connections grid, so
    /// both tab updaters are called; each acts only if its tab is selected.
    /// </summary>
    private void HandleReaderInfoChanged(object sender, EventArgs e)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new EventHandler(HandleReaderInfoChanged), sender, e);
            return;
        }
        listReading.Clear();
        AddToList<HdReaderInfo>(listReading, HdServer.GetReaderListDirect());
        UpdateGeneralTab(tabControl.SelectedTab);
        UpdateConnectionTab(tabControl.SelectedTab);
    }

    private void HandleWriterInfoChanged(object sender, EventArgs e)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new EventHandler(HandleWriterInfoChanged), sender, e);
            return;
        }
        listWriting.Clear();
        AddToList<HdWriterInfo>(listWriting, HdServer.GetWriterListDirect());
        UpdateGeneralTab(tabControl.SelectedTab);
        UpdateConnectionTab(tabControl.SelectedTab);
    }

    /// <summary>
    /// Store data feeds only the General tab (store grid, store and signal counts), so the
    /// connections tab is not touched.
    /// </summary>
    private void HandleStoreInfoChanged(object sender, EventArgs e)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new EventHandler(HandleStoreInfoChanged), sender, e);
            return;
        }
        listStoring.Clear();
        listStoring.AddRange(HdServer.GetStoreListDirect(true, false, false) ?? new List<HdStoreInfo>());
        UpdateGeneralTab(tabControl.SelectedTab);
    }

    /// <summary>
    /// New log entries are appended incrementally by RefreshLog, whichever tab is showing.
    /// </summary>
    private void HandleLogChanged(object sender, EventArgs e)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new EventHandler(HandleLogChanged), sender, e);
            return;
        }
        RefreshLog();
    }
    #endregion

    /// <summary>
    /// Leaving the users page always cleans up its control. While the form is hidden a tab switch
    /// triggers no refresh and leaves the log subscription unchanged.
    /// </summary>
    void Page_Hit(Crownwood.DotNetMagic.Controls.TabControl sender, Crownwood.DotNetMagic.Controls.TabPage outGoingPage, Crownwood.DotNetMagic.Controls.TabPage inComingPage)
    {
        if (outGoingPage == pageUsers)
            m_cUsersControl.Cleanup();

        if (Visible)
            TabSelectionUpdate(inComingPage);
    }

    /// <summary>
    /// Refreshes only the incoming page, then tells the connected server to push log entries only
    /// while the log tab is selected.
    /// </summary>
    void TabSelectionUpdate(Crownwood.DotNetMagic.Controls.TabPage page)
    {
        if (page == pageGeneral)
        {
            UpdateGeneralTab(page);
        }
        else if (page == pageConnections)
        {
            UpdateConnectionTab(page);
        }
        else if (page == pageBackup)
        {
            UpdateBackupTab(page);
        }
        else if (page == pageImport)
        {
            UpdateImportTab(page);
        }
        else if (page == pageSnmp)
        {
            UpdateSnmpTab(page);
        }
        else if (page == pageHdApi)
        {
            UpdateHdApiTab(page);
        }
        else if (page == pageUsers)
        {
            m_cUsersControl.TabUpdate();
        }
        else if(page == pageLog)
        {
            RefreshLog();
        }
        if (HdServer.IsConnected())
        {
            HdServer.UpdateLogSubscription(page == pageLog);
        }
    }

    /// <summary>
    /// Each UpdateXxxTab helper takes the selected tab and does nothing unless it is its own page,
    /// so background events never redraw a hidden tab.
    /// </summary>
    void UpdateGeneralTab(Crownwood.DotNetMagic.Controls.TabPage page)
    {
        if (page == pageGeneral)
        {
            UpdateServerStatus();
            UpdateStores(false);
            ShowLicensePage();
            UpdateToolbar();
        }
    }

    /// <summary>
    /// The totals footer is shown only with two or more rows; with a single reader or writer it
    /// would just repeat that row.
    /// </summary>
    void UpdateConnectionTab(Crownwood.DotNetMagic.Controls.TabPage page)
    {
        if (page == pageConnections)
        {
            viewRead.RefreshData();
            viewWrite.RefreshData();
            viewRead.OptionsView.ShowFooter = listReading.Count > 1;
            viewWrite.OptionsView.ShowFooter = listWriting.Count > 1;
        }
    }

    void UpdateBackupTab(Crownwood.DotNetMagic.Controls.TabPage page)
    {
        if (page == pageBackup)
        {
            ctrlBackup.TabUpdate();
        }
    }

    void UpdateImportTab(Crownwood.DotNetMagic.Controls.TabPage page)
    {
        if (page == pageImport)
        {
            ctrlImport.TabUpdate();
        }
    }

    void UpdateSnmpTab(Crownwood.DotNetMagic.Controls.TabPage page)
    {
        if (page == pageSnmp)
        {
            ctrlSnmp.UpdateInfo();
        }
    }

    void UpdateHdApiTab(Crownwood.DotNetMagic.Controls.TabPage page)
    {
        if (page == pageHdApi)
        {
            ctrlHdApi.UpdateInfo();
        }
    }

    /// <summary>
    /// All three buttons start disabled and are enabled by service state. If querying the service
    /// throws, for example when it is not installed, they stay disabled and the status shows the
    /// red stopped state.
    /// </summary>
    void UpdateServerStatus()
    {
        btnStop.Enabled = false;
        btnStart.Enabled = false;
        btnRestart.Enabled = false;

        try
        {
            ServiceController ctrl = new ServiceController("qualeliaHdService");
            // A stop in progress counts as stopped, so only Start is offered; any other state,
            // including starting or paused, offers Stop and Restart.
            if (ctrl.Status == ServiceControllerStatus.Stopped ||
                ctrl.Status == ServiceControllerStatus.StopPending)
            {
                lblServiceStatus.Text = Resources.hdstatbtd;
                lblServiceStatus.BackColor = Color.Red;
                btnStart.Enabled = true;
            }
            else
            {
                lblServiceStatus.Text = Resources.hdstatbso;
                lblServiceStatus.BackColor = Color.LimeGreen;
                btnRestart.Enabled = true;
                btnStop.Enabled = true;
            }

            // find shield icon for stop/start buttons
            btnStop.Image = null;
            btnStart.Image = null;
            btnRestart.Image = null;
            // Without admin rights, the three buttons get the shield icon.
            if (!Program.IsAdmin())
            {
                Size iconSize = new Size(16, 16);
                Image im;
                // The icon is requested at 16x16 and turned into a bitmap; if the bitmap still has
                // another size it is rescaled and the intermediate image disposed. One image
                // instance is shared by all three buttons.
                using (Icon ic = new Icon(SystemIcons.Shield, iconSize))
                    im = ic.ToBitmap();
                if (im.Size != iconSize)
                {
                    Image tmp = im;
                    im = new Bitmap(tmp, iconSize.Width, iconSize.Height);
                    tmp.Dispose();
                }
                btnStop.Image = im;
                btnStart.Image = im;
                btnRestart.Image = im;
            }

            // Inside the try, so an exception here also falls through to the stopped display.
            UpdateAutoStartCheckbox();

            // Reached only when no exception occurred.
            ctrl.Close();
        }
        catch (Exception)
        {
            lblServiceStatus.Text = Resources.hdstatbtd;
            lblServiceStatus.BackColor = Color.Red;
        }
    }
    
    #region License stuff
    /// <summary>
    /// Puts a "?" placeholder into each field; ShowLicensePage then overwrites the fields it has
    /// data for.
    /// </summary>
    static void DisableFields(params Control[] controls)
    {
        foreach(Control c in controls)
        {
            c.Text = "?";
        }
    }

    /// <summary>
    /// True only with license info present, demo days still left and the key listed among the demo
    /// options; the looked-up value itself is discarded.
    /// </summary>
    bool IsDemoFunction(string key)
    {
        int val = 0;
        return licenseInfo != null && licenseInfo.DemoDaysRemaining > 0 && licenseInfo.DemoOptions.TryGetValue(key, out val);
    }

    /// <summary>
    /// Works on a copy, so removing keys never changes licenseInfo.Options. maxStores, maxSignals
    /// and maxReaders are shown in their own fields, and these four keys are left out of the list.
    /// The list box is sorted, so insertion order does not matter.
    /// </summary>
    void AddLicenseOptions()
    {
        if (licenseInfo != null)
        {
            Dictionary<string, int> options = new Dictionary<string, int>(licenseInfo.Options);
            options.Remove("v2");
            options.Remove("maxStores");
            options.Remove("maxSignals");
            options.Remove("maxReaders");

            foreach (var opt in options)
            {
                 MyItem mi = new MyItem(opt);
                 mi.demo = IsDemoFunction(opt.Key);
                 lbLicenseOptions.Items.Add(mi);
            }
        }
    }

    /// <summary>
    /// Dereferences licenseInfo without a check; every caller tests it for null first.
    /// </summary>
    bool IsDemoActivatable()
    {
        return licenseInfo.DemoOptions.Count > 0;
    }

    /// <summary>
    /// Resets colors and placeholders, then fills the license fields. With no license the signal
    /// control shows 0 of 64 and the EUP rows are hidden. Otherwise reader, store and signal counts
    /// are set against their licensed maxima, the license time is colored by DaysRemaining, the
    /// option list is rebuilt and the EUP rows are set up.
    /// </summary>
    void ShowLicensePage()
    {
        lbLicenseOptions.Items.Clear();

        lblLicenseTime.BackColor = SystemColors.Control;
        lblEupGraceValue.BackColor = SystemColors.Control;
        lblEupPeriodValue.BackColor = SystemColors.Control;

        DisableFields(lblCustomer, lblLicenseNr, lblLicenseTime, lblReaders, lblReadersFree,
                      lblStores, lblEupVersionValue, lblEupPeriodValue, lblEupGraceValue);

        if (licenseInfo == null)
        {
            m_cLicenseControl.Unlimited = false;
            m_cLicenseControl.UsedSignals = 0;
            m_cLicenseControl.MaxSignals = 64;
            btnEupGrace.Visible = false;
            lblEupGrace.Visible = lblEupGraceValue.Visible = false;
            lblEupPeriod.Visible = lblEupPeriodValue.Visible = false;
        }

        else
        {
            lblCustomer.Text = string.IsNullOrEmpty(licenseInfo.IdCustomer) ? "?" : licenseInfo.IdCustomer;
            lblLicenseNr.Text = string.IsNullOrEmpty(licenseInfo.IdLicense) ? Resources.hdstatbrs : licenseInfo.IdLicense;

            int numStores;
            // A missing key leaves the count at 0, so the store label then reads, say, "2/0".
            licenseInfo.Options.TryGetValue("maxStores", out numStores);

            int numSignals;
            licenseInfo.Options.TryGetValue("maxSignals", out numSignals);

            int numReaders;
            licenseInfo.Options.TryGetValue("maxReaders", out numReaders);

            // Readers that need no license are left out of the used count; with 5 readers, 2 of
            // them license-free and a maximum of 4, the reader label reads "3/4".
            int readersFree = listReading.FindAll(x => x.LicenseFree).Count;

            // External free readers leave out those whose Source contains "taldeVik". The reader
            // count in the label counts only the readers that are not license-free, shown against
            // the licensed maximum.
            int readersFreeExternal = listReading.FindAll(x => (x.LicenseFree && !x.Source.Contains("taldeVik"))).Count;

            // The free-readers field shows only the external license-free readers counted just
            // above.
            lblReadersFree.Text = readersFreeExternal.ToString() ?? "";
            lblReaders.Text = (listReading.Count - readersFree).ToString() + "/" + numReaders.ToString();
            
            // Only enabled stores count; 3 stores with 2 enabled and a maximum of 5 give "2/5".
            int storesEnabled = 0;
            listStoring.ForEach((si) =>
            {
                storesEnabled += si.Enabled ? 1 : 0;
            });
            
            lblStores.Text = storesEnabled.ToString() + "/" + numStores.ToString();
            
            // int.MaxValue means no limit: the control then gets 64 as its scale and the Unlimited
            // flag instead of the raw number.
            m_cLicenseControl.MaxSignals  = numSignals == int.MaxValue ? 64 : numSignals;
            m_cLicenseControl.Unlimited   = numSignals == int.MaxValue;
            // Sum of SignalCount over enabled stores, computed by EnabledSignalCount.
            m_cLicenseControl.UsedSignals = EnabledSignalCount;

            // DaysRemaining 0 goes through the demo checks, -1 shows red, and a positive value
            // shows yellow with the day count. Any other negative value matches no branch and
            // keeps the reset color and the "?" text.
            if( licenseInfo.DaysRemaining == 0)
            {
                if(IsDemoActivatable())
                {
                    // activatable demo features available
                    if(licenseInfo.DemoDaysRemaining > 0)
                    {
                        lblLicenseTime.BackColor = Color.Yellow;
                        lblLicenseTime.Text = string.Format( Resources.hdstatbma, licenseInfo.DemoDaysRemaining );
                    } else {
                        lblLicenseTime.BackColor = Color.Red;
                        lblLicenseTime.Text = Resources.hdstatbmt;
                    }
                } else {
                    // Takes the group box color so the field blends in when there is neither a
                    // timed license nor a demo.
                    lblLicenseTime.BackColor = lblLicenseTime.Parent.BackColor;
                    lblLicenseTime.Text = Resources.hdstatbcj;
                }
                
            }
            else if (licenseInfo.DaysRemaining == -1)
            {
                // Red, no license
                lblLicenseTime.BackColor = Color.Red;
                lblLicenseTime.Text = Resources.hdstatbms;
            }
            else if(licenseInfo.DaysRemaining > 0)
            {
                // Yellow, test license with x days remaining
                lblLicenseTime.BackColor = Color.Yellow;
                lblLicenseTime.Text = string.Format( Resources.hdstatblz, licenseInfo.DaysRemaining );
            }
            
            AddLicenseOptions();

            // The EUP grace caption, version and period rows are shown only when InEupRegion is
            // set.
            lblEupGrace.Visible = licenseInfo.InEupRegion;
            bool visible;
            // The chained assignment copies InEupRegion into both version labels and into visible,
            // which then drives the period row.
            lblEupVersion.Visible = visible = lblEupVersionValue.Visible = licenseInfo.InEupRegion;
            lblEupPeriod.Visible = lblEupPeriodValue.Visible = visible;
            // The build date is written only when EupBuildDays is positive; otherwise the version
            // field keeps its "?".
            if( licenseInfo.EupBuildDays > 0)
            {
                lblEupVersionValue.Text = licenseInfo.EupBuildDate.ToString("d");
            }
            if (licenseInfo.InEupRegion)
            {
                bool showPurchase = false;
                if (licenseInfo.EupBuildDays > 0)
                {
                    // A negative EupDays shows a fixed text instead of the end date.
                    lblEupPeriodValue.Text = licenseInfo.EupDays < 0 ? Resources.hdstatbmp : licenseInfo.EupDate.ToString("d");
                    // Grace text: a negative grace count gets a fixed text, and otherwise one of
                    // two formats with the day count, chosen by whether EupDays is below
                    // EupBuildDays.
                    if (licenseInfo.EupGraceDays < 0)
                    {
                        lblEupGraceValue.Text = Resources.hdstatbmo;
                    } 
                    else if (licenseInfo.EupDays < licenseInfo.EupBuildDays)
                    {
                        lblEupGraceValue.Text = string.Format(Resources.hdstatbmm, licenseInfo.EupGraceDays);
                    } 
                    else 
                    {
                        lblEupGraceValue.Text = string.Format(Resources.hdstatbmn, licenseInfo.EupGraceDays);
                    }

                    // When EupDays is below EupBuildDays and grace is not registered, the purchase
                    // button replaces the grace value and the period turns red. If grace is
                    // registered but has a negative day count, both values turn red.
                    if (licenseInfo.EupDays < licenseInfo.EupBuildDays)
                    {
                        if (!licenseInfo.EupGraceReg)
                        {
                            showPurchase = true;
                            lblEupPeriodValue.BackColor = Color.Red;
                        }
                        else if (licenseInfo.EupGraceDays < 0)
                        {
                            lblEupGraceValue.BackColor = Color.Red;
                            lblEupPeriodValue.BackColor = Color.Red;
                        }
                    }
                }
                // The button and the grace value label share one spot, so exactly one of them is
                // visible.
                btnEupGrace.Visible = showPurchase;
                lblEupGraceValue.Visible = !showPurchase;
            } 
            else 
            {
                btnEupGrace.Visible = false;
                lblEupGraceValue.Visible = false;
            }
        }

        Invalidate();
    }
    #endregion

    /// <summary>
    /// The user must log in with admin rights first. The dialog starts with the port shown in
    /// lblPort, which is 0 if that text does not parse. A result of 0 or the same port changes
    /// nothing. Otherwise the label is updated and ApplyConfig saves the port and switches the
    /// client, and only a Yes answer to the follow-up question reconnects.
    /// </summary>
    void HandleChangePortClicked(object sender, EventArgs e)
    {
        if (Program.TheProgram.GetReader(this, "admin", true, false) == null)
            return;
        PdaClientUser user = Program.TheProgram.CurrentUser;
        if (user == null || !user.IsAdmin)
        {
            MessageBox.Show(this, Resources.hdstatbug, Resources.hdstatbnp, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }
        bool portChanged = false;
        using (PortDialog d = new PortDialog())
        {
            int port;
            int.TryParse(lblPort.Text, out port);
            d.PortNumber = port;
            if (d.ShowDialog(this) == DialogResult.OK) 
            {
                int n = d.PortNumber;
                // Returning inside the using block still disposes the dialog.
                if (n == 0 || n == port)
                {
                    return;
                }
                lblPort.Text = n.ToString();
                ApplyConfig();
                portChanged = true;
            }
        }
        if (portChanged && MessageBox.Show(this, Resources.hdstatbrr, Resources.hdstatbnp, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) == DialogResult.Yes)
        {
            Program.TheProgram.ReconnectToPipe(true, true, false, false);
        }
    }

    /// <summary>
    /// Registration is done by the server; only a failure gives feedback here, and a later license
    /// event refreshes the fields.
    /// </summary>
    void HandleEupGraceClicked(object sender, EventArgs e)
    {
        if (!HdServer.RegisterEupGrace())
        {
            MessageBox.Show(this, Resources.hdstatbru, Resources.hdstatbml, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// lblPort is the source of the port: its text is parsed into the config, saved, and a new
    /// localhost client is assigned through HdServer, which moves all event handlers to it.
    /// </summary>
    void ApplyConfig()
    {
        HdServerConfig hdservercfg = new HdServerConfig();
        // TryParse writes 0 into Port when the text does not parse, and that value is what gets
        // saved.
        int.TryParse(lblPort.Text, out hdservercfg.Port);
        hdservercfg.SaveToXml();

        HdServer = new HdClient("localhost", hdservercfg.Port);
    }
            
    /// <summary>
    /// Stop, start and restart differ only in the flags passed to ReconnectToPipe.
    /// </summary>
    void BtnStopService_Click(object sender, EventArgs e)
    {
        Program.TheProgram.ReconnectToPipe(true, false, true, false);
    }

    void BtnStartService_Click(object sender, EventArgs e)
    {
        // The label's port is saved and a client for it is created before starting, so the service
        // and client use the same saved port.
        ApplyConfig();
        Program.TheProgram.ReconnectToPipe(false, true, true, false);
    }

    void btnRestart_Click(object sender, EventArgs e)
    {
        ApplyConfig();
        Program.TheProgram.ReconnectToPipe(true, true, true, false);
    }

    /// <summary>
    /// Enabled maps to Checked and Disabled to Unchecked; any other value, or an exception while
    /// reading the setting, gives Indeterminate.
    /// </summary>
    CheckState AutostartCheckState
    {
        get
        {
            CheckState cs = CheckState.Indeterminate;
            try
            {
                HdAutostart t = Program.TheProgram.ServiceAutostart;
                if (t == HdAutostart.Enabled)
                {
                    cs = CheckState.Checked;
                }
                else if (t == HdAutostart.Disabled)
                {
                    cs = CheckState.Unchecked;
                }
            }
            catch { }
                
            return cs;
        }
    }

    /// <summary>
    /// Can be called from any thread; the guard flag is raised around the write so the
    /// CheckStateChanged it causes is not taken as a user request.
    /// </summary>
    public void UpdateAutoStartCheckbox()
    {
        if (InvokeRequired)
        {
            BeginInvoke(new Action(UpdateAutoStartCheckbox));
            return;
        }
        m_updatingCheckbox = true;
        checkAutoStart.CheckState = AutostartCheckState;
        m_updatingCheckbox = false;
    }

    /// <summary>
    /// The request passes AutostartSetting.Requested rather than the new check state; any failure
    /// is shown to the user in a message box.
    /// </summary>
    void AutoStart_Changed(object sender, EventArgs e)
    {
        if (!m_updatingCheckbox)
        {
            try
            {
                Program.TheProgram.ChangeAutostart(AutostartSetting.Requested, false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

    /// <summary>
    /// Draws red "(DEMO)" right-aligned and vertically centered, 5 px in from the right edge of the
    /// given bounds, over whatever the caller has already drawn.
    /// </summary>
    static void DrawDemo(Graphics g, Rectangle bounds, Font font)
    {
        StringFormat sf = new StringFormat();
        sf.Alignment = StringAlignment.Far;
        sf.LineAlignment = StringAlignment.Center;
        g.DrawString("(DEMO)", font, Brushes.Red,
                     new Rectangle(bounds.X, bounds.Y, bounds.Width - 5, bounds.Height), sf);
    }

    /// <summary>
    /// Shared Paint handler for the reader and store labels; each label draws the mark only if its
    /// own maximum is a demo option, and only while license info exists and offers demo options.
    /// </summary>
    void HandleDemoLabelPaint(object sender, PaintEventArgs e)
    {
        if (licenseInfo != null && IsDemoActivatable())
        {
            if (sender == lblReaders && IsDemoFunction("maxReaders"))
            {
                DrawDemo(e.Graphics, lblReaders.ClientRectangle, lblReaders.Font);
                return;
            }
            if (sender == lblStores && IsDemoFunction("maxStores"))
            {
                DrawDemo(e.Graphics, lblStores.ClientRectangle, lblStores.Font);
            }
        }
    }

    /// <summary>
    /// Owner-drawn rows: an index outside the item list or an item that is not a MyItem is skipped.
    /// Otherwise the background and text are drawn, plus the demo mark for demo options.
    /// </summary>
    void lbLicenseOptions_DrawItem(object sender, DrawItemEventArgs e)
    {
        if (e.Index < 0 || e.Index >= lbLicenseOptions.Items.Count)
            return;

        MyItem item = lbLicenseOptions.Items[e.Index] as MyItem;
        if (item == null)
            return;

        StringFormat sf = new StringFormat();
        sf.Alignment = StringAlignment.Near;
        sf.LineAlignment = StringAlignment.Center;

        e.DrawBackground();
        using (Brush b = new SolidBrush(e.ForeColor))
        {
            e.Graphics.DrawString(item.ToString(), e.Font, b, e.Bounds, sf);
        }
        
        if (item.demo)
        {
            DrawDemo(e.Graphics, e.Bounds, e.Font);
        }
    }

    /// <summary>
    /// One license option row. Its ToString is both the drawn text and the sort key of the sorted
    /// list box.
    /// </summary>
    class MyItem
    {
        int count;
        string name;

        public bool demo;

        public MyItem(KeyValuePair<string, int> p)
        {
            demo = false;
            name = p.Key;
            count = p.Value;
        }

        public override string ToString()
        {
            string ret = name;
            // Negative counts show the name alone; a count of 3 gives "name (3)" and -1 gives just
            // "name".
            if (count >= 0)
                ret+= " (" + count.ToString() + ")";
            return ret;
        }
    }

    void HandleSupportClicked(object sender, EventArgs args)
    {
        Program.TheProgram.ShowSupport(sender, args);
    }

    /// <summary>
    /// Runs every 2000 ms. The counter advances on every tick, but work happens only while
    /// connected, Online and visible, and only for the selected tab. The connections tab copies
    /// fresh throughput values by position only when the server returns as many entries as the
    /// local list holds; on a mismatch it waits for the next reader or writer event to reload the
    /// lists. The SNMP tab refreshes status each tick and full info on every fourth tick, i.e.
    /// every 8 seconds.
    /// </summary>
    void HandleCheckRefresh(object sender, EventArgs e)
    {
        refreshCounter = (refreshCounter >= 99) ? 0 : (refreshCounter + 1);
        
        if (HdServer.IsConnected() && HdServer.GetStatus() == HdConnectionStatus.Online && Visible)
        {
            if (tabControl.SelectedTab == pageGeneral)
            {
                UpdateStores(true);
            }
            else if (tabControl.SelectedTab == pageConnections)
            {
                List<HdReaderInfoVar> arrReaders = HdServer.GetReaderListVar();
                // Rows are paired by index, so an equal count is the only check that row i on both
                // sides is the same connection.
                if (arrReaders != null && arrReaders.Count == listReading.Count)
                {
                    try
                    {
                        for (int i = 0; i < listReading.Count; i++)
                        {
                            listReading[i].ThroughputDisk = arrReaders[i].ThroughputDisk;
                            listReading[i].ThroughputBuffer = arrReaders[i].ThroughputBuffer;
                        }
                        viewRead.RefreshData();
                    }
                    catch {}
                }

                List<HdWriterInfoVar> arrWriters = HdServer.GetWriterListVar();
                if (arrWriters != null && arrWriters.Count == listWriting.Count)
                {
                    try
                    {
                        for (int i = 0; i < listWriting.Count; i++)
                        {
                            listWriting[i].BufferPct = arrWriters[i].BufferPct;
                            listWriting[i].BufferBytes = arrWriters[i].BufferBytes;
                            listWriting[i].ThroughputDisk = arrWriters[i].ThroughputDisk;
                            listWriting[i].ThroughputBuffer = arrWriters[i].ThroughputBuffer;
                        }
                        viewWrite.RefreshData();
                    }
                    catch {}
                }
            }
            else if (tabControl.SelectedTab == pageSnmp)
            {
                ctrlSnmp.RefreshStatus();
                if (refreshCounter % 4 == 0)
                {
                    ctrlSnmp.UpdateInfo(false);
                }
            }
        }
    }

    /// <summary>
    /// Sums SignalCount over enabled stores only; stores with 10 (enabled), 5 (disabled) and 3
    /// (enabled) signals give 13.
    /// </summary>
    int EnabledSignalCount
    {
        get
        {
            int count = 0;
            listStoring.ForEach((si) =>
            {
                count += si.Enabled ? si.SignalCount : 0;
            });
            return count;
        }
    }

    /// <summary>
    /// reload=true refetches the list from the server, as the refresh timer does; false only
    /// redraws. The temporary-storage column is shown only when at least one store uses it.
    /// </summary>
    void UpdateStores(bool reload)
    {
        if (reload)
        {
            listStoring.Clear();
            listStoring.AddRange(HdServer.GetStoreListDirect(true, false, false) ?? new List<HdStoreInfo>());
        }
        colStoreTempStorage.Visible = listStoring.Exists(x => x.TempStorage);
        viewStores.RefreshData();
    }

    /// <summary>
    /// Configuration, support, load and save need a live Online connection; in every other state
    /// they are disabled.
    /// </summary>
    void UpdateToolbar()
    {
        bool haveConnection = HdServer.IsConnected() && HdServer.GetStatus() == HdConnectionStatus.Online;
        btnConfig.Enabled = haveConnection;
        btnSupport.Enabled = haveConnection;
        btnLoadProject.Enabled = haveConnection;
        btnSaveProject.Enabled = haveConnection;
    }

    #region Stores
    /// <summary>
    /// The row handle is mapped to a list index because sorting can reorder view rows. A login is
    /// required before the dialog opens. While the dialog is open its StoreChanged event reloads
    /// the store list, and the handler is removed once the dialog closes.
    /// </summary>
    void ShowStoreDetails(int rowHandle)
    {
        if (rowHandle < 0)
            return;

        int index = viewStores.GetDataSourceRowIndex(rowHandle);
        if (index >= 0 && index < listStoring.Count)
        {
            IHdReader reader = Program.TheProgram.GetReader(this, null, true, false);
            if (reader == null)
                return;

            using (StoreDetailsDialog d = new StoreDetailsDialog(HdServer, listStoring[index], reader))
            {
                d.StoreChanged += HandleStoreInfoChanged;
                d.ShowDialog(this);
                d.StoreChanged -= HandleStoreInfoChanged;
            }
        }
    }

    /// <summary>
    /// Only a click on a cell of the details column opens the dialog; the cursor is converted into
    /// grid coordinates for the hit test.
    /// </summary>
    void viewStores_Click(object sender, EventArgs e)
    {
        GridHitInfo hitInfo = viewStores.CalcHitInfo(gridStores.PointToClient(Cursor.Position));
        if (hitInfo.InRowCell && hitInfo.Column == colStoreDetails)
        {
            ShowStoreDetails(hitInfo.RowHandle);
        }
    }

    /// <summary>
    /// Also wired to the picture editor's Click, so clicking the details image opens the dialog
    /// too.
    /// </summary>
    void viewStores_DoubleClick(object sender, EventArgs e)
    {
        ShowStoreDetails(viewStores.FocusedRowHandle);
    }

    /// <summary>
    /// The details column is unbound; every row gets the same image.
    /// </summary>
    void viewStores_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
    {
        if (e.Column == colStoreDetails)
        {
            e.Value = Resources.hdstatbpu;
        }
    }

    /// <summary>
    /// Custom drawing for three columns; all others fall through to default drawing. The name cell
    /// draws the store-type icon 2 px from the left, centered vertically, and moves the text right
    /// by the icon width plus 6, so a 16 px icon puts the text 22 px in.
    /// </summary>
    void viewStores_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
    {
        if (e.RowHandle < 0)
            return;

        int index = viewStores.GetDataSourceRowIndex(e.RowHandle);
        if (index < 0 || index >= listStoring.Count)
            return;

        if (e.Column == colStoreName)
        {
            Rectangle textBounds = e.Bounds;
            e.Appearance.DrawBackground(e.Cache, textBounds);
            Image image = StoreImages.GetImage(listStoring[index].Type, false, listStoring[index].Enabled);
            if (image != null)
            {
                Rectangle imageBounds = e.Bounds;
                imageBounds.Offset(2, (textBounds.Height - image.Height) / 2);
                e.Graphics.DrawImageUnscaled(image, imageBounds);
                Size shift = new Size(image.Width + 6, 0);
                textBounds.Location += shift;
                textBounds.Size -= shift;
            }
            e.Appearance.DrawString(e.Cache, e.DisplayText, textBounds);
            e.Handled = true;
            return;
        }

        // Size and span cells get a bar proportional to the store's ratio: a 200 px cell with a
        // ratio of 0.37 gets a 74 px bar, drawn in black at alpha 20 over the background, with the
        // text then drawn across the full cell.
        if (e.Column == colStoreSize || e.Column == colStoreSpan)
        {
            Rectangle bar = e.Bounds;
            e.Appearance.DrawBackground(e.Cache, bar);
            if (e.Column == colStoreSize)
            {
                bar.Width = (int)Math.Round(bar.Width * listStoring[index].SizeRatio);
            }
            else
            {
                bar.Width = (int)Math.Round(bar.Width * listStoring[index].TimeRatio);
            }
            if (bar.Width > 0)
            {
                e.Graphics.FillRectangle(e.Cache.GetSolidBrush(Color.FromArgb(20, 0, 0, 0)), bar);
            }
            e.Appearance.DrawString(e.Cache, e.DisplayText, e.Bounds);
            e.Handled = true;
        }
    }
    #endregion

    #region Connections
    /// <summary>
    /// The buffer size column is unbound; its text comes from the writer's BufferText, and only for
    /// row indexes inside the list.
    /// </summary>
    void viewWrite_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
    {
        if (e.Column == colWriteBufferSize && e.ListSourceRowIndex >= 0 && e.ListSourceRowIndex < listWriting.Count)
        {
            HdWriterInfo info = listWriting[e.ListSourceRowIndex];
            e.Value = info.BufferText;
        }
    }

    /// <summary>
    /// Handles the three phases of a custom summary: Start sets a zero Bitrate, Calculate adds each
    /// non-null value, and Finalize marks the total ready. For byte fields each long is turned into
    /// a Bitrate, and in Finalize trailing '/' and 's' characters are cut from its text, so "12
    /// MB/s" becomes "12 MB". A value that fails to convert is traced and left out.
    /// </summary>
    void CalculateBitrateSummary(CustomSummaryEventArgs e, bool fromBytes)
    {
        if (e.SummaryProcess == CustomSummaryProcess.Start)
        {
            e.TotalValue = default(Bitrate);
            return;
        }
        if (e.SummaryProcess == CustomSummaryProcess.Calculate)
        {
            try
            {
                if (e.FieldValue != null)
                {
                    e.TotalValue = (Bitrate)e.TotalValue + (fromBytes ? new Bitrate((float)(long)e.FieldValue) : (Bitrate)e.FieldValue);
                }
            }
            catch (Exception ex)
            {
                Trace.Write(ex.Message);
            }
        }
        else if (e.SummaryProcess == CustomSummaryProcess.Finalize)
        {
            if (fromBytes && e.TotalValue != null)
            {
                e.TotalValue = ((Bitrate)e.TotalValue).ToString().TrimEnd('/', 's');
            }
            e.TotalValueReady = true;
        }
    }

    void viewRead_CustomSummaryCalculate(object sender, CustomSummaryEventArgs e)
    {
        CalculateBitrateSummary(e, false);
    }

    /// <summary>
    /// Buffer byte totals are summed as byte counts; every other column summary is summed as a
    /// bitrate.
    /// </summary>
    void viewWrite_CustomSummaryCalculate(object sender, CustomSummaryEventArgs e)
    {
        GridColumnSummaryItem item = e.Item as GridColumnSummaryItem;
        if (item != null)
        {
            if (item.FieldName == "BufferBytes")
            {
                CalculateBitrateSummary(e, true);
                return;
            }
            CalculateBitrateSummary(e, false);
        }
    }
    #endregion

    #region log handling
    /// <summary>
    /// Fetches only entries after the newest held stamp; with an empty list a MinValue sentinel
    /// makes the fetch return everything. Entries sharing the last stamp are kept only if their
    /// Counter is higher, so with a last entry at (T, 3) a reply of (T, 3), (T, 4), (T+1, 0) adds
    /// the last two. Once the list passes 1100 entries, the oldest 100 are removed in one step,
    /// e.g. 1150 becomes 1050.
    /// </summary>
    void RefreshLog()
    {
        HdLogEntry last;
        if (listLog.Count == 0)
        {
            last = new HdLogEntry(0, DateTime.MinValue, "", "", 0);
        }
        else
        {
            last = listLog[listLog.Count - 1];
        }

        List<HdLogEntry> logList = HdServer.GetLogAfterDirect(last.Stamp);

        if (logList == null || logList.Count == 0)
            return;

        // enter bulk update mode to prevent visible updates while messages are added to data source
        viewLog.BeginDataUpdate();

        foreach (HdLogEntry entry in logList)
        {
            if (entry.Stamp != last.Stamp || entry.Counter > last.Counter)
            {
                listLog.Add(entry);
                last = entry;
            }
        }

        // cut messages at 1100 --> 100 get cut out, 1000 remain
        if (listLog.Count > 1100)
        {
            listLog.RemoveRange(0, 100);
        }

        viewLog.EndDataUpdate();
    }

    /// <summary>
    /// Paints only the level column. The row handle is mapped to a list index because the view
    /// sorts by stamp descending; a cell at X 0 with width 40 draws its icon at x 12.
    /// </summary>
    void viewLog_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
    {
        if(e.Column != colLogLevel || e.RowHandle < 0)
            return;
        e.Handled = true;
        int imageIndex = listLog[viewLog.GetDataSourceRowIndex(e.RowHandle)].Type;
        Image image = imagesLog[imageIndex];
        if (image != null)
        {
            e.Graphics.DrawImageUnscaled(image, new Point( (e.Bounds.X + e.Bounds.Width - 16) / 2, e.Bounds.Y));
        }
    }

    /// <summary>
    /// Hands the path to the shell to open with its associated program; any failure is shown in a
    /// message box.
    /// </summary>
    void OpenFile(string url)
    {
        try
        {
            Process.Start(new ProcessStartInfo(url));
        }
        catch (Exception ex)
        {
            MessageBox.Show(this, ex.Message, Resources.hdstatbml, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// The trailing backslash makes the combined path name a folder under the executable's
    /// directory.
    /// </summary>
    void HandleShowLogDirClicked(object sender, EventArgs ea)
    {
        OpenFile(Path.Combine(DirHelper.ExecutableDir, @"Log\"));
    }

    void HandleShowLogFileClicked(object sender, EventArgs ea)
    {
        OpenFile(Path.Combine(DirHelper.ExecutableDir, @"Log\hdServerLog.txt"));
    }
    #endregion

    /// <summary>
    /// Requires the WriteFiles right; the dialog gets the client's host and port plus the checked
    /// user's login info.
    /// </summary>
    void HandleConfigClicked(object sender, EventArgs args)
    {
        try
        {
            IHdReader reader;
            if (!Program.TheProgram.CheckRight(this, PdaClientUser.ServerFlags.WriteFiles, out reader))
                return;
            using (ConfigurationDialog d = new ConfigurationDialog(HdServer.Host, HdServer.Port, true, reader.UserLoginInfo))
            {
                d.ShowConfiguration(this);
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(this, ex.Message, Resources.hdstatbmj, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Requires a login. ReadFiles allows the user's own projects and WriteFiles allows admin
    /// access; without a current user both stay false. The dialog opens only if the file selection
    /// loads.
    /// </summary>
    void HandleOpenConfiguration(object sender, EventArgs args)
    {
        bool allowAdmin = false;
        bool ownProject = false;
        IHdReader reader = Program.TheProgram.GetReader(this, null, true, false);
        if (reader == null) return;

        PdaClientUser currUser = Program.TheProgram.CurrentUser;
        if (currUser != null)
        {
            ownProject = currUser.HasRight(PdaClientUser.ServerFlags.ReadFiles);
            allowAdmin = currUser.HasRight(PdaClientUser.ServerFlags.WriteFiles);
        }
        using (FileSelectDialog d = new FileSelectDialog(HdServer, ownProject, allowAdmin, reader.UserLoginInfo))
        {
            if (!d.LoadFileSelection())
                return;
            d.ShowDialog(this);
            Activate();  // For no reason it loses its focus after Selection
        }
    }

    /// <summary>
    /// Unlike loading, saving asks for no login and opens with both rights granted and no login
    /// info.
    /// </summary>
    void HandleSaveConfiguration(object sender, EventArgs args)
    {
        using (FileSelectDialog d = new FileSelectDialog(HdServer, true, true, null))
        {
            if (!d.SaveFileSelection())
                return;
            d.ShowDialog(this);
        }
    }

    /// <summary>
    /// Shown without an owner window; its toolbar button is visible only with a debugger attached.
    /// </summary>
    void BtnTest_Click(object sender, EventArgs e)
    {
        using (TestDialog d = new TestDialog())
        {
            d.ShowDialog();
        }
    }

    #region Activation
    /// <summary>
    /// The low 16 bits of WParam hold the activation kind; only click activation sets the flag, and
    /// every message still goes on to the base handler.
    /// </summary>
    protected override void WndProc(ref Message m)
    {
        if (m.Msg == 0x0006) // WM_ACTIVATE:
        {
            if ((m.WParam.ToInt32() & 0xffff) == 2) //WA_CLICKACTIVE:
            {
                m_bActivated = true;
            }
        }
        base.WndProc(ref m);
    }

    /// <summary>
    /// After a click activation, walks down the child controls under the cursor until it reaches a
    /// ToolStrip, then queues that click for the item under the cursor. A menu item opens its
    /// drop-down, any other item performs a click, so the first click on an inactive window still
    /// triggers the button. The walk ends at the first toolstrip or when no child is found, and the
    /// flag is cleared either way.
    /// </summary>
    protected override void OnActivated(EventArgs e)
    {
        base.OnActivated(e);
        if (m_bActivated)
        {
            Point screenPos = Cursor.Position;
            Point p = PointToClient(screenPos);
            Control child = GetChildAtPoint(p, GetChildAtPointSkip.Transparent | GetChildAtPointSkip.Invisible);
            while (m_bActivated && child != null) //find deepest child under mouse
            {
                ToolStrip ts = child as ToolStrip;
                if (ts != null) //only need toolstrips, deeper children inside!
                {
                    m_bActivated = false;
                    // Converted into the toolstrip's coordinates before the queued delegate
                    // captures it, because item bounds are relative to the toolstrip.
                    p = ts.PointToClient(screenPos);
                    BeginInvoke(new MethodInvoker(delegate()
                    {
                        foreach (var obj in ts.Items)
                        {
                            ToolStripItem item = obj as ToolStripItem;
                            if (item != null)
                            {
                                if (item.Bounds.Contains(p))
                                {
                                    ToolStripMenuItem dd = obj as ToolStripMenuItem;
                                    if (dd != null)
                                    {
                                        dd.ShowDropDown();
                                    }
                                    else
                                    {
                                        item.PerformClick();
                                    }
                                    return;
                                }
                            }
                        }
                    }));
                }
                else
                {
                    p = child.PointToClient(screenPos);
                    child = child.GetChildAtPoint(p, GetChildAtPointSkip.Transparent | GetChildAtPointSkip.Invisible);
                }
            }
            m_bActivated = false;
        }
    }
    #endregion

    /// <summary>
    /// Checks disposal before re-posting, since a disposed form has no handle to BeginInvoke on.
    /// The picture comes from the shared image list: 10 for no user, 3 for admins, 4 for directory
    /// users, 0 for others. The admin test comes first, so a directory user who is an admin gets 3.
    /// </summary>
    void ShowUser()
    {
        if(Disposing || IsDisposed)
            return;

        if (InvokeRequired)
        {
            BeginInvoke(new Action(ShowUser));
            return;
        }

        PdaClientUser user = Program.TheProgram.CurrentUser;
        if (user == null)
        {
            btStatusUser.Image = m_images.ImageList.Images[10];
            btStatusUser.Text = Resources.hdstatbut;
        }
        else
        {
            // admin, ad, local
            int img = user.IsAdmin ? 3 : (user is PdaClientADUser) ? 4 : 0;
            btStatusUser.Image = m_images.ImageList.Images[img];
            btStatusUser.Text = string.Format( Resources.hdstatbus, user.UserName );
        }
    }

    /// <summary>
    /// Same disposal check and UI-thread re-posting as ShowUser, then enables or disables the port
    /// change button.
    /// </summary>
    void SetChangePortEnabled(bool enabled)
    {
        if (Disposing || IsDisposed)
            return;

        if (InvokeRequired)
        {
            BeginInvoke(new Action<bool>(SetChangePortEnabled), enabled);
            return;
        }
        btnChangePort.Enabled = enabled;
    }

    #region Designer
    /// <summary>
    /// Builds all controls, pages, grids, columns and toolstrips, applies texts and layout from the
    /// form's resources, and wires the event handlers used above. Here timerRefresh starts enabled
    /// at 2000 ms, timerStatus gets 5000 ms, tab changes go to Page_Hit, and clicks on the details
    /// picture go to viewStores_DoubleClick. The log view sorts by stamp descending. Grid views are
    /// not editable and use custom summary and draw handlers. Init and layout suspension are paired
    /// with EndInit and ResumeLayout at the end.
    /// </summary>
    void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(FormStatus));
        toolTip = new ToolTip();
        btnStop = new Button();
        btnStart = new Button();
        checkAutoStart = new CheckBox();
        btnRestart = new Button();
        btnChangePort = new Button();
        gridWrite = new GridControl();
        viewWrite = new BandedGridView();
        gridBand3 = new GridBand();
        colWriteStore = new BandedGridColumn();
        textEditWrite = new RepositoryItemTextEdit();
        colWriteBufferSize = new BandedGridColumn();
        gridBand4 = new GridBand();
        colWriteSource = new BandedGridColumn();
        colWriteAddress = new BandedGridColumn();
        colWriteUsername = new BandedGridColumn();
        colWriteStamp = new BandedGridColumn();
        timeEditWrite = new RepositoryItemTextEdit();
        colWriteSignals = new BandedGridColumn();
        spinEditWrite = new RepositoryItemSpinEdit();
        gridBand5 = new GridBand();
        colWriteBuffer = new BandedGridColumn();
        colWriteDisk = new BandedGridColumn();
        checkEditWrite = new RepositoryItemCheckEdit();
        gridRead = new GridControl();
        viewRead = new BandedGridView();
        gridBand1 = new GridBand();
        colReadSource = new BandedGridColumn();
        textEditRead = new RepositoryItemTextEdit();
        colReadVersion = new BandedGridColumn();
        colReadAddress = new BandedGridColumn();
        colReadUsername = new BandedGridColumn();
        colReadStamp = new BandedGridColumn();
        timeEditRead = new RepositoryItemTextEdit();
        colReadLicense = new BandedGridColumn();
        gridBand2 = new GridBand();
        colReadBuffer = new BandedGridColumn();
        colReadDisk = new BandedGridColumn();
        colReadTotal = new BandedGridColumn();
        statusStrip = new StatusStrip();
        statusLabel = new ToolStripStatusLabel();
        btStatusUser = new ToolStripStatusLabel();
        tabControl = new TabControl();
        pageGeneral = new TabPage();
        groupStore = new GroupBox();
        gridStores = new GridControl();
        viewStores = new GridView();
        colStoreName = new GridColumn();
        textEditStores = new RepositoryItemTextEdit();
        colStorePath = new GridColumn();
        colStoreSignals = new GridColumn();
        colStoreTempStorage = new GridColumn();
        colStoreSize = new GridColumn();
        colStoreSpan = new GridColumn();
        colStoreActive = new GridColumn();
        checkEditStores = new RepositoryItemCheckEdit();
        colStoreDetails = new GridColumn();
        picEditStores = new RepositoryItemPictureEdit();
        gbLicense = new GroupBox();
        btnEupGrace = new Button();
        lblEupGrace = new Label();
        lblEupGraceValue = new Label();
        lblEupVersionValue = new Label();
        lblEupVersion = new Label();
        lblEupPeriodValue = new Label();
        lblEupPeriod = new Label();
        lblStores = new Label();
        lblReaders = new Label();
        lblReadersFree = new Label();
        lbLicenseOptions = new ListBox();
        lblLicenseTime = new Label();
        lblLicenseNr = new Label();
        lblCustomer = new Label();
        label3 = new Label();
        pnlProgress = new Panel();
        label11 = new Label();
        label6 = new Label();
        label4 = new Label();
        label8 = new Label();
        label7 = new Label();
        lblLicenseTimeText = new Label();
        label5 = new Label();
        groupService = new GroupBox();
        lblPort = new Label();
        lblServiceStatus = new Label();
        label2 = new Label();
        label1 = new Label();
        toolStrip1 = new ToolStrip();
        toolStripSeparator4 = new ToolStripSeparator();
        btnConfig = new ToolStripButton();
        toolStripSeparator5 = new ToolStripSeparator();
        btnSaveProject = new ToolStripButton();
        toolStripSeparator1 = new ToolStripSeparator();
        btnLoadProject = new ToolStripButton();
        toolStripSeparator6 = new ToolStripSeparator();
        btnSupport = new ToolStripButton();
        toolStripSeparator2 = new ToolStripSeparator();
        btnTest = new ToolStripButton();
        pageConnections = new TabPage();
        tableLayout = new TableLayoutPanel();
        groupWrite = new GroupBox();
        groupRead = new GroupBox();
        pageBackup = new TabPage();
        ctrlBackup = new BackupControl();
        pageImport = new TabPage();
        ctrlImport = new ImportControl();
        pageSnmp = new TabPage();
        ctrlSnmp = new SnmpControl();
        pageHdApi = new TabPage();
        ctrlHdApi = new HdApiControl();
        pageUsers = new TabPage();
        pageLog = new TabPage();
        gridLog = new GridControl();
        viewLog = new GridView();
        colLogLevel = new GridColumn();
        colLogStamp = new GridColumn();
        stampEditLog = new RepositoryItemTextEdit();
        colLogMessage = new GridColumn();
        memoEditLog = new RepositoryItemMemoEdit();
        toolStrip2 = new ToolStrip();
        toolStripSeparator3 = new ToolStripSeparator();
        btnOpenLogFile = new ToolStripButton();
        toolStripSeparator7 = new ToolStripSeparator();
        btnOpenLogDir = new ToolStripButton();
        toolStripSeparator8 = new ToolStripSeparator();
        timerStatus = new Timer();
        timerRefresh = new Timer();
        layoutControl1 = new LayoutControl();
        layoutControlGroup1 = new LayoutControlGroup();
        layoutControlItem3 = new LayoutControlItem();
        ((ISupportInitialize)gridWrite).BeginInit();
        ((ISupportInitialize)viewWrite).BeginInit();
        ((ISupportInitialize)textEditWrite).BeginInit();
        ((ISupportInitialize)timeEditWrite).BeginInit();
        ((ISupportInitialize)spinEditWrite).BeginInit();
        ((ISupportInitialize)checkEditWrite).BeginInit();
        ((ISupportInitialize)gridRead).BeginInit();
        ((ISupportInitialize)viewRead).BeginInit();
        ((ISupportInitialize)textEditRead).BeginInit();
        ((ISupportInitialize)timeEditRead).BeginInit();
        statusStrip.SuspendLayout();
        tabControl.SuspendLayout();
        pageGeneral.SuspendLayout();
        groupStore.SuspendLayout();
        ((ISupportInitialize)gridStores).BeginInit();
        ((ISupportInitialize)viewStores).BeginInit();
        ((ISupportInitialize)textEditStores).BeginInit();
        ((ISupportInitialize)checkEditStores).BeginInit();
        ((ISupportInitialize)picEditStores).BeginInit();
        gbLicense.SuspendLayout();
        groupService.SuspendLayout();
        toolStrip1.SuspendLayout();
        pageConnections.SuspendLayout();
        tableLayout.SuspendLayout();
        groupWrite.SuspendLayout();
        groupRead.SuspendLayout();
        pageBackup.SuspendLayout();
        pageImport.SuspendLayout();
        pageSnmp.SuspendLayout();
        pageHdApi.SuspendLayout();
        pageLog.SuspendLayout();
        ((ISupportInitialize)gridLog).BeginInit();
        ((ISupportInitialize)viewLog).BeginInit();
        ((ISupportInitialize)stampEditLog).BeginInit();
        ((ISupportInitialize)memoEditLog).BeginInit();
        toolStrip2.SuspendLayout();
        ((ISupportInitialize)layoutControl1).BeginInit();
        layoutControl1.SuspendLayout();
        ((ISupportInitialize)layoutControlGroup1).BeginInit();
        ((ISupportInitialize)layoutControlItem3).BeginInit();
        SuspendLayout();
        // 
        // btnStop
        // 
        resources.ApplyResources(btnStop, "btnStop");
        btnStop.Name = "btnStop";
        toolTip.SetToolTip(btnStop, resources.GetString("btnStop.ToolTip"));
        btnStop.UseVisualStyleBackColor = true;
        btnStop.Click += BtnStopService_Click;
        // 
        // btnStart
        // 
        resources.ApplyResources(btnStart, "btnStart");
        btnStart.Name = "btnStart";
        toolTip.SetToolTip(btnStart, resources.GetString("btnStart.ToolTip"));
        btnStart.UseVisualStyleBackColor = true;
        btnStart.Click += BtnStartService_Click;
        // 
        // checkAutoStart
        // 
        resources.ApplyResources(checkAutoStart, "checkAutoStart");
        checkAutoStart.Name = "checkAutoStart";
        toolTip.SetToolTip(checkAutoStart, resources.GetString("checkAutoStart.ToolTip"));
        checkAutoStart.UseVisualStyleBackColor = true;
        checkAutoStart.CheckStateChanged += AutoStart_Changed;
        // 
        // btnRestart
        // 
        resources.ApplyResources(btnRestart, "btnRestart");
        btnRestart.Name = "btnRestart";
        toolTip.SetToolTip(btnRestart, resources.GetString("btnRestart.ToolTip"));
        btnRestart.UseVisualStyleBackColor = true;
        btnRestart.Click += btnRestart_Click;
        // 
        // btnChangePort
        // 
        resources.ApplyResources(btnChangePort, "btnChangePort");
        btnChangePort.Name = "btnChangePort";
        btnChangePort.UseVisualStyleBackColor = true;
        btnChangePort.Click += HandleChangePortClicked;
        // 
        // gridWrite
        // 
        resources.ApplyResources(gridWrite, "gridWrite");
        gridWrite.MainView = viewWrite;
        gridWrite.Name = "gridWrite";
        gridWrite.RepositoryItems.AddRange(new RepositoryItem[] { checkEditWrite, textEditWrite, spinEditWrite, timeEditWrite });
        gridWrite.ViewCollection.AddRange(new BaseView[] { viewWrite });
        // 
        // viewWrite
        // 
        viewWrite.Bands.AddRange(new GridBand[] { gridBand3, gridBand4, gridBand5 });
        viewWrite.Columns.AddRange(new BandedGridColumn[] { colWriteStore, colWriteBufferSize, colWriteSource, colWriteAddress, colWriteUsername, colWriteStamp, colWriteSignals, colWriteBuffer, colWriteDisk });
        viewWrite.GridControl = gridWrite;
        viewWrite.Name = "viewWrite";
        viewWrite.OptionsBehavior.AutoPopulateColumns = false;
        viewWrite.OptionsBehavior.Editable = false;
        viewWrite.OptionsCustomization.AllowColumnMoving = false;
        viewWrite.OptionsCustomization.AllowFilter = false;
        viewWrite.OptionsCustomization.AllowGroup = false;
        viewWrite.OptionsDetail.AllowZoomDetail = false;
        viewWrite.OptionsDetail.EnableMasterViewMode = false;
        viewWrite.OptionsDetail.ShowDetailTabs = false;
        viewWrite.OptionsDetail.SmartDetailExpand = false;
        viewWrite.OptionsFilter.AllowColumnMRUFilterList = false;
        viewWrite.OptionsFilter.AllowFilterEditor = false;
        viewWrite.OptionsFilter.AllowMRUFilterList = false;
        viewWrite.OptionsMenu.EnableColumnMenu = false;
        viewWrite.OptionsMenu.EnableFooterMenu = false;
        viewWrite.OptionsMenu.EnableGroupPanelMenu = false;
        viewWrite.OptionsSelection.EnableAppearanceFocusedCell = false;
        viewWrite.OptionsSelection.EnableAppearanceFocusedRow = false;
        viewWrite.OptionsSelection.EnableAppearanceHideSelection = false;
        viewWrite.OptionsSelection.UseIndicatorForSelection = false;
        viewWrite.OptionsView.ShowDetailButtons = false;
        viewWrite.OptionsView.ShowFooter = true;
        viewWrite.OptionsView.ShowGroupPanel = false;
        viewWrite.OptionsView.ShowIndicator = false;
        viewWrite.OptionsView.ShowPreviewRowLines = DefaultBoolean.False;
        viewWrite.CustomSummaryCalculate += viewWrite_CustomSummaryCalculate;
        viewWrite.CustomUnboundColumnData += viewWrite_CustomUnboundColumnData;
        // 
        // gridBand3
        // 
        resources.ApplyResources(gridBand3, "gridBand3");
        gridBand3.Columns.Add(colWriteStore);
        gridBand3.Columns.Add(colWriteBufferSize);
        gridBand3.VisibleIndex = 0;
        // 
        // colWriteStore
        // 
        resources.ApplyResources(colWriteStore, "colWriteStore");
        colWriteStore.ColumnEdit = textEditWrite;
        colWriteStore.FieldName = "StoreName";
        colWriteStore.Name = "colWriteStore";
        colWriteStore.OptionsColumn.AllowFocus = false;
        // 
        // textEditWrite
        // 
        resources.ApplyResources(textEditWrite, "textEditWrite");
        textEditWrite.Name = "textEditWrite";
        // 
        // colWriteBufferSize
        // 
        colWriteBufferSize.AppearanceCell.Options.UseTextOptions = true;
        colWriteBufferSize.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(colWriteBufferSize, "colWriteBufferSize");
        colWriteBufferSize.ColumnEdit = textEditWrite;
        colWriteBufferSize.FieldName = "BufferSize";
        colWriteBufferSize.Name = "colWriteBufferSize";
        colWriteBufferSize.OptionsColumn.AllowFocus = false;
        colWriteBufferSize.Summary.AddRange(new GridSummaryItem[] {
            new GridColumnSummaryItem((SummaryItemType)resources.GetObject("colWriteBufferSize.Summary"), resources.GetString("colWriteBufferSize.Summary1"), resources.GetString("colWriteBufferSize.Summary2"))});
        colWriteBufferSize.UnboundType = UnboundColumnType.String;
        // 
        // gridBand4
        // 
        resources.ApplyResources(gridBand4, "gridBand4");
        gridBand4.Columns.Add(colWriteSource);
        gridBand4.Columns.Add(colWriteAddress);
        gridBand4.Columns.Add(colWriteUsername);
        gridBand4.Columns.Add(colWriteStamp);
        gridBand4.Columns.Add(colWriteSignals);
        gridBand4.VisibleIndex = 1;
        // 
        // colWriteSource
        // 
        resources.ApplyResources(colWriteSource, "colWriteSource");
        colWriteSource.ColumnEdit = textEditWrite;
        colWriteSource.FieldName = "Source";
        colWriteSource.Name = "colWriteSource";
        colWriteSource.OptionsColumn.AllowFocus = false;
        // 
        // colWriteAddress
        // 
        resources.ApplyResources(colWriteAddress, "colWriteAddress");
        colWriteAddress.ColumnEdit = textEditWrite;
        colWriteAddress.FieldName = "IpAddress";
        colWriteAddress.Name = "colWriteAddress";
        colWriteAddress.OptionsColumn.AllowFocus = false;
        // 
        // colWriteUsername
        // 
        resources.ApplyResources(colWriteUsername, "colWriteUsername");
        colWriteUsername.ColumnEdit = textEditWrite;
        colWriteUsername.FieldName = "Username";
        colWriteUsername.Name = "colWriteUsername";
        colWriteUsername.OptionsColumn.AllowFocus = false;
        // 
        // colWriteStamp
        // 
        colWriteStamp.AppearanceCell.Options.UseTextOptions = true;
        colWriteStamp.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(colWriteStamp, "colWriteStamp");
        colWriteStamp.ColumnEdit = timeEditWrite;
        colWriteStamp.FieldName = "StampConnect";
        colWriteStamp.Name = "colWriteStamp";
        colWriteStamp.OptionsColumn.AllowFocus = false;
        // 
        // timeEditWrite
        // 
        resources.ApplyResources(timeEditWrite, "timeEditWrite");
        timeEditWrite.DisplayFormat.FormatString = "g";
        timeEditWrite.DisplayFormat.FormatType = FormatType.Custom;
        timeEditWrite.Name = "timeEditWrite";
        // 
        // colWriteSignals
        // 
        resources.ApplyResources(colWriteSignals, "colWriteSignals");
        colWriteSignals.ColumnEdit = spinEditWrite;
        colWriteSignals.FieldName = "SignalCount";
        colWriteSignals.Name = "colWriteSignals";
        colWriteSignals.OptionsColumn.AllowFocus = false;
        colWriteSignals.Summary.AddRange(new GridSummaryItem[] {
            new GridColumnSummaryItem((SummaryItemType)resources.GetObject("colWriteSignals.Summary"))});
        // 
        // spinEditWrite
        // 
        resources.ApplyResources(spinEditWrite, "SpinEditWrite");
        spinEditWrite.Buttons.AddRange(new EditorButton[] { new EditorButton() });
        spinEditWrite.Name = "SpinEditWrite";
        // 
        // gridBand5
        // 
        resources.ApplyResources(gridBand5, "gridBand5");
        gridBand5.Columns.Add(colWriteBuffer);
        gridBand5.Columns.Add(colWriteDisk);
        gridBand5.VisibleIndex = 2;
        // 
        // colWriteBuffer
        // 
        colWriteBuffer.AppearanceCell.Options.UseTextOptions = true;
        colWriteBuffer.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(colWriteBuffer, "colWriteBuffer");
        colWriteBuffer.ColumnEdit = textEditWrite;
        colWriteBuffer.FieldName = "ThroughputBuffer";
        colWriteBuffer.Name = "colWriteBuffer";
        colWriteBuffer.OptionsColumn.AllowFocus = false;
        colWriteBuffer.Summary.AddRange(new GridSummaryItem[] {
            new GridColumnSummaryItem((SummaryItemType)resources.GetObject("colWriteBuffer.Summary"))});
        // 
        // colWriteDisk
        // 
        colWriteDisk.AppearanceCell.Options.UseTextOptions = true;
        colWriteDisk.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(colWriteDisk, "colWriteDisk");
        colWriteDisk.ColumnEdit = textEditWrite;
        colWriteDisk.FieldName = "ThroughputDisk";
        colWriteDisk.Name = "colWriteDisk";
        colWriteDisk.OptionsColumn.AllowFocus = false;
        colWriteDisk.Summary.AddRange(new GridSummaryItem[] {
            new GridColumnSummaryItem((SummaryItemType)resources.GetObject("colWriteDisk.Summary"))});
        // 
        // checkEditWrite
        // 
        resources.ApplyResources(checkEditWrite, "checkEditWrite");
        checkEditWrite.Name = "checkEditWrite";
        // 
        // gridRead
        // 
        resources.ApplyResources(gridRead, "gridRead");
        gridRead.MainView = viewRead;
        gridRead.Name = "gridRead";
        gridRead.RepositoryItems.AddRange(new RepositoryItem[] { textEditRead, timeEditRead });
        gridRead.ViewCollection.AddRange(new BaseView[] { viewRead });
        // 
        // viewRead
        // 
        viewRead.Bands.AddRange(new GridBand[] { gridBand1, gridBand2 });
        viewRead.Columns.AddRange(new BandedGridColumn[] { colReadSource, colReadVersion, colReadAddress, colReadUsername, colReadStamp, colReadLicense, colReadBuffer, colReadDisk, colReadTotal });
        viewRead.GridControl = gridRead;
        viewRead.Name = "viewRead";
        viewRead.OptionsBehavior.AutoPopulateColumns = false;
        viewRead.OptionsBehavior.Editable = false;
        viewRead.OptionsCustomization.AllowColumnMoving = false;
        viewRead.OptionsCustomization.AllowFilter = false;
        viewRead.OptionsCustomization.AllowGroup = false;
        viewRead.OptionsDetail.AllowZoomDetail = false;
        viewRead.OptionsDetail.EnableMasterViewMode = false;
        viewRead.OptionsDetail.ShowDetailTabs = false;
        viewRead.OptionsDetail.SmartDetailExpand = false;
        viewRead.OptionsFilter.AllowColumnMRUFilterList = false;
        viewRead.OptionsFilter.AllowFilterEditor = false;
        viewRead.OptionsFilter.AllowMRUFilterList = false;
        viewRead.OptionsMenu.EnableColumnMenu = false;
        viewRead.OptionsMenu.EnableFooterMenu = false;
        viewRead.OptionsMenu.EnableGroupPanelMenu = false;
        viewRead.OptionsSelection.EnableAppearanceFocusedCell = false;
        viewRead.OptionsSelection.EnableAppearanceFocusedRow = false;
        viewRead.OptionsSelection.EnableAppearanceHideSelection = false;
        viewRead.OptionsSelection.UseIndicatorForSelection = false;
        viewRead.OptionsView.ShowDetailButtons = false;
        viewRead.OptionsView.ShowFooter = true;
        viewRead.OptionsView.ShowGroupPanel = false;
        viewRead.OptionsView.ShowIndicator = false;
        viewRead.OptionsView.ShowPreviewRowLines = DefaultBoolean.False;
        viewRead.CustomSummaryCalculate += viewRead_CustomSummaryCalculate;
        // 
        // gridBand1
        // 
        resources.ApplyResources(gridBand1, "gridBand1");
        gridBand1.Columns.Add(colReadSource);
        gridBand1.Columns.Add(colReadVersion);
        gridBand1.Columns.Add(colReadAddress);
        gridBand1.Columns.Add(colReadUsername);
        gridBand1.Columns.Add(colReadStamp);
        gridBand1.Columns.Add(colReadLicense);
        gridBand1.OptionsBand.AllowMove = false;
        gridBand1.VisibleIndex = 0;
        // 
        // colReadSource
        // 
        resources.ApplyResources(colReadSource, "colReadSource");
        colReadSource.ColumnEdit = textEditRead;
        colReadSource.FieldName = "Source";
        colReadSource.Name = "colReadSource";
        colReadSource.OptionsColumn.AllowFocus = false;
        // 
        // textEditRead
        // 
        resources.ApplyResources(textEditRead, "textEditRead");
        textEditRead.Name = "textEditRead";
        // 
        // colReadVersion
        // 
        resources.ApplyResources(colReadVersion, "colReadVersion");
        colReadVersion.ColumnEdit = textEditRead;
        colReadVersion.FieldName = "Version";
        colReadVersion.Name = "colReadVersion";
        colReadVersion.OptionsColumn.AllowFocus = false;
        // 
        // colReadAddress
        // 
        resources.ApplyResources(colReadAddress, "colReadAddress");
        colReadAddress.ColumnEdit = textEditRead;
        colReadAddress.FieldName = "IpAddress";
        colReadAddress.Name = "colReadAddress";
        colReadAddress.OptionsColumn.AllowFocus = false;
        // 
        // colReadUsername
        // 
        resources.ApplyResources(colReadUsername, "colReadUsername");
        colReadUsername.ColumnEdit = textEditRead;
        colReadUsername.FieldName = "Username";
        colReadUsername.Name = "colReadUsername";
        colReadUsername.OptionsColumn.AllowFocus = false;
        // 
        // colReadStamp
        // 
        colReadStamp.AppearanceCell.Options.UseTextOptions = true;
        colReadStamp.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(colReadStamp, "colReadStamp");
        colReadStamp.ColumnEdit = timeEditRead;
        colReadStamp.FieldName = "StampConnect";
        colReadStamp.Name = "colReadStamp";
        colReadStamp.OptionsColumn.AllowFocus = false;
        // 
        // timeEditRead
        // 
        resources.ApplyResources(timeEditRead, "timeEditRead");
        timeEditRead.DisplayFormat.FormatString = "g";
        timeEditRead.DisplayFormat.FormatType = FormatType.Custom;
        timeEditRead.Name = "timeEditRead";
        // 
        // colReadLicense
        // 
        resources.ApplyResources(colReadLicense, "coReadLicense");
        colReadLicense.ColumnEdit = textEditRead;
        colReadLicense.FieldName = "Licenses";
        colReadLicense.Name = "coReadLicense";
        colReadLicense.OptionsColumn.AllowFocus = false;
        // 
        // gridBand2
        // 
        resources.ApplyResources(gridBand2, "gridBand2");
        gridBand2.Columns.Add(colReadBuffer);
        gridBand2.Columns.Add(colReadDisk);
        gridBand2.Columns.Add(colReadTotal);
        gridBand2.OptionsBand.AllowMove = false;
        gridBand2.VisibleIndex = 1;
        // 
        // colReadBuffer
        // 
        colReadBuffer.AppearanceCell.Options.UseTextOptions = true;
        colReadBuffer.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(colReadBuffer, "colReadBuffer");
        colReadBuffer.ColumnEdit = textEditRead;
        colReadBuffer.FieldName = "ThroughputBuffer";
        colReadBuffer.Name = "colReadBuffer";
        colReadBuffer.OptionsColumn.AllowFocus = false;
        colReadBuffer.Summary.AddRange(new GridSummaryItem[] {
            new GridColumnSummaryItem((SummaryItemType)resources.GetObject("colReadBuffer.Summary"))});
        // 
        // colReadDisk
        // 
        colReadDisk.AppearanceCell.Options.UseTextOptions = true;
        colReadDisk.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(colReadDisk, "colReadDisk");
        colReadDisk.ColumnEdit = textEditRead;
        colReadDisk.FieldName = "ThroughputDisk";
        colReadDisk.Name = "colReadDisk";
        colReadDisk.OptionsColumn.AllowFocus = false;
        colReadDisk.Summary.AddRange(new GridSummaryItem[] {
            new GridColumnSummaryItem((SummaryItemType)resources.GetObject("colReadDisk.Summary"))});
        // 
        // colReadTotal
        // 
        colReadTotal.AppearanceCell.Options.UseTextOptions = true;
        colReadTotal.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(colReadTotal, "colReadTotal");
        colReadTotal.ColumnEdit = textEditRead;
        colReadTotal.FieldName = "Throughput";
        colReadTotal.Name = "colReadTotal";
        colReadTotal.OptionsColumn.AllowFocus = false;
        colReadTotal.Summary.AddRange(new GridSummaryItem[] {
            new GridColumnSummaryItem((SummaryItemType)resources.GetObject("colReadTotal.Summary"))});
        // 
        // statusStrip
        // 
        statusStrip.Items.AddRange(new ToolStripItem[] { statusLabel, btStatusUser });
        statusStrip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
        resources.ApplyResources(statusStrip, "statusStrip");
        statusStrip.Name = "statusStrip";
        statusStrip.ShowItemToolTips = true;
        // 
        // statusLabel
        // 
        statusLabel.Name = "statusLabel";
        resources.ApplyResources(statusLabel, "statusLabel");
        // 
        // btStatusUser
        // 
        btStatusUser.Alignment = ToolStripItemAlignment.Right;
        resources.ApplyResources(btStatusUser, "btStatusUser");
        btStatusUser.Name = "btStatusUser";
        // 
        // tabControl
        // 
        tabControl.AllowCtrlTab = false;
        tabControl.AllowDragReorder = false;
        tabControl.AllowDrop = false;
        tabControl.Appearance = Crownwood.DotNetMagic.Controls.VisualAppearance.MultiDocument;
        resources.ApplyResources(tabControl, "tabControl");
        tabControl.MediaPlayerDockSides = false;
        tabControl.Name = "tabControl";
        tabControl.OfficeDockSides = false;
        tabControl.OfficePixelBorder = false;
        tabControl.SelectedIndex = 0;
        tabControl.ShowArrows = false;
        tabControl.ShowClose = false;
        tabControl.ShowDropSelect = false;
        tabControl.Style = (Crownwood.DotNetMagic.Common.VisualStyle)4;
        tabControl.TabPages.AddRange(new TabPage[] { pageGeneral, pageConnections, pageBackup, pageImport, pageSnmp, pageHdApi, pageUsers, pageLog });
        tabControl.TextTips = true;
        tabControl.SelectionChanged += Page_Hit;
        // 
        // pageGeneral
        // 
        pageGeneral.Controls.Add(groupStore);
        pageGeneral.Controls.Add(gbLicense);
        pageGeneral.Controls.Add(groupService);
        pageGeneral.Controls.Add(toolStrip1);
        pageGeneral.Image = (Image)resources.GetObject("pageGeneral.Image");
        pageGeneral.InactiveBackColor = Color.Empty;
        pageGeneral.InactiveTextBackColor = Color.Empty;
        pageGeneral.InactiveTextColor = Color.Empty;
        resources.ApplyResources(pageGeneral, "pageGeneral");
        pageGeneral.Name = "pageGeneral";
        pageGeneral.SelectBackColor = Color.Empty;
        pageGeneral.SelectTextBackColor = Color.Empty;
        pageGeneral.SelectTextColor = Color.Empty;
        // 
        // groupStore
        // 
        groupStore.Controls.Add(gridStores);
        resources.ApplyResources(groupStore, "groupStore");
        groupStore.Name = "groupStore";
        groupStore.TabStop = false;
        // 
        // gridStores
        // 
        resources.ApplyResources(gridStores, "gridStores");
        gridStores.MainView = viewStores;
        gridStores.Name = "gridStores";
        gridStores.RepositoryItems.AddRange(new RepositoryItem[] { checkEditStores, textEditStores, picEditStores });
        gridStores.ViewCollection.AddRange(new BaseView[] { viewStores });
        // 
        // viewStores
        // 
        viewStores.Columns.AddRange(new GridColumn[] { colStoreName, colStorePath, colStoreSignals, colStoreTempStorage, colStoreSize, colStoreSpan, colStoreActive, colStoreDetails });
        viewStores.GridControl = gridStores;
        viewStores.Name = "viewStores";
        viewStores.OptionsBehavior.AutoPopulateColumns = false;
        viewStores.OptionsBehavior.Editable = false;
        viewStores.OptionsCustomization.AllowColumnMoving = false;
        viewStores.OptionsCustomization.AllowFilter = false;
        viewStores.OptionsCustomization.AllowGroup = false;
        viewStores.OptionsDetail.AllowZoomDetail = false;
        viewStores.OptionsDetail.EnableMasterViewMode = false;
        viewStores.OptionsDetail.ShowDetailTabs = false;
        viewStores.OptionsDetail.SmartDetailExpand = false;
        viewStores.OptionsFilter.AllowColumnMRUFilterList = false;
        viewStores.OptionsFilter.AllowFilterEditor = false;
        viewStores.OptionsFilter.AllowMRUFilterList = false;
        viewStores.OptionsMenu.EnableColumnMenu = false;
        viewStores.OptionsMenu.EnableFooterMenu = false;
        viewStores.OptionsMenu.EnableGroupPanelMenu = false;
        viewStores.OptionsSelection.EnableAppearanceFocusedCell = false;
        viewStores.OptionsSelection.EnableAppearanceHideSelection = false;
        viewStores.OptionsSelection.UseIndicatorForSelection = false;
        viewStores.OptionsView.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
        viewStores.OptionsView.ShowDetailButtons = false;
        viewStores.OptionsView.ShowGroupPanel = false;
        viewStores.OptionsView.ShowIndicator = false;
        viewStores.OptionsView.ShowPreviewRowLines = DefaultBoolean.False;
        viewStores.CustomDrawCell += viewStores_CustomDrawCell;
        viewStores.CustomUnboundColumnData += viewStores_CustomUnboundColumnData;
        viewStores.Click += viewStores_Click;
        viewStores.DoubleClick += viewStores_DoubleClick;
        // 
        // colStoreName
        // 
        resources.ApplyResources(colStoreName, "colStoreName");
        colStoreName.ColumnEdit = textEditStores;
        colStoreName.FieldName = "Name";
        colStoreName.Name = "colStoreName";
        colStoreName.OptionsColumn.AllowFocus = false;
        // 
        // textEditStores
        // 
        resources.ApplyResources(textEditStores, "textEditStores");
        textEditStores.Name = "textEditStores";
        // 
        // colStorePath
        // 
        resources.ApplyResources(colStorePath, "colStorePath");
        colStorePath.ColumnEdit = textEditStores;
        colStorePath.FieldName = "Dir";
        colStorePath.Name = "colStorePath";
        colStorePath.OptionsColumn.AllowFocus = false;
        // 
        // colStoreSignals
        // 
        resources.ApplyResources(colStoreSignals, "colStoreSignals");
        colStoreSignals.FieldName = "SignalCount";
        colStoreSignals.Name = "colStoreSignals";
        colStoreSignals.OptionsColumn.AllowFocus = false;
        // 
        // colStoreTempStorage
        // 
        colStoreTempStorage.AppearanceCell.Options.UseTextOptions = true;
        colStoreTempStorage.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(colStoreTempStorage, "colStoreTempStorage");
        colStoreTempStorage.FieldName = "TempSizeText";
        colStoreTempStorage.Name = "colStoreTempStorage";
        colStoreTempStorage.OptionsColumn.AllowFocus = false;
        // 
        // colStoreSize
        // 
        colStoreSize.AppearanceCell.Options.UseTextOptions = true;
        colStoreSize.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(colStoreSize, "colStoreSize");
        colStoreSize.ColumnEdit = textEditStores;
        colStoreSize.FieldName = "SizeText";
        colStoreSize.Name = "colStoreSize";
        colStoreSize.OptionsColumn.AllowFocus = false;
        // 
        // colStoreSpan
        // 
        colStoreSpan.AppearanceCell.Options.UseTextOptions = true;
        colStoreSpan.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(colStoreSpan, "colStoreSpan");
        colStoreSpan.ColumnEdit = textEditStores;
        colStoreSpan.FieldName = "TimeText";
        colStoreSpan.Name = "colStoreSpan";
        colStoreSpan.OptionsColumn.AllowFocus = false;
        // 
        // colStoreActive
        // 
        resources.ApplyResources(colStoreActive, "colStoreActive");
        colStoreActive.ColumnEdit = checkEditStores;
        colStoreActive.FieldName = "Active";
        colStoreActive.Name = "colStoreActive";
        colStoreActive.OptionsColumn.AllowFocus = false;
        // 
        // checkEditStores
        // 
        resources.ApplyResources(checkEditStores, "checkEditStores");
        checkEditStores.CheckStyle = CheckStyles.UserDefined;
        checkEditStores.Name = "checkEditStores";
        checkEditStores.PictureChecked = (Image)resources.GetObject("checkEditStores.PictureChecked");
        checkEditStores.PictureUnchecked = (Image)resources.GetObject("checkEditStores.PictureUnchecked");
        // 
        // colStoreDetails
        // 
        colStoreDetails.AppearanceCell.Image = Resources.hdstatbpu;
        colStoreDetails.AppearanceCell.Options.UseImage = true;
        resources.ApplyResources(colStoreDetails, "colStoreDetails");
        colStoreDetails.ColumnEdit = picEditStores;
        colStoreDetails.FieldName = "colStoreDetails";
        colStoreDetails.Name = "colStoreDetails";
        colStoreDetails.OptionsColumn.AllowFocus = false;
        colStoreDetails.OptionsColumn.AllowMove = false;
        colStoreDetails.OptionsColumn.AllowSort = DefaultBoolean.False;
        colStoreDetails.OptionsColumn.ShowCaption = false;
        colStoreDetails.UnboundType = UnboundColumnType.Object;
        // 
        // picEditStores
        // 
        picEditStores.Name = "picEditStores";
        picEditStores.ZoomAccelerationFactor = 1D;
        picEditStores.Click += viewStores_DoubleClick;
        // 
        // gbLicense
        // 
        gbLicense.Controls.Add(btnEupGrace);
        gbLicense.Controls.Add(lblEupGrace);
        gbLicense.Controls.Add(lblEupGraceValue);
        gbLicense.Controls.Add(lblEupVersionValue);
        gbLicense.Controls.Add(lblEupVersion);
        gbLicense.Controls.Add(lblEupPeriodValue);
        gbLicense.Controls.Add(lblEupPeriod);
        gbLicense.Controls.Add(lblStores);
        gbLicense.Controls.Add(lblReaders);
        gbLicense.Controls.Add(lblReadersFree);
        gbLicense.Controls.Add(lbLicenseOptions);
        gbLicense.Controls.Add(lblLicenseTime);
        gbLicense.Controls.Add(lblLicenseNr);
        gbLicense.Controls.Add(lblCustomer);
        gbLicense.Controls.Add(label3);
        gbLicense.Controls.Add(pnlProgress);
        gbLicense.Controls.Add(label11);
        gbLicense.Controls.Add(label6);
        gbLicense.Controls.Add(label4);
        gbLicense.Controls.Add(label8);
        gbLicense.Controls.Add(label7);
        gbLicense.Controls.Add(lblLicenseTimeText);
        gbLicense.Controls.Add(label5);
        resources.ApplyResources(gbLicense, "gbLicense");
        gbLicense.Name = "gbLicense";
        gbLicense.TabStop = false;
        // 
        // btnEupGrace
        // 
        resources.ApplyResources(btnEupGrace, "btnEupGrace");
        btnEupGrace.Name = "btnEupGrace";
        btnEupGrace.UseVisualStyleBackColor = true;
        btnEupGrace.Click += HandleEupGraceClicked;
        // 
        // lblEupGrace
        // 
        resources.ApplyResources(lblEupGrace, "lblEupGrace");
        lblEupGrace.Name = "lblEupGrace";
        // 
        // lblEupGraceValue
        // 
        resources.ApplyResources(lblEupGraceValue, "lblEupGraceValue");
        lblEupGraceValue.AutoEllipsis = true;
        lblEupGraceValue.BackColor = SystemColors.Control;
        lblEupGraceValue.BorderStyle = BorderStyle.FixedSingle;
        lblEupGraceValue.Name = "lblEupGraceValue";
        // 
        // lblEupVersionValue
        // 
        resources.ApplyResources(lblEupVersionValue, "lblEupVersionValue");
        lblEupVersionValue.AutoEllipsis = true;
        lblEupVersionValue.BackColor = SystemColors.Control;
        lblEupVersionValue.BorderStyle = BorderStyle.FixedSingle;
        lblEupVersionValue.Name = "lblEupVersionValue";
        // 
        // lblEupVersion
        // 
        resources.ApplyResources(lblEupVersion, "lblEupVersion");
        lblEupVersion.Name = "lblEupVersion";
        // 
        // lblEupPeriodValue
        // 
        resources.ApplyResources(lblEupPeriodValue, "lblEupPeriodValue");
        lblEupPeriodValue.AutoEllipsis = true;
        lblEupPeriodValue.BackColor = SystemColors.Control;
        lblEupPeriodValue.BorderStyle = BorderStyle.FixedSingle;
        lblEupPeriodValue.Name = "lblEupPeriodValue";
        // 
        // lblEupPeriod
        // 
        resources.ApplyResources(lblEupPeriod, "lblEupPeriod");
        lblEupPeriod.Name = "lblEupPeriod";
        // 
        // lblStores
        // 
        resources.ApplyResources(lblStores, "lblStores");
        lblStores.AutoEllipsis = true;
        lblStores.BackColor = SystemColors.Control;
        lblStores.BorderStyle = BorderStyle.FixedSingle;
        lblStores.Name = "lblStores";
        lblStores.Paint += HandleDemoLabelPaint;
        // 
        // lblReaders
        // 
        resources.ApplyResources(lblReaders, "lblReaders");
        lblReaders.AutoEllipsis = true;
        lblReaders.BackColor = SystemColors.Control;
        lblReaders.BorderStyle = BorderStyle.FixedSingle;
        lblReaders.Name = "lblReaders";
        lblReaders.Paint += HandleDemoLabelPaint;
        // 
        // lblReadersFree
        // 
        resources.ApplyResources(lblReadersFree, "lblReadersFree");
        lblReadersFree.AutoEllipsis = true;
        lblReadersFree.BackColor = SystemColors.Control;
        lblReadersFree.BorderStyle = BorderStyle.FixedSingle;
        lblReadersFree.Name = "lblReadersFree";
        // 
        // lbLicenseOptions
        // 
        lbLicenseOptions.BackColor = SystemColors.Control;
        lbLicenseOptions.BorderStyle = BorderStyle.FixedSingle;
        lbLicenseOptions.DrawMode = DrawMode.OwnerDrawFixed;
        resources.ApplyResources(lbLicenseOptions, "lbLicenseOptions");
        lbLicenseOptions.Name = "lbLicenseOptions";
        lbLicenseOptions.SelectionMode = SelectionMode.None;
        lbLicenseOptions.Sorted = true;
        lbLicenseOptions.DrawItem += lbLicenseOptions_DrawItem;
        // 
        // lblLicenseTime
        // 
        lblLicenseTime.AutoEllipsis = true;
        lblLicenseTime.BackColor = SystemColors.Control;
        lblLicenseTime.BorderStyle = BorderStyle.FixedSingle;
        resources.ApplyResources(lblLicenseTime, "lblLicenseTime");
        lblLicenseTime.Name = "lblLicenseTime";
        // 
        // lblLicenseNr
        // 
        lblLicenseNr.AutoEllipsis = true;
        lblLicenseNr.BackColor = SystemColors.Control;
        lblLicenseNr.BorderStyle = BorderStyle.FixedSingle;
        resources.ApplyResources(lblLicenseNr, "lblLicenseNr");
        lblLicenseNr.Name = "lblLicenseNr";
        // 
        // lblCustomer
        // 
        lblCustomer.AutoEllipsis = true;
        lblCustomer.BackColor = SystemColors.Control;
        lblCustomer.BorderStyle = BorderStyle.FixedSingle;
        resources.ApplyResources(lblCustomer, "lblCustomer");
        lblCustomer.Name = "lblCustomer";
        // 
        // label3
        // 
        resources.ApplyResources(label3, "label3");
        label3.Name = "label3";
        // 
        // pnlProgress
        // 
        resources.ApplyResources(pnlProgress, "pnlProgress");
        pnlProgress.Name = "pnlProgress";
        // 
        // label11
        // 
        resources.ApplyResources(label11, "label11");
        label11.Name = "label11";
        // 
        // label6
        // 
        resources.ApplyResources(label6, "label6");
        label6.Name = "label6";
        // 
        // label4
        // 
        resources.ApplyResources(label4, "label4");
        label4.Name = "label4";
        // 
        // label8
        // 
        resources.ApplyResources(label8, "label8");
        label8.Name = "label8";
        // 
        // label7
        // 
        resources.ApplyResources(label7, "label7");
        label7.Name = "label7";
        // 
        // lblLicenseTimeText
        // 
        resources.ApplyResources(lblLicenseTimeText, "lblLicenseTimeText");
        lblLicenseTimeText.Name = "lblLicenseTimeText";
        // 
        // label5
        // 
        resources.ApplyResources(label5, "label5");
        label5.Name = "label5";
        // 
        // groupService
        // 
        groupService.Controls.Add(lblPort);
        groupService.Controls.Add(btnChangePort);
        groupService.Controls.Add(btnRestart);
        groupService.Controls.Add(btnStop);
        groupService.Controls.Add(btnStart);
        groupService.Controls.Add(lblServiceStatus);
        groupService.Controls.Add(label2);
        groupService.Controls.Add(checkAutoStart);
        groupService.Controls.Add(label1);
        resources.ApplyResources(groupService, "groupService");
        groupService.Name = "groupService";
        groupService.TabStop = false;
        // 
        // lblPort
        // 
        lblPort.AutoEllipsis = true;
        lblPort.BackColor = SystemColors.Control;
        lblPort.BorderStyle = BorderStyle.FixedSingle;
        resources.ApplyResources(lblPort, "lblPort");
        lblPort.Name = "lblPort";
        // 
        // lblServiceStatus
        // 
        lblServiceStatus.BackColor = Color.Red;
        lblServiceStatus.BorderStyle = BorderStyle.FixedSingle;
        resources.ApplyResources(lblServiceStatus, "lblServiceStatus");
        lblServiceStatus.Name = "lblServiceStatus";
        // 
        // label2
        // 
        resources.ApplyResources(label2, "label2");
        label2.Name = "label2";
        // 
        // label1
        // 
        resources.ApplyResources(label1, "label1");
        label1.Name = "label1";
        // 
        // toolStrip1
        // 
        resources.ApplyResources(toolStrip1, "toolStrip1");
        toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
        toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripSeparator4, btnConfig, toolStripSeparator5, btnSaveProject, toolStripSeparator1, btnLoadProject, toolStripSeparator6, btnSupport, toolStripSeparator2, btnTest });
        toolStrip1.Name = "toolStrip1";
        // 
        // toolStripSeparator4
        // 
        toolStripSeparator4.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
        toolStripSeparator4.Name = "toolStripSeparator4";
        resources.ApplyResources(toolStripSeparator4, "toolStripSeparator4");
        // 
        // btnConfig
        // 
        resources.ApplyResources(btnConfig, "btnConfig");
        btnConfig.Name = "btnConfig";
        btnConfig.Click += HandleConfigClicked;
        // 
        // toolStripSeparator5
        // 
        toolStripSeparator5.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        toolStripSeparator5.Name = "toolStripSeparator5";
        resources.ApplyResources(toolStripSeparator5, "toolStripSeparator5");
        // 
        // btnSaveProject
        // 
        btnSaveProject.Image = Resources.hdstatbqh;
        resources.ApplyResources(btnSaveProject, "btnSaveProject");
        btnSaveProject.Name = "btnSaveProject";
        btnSaveProject.Click += HandleSaveConfiguration;
        // 
        // toolStripSeparator1
        // 
        toolStripSeparator1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        toolStripSeparator1.Name = "toolStripSeparator1";
        resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
        // 
        // btnLoadProject
        // 
        btnLoadProject.Image = Resources.hdstatbpo;
        resources.ApplyResources(btnLoadProject, "btnLoadProject");
        btnLoadProject.Name = "btnLoadProject";
        btnLoadProject.Click += HandleOpenConfiguration;
        // 
        // toolStripSeparator6
        // 
        toolStripSeparator6.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        toolStripSeparator6.Name = "toolStripSeparator6";
        resources.ApplyResources(toolStripSeparator6, "toolStripSeparator6");
        // 
        // btnSupport
        // 
        btnSupport.Image = Resources.hdstatbps;
        resources.ApplyResources(btnSupport, "btnSupport");
        btnSupport.Name = "btnSupport";
        btnSupport.Click += HandleSupportClicked;
        // 
        // toolStripSeparator2
        // 
        toolStripSeparator2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        toolStripSeparator2.Name = "toolStripSeparator2";
        resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");
        // 
        // btnTest
        // 
        resources.ApplyResources(btnTest, "btnTest");
        btnTest.Name = "btnTest";
        btnTest.Click += BtnTest_Click;
        // 
        // pageConnections
        // 
        pageConnections.Controls.Add(tableLayout);
        pageConnections.Image = (Image)resources.GetObject("pageConnections.Image");
        pageConnections.InactiveBackColor = Color.Empty;
        pageConnections.InactiveTextBackColor = Color.Empty;
        pageConnections.InactiveTextColor = Color.Empty;
        resources.ApplyResources(pageConnections, "pageConnections");
        pageConnections.Name = "pageConnections";
        pageConnections.SelectBackColor = Color.Empty;
        pageConnections.Selected = false;
        pageConnections.SelectTextBackColor = Color.Empty;
        pageConnections.SelectTextColor = Color.Empty;
        // 
        // tableLayout
        // 
        resources.ApplyResources(tableLayout, "tableLayout");
        tableLayout.Controls.Add(groupWrite, 0, 1);
        tableLayout.Controls.Add(groupRead, 0, 0);
        tableLayout.Name = "tableLayout";
        // 
        // groupWrite
        // 
        groupWrite.Controls.Add(gridWrite);
        resources.ApplyResources(groupWrite, "groupWrite");
        groupWrite.Name = "groupWrite";
        groupWrite.TabStop = false;
        // 
        // groupRead
        // 
        groupRead.Controls.Add(gridRead);
        resources.ApplyResources(groupRead, "groupRead");
        groupRead.Name = "groupRead";
        groupRead.TabStop = false;
        // 
        // pageBackup
        // 
        pageBackup.Controls.Add(ctrlBackup);
        pageBackup.Image = (Image)resources.GetObject("pageBackup.Image");
        pageBackup.InactiveBackColor = Color.Empty;
        pageBackup.InactiveTextBackColor = Color.Empty;
        pageBackup.InactiveTextColor = Color.Empty;
        resources.ApplyResources(pageBackup, "pageBackup");
        pageBackup.Name = "pageBackup";
        pageBackup.SelectBackColor = Color.Empty;
        pageBackup.Selected = false;
        pageBackup.SelectTextBackColor = Color.Empty;
        pageBackup.SelectTextColor = Color.Empty;
        // 
        // ctrlBackup
        // 
        resources.ApplyResources(ctrlBackup, "ctrlBackup");
        ctrlBackup.Name = "ctrlBackup";
        // 
        // pageImport
        // 
        pageImport.Controls.Add(ctrlImport);
        pageImport.Image = (Image)resources.GetObject("pageImport.Image");
        pageImport.InactiveBackColor = Color.Empty;
        pageImport.InactiveTextBackColor = Color.Empty;
        pageImport.InactiveTextColor = Color.Empty;
        resources.ApplyResources(pageImport, "pageImport");
        pageImport.Name = "pageImport";
        pageImport.SelectBackColor = Color.Empty;
        pageImport.Selected = false;
        pageImport.SelectTextBackColor = Color.Empty;
        pageImport.SelectTextColor = Color.Empty;
        // 
        // ctrlImport
        // 
        resources.ApplyResources(ctrlImport, "ctrlImport");
        ctrlImport.Name = "ctrlImport";
        // 
        // pageSnmp
        // 
        pageSnmp.Controls.Add(ctrlSnmp);
        pageSnmp.Image = Resources.hdstatbql;
        pageSnmp.InactiveBackColor = Color.Empty;
        pageSnmp.InactiveTextBackColor = Color.Empty;
        pageSnmp.InactiveTextColor = Color.Empty;
        resources.ApplyResources(pageSnmp, "pageSnmp");
        pageSnmp.Name = "pageSnmp";
        pageSnmp.SelectBackColor = Color.Empty;
        pageSnmp.Selected = false;
        pageSnmp.SelectTextBackColor = Color.Empty;
        pageSnmp.SelectTextColor = Color.Empty;
        // 
        // ctrlSnmp
        // 
        resources.ApplyResources(ctrlSnmp, "ctrlSnmp");
        ctrlSnmp.Name = "ctrlSnmp";
        // 
        // pageHdApi
        // 
        pageHdApi.Controls.Add(ctrlHdApi);
        pageHdApi.Image = Resources.hdstatboi;
        pageHdApi.InactiveBackColor = Color.Empty;
        pageHdApi.InactiveTextBackColor = Color.Empty;
        pageHdApi.InactiveTextColor = Color.Empty;
        resources.ApplyResources(pageHdApi, "pageHdApi");
        pageHdApi.Name = "pageHdApi";
        pageHdApi.SelectBackColor = Color.Empty;
        pageHdApi.Selected = false;
        pageHdApi.SelectTextBackColor = Color.Empty;
        pageHdApi.SelectTextColor = Color.Empty;
        // 
        // ctrlHdApi
        // 
        resources.ApplyResources(ctrlHdApi, "ctrlHdApi");
        ctrlHdApi.Name = "ctrlHdApi";
        // 
        // pageUsers
        // 
        pageUsers.InactiveBackColor = Color.Empty;
        pageUsers.InactiveTextBackColor = Color.Empty;
        pageUsers.InactiveTextColor = Color.Empty;
        resources.ApplyResources(pageUsers, "pageUsers");
        pageUsers.Name = "pageUsers";
        pageUsers.SelectBackColor = Color.Empty;
        pageUsers.Selected = false;
        pageUsers.SelectTextBackColor = Color.Empty;
        pageUsers.SelectTextColor = Color.Empty;
        // 
        // pageLog
        // 
        pageLog.Controls.Add(gridLog);
        pageLog.Controls.Add(toolStrip2);
        pageLog.Image = (Image)resources.GetObject("pageLog.Image");
        pageLog.InactiveBackColor = Color.Empty;
        pageLog.InactiveTextBackColor = Color.Empty;
        pageLog.InactiveTextColor = Color.Empty;
        resources.ApplyResources(pageLog, "pageLog");
        pageLog.Name = "pageLog";
        pageLog.SelectBackColor = Color.Empty;
        pageLog.Selected = false;
        pageLog.SelectTextBackColor = Color.Empty;
        pageLog.SelectTextColor = Color.Empty;
        // 
        // gridLog
        // 
        resources.ApplyResources(gridLog, "gridLog");
        gridLog.MainView = viewLog;
        gridLog.Name = "gridLog";
        gridLog.RepositoryItems.AddRange(new RepositoryItem[] { stampEditLog, memoEditLog });
        gridLog.ViewCollection.AddRange(new BaseView[] { viewLog });
        // 
        // viewLog
        // 
        viewLog.BorderStyle = BorderStyles.NoBorder;
        viewLog.Columns.AddRange(new GridColumn[] { colLogLevel, colLogStamp, colLogMessage });
        viewLog.GridControl = gridLog;
        viewLog.Name = "viewLog";
        viewLog.OptionsBehavior.AutoPopulateColumns = false;
        viewLog.OptionsBehavior.AutoSelectAllInEditor = false;
        viewLog.OptionsBehavior.AutoUpdateTotalSummary = false;
        viewLog.OptionsBehavior.Editable = false;
        viewLog.OptionsBehavior.SmartVertScrollBar = false;
        viewLog.OptionsCustomization.AllowColumnMoving = false;
        viewLog.OptionsCustomization.AllowFilter = false;
        viewLog.OptionsCustomization.AllowGroup = false;
        viewLog.OptionsDetail.AllowZoomDetail = false;
        viewLog.OptionsDetail.EnableMasterViewMode = false;
        viewLog.OptionsDetail.ShowDetailTabs = false;
        viewLog.OptionsDetail.SmartDetailExpand = false;
        viewLog.OptionsFilter.AllowColumnMRUFilterList = false;
        viewLog.OptionsFilter.AllowFilterEditor = false;
        viewLog.OptionsFilter.AllowMRUFilterList = false;
        viewLog.OptionsMenu.EnableColumnMenu = false;
        viewLog.OptionsMenu.EnableFooterMenu = false;
        viewLog.OptionsMenu.EnableGroupPanelMenu = false;
        viewLog.OptionsSelection.EnableAppearanceFocusedCell = false;
        viewLog.OptionsSelection.UseIndicatorForSelection = false;
        viewLog.OptionsView.RowAutoHeight = true;
        viewLog.OptionsView.ShowDetailButtons = false;
        viewLog.OptionsView.ShowGroupPanel = false;
        viewLog.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
        viewLog.OptionsView.ShowIndicator = false;
        viewLog.OptionsView.ShowPreviewRowLines = DefaultBoolean.False;
        viewLog.OptionsView.ShowVerticalLines = DefaultBoolean.False;
        viewLog.SortInfo.AddRange(new GridColumnSortInfo[] {
            new GridColumnSortInfo(colLogStamp, ColumnSortOrder.Descending)});
        viewLog.CustomDrawCell += viewLog_CustomDrawCell;
        // 
        // colLogLevel
        // 
        resources.ApplyResources(colLogLevel, "colLogLevel");
        colLogLevel.FieldName = "Level";
        colLogLevel.Name = "colLogLevel";
        colLogLevel.OptionsColumn.AllowFocus = false;
        // 
        // colLogStamp
        // 
        colLogStamp.AppearanceCell.Options.UseTextOptions = true;
        colLogStamp.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
        colLogStamp.AppearanceCell.TextOptions.VAlignment = VertAlignment.Top;
        resources.ApplyResources(colLogStamp, "colLogStamp");
        colLogStamp.ColumnEdit = stampEditLog;
        colLogStamp.FieldName = "Stamp";
        colLogStamp.Name = "colLogStamp";
        colLogStamp.OptionsColumn.AllowFocus = false;
        // 
        // stampEditLog
        // 
        stampEditLog.DisplayFormat.FormatString = "G";
        stampEditLog.DisplayFormat.FormatType = FormatType.Custom;
        stampEditLog.Name = "stampEditLog";
        // 
        // colLogMessage
        // 
        resources.ApplyResources(colLogMessage, "colLogMessage");
        colLogMessage.ColumnEdit = memoEditLog;
        colLogMessage.FieldName = "Message";
        colLogMessage.Name = "colLogMessage";
        colLogMessage.OptionsColumn.AllowFocus = false;
        // 
        // memoEditLog
        // 
        memoEditLog.Name = "memoEditLog";
        memoEditLog.ScrollBars = ScrollBars.None;
        // 
        // toolStrip2
        // 
        resources.ApplyResources(toolStrip2, "toolStrip2");
        toolStrip2.GripStyle = ToolStripGripStyle.Hidden;
        toolStrip2.Items.AddRange(new ToolStripItem[] { toolStripSeparator3, btnOpenLogFile, toolStripSeparator7, btnOpenLogDir, toolStripSeparator8 });
        toolStrip2.Name = "toolStrip2";
        // 
        // toolStripSeparator3
        // 
        toolStripSeparator3.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
        toolStripSeparator3.Name = "toolStripSeparator3";
        resources.ApplyResources(toolStripSeparator3, "toolStripSeparator3");
        // 
        // btnOpenLogFile
        // 
        btnOpenLogFile.Image = Resources.hdstatbpj;
        resources.ApplyResources(btnOpenLogFile, "btnOpenLogFile");
        btnOpenLogFile.Name = "btnOpenLogFile";
        btnOpenLogFile.Click += HandleShowLogFileClicked;
        // 
        // toolStripSeparator7
        // 
        toolStripSeparator7.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        toolStripSeparator7.Name = "toolStripSeparator7";
        resources.ApplyResources(toolStripSeparator7, "toolStripSeparator7");
        // 
        // btnOpenLogDir
        // 
        btnOpenLogDir.Image = Resources.hdstatbpo;
        resources.ApplyResources(btnOpenLogDir, "btnOpenLogDir");
        btnOpenLogDir.Name = "btnOpenLogDir";
        btnOpenLogDir.Click += HandleShowLogDirClicked;
        // 
        // toolStripSeparator8
        // 
        toolStripSeparator8.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        toolStripSeparator8.Name = "toolStripSeparator8";
        resources.ApplyResources(toolStripSeparator8, "toolStripSeparator8");
        // 
        // timerStatus
        // 
        timerStatus.Interval = 5000;
        timerStatus.Tick += TimerStatusCleanup_Tick;
        // 
        // timerRefresh
        // 
        timerRefresh.Enabled = true;
        timerRefresh.Interval = 2000;
        timerRefresh.Tick += HandleCheckRefresh;
        // 
        // layoutControl1
        // 
        layoutControl1.AllowCustomization = false;
        layoutControl1.Controls.Add(tabControl);
        resources.ApplyResources(layoutControl1, "layoutControl1");
        layoutControl1.Name = "layoutControl1";
        layoutControl1.Root = layoutControlGroup1;
        // 
        // layoutControlGroup1
        // 
        layoutControlGroup1.CaptionImage = Resources.hdstatair;
        layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
        layoutControlGroup1.GroupBordersVisible = false;
        layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { layoutControlItem3 });
        layoutControlGroup1.Location = new Point(0, 0);
        layoutControlGroup1.Name = "layoutControlGroup1";
        layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
        layoutControlGroup1.Size = new Size(884, 714);
        layoutControlGroup1.TextVisible = false;
        // 
        // layoutControlItem3
        // 
        layoutControlItem3.Control = tabControl;
        layoutControlItem3.Location = new Point(0, 0);
        layoutControlItem3.Name = "layoutControlItem3";
        layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 2);
        layoutControlItem3.Size = new Size(884, 714);
        layoutControlItem3.TextSize = new Size(0, 0);
        layoutControlItem3.TextVisible = false;
        // 
        // FormStatus
        // 
        resources.ApplyResources(this, "$this");
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(layoutControl1);
        Controls.Add(statusStrip);
        Name = "FormStatus";
        ShowInTaskbar = false;
        SizeGripStyle = SizeGripStyle.Hide;
        ((ISupportInitialize)gridWrite).EndInit();
        ((ISupportInitialize)viewWrite).EndInit();
        ((ISupportInitialize)textEditWrite).EndInit();
        ((ISupportInitialize)timeEditWrite).EndInit();
        ((ISupportInitialize)spinEditWrite).EndInit();
        ((ISupportInitialize)checkEditWrite).EndInit();
        ((ISupportInitialize)gridRead).EndInit();
        ((ISupportInitialize)viewRead).EndInit();
        ((ISupportInitialize)textEditRead).EndInit();
        ((ISupportInitialize)timeEditRead).EndInit();
        statusStrip.ResumeLayout(false);
        statusStrip.PerformLayout();
        tabControl.ResumeLayout(false);
        pageGeneral.ResumeLayout(false);
        groupStore.ResumeLayout(false);
        ((ISupportInitialize)gridStores).EndInit();
        ((ISupportInitialize)viewStores).EndInit();
        ((ISupportInitialize)textEditStores).EndInit();
        ((ISupportInitialize)checkEditStores).EndInit();
        ((ISupportInitialize)picEditStores).EndInit();
        gbLicense.ResumeLayout(false);
        gbLicense.PerformLayout();
        groupService.ResumeLayout(false);
        groupService.PerformLayout();
        toolStrip1.ResumeLayout(false);
        toolStrip1.PerformLayout();
        pageConnections.ResumeLayout(false);
        tableLayout.ResumeLayout(false);
        groupWrite.ResumeLayout(false);
        groupRead.ResumeLayout(false);
        pageBackup.ResumeLayout(false);
        pageImport.ResumeLayout(false);
        pageSnmp.ResumeLayout(false);
        pageHdApi.ResumeLayout(false);
        pageLog.ResumeLayout(false);
        ((ISupportInitialize)gridLog).EndInit();
        ((ISupportInitialize)viewLog).EndInit();
        ((ISupportInitialize)stampEditLog).EndInit();
        ((ISupportInitialize)memoEditLog).EndInit();
        toolStrip2.ResumeLayout(false);
        toolStrip2.PerformLayout();
        ((ISupportInitialize)layoutControl1).EndInit();
        layoutControl1.ResumeLayout(false);
        ((ISupportInitialize)layoutControlGroup1).EndInit();
        ((ISupportInitialize)layoutControlItem3).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
    #endregion
}
