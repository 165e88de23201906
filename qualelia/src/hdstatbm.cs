/*
 * A tabbed Windows Forms window that shows server state, with one page per area, each hosting its
 * own child control. It subscribes to events from the proxy behind hdstatan and the object behind
 * hdstatao, and moves each event onto the UI thread with BeginInvoke. Most events refresh a page
 * only when that page is selected. The connection status sets the icon and title and decides which
 * child controls are cleared or reloaded. A 2-second poll timer refreshes the selected page while
 * online, and the form also handles click-through activation and per-page help topics.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using qualelia.HD.Client;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.HD.Common.Status;
using qualelia.Icons.Gui;
using All = qualelia.Icons.Gui.All;
using Standard = qualelia.Icons.Gui.Standard;
using qualelia.Logging;
using qualelia.User.Forms;
using qualelia.Utilities;
using hdStat.Build.Package;
using qualelia.HD.Status;
using Properties = qualelia.HD.Status.Properties;
using TabControl = Crownwood.DotNetMagic.Controls.TabControl;
using TabPage = Crownwood.DotNetMagic.Controls.TabPage;

// ReSharper disable once CheckNamespace
internal class hdstatbm : Form
{
    /// <summary>
    /// Created before InitializeComponent because the constructor later takes the users page image
    /// and the status-bar user icons from it by index.
    /// </summary>
    private readonly UserImageList userImages;
    /// <summary>
    /// Built in code rather than in InitializeComponent, so any use before the constructor assigns
    /// it would see null.
    /// </summary>
    private readonly ServerCertificatesGrid certificatesControl;
    /// <summary>
    /// Counts poll ticks from 0 to 99 and wraps, so PollTimerTick can run slower work on every
    /// fourth tick.
    /// </summary>
    private int pollCounter;
    private const int WM_MOUSEACTIVATE = 6; // http://msdn.microsoft.com/en-us/library/06eb5738.aspx
    private const int MouseActivateParam = 2;
    /// <summary>
    /// Set in WndProc when a click activates the window, and consumed and cleared in OnActivated.
    /// </summary>
    private bool clickThroughPending;
    /// <summary>
    /// Maps each tab page to its default help topic; HelpTopic prefers a topic published by a
    /// control on the page.
    /// </summary>
    private readonly Dictionary<Control, string> helpTopics;

    private System.ComponentModel.IContainer components;
    private ToolTip toolTip;
    private StatusStrip statusStrip;
    private TabControl tabControl;
    private TabPage pageGeneral;
    private TabPage pageConnections;
    private TabPage pageLog;
    private ToolStripStatusLabel statusLabel;
    private Timer statusTimer;
    private Timer pollTimer;
    private TabPage pageBackup;
    private hdstats ctrlBackup;
    private TabPage pageImport;
    private hdstatx ctrlImport;
    private TabPage pageSnmp;
    private hdstatag ctrlSnmp;
    private hdstatad ctrlUsers;
    private LayoutControl layoutControl1;
    private LayoutControlGroup layoutControlGroup1;
    private LayoutControlItem layoutControlItem3;
    private TabPage pageHdApi;
    private ControlHdApi ctrlHdApi;
    private TabPage pageUsers;
    private ToolStripStatusLabel btStatusUser;
    private TabPage pageEmail;
    private ControlEmail ctrlEmail;
    private TabPage pageOpc;
    private ControlOpc ctrlOpcUa;
    private TabPage pageCertificates;
    private hdstatae ctrlLog;
    private hdstatv ctrlConnections;
    private ControlGeneral ctrlGeneral;

    //constructor
    public hdstatbm()
    {
        // Must run before the users page image is taken from it further down.
        userImages = new UserImageList();

        InitializeComponent();
        
        // Runs after InitializeComponent because it assigns images to pages that
        // InitializeComponent creates.
        InitializeImages();

        hdcfdb.hdcfa();
        
        Icon = hdstatcf.akp;

        // The users page gets its control here instead of in InitializeComponent, so
        // TabSelectionChanged and RefreshTab can call it only after this line.
        ctrlUsers = new hdstatad();
        pageUsers.Control = ctrlUsers;
        pageUsers.Image = userImages.ImageList.Images[16];

        ctrlGeneral.hdstatb += this.OnStoreInfoRequested;
        ctrlGeneral.hdstata += this.OnProxyChanged;
        ctrlBackup.hdstata += this.OnBackupInfoRequested;

        // Shows the current user once and then follows later changes; UpdateUserStatus marshals
        // itself onto the UI thread.
        UpdateUserStatus();
        hdstatcf.hdstatag.CurrentUserChanged += this.UpdateUserStatus;

        certificatesControl = new ServerCertificatesGrid {Dock = DockStyle.Fill};
        pageCertificates.Controls.Add(certificatesControl);

        helpTopics = new Dictionary<Control, string>
        {
            { pageGeneral, "HdSv_HDManager_General_settings" },
            { pageConnections, "HdSv_HDManager_Current_connections" },
            { pageBackup, "HdSv_HDManager_Backup" },
            { pageImport, "HdSv_DatFileImport" },
            { pageEmail, "HdSv_EMail" },
            { pageSnmp, "HdSv_HDManager_SNMP" },
            { pageHdApi, "HdSv_Manager_HD_API" },
            { pageOpc, "HdSv_OPCUA_General" },
            { pageUsers, "HdSv_User_management" },
            { pageCertificates, "HdSv_Certificates" },
            { pageLog, "HdSv_HD-Server_Log_files" },
        };

        ctrlOpcUa.hdcfac += this.OnHelpRequested;
        ctrlBackup.hdcfac += OnHelpRequested;
        // Sets the help topic for the page that is selected at construction.
        UpdateHelpTopic();
    }

    private void InitializeImages()
    {
        pageGeneral.Image = All.Images.SettingsGearsGray(16);
        pageLog.Image = All.Images.Report(16);
        pageImport.Image = Standard.Images.Import(16);
        pageSnmp.Image = All.Images.Snmp(16);
        pageBackup.Image = All.Images.Database(16);
        pageConnections.Image = All.Images.ServerHd(16);
        layoutControlGroup1.CaptionImageOptions.Image = All.Images.UserPersonSingle(16);
        pageOpc.Image = All.Images.Opcua(16);
        pageCertificates.Image = All.Images.Certificate(16);
        pageEmail.Image = All.Images.Mail(16);
        pageHdApi.Image = Properties.Resources.hdstatft;
    }

    /// <summary>
    /// Handlers are wired before the first status is read, so a status change that arrives right
    /// after the read still reaches the form.
    /// </summary>
    protected override void OnLoad(EventArgs a)
    {
        UpdateProxyHandlers(true);

        var b = HdConnectionStatus.Error;
        // The status is queried only when hdstatd() is true, and it is otherwise treated as Error,
        // which gives the error icon and title.
        if (((hdstatn)hdstatan).hdstatd())
        {
            b = hdstatan.hdstatb();
        }

        UpdateConnectionStatus(b);
        pageGeneral.Selected = true;

        base.OnLoad(a);
    }

    /// <summary>
    /// Posts the user refresh with BeginInvoke, so RefreshUsers runs later on the UI thread and
    /// only if the users page was selected when this was called.
    /// </summary>
    public void hdstatb()
    {
        if (tabControl.SelectedTab == pageUsers)
        {
            BeginInvoke(new MethodInvoker(this.RefreshUsers));
        }
    }

    /// <summary>
    /// Unlike hdstatb, acts right away on the calling thread when the users page is selected.
    /// </summary>
    public void hdstatc()
    {
        if (tabControl.SelectedTab == pageUsers)
        {
            ctrlUsers.hdstatb();
        }
    }

    protected override void OnClosed(EventArgs a)
    {
        // Passes this form as sender to the import control before the proxy handlers are removed.
        ctrlImport.hdstatc(this, EventArgs.Empty);

        UpdateProxyHandlers(false);

        base.OnClosed(a);
    }
    
    protected override void Dispose(bool a)
    {
        if (a)
        {
            // The container disposes the tool tip and both timers, which were created with it in
            // InitializeComponent.
            components?.Dispose();
            components = null;
        }
        base.Dispose(a);
    }

    /// <summary>
    /// true subscribes the form and its child controls to the proxy events, and false removes the
    /// same handlers. Removal works because delegates built from the same method and target compare
    /// equal. An exception is logged and not rethrown, so the hdstatan setter continues after a
    /// failure. When subscribing, the hdstatao events are skipped if hdstatao is null.
    /// </summary>
    private void UpdateProxyHandlers(bool a)
    {
        try
        {
            if (a)
            {
                // hook HD Proxy event, when connection status changes
                ((hdstatn)hdstatan).hdstata += this.OnConnectionStatusChanged;
                // hook status messages
                hdstatan.StatusMessageEvent += this.OnStatusMessage;
                // heartbeat
                hdstatan.UpdateLicenseEvent += this.OnHeartbeat;
                // hook event, when user connected/disconnected
                hdstatan.UpdateReadersEvent += this.OnUserConnectionChanged; 
                // hook backup changed event
                hdstatan.UpdateWritersEvent += this.OnBackupChanged; 
                // configuration changed event
                hdstatan.hdstata += this.OnConfigurationChanged;
                hdstatan.UpdateLogEvent += this.OnDataClientChanged;
                hdstatan.hdstatj += ctrlBackup.hdstatq;
                hdstatan.hdstati += ctrlBackup.hdstatr;
                hdstatan.hdstatk += ctrlBackup.jx;
                hdstatan.arc += ctrlBackup.hdstatz;
                hdstatan.hdstatn += ctrlBackup.hdstataa;
                hdstatan.hdstato += ctrlBackup.hdstataf;
                hdstatan.AttachMessageEvent += ctrlBackup.hdstatag;
                hdstatan.hdstatq += ctrlBackup.hdstataz;
                hdstatan.hdstatr += ctrlBackup.hdstatba;

                // hd api events
                if (hdstatao != null)
                {
                    hdstatao.hdstatc += ctrlSnmp.hdstatb;
                    hdstatao.hdstatd += ctrlHdApi.UpdateStatus;
                    hdstatao.UpdateOpcGeneralEvent += ctrlOpcUa.OnGetState;
                    hdstatao.UpdateOpcLogEvent += ctrlOpcUa.OnGetLogs;
                    hdstatao.hdstate += ctrlOpcUa.OnGetComponents;
                    hdstatao.hdstatf += ctrlOpcUa.OnGetAddressSpace;   
                    hdstatao.UpdateCertificatesEvent += certificatesControl.Reload;
                }
            }
            else
            {
                // cleanup existing proxy (if any)
                ((hdstatn)hdstatan).hdstata -= this.OnConnectionStatusChanged;
                hdstatan.StatusMessageEvent -= this.OnStatusMessage;
                hdstatan.UpdateLicenseEvent -= this.OnHeartbeat;
                hdstatan.UpdateReadersEvent -= this.OnUserConnectionChanged;
                hdstatan.UpdateWritersEvent -= this.OnBackupChanged;
                hdstatan.hdstata -= this.OnConfigurationChanged;
                hdstatan.UpdateLogEvent -= this.OnDataClientChanged;
                hdstatan.hdstatj -= ctrlBackup.hdstatq;
                hdstatan.hdstati -= ctrlBackup.hdstatr;
                hdstatan.hdstatk -= ctrlBackup.jx;
                hdstatan.arc -= ctrlBackup.hdstatz;
                hdstatan.hdstatn -= ctrlBackup.hdstataa;
                hdstatan.hdstato -= ctrlBackup.hdstataf;
                hdstatan.AttachMessageEvent -= ctrlBackup.hdstatag;
                hdstatan.hdstatq -= ctrlBackup.hdstataz;
                hdstatan.hdstatr -= ctrlBackup.hdstatba;

                // hd api events
                hdstatao.hdstatc -= ctrlSnmp.hdstatb;
                hdstatao.hdstatd -= ctrlHdApi.UpdateStatus;
                hdstatao.UpdateOpcGeneralEvent -= ctrlOpcUa.OnGetState;
                hdstatao.UpdateOpcLogEvent -= ctrlOpcUa.OnGetLogs;
                hdstatao.hdstate -= ctrlOpcUa.OnGetComponents;
                hdstatao.hdstatf -= ctrlOpcUa.OnGetAddressSpace;   
                hdstatao.UpdateCertificatesEvent -= certificatesControl.Reload;
            }
        }
        catch (Exception a1)
        {
            qualeliaLogger.Log(string.Format("Failed to update the proxy handlers: {0}", a1));
        }
    }

    /// <summary>
    /// The proxy is stored in hdstatcf.hdstatag and not in the form. Setting it removes the
    /// handlers from the old proxy before the swap and adds them to the new one afterward, so the
    /// replaced proxy stops calling into this form.
    /// </summary>
    public hdstatm hdstatan
    {
        get { return hdstatcf.hdstatag.hdstatai; }
        set
        {
            UpdateProxyHandlers(false);
            hdstatcf.hdstatag.hdstatai = value;
            UpdateProxyHandlers(true);    
        }
    }

    /// <summary>
    /// Unlike hdstatan, setting this does not rewire handlers. A replacement keeps the handlers
    /// attached to the old object until the next UpdateProxyHandlers call.
    /// </summary>
    public static hdstatby hdstatao
    {
        get { return hdstatcf.hdstatag.hdstataj; }
        set { hdstatcf.hdstatag.hdstataj = value; }
    }

    /// <summary>
    /// Every page is first put into a cleared state, and only Online reloads the child controls, so
    /// Offline and NoReadWrite leave them cleared. For Offline the title becomes hdstatfq + " v" +
    /// version + " - " + hdstatcz. Any non-Error status also fetches hdstatc() for the general page
    /// and refreshes the log. The selected tab is refreshed last in every case.
    /// </summary>
    private void UpdateConnectionStatus(HdConnectionStatus a)
    {
        ctrlGeneral.hdstatbs = null;
        ctrlGeneral.hdstate();
        ctrlConnections.hdstatk();
        ctrlBackup.hdstatb();
        ctrlSnmp.hdstata();
        ctrlHdApi.ClearStatus();
        ctrlOpcUa.OnPageLeave();
        certificatesControl.Disable();

        var b = Properties.Resources.hdstatfq + " v" + HdVersion.GetVersion();
        if (a == HdConnectionStatus.Error)
        {
            Icon = hdstatcf.akq;
            Text = b + " - " + Properties.Resources.hdstatcy;
        }
        else
        {
            // Only statuses other than Error reach this call, so the proxy is not queried when the
            // connection is in error.
            ctrlGeneral.hdstatbs = hdstatan.hdstatc();

            if (a == HdConnectionStatus.Offline)
            {
                Icon = hdstatcf.akp;
                Text = b + " - " + Properties.Resources.hdstatcz;
            }
            else if (a == HdConnectionStatus.NoReadWrite)
            {
                Icon = hdstatcf.ako;
                Text = b;
            }
            else if (a == HdConnectionStatus.Online)
            {
                Icon = hdstatcf.ako;
                Text = b;
                ctrlConnections.hdstatl();
                ctrlBackup.hdstatc();
                ctrlSnmp.hdstatb();
                ctrlHdApi.UpdateStatus();
                ctrlOpcUa.OnPageEnter(tabControl.SelectedTab);
                certificatesControl.Reload();
            }

            ctrlLog.hdstatb();
        }

        RefreshTab(tabControl.SelectedTab);
    }

    /// <summary>
    /// When raised off the UI thread, the handler posts itself back and returns, and the second
    /// call does the work.
    /// </summary>
    private void OnConnectionStatusChanged()
    {
        if (InvokeRequired)
        {
            BeginInvoke(new Action(this.OnConnectionStatusChanged));
        }
        else
        {
            var a = HdConnectionStatus.Error;
            if (((hdstatn)hdstatan).hdstatd())
            {
                a = hdstatan.hdstatb();
            }
            UpdateConnectionStatus(a);
        }
    }

    private void OnStatusMessage(string a)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new Action<string>(this.OnStatusMessage), a);
        }
        else
        {
            // Each message restarts the 5-second statusTimer, so the label is cleared 5 seconds
            // after the latest message.
            statusLabel.Text = a;
            statusStrip.Visible = true;
            statusTimer.Stop();
            statusTimer.Start();
        }
    }

    private void StatusTimerTick(object a, EventArgs b)
    {
        // Stops the timer so it fires once per message; the strip stays visible and only the text
        // is emptied.
        statusTimer.Stop();
        statusLabel.Text = string.Empty;
    }

    private void OnHeartbeat(object a, EventArgs b)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new EventHandler(this.OnHeartbeat), a, b);
        }
        else
        {
            // Reloads the general page data on every heartbeat, but RefreshGeneral redraws it only
            // when that page is selected.
            ctrlGeneral.hdstatbs = hdstatan.hdstatc();
            RefreshGeneral(tabControl.SelectedTab);
        }
    }

    private void OnRefreshGeneral(object a, EventArgs b)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new EventHandler(this.OnRefreshGeneral), a, b);
        }
        else
        {
            RefreshGeneral(tabControl.SelectedTab);
        }
    }

    /// <summary>
    /// User connection, backup and configuration changes all lead to the same general-page refresh.
    /// </summary>
    private void OnUserConnectionChanged(object a, EventArgs b)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new EventHandler(this.OnUserConnectionChanged), a, b);
        }
        else
        {
            RefreshGeneral(tabControl.SelectedTab);
        }
    }

    private void OnBackupChanged(object a, EventArgs b)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new EventHandler(this.OnBackupChanged), a, b);
        }
        else
        {
            RefreshGeneral(tabControl.SelectedTab);
        }
    }

    private void OnConfigurationChanged(object a, EventArgs b)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new EventHandler(this.OnConfigurationChanged), a, b);
        }
        else
        {
            RefreshGeneral(tabControl.SelectedTab);
        }
    }

    private void OnDataClientChanged(object a, EventArgs b)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new EventHandler(this.OnDataClientChanged), a, b);
        }
        else
        {
            ctrlLog.hdstatb();
        }
    }

    /// <summary>
    /// b is the page being left and c is the page being entered. Leaving the users page calls its
    /// hdstatb, and leaving certificates unloads the grid. The new page is refreshed only while the
    /// form is visible, but the help topic is updated in every case.
    /// </summary>
    private void TabSelectionChanged(TabControl a, TabPage b, TabPage c)
    {
        if (b == pageUsers)
        {
            ctrlUsers.hdstatb();
        }
        else if (b == pageCertificates)
        {
            certificatesControl.UnloadGrid();
        }

        if (Visible)
        {
            RefreshTab(c);
            ctrlOpcUa.OnSelectedTabChanged(c);
        }
        UpdateHelpTopic();
    }

    /// <summary>
    /// Dispatches to the refresh for the given page; pageOpc has no branch here. When hdstatd() is
    /// true, the proxy is told whether the log page is the one being refreshed.
    /// </summary>
    private void RefreshTab(TabPage a)
    {
        if (a == pageGeneral)
        {
            RefreshGeneral(a);
        }
        else if (a == pageConnections)
        {
            RefreshConnections(a);
        }
        else if (a == pageBackup)
        {
            RefreshBackup(a);
        }
        else if (a == pageImport)
        {
            RefreshImport(a);
        }
        else if (a == pageSnmp)
        {
            RefreshSnmp(a);
        }
        else if (a == pageHdApi)
        {
            RefreshHdApi(a);
        }
        else if (a == pageEmail)
        {
            RefreshEmail(a);
        }
        else if (a == pageUsers)
        {
            ctrlUsers.hdstata(false);
        }
        else if (a == pageLog)
        {
            ctrlLog.hdstatb();
        }
        else if (a == pageCertificates)
        {
            certificatesControl.Reload();
        }

        if (((hdstatn)hdstatan).hdstatd())
        {
            hdstatan.hdstatac(a == pageLog);
        }
    }

    /// <summary>
    /// Each Refresh helper returns without action unless its argument is its own page, so callers
    /// can pass the selected tab unchecked.
    /// </summary>
    private void RefreshGeneral(TabPage a)
    {
        if (a != pageGeneral)
        {
            return;
        }

        ctrlGeneral.hdstate();
        ctrlGeneral.hdstatf();
        ctrlGeneral.hdstatg();
        ctrlGeneral.hdstatd();
    }

    private void RefreshConnections(TabPage a)
    {
        if (a != pageConnections)
        {
            return;
        }

        ctrlConnections.hdstatl();
    }

    private void RefreshBackup(TabPage a)
    {
        if (a == pageBackup)
        {
            ctrlBackup.hdstate();
        }
    }

    private void RefreshImport(TabPage a)
    {
        if (a == pageImport)
        {
            ctrlImport.hdstatb();
        }
    }

    private void RefreshSnmp(TabPage a)
    {
        if (a == pageSnmp)
        {
            ctrlSnmp.hdstatb();
        }
    }

    private void RefreshEmail(TabPage a)
    {
        if (a == pageEmail)
        {
            ctrlEmail.UpdateGUIConnection();
        }
    }

    private void RefreshHdApi(TabPage a)
    {
        if (a == pageHdApi)
        {
            ctrlHdApi.UpdateStatus();
        }
    }

    public void hdstatx()
    {
        ctrlGeneral.hdstatj();
    }

    /// <summary>
    /// Returns silently when the event carries no hdstatb value or hdstatz returns null. While the
    /// modal dialog is open, its hdstata event routes to OnConfigurationChanged, and the handler is
    /// removed before the using block disposes the dialog.
    /// </summary>
    private void OnStoreInfoRequested(object a, hdstatbo b)
    {
        var c = b.hdstatb;
        if (c == null)
        {
            return;
        }

        var d = hdstatcf.hdstatag.hdstatz(this, null, true, false);
        if (d == null)
        {
            return;
        }

        using (var e = new hdstatbq(hdstatan, c, d))
        {
            e.hdstata += this.OnConfigurationChanged;
            e.ShowDialog(this);
            e.hdstata -= this.OnConfigurationChanged;
        }
    }

    /// <summary>
    /// Same checks as OnStoreInfoRequested, but configuration changes from this dialog are not
    /// forwarded.
    /// </summary>
    private void OnBackupInfoRequested(object a, hdstatbp b)
    {
        var c = b.hdstatb;
        if (c == null)
        {
            return;
        }

        var d = hdstatcf.hdstatag.hdstatz(this, null, true, false);
        if (d == null)
        {
            return;
        }

        using (var e = new hdstatbq(hdstatan, c, d))
        {
            e.ShowDialog(this);
        }
    }

    private void OnProxyChanged(object a, ControlGeneral.HdConnectionChangedEventArgs b)
    {
        // Goes through the hdstatan setter, so the event handlers move to the new proxy.
        hdstatan = b.hdstatb;
    }

    private void PollTimerTick(object a, EventArgs b)
    {
        // The counter advances on every tick, even when polling is skipped. Since 100 is divisible
        // by 4, the wrap from 99 to 0 keeps multiples of 4 exactly four ticks apart, for example
        // 96 then 0.
        pollCounter = pollCounter >= 99 ? 0 : pollCounter + 1;

        // don't poll the manager so often, if we're not online
        if (!((hdstatn)hdstatan).hdstatd() ||
            hdstatan.hdstatb() != HdConnectionStatus.Online ||
            !Visible)
        {
            return;
        }

        // Only the selected page is polled, and only while the connection reports Online and the
        // form is visible.
        if (tabControl.SelectedTab == pageGeneral)
        {
            ctrlGeneral.hdstate();
            try
            {
                // A failed fetch is shown as no data instead of stopping the timer handler.
                ctrlGeneral.hdstatbs = hdstatan.hdstatc();
            }
            catch (Exception)
            {
                ctrlGeneral.hdstatbs = null;
            }
            ctrlGeneral.hdstatg();
        }
        else if (tabControl.SelectedTab == pageConnections)
        {
            ctrlConnections.hdstatq();
        }
        else if (tabControl.SelectedTab == pageSnmp)
        {
            ctrlSnmp.hdstatd();
            // update the HD Server time every 8 seconds
            if (pollCounter % 4 == 0)
            {
                ctrlSnmp.hdstatc(false);
            }
        }
    }

    protected override void WndProc(ref Message a)
    {
        if (a.Msg == WM_MOUSEACTIVATE)
        {
            // Keeps the low 16 bits of WParam; when the message number is WM_MOUSEACTIVATE and
            // that word equals MouseActivateParam, OnActivated handles the pending click.
            var low = a.WParam.ToInt32() & 0xFFFF;
            if (low == MouseActivateParam)
            {
                clickThroughPending = true;
            }
        }

        base.WndProc(ref a);
    }

    protected override void OnActivated(EventArgs a)
    {
        base.OnActivated(a);

        if (!clickThroughPending)
        {
            return;
        }

        // The click position is taken from the current cursor, converted to each control's
        // coordinates as the search descends.
        var b = Cursor.Position;
        var c = PointToClient(b);

        var d = GetChildAtPoint(c, GetChildAtPointSkip.Invisible | GetChildAtPointSkip.Transparent);
        // Descends through nested visible, non-transparent children under the cursor until it
        // finds a ToolStrip or runs out of children. Finding a ToolStrip clears the flag, which
        // ends the loop.
        while (clickThroughPending && d != null)
        {
            if (d is ToolStrip f)
            {
                clickThroughPending = false;
                c = f.PointToClient(b);
                // Posted so the item is clicked after activation finishes, using the point in the
                // ToolStrip's own coordinates.
                BeginInvoke(new MethodInvoker(() => ClickToolStripItem(f, c)));
            }
            else
            {
                c = d.PointToClient(b);
                d = d.GetChildAtPoint(c, GetChildAtPointSkip.Invisible | GetChildAtPointSkip.Transparent);
            }
        }

        // Cleared again in case no ToolStrip was under the cursor, so a later activation does not
        // replay this click.
        clickThroughPending = false;
    }

    /// <summary>
    /// Acts on the first item whose bounds contain the point: a menu item opens its drop-down, and
    /// any other item is clicked.
    /// </summary>
    private void ClickToolStripItem(ToolStrip a, Point b)
    {
        foreach (object c in a.Items)
        {
            if (c is ToolStripItem d && d.Bounds.Contains(b))
            {
                if (c is ToolStripMenuItem e)
                {
                    e.ShowDropDown();
                    return;
                }

                d.PerformClick();
                return;
            }
        }
    }

    private void UpdateUserStatus()
    {
        // Needed because the user-change subscription can fire after the form is disposed.
        if (Disposing || IsDisposed)
        {
            return;
        }

        if (InvokeRequired)
        {
            BeginInvoke(new Action(this.UpdateUserStatus));
            return;
        }

        var a = hdstatcf.hdstatag.hdstatak;
        if (a == null)
        {
            // not connected or not logged in
            btStatusUser.Image = userImages.ImageList.Images[10];
            btStatusUser.Text = Properties.Resources.hdstatmy;
        }
        else
        {
            // The admin check comes first, so an admin PdaClientADUser gets image 3. A non-admin
            // of that type gets 4, and any other user gets 0.
            int b = a.IsAdmin ? 3 : a is PdaClientADUser ? 4 : 0;
            btStatusUser.Image = userImages.ImageList.Images[b];
            btStatusUser.Text = string.Format(Properties.Resources.hdstatmx, a.UserName);
        }
    }

    private string HelpTopic
    {
        get
        {
            // helpTopics is assigned late in the constructor, so calls that arrive before then get
            // null.
            if (helpTopics == null)
            {
                return null;
            }

            var tabPage = tabControl.SelectedTab;

            // A control on the page that exposes its own topic through hdcfab wins over the page's
            // entry in helpTopics.
            foreach (object a in tabPage.Controls)
            {
                if (a is hdcfcm f)
                {
                    return f.hdcfab;
                }
            }

            // An unlisted page gets null from TryGetValue.
            helpTopics.TryGetValue(tabPage, out var d);
            return d;
        }
    }

    /// <summary>
    /// Child controls raise this to set a topic directly. It holds until the next tab change
    /// recomputes it from HelpTopic.
    /// </summary>
    private void OnHelpRequested(object a, hdcfcl b)
    {
        if (b == null)
        {
            return;
        }
        SetHelpTopic(b.hdcfb);
    }

    private void UpdateHelpTopic()
    {
        SetHelpTopic(HelpTopic);
    }

    private void SetHelpTopic(string a)
    {
        hdstatcw.hdstatc(this, a);
    }
    
    /// <summary>
    /// Builds the tab pages, timers and layout. pollTimer is enabled here with a 2000 ms interval,
    /// and statusTimer waits for OnStatusMessage to start it. SelectionChanged is wired to
    /// TabSelectionChanged, which can run before the constructor finishes.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager a = new System.ComponentModel.ComponentResourceManager(typeof(hdstatbm));
        toolTip = new ToolTip(components);
        statusStrip = new StatusStrip();
        statusLabel = new ToolStripStatusLabel();
        btStatusUser = new ToolStripStatusLabel();
        tabControl = new TabControl();
        pageGeneral = new TabPage();
        pageConnections = new TabPage();
        pageBackup = new TabPage();
        pageImport = new TabPage();
        pageEmail = new TabPage();
        pageSnmp = new TabPage();
        pageHdApi = new TabPage();
        pageOpc = new TabPage();
        pageUsers = new TabPage();
        this.pageCertificates = new TabPage();
        pageLog = new TabPage();
        statusTimer = new Timer(components);
        pollTimer = new Timer(components);
        layoutControl1 = new LayoutControl();
        layoutControlGroup1 = new LayoutControlGroup();
        layoutControlItem3 = new LayoutControlItem();
        this.ctrlGeneral = new ControlGeneral();
        this.ctrlConnections = new hdstatv();
        ctrlBackup = new hdstats();
        ctrlImport = new hdstatx();
        ctrlEmail = new ControlEmail();
        ctrlSnmp = new hdstatag();
        ctrlHdApi = new ControlHdApi();
        this.ctrlOpcUa = new ControlOpc();
        this.ctrlLog = new hdstatae();
        statusStrip.SuspendLayout();
        tabControl.SuspendLayout();
        pageGeneral.SuspendLayout();
        pageConnections.SuspendLayout();
        pageBackup.SuspendLayout();
        pageImport.SuspendLayout();
        pageEmail.SuspendLayout();
        pageSnmp.SuspendLayout();
        pageHdApi.SuspendLayout();
        pageOpc.SuspendLayout();
        pageLog.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
        layoutControl1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
        SuspendLayout();
        // 
        // statusStrip
        // 
        statusStrip.Items.AddRange(new ToolStripItem[] { statusLabel, btStatusUser });
        statusStrip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
        a.ApplyResources(statusStrip, "statusStrip");
        statusStrip.Name = "statusStrip";
        statusStrip.ShowItemToolTips = true;
        // 
        // statusLabel
        // 
        statusLabel.Name = "statusLabel";
        a.ApplyResources(statusLabel, "statusLabel");
        //
        // btStatusUser
        //
        btStatusUser.Alignment = ToolStripItemAlignment.Right;
        btStatusUser.Name = "btStatusUser";
        a.ApplyResources(btStatusUser, "btStatusUser");
        // 
        // tabControl
        // 
        tabControl.AllowCtrlTab = false;
        tabControl.AllowDragReorder = false;
        tabControl.AllowDrop = false;
        tabControl.Appearance = VisualAppearance.MultiDocument;
        a.ApplyResources(tabControl, "tabControl");
        tabControl.Name = "tabControl";
        tabControl.OfficePixelBorder = false;

        tabControl.SelectedIndex = 0;
        tabControl.ShowClose = false;
        tabControl.Style = Crownwood.DotNetMagic.Common.VisualStyle.IDE2005;
        tabControl.ShowArrows = false;
        tabControl.Multiline = true;
        tabControl.MultilineFullWidth = false;
        tabControl.MultilineSelectedAtBottom = false;
        tabControl.TabPages.AddRange(new[] { pageGeneral, pageConnections, pageBackup, pageImport, pageEmail, pageSnmp, pageHdApi, pageOpc, pageUsers, this.pageCertificates, pageLog });
        tabControl.TextTips = true;
        tabControl.SelectionChanged += this.TabSelectionChanged;
        // 
        // pageGeneral
        // 
        pageGeneral.Controls.Add(this.ctrlGeneral);
        a.ApplyResources(pageGeneral, "pageGeneral");
        pageGeneral.Name = "pageGeneral";
        // 
        // pageConnections
        // 
        pageConnections.Controls.Add(this.ctrlConnections);
        a.ApplyResources(pageConnections, "pageConnections");
        pageConnections.Name = "pageConnections";
        pageConnections.Selected = false;
        // 
        // pageBackup
        // 
        pageBackup.Controls.Add(ctrlBackup);
        a.ApplyResources(pageBackup, "pageBackup");
        pageBackup.Name = "pageBackup";
        pageBackup.Selected = false;
        // 
        // pageImport
        // 
        pageImport.Controls.Add(ctrlImport);
        a.ApplyResources(pageImport, "pageImport");
        pageImport.Name = "pageImport";
        pageImport.Selected = false;
        // 
        // pageEmail
        // 
        pageEmail.Controls.Add(ctrlEmail);
        a.ApplyResources(pageEmail, "pageEmail");
        pageEmail.Name = "pageEmail";
        pageEmail.Selected = false;
        // 
        // pageSnmp
        // 
        pageSnmp.Controls.Add(ctrlSnmp);
        a.ApplyResources(pageSnmp, "pageSnmp");
        pageSnmp.Name = "pageSnmp";
        pageSnmp.Selected = false;
        // 
        // pageHdApi
        // 
        pageHdApi.Controls.Add(ctrlHdApi);
        a.ApplyResources(pageHdApi, "pageHdApi");
        pageHdApi.Name = "pageHdApi";
        pageHdApi.Selected = false;
        // 
        // pageOpc
        // 
        pageOpc.Controls.Add(this.ctrlOpcUa);
        a.ApplyResources(pageOpc, "pageOpc");
        pageOpc.Name = "pageOpc";
        pageOpc.Selected = false;
        //
        // pageUsers
        // 
        a.ApplyResources(pageUsers, "pageUsers");
        pageUsers.Name = "pageUsers";
        pageUsers.Selected = false;
        //
        // pageCertificates
        // 
        a.ApplyResources(this.pageCertificates, "pageCertificates");
        this.pageCertificates.Name = "pageCertificates";
        this.pageCertificates.Selected = false;
        // 
        // pageLog
        // 
        pageLog.Controls.Add(this.ctrlLog);
        a.ApplyResources(pageLog, "pageLog");
        pageLog.Name = "pageLog";
        pageLog.Selected = false;
        
        // 
        // statusTimer
        // 
        statusTimer.Interval = 5000;
        statusTimer.Tick += this.StatusTimerTick;
        // 
        // pollTimer
        // 
        pollTimer.Enabled = true;
        pollTimer.Interval = 2000;
        pollTimer.Tick += PollTimerTick;
        // 
        // layoutControl1
        // 
        layoutControl1.AllowCustomization = false;
        layoutControl1.Controls.Add(tabControl);
        a.ApplyResources(layoutControl1, "layoutControl1");
        layoutControl1.Name = "layoutControl1";
        layoutControl1.Root = layoutControlGroup1;
        // 
        // layoutControlGroup1
        // 
        layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
        layoutControlGroup1.GroupBordersVisible = false;
        layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { layoutControlItem3 });
        layoutControlGroup1.Name = "layoutControlGroup1";
        layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
        layoutControlGroup1.Size = new Size(1104, 739);
        layoutControlGroup1.TextVisible = false;
        // 
        // layoutControlItem3
        // 
        layoutControlItem3.Control = tabControl;
        layoutControlItem3.Location = new Point(0, 0);
        layoutControlItem3.Name = "layoutControlItem3";
        layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 2);
        layoutControlItem3.Size = new Size(1104, 739);
        layoutControlItem3.TextVisible = false;
        // 
        // ctrlGeneral
        // 
        a.ApplyResources(this.ctrlGeneral, "ctrlGeneral");
        this.ctrlGeneral.hdstatbs = null;
        this.ctrlGeneral.Name = "ctrlGeneral";
        // 
        // ctrlConnections
        // 
        a.ApplyResources(this.ctrlConnections, "ctrlConnections");
        this.ctrlConnections.Name = "ctrlConnections";
        // 
        // ctrlBackup
        // 
        a.ApplyResources(ctrlBackup, "ctrlBackup");
        ctrlBackup.Name = "ctrlBackup";
        // 
        // ctrlImport
        // 
        a.ApplyResources(ctrlImport, "ctrlImport");
        ctrlImport.Name = "ctrlImport";
        //
        // ctrlEmail
        // 
        a.ApplyResources(ctrlEmail, "ctrlEmail");
        ctrlEmail.Name = "ctrlEmail";
        // 
        // ctrlSnmp
        // 
        a.ApplyResources(ctrlSnmp, "ctrlSnmp");
        ctrlSnmp.Name = "ctrlSnmp";
        // 
        // ctrlHdApi
        // 
        a.ApplyResources(ctrlHdApi, "ctrlHdApi");
        ctrlHdApi.Name = "ctrlHdApi";
        // 
        // ctrlOpcUa
        //
        a.ApplyResources(this.ctrlOpcUa, "ctrlOpcUa");
        this.ctrlOpcUa.Name = "ctrlOpcUa";
        // 
        // ctrlLog (Server log files)
        //
        a.ApplyResources(this.ctrlLog, "ctrlLog");
        this.ctrlLog.Name = "ctrlLog";
        // 
        // FormStatus
        // 
        a.ApplyResources(this, "$this");
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(layoutControl1);
        Controls.Add(statusStrip);
        Name = "FormStatus";
        ShowInTaskbar = false;
        SizeGripStyle = SizeGripStyle.Hide;
        statusStrip.ResumeLayout(false);
        statusStrip.PerformLayout();
        tabControl.ResumeLayout(false);
        pageGeneral.ResumeLayout(false);
        pageConnections.ResumeLayout(false);
        pageBackup.ResumeLayout(false);
        pageImport.ResumeLayout(false);
        pageEmail.ResumeLayout(false);
        pageSnmp.ResumeLayout(false);
        pageHdApi.ResumeLayout(false);
        pageOpc.ResumeLayout(false);
        pageLog.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
        layoutControl1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
        ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
    /// <summary>
    /// Target of the deferred call from hdstatb; it performs the same users-page refresh as
    /// RefreshTab.
    /// </summary>
    private void RefreshUsers()
    {
        ctrlUsers.hdstata(false);
    }
}
