/*
 * Shows the state of a server's OPC interface across four tabs: general status with endpoints,
 * sessions and subscriptions, an address-space tree, a request log and a server log. Each OnGetX
 * method sets a pending flag and starts a thread-pool worker only while the panel's page is
 * visible. Each worker claims its flag, calls the client off the UI thread, and then applies the
 * result to the controls through a synchronous Invoke. The log lists are static, so all instances
 * share them; they grow by fetching only entries newer than the last held stamp and are trimmed
 * past 1000. The host is expected to call OnPageEnter, OnPageLeave and OnSelectedTabChanged as its
 * pages change, and tab changes inside the control publish a help key through the hdcfac event.
 */
using qualelia.HD.Common;
using qualelia.HD.Common.Status;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList.Nodes;
using TabControl = Crownwood.DotNetMagic.Controls.TabControl;
using TabPage = Crownwood.DotNetMagic.Controls.TabPage;

namespace qualelia.HD.Status
{
    /// <summary>
    /// Control to manage the panel that displays the status of the OPC UA server.
    /// </summary>
    public class ControlOpc : UserControl, hdcfcm
    {
        /// <summary>
        /// Maps each tab page to its help-page key. HelpPage returns null for a page that is not in
        /// this map.
        /// </summary>
        private readonly Dictionary<Control, string> m_pagesVersionCheckList;
        /// <summary>
        /// Each of these auto-reset events works as a "refresh pending" flag, not as a signal a
        /// thread waits on. OnGetX sets the flag. The worker claims it with WaitOne(0), which also
        /// clears it, so several queued workers collapse into one fetch.
        /// </summary>
        private readonly AutoResetEvent m_getStateEvent = new AutoResetEvent(false);
        /// <summary>
        /// Pending flag for the incremental log fetch. OnGetLogs sets it and OnGetLogsWorker claims
        /// it.
        /// </summary>
        private readonly AutoResetEvent m_getLogsEvent = new AutoResetEvent(false);
        /// <summary>
        /// Pending flag for the sessions and subscriptions branches of the address-space tree.
        /// OnGetComponentsWorker claims it.
        /// </summary>
        private readonly AutoResetEvent m_getSessionsAndSubscriptionsEvent = new AutoResetEvent(false);
        /// <summary>
        /// Pending flag for the tags branch of the address-space tree. It is set by
        /// OnGetAddressSpace and claimed by OnGetAddressSpaceWorker, in the same way as the others.
        /// </summary>
        private readonly AutoResetEvent m_getAddressSpace = new AutoResetEvent(false);
        /// <summary>
        /// Set while this panel's page is the selected one. While it is reset, requests stay
        /// pending in the flags above and no worker starts. OnSelectedTabChanged replays them
        /// later.
        /// </summary>
        private readonly ManualResetEvent m_visible = new ManualResetEvent(false);
        /// <summary>
        /// Row handle that last produced a tooltip, or -1. The GetActiveObjectInfo handlers use it
        /// to hide the tooltip for one call when the mouse moves to another row.
        /// </summary>
        private int rowSelectedTooltipRequestLog = -1;
        /// <summary>
        /// Same per-row tooltip state, for the sessions grid.
        /// </summary>
        private int rowSelectedTooltipSessions = -1;
        /// <summary>
        /// Same per-row tooltip state, for the subscriptions grid.
        /// </summary>
        private int rowSelectedTooltipSubscription = -1;

        /// <summary>
        /// Owns the three tooltip controllers and toolTip1 created in InitializeComponent. Dispose
        /// releases them through this container.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnConfig;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private Crownwood.DotNetMagic.Controls.TabControl tabControl1;
        private Crownwood.DotNetMagic.Controls.TabPage tabGeneral;
        private Crownwood.DotNetMagic.Controls.TabPage tabTags;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private Crownwood.DotNetMagic.Controls.TabPage tabRequestLog;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private Crownwood.DotNetMagic.Controls.TabPage tabServerLog;
        private System.Windows.Forms.GroupBox groupBox1;
        private DevExpress.XtraGrid.GridControl gridServerLog;
        private DevExpress.XtraGrid.Views.Grid.GridView viewServerLog;
        private DevExpress.XtraGrid.Columns.GridColumn colLogLevel;
        private DevExpress.XtraGrid.Columns.GridColumn colLogStamp;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit stampEditLog;
        private DevExpress.XtraGrid.Columns.GridColumn colLogMessage;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit memoEditLog;
        private DevExpress.XtraGrid.GridControl gridRequestLog;
        private DevExpress.XtraGrid.Views.Grid.GridView viewRequestLog;
        private DevExpress.XtraGrid.Columns.GridColumn colReqLogType;
        private DevExpress.XtraGrid.Columns.GridColumn colReqLogStamp;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colReqLogDesc;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colReqLogFrom;
        private DevExpress.XtraGrid.Columns.GridColumn colReqLogTo;
        private DevExpress.XtraGrid.Columns.GridColumn colReqLogUser;
        private DevExpress.XtraGrid.Columns.GridColumn colReqLogNode;
        /// <summary>
        /// Serves the request log grid's tooltips through OpcGridLogGetActiveObjectInfo, with a
        /// near-zero initial delay and a very long display time set in the designer.
        /// </summary>
        private DevExpress.Utils.ToolTipController toolTipControllerRequestLog;
        private System.Windows.Forms.GroupBox groupBox2;
        protected DevExpress.XtraGrid.GridControl gridSubscriptions;
        /// <summary>
        /// Main view of the subscriptions grid. Its columns bind SubscriptionId, SessionId,
        /// UserName, PublishingInterval and MonitoredItemCount.
        /// </summary>
        protected DevExpress.XtraGrid.Views.Grid.GridView gridView5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn11;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn12;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit6;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox6;
        private System.Windows.Forms.GroupBox groupBox3;
        protected DevExpress.XtraGrid.GridControl gridSessions;
        protected DevExpress.XtraGrid.Views.Grid.GridView viewSessions;
        private DevExpress.XtraGrid.Columns.GridColumn colSessionId;
        private DevExpress.XtraGrid.Columns.GridColumn colApplicationUri;
        private DevExpress.XtraGrid.Columns.GridColumn colUser;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit5;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox5;
        private DevExpress.XtraGrid.Columns.GridColumn colLogon;
        private DevExpress.XtraGrid.Columns.GridColumn colSecurity;
        private DevExpress.XtraGrid.Columns.GridColumn colMode;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn colCreated;
        private DevExpress.Utils.ToolTipController toolTipControllerSessions;
        private DevExpress.Utils.ToolTipController toolTipControllerSubscriptions;
        private DevExpress.XtraGrid.Columns.GridColumn colActive;
        /// <summary>
        /// Filled in unbound mode. The workers find top-level branches by comparing each node's Tag
        /// with a fetched root NodeId.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList treeAddressSpace;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colDisplayName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colNodeId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colDescription;
        private System.Windows.Forms.Label lbStatusStatic;
        private System.Windows.Forms.Label lbEndpointsStatic;
        private System.Windows.Forms.Label lbVersionStatic;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Enabled by OnGetStateWorker only when the Running state reports more than one endpoint.
        /// </summary>
        private System.Windows.Forms.Button btnViewEndpoints;
        private System.Windows.Forms.Label lbVersion;
        /// <summary>
        /// Its BackColor carries the status colour chosen in OnGetStateWorker. OnPageLeave resets
        /// it to the control colour.
        /// </summary>
        private System.Windows.Forms.Label lbStatus;
        /// <summary>
        /// Shows the first endpoint URL. Its width is recomputed from the text on each Running
        /// refresh.
        /// </summary>
        private System.Windows.Forms.Label lbEndpoints;
        /// <summary>
        /// Enabled while the last Running state had at least one endpoint. It copies that first
        /// URL.
        /// </summary>
        private System.Windows.Forms.Button btnCopyEndpoint;
        private System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// This warning icon and its label, together with the two on the Tags tab, are shown or
        /// hidden together from AccessRightsLimited.
        /// </summary>
        private System.Windows.Forms.PictureBox picRequestLogWarning;
        private System.Windows.Forms.Label lblRequestLogWarning;
        private System.Windows.Forms.TableLayoutPanel tbRequestLogLayout;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.PictureBox picTagsWarning;
        private System.Windows.Forms.Label lblTagsWarning;

        #region --- Construction/Destruction ---

        /// <summary>
        /// Builds the designer controls and binds the grids to the shared static lists. It hooks
        /// the client-config event and publishes the initial help page.
        /// </summary>
        public ControlOpc()
        {
            // Must run first, because every control used below is created here.
            InitializeComponent();

            // The grids bind to the static lists directly. The log workers change these lists in
            // place, inside BeginDataUpdate/EndDataUpdate.
            gridServerLog.DataSource = m_serverLog;
            // The server and request log views sort by stamp in descending order, set in the
            // designer. The lists are appended oldest first, yet the newest rows appear at the
            // top.
            gridRequestLog.DataSource = m_requestLog;
            // These two lists are shared by all instances, so a new instance first shows whatever
            // the last state refresh in any instance stored. OnGetStateWorker later rebinds the
            // grids to fresh lists.
            gridSessions.DataSource = m_sessions;
            gridSubscriptions.DataSource = m_subscriptions;

            // Toolbar and copy-button icons are loaded at 16 pixels.
            btnConfig.Image = Icons.Gui.All.Images.ToolboxService(16);
            btnCopyEndpoint.Image = Icons.Gui.Standard.Images.Copy(16);
            
            // This runs before m_pagesVersionCheckList is assigned. Any help lookup it triggers
            // therefore goes through the null guard in HelpPage.
            tabControl1.SelectedIndex = 0;

            // Both tabs use the same warning image and centring. OnGetStateWorker decides on each
            // refresh whether the icons are visible.
            picRequestLogWarning.Image = picTagsWarning.Image = Icons.Gui.Standard.Images.Warning(16);
            picRequestLogWarning.SizeMode = picTagsWarning.SizeMode = PictureBoxSizeMode.CenterImage;
            // Both warning labels get the same resource text.
            lblRequestLogWarning.Text = lblTagsWarning.Text = Properties.Resources.hdstathz;

            // The designer's tab-page instances are the keys, so the getter can look up
            // tabControl1.SelectedTab directly.
            m_pagesVersionCheckList = new Dictionary<Control, string>
            {
                { tabGeneral, "HdSv_OPCUA_General" },
                { tabTags, "HdSv_OPCUA_Tags" },
                { tabRequestLog, "HdSv_OPCUA_Request_Log" },
                { tabServerLog, "HdSv_OPCUA_Server_Log" }
            };
            // Called only after the map is filled, so listeners receive the key for the General
            // tab.
            TopLeftCtrlPageOpenHelp();
            
        }

        /// <summary>
        /// Reacts to a new client configuration by reloading everything. It marshals itself onto
        /// the UI thread first, because the log list and grid must only be touched there.
        /// </summary>
        private void OnOpcClientConfigChanged()
        {
            // A background caller is marshalled with a synchronous Invoke, so it waits until the
            // clear and the three requests below have run on the UI thread.
            if (InvokeRequired)
            {
                Invoke(new Action(OnOpcClientConfigChanged));
                return;
            }

            // The view does not repaint while its source list is emptied. EndDataUpdate then
            // applies the change in one step.
            viewRequestLog.BeginDataUpdate();
            // Emptying the request log makes the next log fetch send 0 as the last request stamp.
            // The request log is then loaded again from the start. The server log is not cleared,
            // so it continues from its newest stamp.
            m_requestLog.Clear();
            viewRequestLog.EndDataUpdate();
            gridRequestLog.Refresh();

            // Each of these three calls only sets its pending flag while the panel is hidden. The
            // tags branch is not requested here, so the address-space tree keeps its tags.
            OnGetState();
            OnGetComponents();
            OnGetLogs();
        }

        /// <summary>
        /// Releases the components container and, through it, the tooltip controllers, before the
        /// base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region --- help page ---

        /// <summary>
        /// Carries the current help key. TopLeftCtrlPageOpenHelp raises it from the constructor and
        /// on every tab change inside the control.
        /// </summary>
        public event EventHandler<hdcfcl> hdcfac;

        /// <summary>
        /// Help key for the selected tab. It is null before the map exists or when the tab is not
        /// in the map.
        /// </summary>
        public string hdcfab
        {
            get
            {
                // Guards calls that arrive while the constructor is still running, before the map
                // is assigned.
                if (m_pagesVersionCheckList == null)
                {
                    return null;
                }
                m_pagesVersionCheckList.TryGetValue(tabControl1.SelectedTab, out var page);
                return page;
            }
        }

        /// <summary>
        /// Wraps the current key from hdcfab in an hdcfcl. The null-conditional call skips the
        /// raise while no handler is attached.
        /// </summary>
        private void TopLeftCtrlPageOpenHelp()
        {
            hdcfac?.Invoke(this, new hdcfcl(hdcfab));
        }

        #endregion

        #region --- client stuff ---

        /// <summary>
        /// Expression-bodied, so the client is read again on every access instead of being cached.
        /// Each worker uses the client that is current when it runs.
        /// </summary>
        private static hdstatby Client => hdstatcf.hdstatag.hdstataj;

        /// <summary>
        /// Marks a state refresh as pending. A worker starts only if the panel is visible.
        /// Otherwise the pending flag is kept until OnSelectedTabChanged sees the panel become
        /// visible.
        /// </summary>
        public void OnGetState()
        {
            // The flag must be set before the task starts, because the worker's first step claims
            // it and returns if it is clear.
            m_getStateEvent.Set();

            // WaitOne(0) only tests the manual-reset event and never blocks or changes it.
            if (!m_visible.WaitOne(0)) return;

            // Two quick calls can start two tasks. Only one of them fetches, unless the second
            // call sets the flag again after the first task has claimed it; then both fetch.
            Task.Run(OnGetStateWorker);
        }

        /// <summary>
        /// Same request pattern as OnGetState, for the sessions and subscriptions branches of the
        /// tree.
        /// </summary>
        public void OnGetComponents()
        {
            m_getSessionsAndSubscriptionsEvent.Set();

            if (!m_visible.WaitOne(0)) return;

            Task.Run(OnGetComponentsWorker);
        }

        /// <summary>
        /// Same request pattern, for the incremental fetch of both logs.
        /// </summary>
        public void OnGetLogs()
        {
            m_getLogsEvent.Set();

            if (!m_visible.WaitOne(0)) return;

            Task.Run(OnGetLogsWorker);
        }

        /// <summary>
        /// Same request pattern, for the tags branch of the tree.
        /// </summary>
        public void OnGetAddressSpace()
        {
            m_getAddressSpace.Set();

            if (!m_visible.WaitOne(0)) return;

            Task.Run(OnGetAddressSpaceWorker);
        }

        /// <summary>
        /// Entry point when the panel's page is shown. It requests every refresh, then evaluates
        /// visibility. Requests made before m_visible is set stay pending, and OnSelectedTabChanged
        /// replays them.
        /// </summary>
        public void OnPageEnter(TabPage p)
        {
            // Uses a synchronous Invoke, so a background caller returns only after the panel is
            // enabled and the requests are queued.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => OnPageEnter(p)));
                return;
            }
            // Undoes the disable done by OnPageLeave before any data has arrived, so the user can
            // interact while the workers run.
            Enabled = true;

            // If m_visible is still set from an earlier selection, these calls start their workers
            // at once instead of leaving the flags pending.
            OnGetState();
            OnGetComponents();
            OnGetAddressSpace();
            OnGetLogs();

            // Must come after the four requests. This is where m_visible is set and the pending
            // flags are turned into running workers.
            OnSelectedTabChanged(p);
        }

        /// <summary>
        /// Hides and resets the panel when its page is left. It uses BeginInvoke, so a background
        /// caller does not block on the UI thread.
        /// </summary>
        public void OnPageLeave()
        {
            if (InvokeRequired)
            {
                // Posts to the UI thread and returns at once. The reset below therefore runs a
                // little later than the call.
                BeginInvoke(new Action(OnPageLeave));
                return;
            }

            // Reset first, so that refresh requests arriving from now on stay pending instead of
            // starting workers.
            m_visible.Reset();
            Enabled = false;

            // The clear is bracketed so the tree redraws once. All branches, tags included, are
            // rebuilt by the next visit's workers.
            treeAddressSpace.BeginUnboundLoad();
            treeAddressSpace.Nodes.Clear();
            treeAddressSpace.EndUnboundLoad();

            // Placeholders that mark the values as unknown until the next state refresh fills
            // them.
            lbStatus.Text = @"?";
            lbVersion.Text = @"?";
            lbEndpoints.Text = @"?";
            // The next visit to this panel starts on the General tab.
            tabControl1.SelectedTab = tabGeneral;
            // Removes the colour set by the status switch in OnGetStateWorker.
            lbStatus.BackColor = SystemColors.Control;

            // Unbinds the session and subscription grids. OnGetStateWorker binds them again to
            // fresh lists on its next run.
            gridSessions.DataSource = null;
            // The static lists themselves are kept. Other instances bound to them are not
            // affected.
            gridSubscriptions.DataSource = null;
        }

        /// <summary>
        /// Fetches the general server state and applies it on the UI thread. The return is silent
        /// when no refresh is pending or when the client returns null. Exceptions are swallowed so
        /// a failed fetch leaves the screen as it was.
        /// </summary>
        private void OnGetStateWorker()
        {
            // Claims the pending flag. A second worker started for the same request finds it
            // cleared and exits.
            if (!m_getStateEvent.WaitOne(0)) return;

            // The fetch and the Invoke share this try. Invoke rethrows exceptions raised inside
            // the delegate, so client errors and UI-side errors are both swallowed here.
            try
            {
                //get server state
                var newState = Client.hdstatr(hdstatcf.hdstatag.hdstatak);
                // A null state leaves the labels, grids and colour exactly as they were.
                if (newState == null) return;

                // Built on the pool thread but run only on the UI thread, because it sets control
                // properties and rebinds grids.
                var task = new MethodInvoker(() =>
                {
                    // One flag drives both warning icons and both labels, on the Tags and Request
                    // Log tabs.
                    lblRequestLogWarning.Visible = lblTagsWarning.Visible = picRequestLogWarning.Visible = picTagsWarning.Visible = newState.AccessRightsLimited;
                    // The server's message and version text are shown as given.
                    lbStatus.Text = newState.Message;
                    lbVersion.Text = newState.Version;


                    // The static fields are replaced with the server's lists, and the grids are
                    // rebound to them.
                    m_sessions = newState.Sessions;
                    // Rebinding is needed because m_sessions now refers to a new list object.
                    // Without it the grid would keep showing the previous one.
                    gridSessions.DataSource = m_sessions;
                    m_subscriptions = newState.Subscriptions;
                    gridSubscriptions.DataSource = m_subscriptions;
                    // Resizes the URI column to its content after the new rows are bound.
                    colApplicationUri.BestFit();

                    // Clears the endpoint controls for every outcome except Running with at least
                    // one endpoint. In those other cases m_allEndPoints keeps the list from the
                    // last Running refresh.
                    if (newState.Status != OpcServerState.Running || newState.EndPoints.Count == 0)
                    {
                        btnCopyEndpoint.Enabled = false;
                        btnViewEndpoints.Enabled = false;
                        lbEndpoints.Text = @"";
                    }

                    // Maps the status to the label colour: Running is green, Starting or Stopping
                    // is yellow, OpcModuleFailure is red, and any other value is the default
                    // control colour.
                    switch (newState.Status)
                    {
                        case OpcServerState.Running:

                            #region -- connected --

                            lbStatus.BackColor = Color.LimeGreen;
                            // With no endpoints, the buttons stay disabled and the label empty,
                            // as above. m_allEndPoints still becomes an empty list.
                            if (newState.EndPoints.Count > 0)
                            {
                                btnCopyEndpoint.Enabled = true;
                                // The view button is only useful with two or more endpoints. With
                                // exactly one, only copy is offered.
                                btnViewEndpoints.Enabled = newState.EndPoints.Count > 1;
                                // Only the first endpoint is shown. The copy button copies this
                                // same one.
                                lbEndpoints.Text = newState.EndPoints.First().Url;
                                // The two extra characters give the measured width some slack, so
                                // the URL is not cut off with an ellipsis.
                                lbEndpoints.Width = TextRenderer.MeasureText(lbEndpoints.Text + "__", lbEndpoints.Font).Width;
                            }
                            // Example: endpoints A and B give a two-item list, both buttons
                            // enabled and label A. A single endpoint C gives a one-item list, copy
                            // enabled, view disabled and label C.
                            m_allEndPoints = newState.EndPoints.Select(x => x.Url).ToList();
                            break;

                            #endregion

                        case OpcServerState.Starting:
                        case OpcServerState.Stopping:

                            #region -- connecting --

                            lbStatus.BackColor = Color.Yellow;

                            break;
                            #endregion

                        case OpcServerState.OpcModuleFailure:

                            #region -- error --
                            lbStatus.BackColor = Color.Red;
                            break;

                            #endregion

                        default:
                            lbStatus.BackColor = SystemColors.Control;
                            break;
                    }
                });
                // The worker runs on the thread pool, so this call normally goes through Invoke.
                // The direct call covers the case where the worker already runs on the UI thread.
                if (lbStatus.InvokeRequired)
                {
                    // Invoke blocks the worker until the update has run, so the worker ends only
                    // after the screen shows the new state.
                    lbStatus.Invoke(task);
                }
                else
                {
                    task();
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// These are static, so every instance of this control shares them. They are the grids'
        /// data sources and are written only on the UI thread.
        /// </summary>
        private static readonly List<OpcServerLogMessage> m_serverLog = new List<OpcServerLogMessage>();
        /// <summary>
        /// Shared request log. OnOpcClientConfigChanged empties it so that the next fetch reloads
        /// it from the start.
        /// </summary>
        private static readonly List<OpcRequestLogMessage> m_requestLog = new List<OpcRequestLogMessage>();
        /// <summary>
        /// Not readonly, because OnGetStateWorker replaces this list and the subscriptions list
        /// with the server's lists on each refresh.
        /// </summary>
        private static List<OpcSession> m_sessions = new List<OpcSession>();
        private static List<OpcSubscription> m_subscriptions = new List<OpcSubscription>();
        /// <summary>
        /// Endpoint URLs from the last Running state. EndpointButtonClick and CopyEndpointClick
        /// read it.
        /// </summary>
        private static List<string> m_allEndPoints = new List<string>();

        /// <summary>
        /// Fetches only log entries newer than what is already held and appends them. Each list is
        /// capped at about 1000 entries.
        /// </summary>
        private void OnGetLogsWorker()
        {
            // Claims the pending log flag. A worker that finds it clear does nothing.
            if (!m_getLogsEvent.WaitOne(0)) return;

            try
            {
                // Serializes log fetches. Invoke is synchronous, so each append finishes before
                // the lock is released. The next fetch then reads the newest stamp and does not
                // ask for the same entries twice.
                lock (this)
                {
                    // Uses the tick count of the last appended entry, or 0 when the list is empty,
                    // which asks for the whole log. This relies on the server returning entries
                    // oldest first.
                    var lastServerLogStamp = m_serverLog.Any() ? m_serverLog.Last().Stamp.Ticks : 0;
                    // The two stamps are independent. Emptying one list reloads only that log,
                    // while the other continues from its newest entry.
                    var lastRequestLogStamp = m_requestLog.Any() ? m_requestLog.Last().Stamp.Ticks : 0;
                    //get log
                    var opcLog = Client.hdstats(hdstatcf.hdstatag.hdstatak, lastServerLogStamp, lastRequestLogStamp);
                    // A null result means nothing was fetched, and both grids stay as they are.
                    if (opcLog == null) return;

                    // A null or empty batch skips the UI call for this log entirely.
                    if (opcLog.ServerLog != null && opcLog.ServerLog.Any())
                    {
                        var task = new MethodInvoker(() =>
                        {
                            // Catching inside the delegate keeps a UI failure here from escaping
                            // through Invoke, so the request log part below still runs.
                            try
                            {
                                viewServerLog.BeginDataUpdate();
                                // Appending at the end keeps server order, so Last() in the next
                                // fetch gives the newest stamp.
                                m_serverLog.AddRange(opcLog.ServerLog);
                                // Only 100 entries are dropped per batch, from the oldest end. For
                                // example, 980 held plus 50 new gives 1030, which trims to 930. A
                                // batch of 500 onto 900 gives 1400, which trims to 1300.
                                if (m_serverLog.Count > 1000)
                                {
                                    //do not keep overly many log messages
                                    m_serverLog.RemoveRange(0, 100);
                                }

                                viewServerLog.EndDataUpdate();
                                gridServerLog.Refresh();
                                // The stamp column has FixedWidth set in the designer, so it is
                                // resized here to fit the new rows.
                                colLogStamp.Width = colLogStamp.GetBestWidth();
                            }
                            catch (Exception)
                            {
                            }
                        });
                        if (gridServerLog.InvokeRequired)
                        {
                            gridServerLog.Invoke(task);
                        }
                        else
                        {
                            task();
                        }
                    }

                    // Handled separately from the server log, so one log can update while the
                    // other has no new entries.
                    if (opcLog.RequestLog != null && opcLog.RequestLog.Any())
                    {
                        var task = new MethodInvoker(() =>
                        {
                            try
                            {
                                viewRequestLog.BeginDataUpdate();
                                m_requestLog.AddRange(opcLog.RequestLog);
                                // Same trim as the server log: once the count passes 1000, the 100
                                // oldest entries are removed.
                                if (m_requestLog.Count > 1000)
                                {
                                    //do not keep overly many log messages
                                    m_requestLog.RemoveRange(0, 100);
                                }

                                viewRequestLog.EndDataUpdate();
                                gridRequestLog.Refresh();
                                // These columns are FixedWidth in the designer, so they are sized
                                // by hand after each batch. The description column keeps its
                                // designer width.
                                colReqLogType.Width = colReqLogType.GetBestWidth();
                                colReqLogStamp.Width = colReqLogStamp.GetBestWidth();
                                colReqLogUser.Width = colReqLogUser.GetBestWidth();
                                colReqLogNode.Width = colReqLogNode.GetBestWidth();
                                colReqLogFrom.Width = colReqLogFrom.GetBestWidth();
                                colReqLogTo.Width = colReqLogTo.GetBestWidth();
                            }
                            catch (Exception)
                            {
                            }
                        });
                        if (gridRequestLog.InvokeRequired)
                        {
                            gridRequestLog.Invoke(task);
                        }
                        else
                        {
                            task();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Rebuilds the session and subscription branches of the address-space tree. Other
        /// top-level nodes, such as the tags branch, are left in place.
        /// </summary>
        private void OnGetComponentsWorker()
        {
            // Claims the pending components flag. A worker that finds it clear exits.
            if (!m_getSessionsAndSubscriptionsEvent.WaitOne(0)) return;

            try
            {
                // the two storage folders: main and mounted
                var sessions = Client.hdstatt(hdstatcf.hdstatag.hdstatak);
                // Two separate client calls. Either one may return null, and the other is still
                // applied.
                var subscriptions = Client.hdstatu(hdstatcf.hdstatag.hdstatak);
                
                //nothing obtained, so nothing to show, let screen be as is
                if (sessions == null && subscriptions == null) return;


                var method = new MethodInvoker(() =>
                {
                    treeAddressSpace.BeginUnboundLoad();
                    // Captures which nodes were open before the rebuild, so that expansion can be
                    // restored afterwards.
                    var expandedNodeIds = Helpers.GetExpandedNodeIds(treeAddressSpace.Nodes);

                    // Matches top-level nodes by their Tag against the freshly fetched root
                    // NodeIds, and deletes them before re-adding. ToList() takes a copy so that
                    // deleting does not disturb the enumeration.
                    treeAddressSpace.Nodes?.Cast<TreeListNode>().ToList().ForEach(x =>
                    {
                        // Only top-level nodes are compared. Deeper nodes are removed together
                        // with their parent branch.
                        if (x.Tag.Equals(sessions?.NodeId) ||
                            x.Tag.Equals(subscriptions?.NodeId))
                        {
                            treeAddressSpace.DeleteNode(x);
                        }
                    });
                    // Sessions go to position 0, and subscriptions directly after them. If
                    // sessions are empty, subscriptions take position 0.
                    int index = 0;
                    // An old branch is removed above even when the new result has no children, so
                    // an emptied sessions list disappears from the tree.
                    if (sessions?.Children?.Count > 0)
                    {
                        TreeListNode node = Helpers.AddChildren(null, sessions, treeAddressSpace);
                        if (node != null)
                        {
                            treeAddressSpace.SetNodeIndex(node, index);
                            // The index moves on only when a node was actually added. If sessions
                            // added nothing, subscriptions take position 0.
                            index++;
                        }
                    }

                    if (subscriptions?.Children?.Count > 0)
                    {
                        TreeListNode nodeS = Helpers.AddChildren(null, subscriptions,
                            treeAddressSpace);
                        if (nodeS != null)
                        {
                            treeAddressSpace.SetNodeIndex(nodeS, index);
                        }
                    }

                    // Restores the expansion state captured before the rebuild, onto the new
                    // nodes.
                    Helpers.CollapseNodeForAddressSpace(expandedNodeIds, treeAddressSpace.Nodes);
                    treeAddressSpace.EndUnboundLoad();
                    treeAddressSpace.Refresh();
                    
                });
                if (treeAddressSpace.InvokeRequired)
                {
                    treeAddressSpace.Invoke(method);
                }
                else
                {
                    method();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rebuilds the tags branch of the address-space tree. It replaces the existing top-level
        /// node with the same NodeId and keeps the expansion state.
        /// </summary>
        private void OnGetAddressSpaceWorker()
        {
            // Claims the pending address-space flag. A worker that finds it clear exits.
            if (!m_getAddressSpace.WaitOne(0)) return;
            //only one thread at a time

            try
            {
                //get the tags (the properties folder)
                var tags = Client.hdstatv();
                //nothing obtained, so nothing to show in the addressspace
                if (tags == null) return;

                var method = new MethodInvoker(() =>
                {
                    treeAddressSpace.BeginUnboundLoad();
                    var expandedNodeIds = Helpers.GetExpandedNodeIds(treeAddressSpace.Nodes);

                    // Only the first top-level node with the tags NodeId is replaced. The sessions
                    // and subscriptions branches stay untouched.
                    var n = treeAddressSpace.Nodes?.Cast<TreeListNode>()
                        .FirstOrDefault(x => x.Tag.Equals(tags.NodeId));
                    if (n != null)
                    {
                        treeAddressSpace.DeleteNode(n);
                    }

                    // An empty tags root removes the old branch and adds nothing in its place.
                    if (tags?.Children?.Count > 0)
                    {
                        // No SetNodeIndex call follows, so this branch keeps the position
                        // AddChildren gives it. The sessions and subscriptions branches are placed
                        // at the front by their worker.
                        Helpers.AddChildren(null, tags, treeAddressSpace);
                    }

                    Helpers.CollapseNodeForAddressSpace(expandedNodeIds, treeAddressSpace.Nodes);
                    treeAddressSpace.EndUnboundLoad();
                    treeAddressSpace.Refresh();
                });
                if (treeAddressSpace.InvokeRequired)
                {
                    treeAddressSpace.Invoke(method);
                }
                else
                {
                    method();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Called with the page that is now selected. When it is this control's parent page, the
        /// panel is marked visible and each pending request is replayed.
        /// </summary>
        internal void OnSelectedTabChanged(TabPage a)
        {
            // Compares with Parent, the page that hosts this control. Any other page, including
            // null, counts as leaving.
            if (a == Parent)
            {
                m_visible.Set();
                // WaitOne(0) consumes the pending flag. OnGetX then sets it again before starting
                // its worker, so the worker still finds it set.
                if (m_getStateEvent.WaitOne(0)) OnGetState();
                // The replay order is state, logs, components, then address space. Each one starts
                // its own independent worker.
                if (m_getLogsEvent.WaitOne(0)) OnGetLogs();
                if (m_getSessionsAndSubscriptionsEvent.WaitOne(0)) OnGetComponents();
                if (m_getAddressSpace.WaitOne(0)) OnGetAddressSpace();
            }
            else
            {
                // Leaving the page only stops new workers. Workers already running finish and
                // update the hidden controls.
                m_visible.Reset();
            }
        }
        #endregion

        #region --- Event Handlers ---

        /// <summary>
        /// Opens the config and displays it modally
        /// </summary>
        void OpcButtonConfigClick(object sender, EventArgs e)
        {
            // Returns without opening the dialog when the user lacks config rights, or when the
            // config or property lists cannot be fetched.
            if (!hdstatcf.hdstatag.hdstatab(this, PdaClientUser.ServerFlags.Configuration, out var rights))
            {
                return;
            }

            var opcServer = Client.hdstatx(hdstatcf.hdstatag.hdstatak);
            if (opcServer == null)
            {
                return;
            }

            var allOpcServerProperties = Client.hdstaty();
            if (allOpcServerProperties == null)
            {
                return;
            }

            // Disposed as soon as the modal dialog closes.
            using (var opcForm = new hdstatcu(opcServer, allOpcServerProperties, Client, rights))
            {
                // Only an OK result reloads the panel. Cancelling leaves the display unchanged.
                if (opcForm.ShowDialog() == DialogResult.OK)
                    OnOpcClientConfigChanged();
            }
        }

        private void OpcTabControlSelectionChanged(TabControl sender, TabPage oldpage, TabPage newpage)
        {
            // Fires for every tab change inside the control, so listeners get the help key of the
            // newly selected tab.
            TopLeftCtrlPageOpenHelp();
        }

        /// <summary>
        /// Replaces the text of the type column with a status icon.
        /// </summary>
        private void GridRequestLogItemCustomDraw(object sender, RowCellCustomDrawEventArgs e)
        {
            // Negative row handles, which are not data rows, are left to the grid's default
            // painting.
            if (e.Column != colReqLogType || e.RowHandle < 0) return;

            e.Handled = true; //Disable default painting.
            // The view is sorted by stamp, newest first, so the row handle is not a list index. It
            // must be mapped back to the data-source index.
            var status = m_requestLog[viewRequestLog.GetDataSourceRowIndex(e.RowHandle)].StatusCode;

            Image img = null;
            switch (status)
            {
                case OpcRequestLogMessage.OpcRequestStatusCode.GoodCallAgain:
                    img = Icons.Gui.All.Images.PauseRegular(16);
                    break;
                case OpcRequestLogMessage.OpcRequestStatusCode.Failed:
                    img = Icons.Gui.All.Images.CrossRed(16);
                    break;
                case OpcRequestLogMessage.OpcRequestStatusCode.Good:
                case OpcRequestLogMessage.OpcRequestStatusCode.GoodNoData:
                    img = Icons.Gui.All.Images.CheckmarkGreen(16);
                    break;
            }

            //center icon
            int x = e.Bounds.X + (e.Bounds.Width - img.Width) / 2;
            // The icon sits at the top of the cell, so it is centred only horizontally. Example: a
            // 60-pixel cell at X = 100 with a 16-pixel icon gives x = 100 + 22 = 122.
            int y = e.Bounds.Y;
            // Clamped so the drawn area never exceeds the cell. A cell narrower than the icon
            // squeezes it into the cell's width.
            int width = Math.Min(e.Bounds.Width, img.Width);
            int height = Math.Min(e.Bounds.Height, img.Height);
            var rect = new Rectangle(x, y, width, height);

            //paint RequestStatus
            e.Graphics.DrawImage(img, rect);
        }

        /// <summary>
        /// Draws the server log's level column from StatusCode: Failed shows the error icon,
        /// Warning the warning icon and Info the information icon.
        /// </summary>
        private void GridServerLogItemCustomDraw(object sender, RowCellCustomDrawEventArgs e)
        {
            // Same icon drawing for the server log level column.
            if (e.Column != colLogLevel || e.RowHandle < 0) return;

            e.Handled = true; //Disable default painting.
            // The server log view is also sorted newest first, so the row handle is mapped to the
            // list index.
            var status = m_serverLog[viewServerLog.GetDataSourceRowIndex(e.RowHandle)].StatusCode;

            Image img = null;
            switch (status)
            {
                case OpcServerLogMessage.ServerStatusCode.Failed:
                    img = Icons.Gui.Standard.Images.Error(16);
                    break;
                case OpcServerLogMessage.ServerStatusCode.Warning:
                    img = Icons.Gui.Standard.Images.Warning(16);
                    break;
                case OpcServerLogMessage.ServerStatusCode.Info:
                    img = Icons.Gui.Standard.Images.Info(16);
                    break;
            }

            //center icon
            int x = e.Bounds.X + (e.Bounds.Width - img.Width) / 2;
            // Same geometry as the request log icon: centred horizontally, aligned to the top and
            // clamped to the cell.
            int y = e.Bounds.Y;
            int width = Math.Min(e.Bounds.Width, img.Width);
            int height = Math.Min(e.Bounds.Height, img.Height);
            var rect = new Rectangle(x, y, width, height);

            //paint RequestStatus
            e.Graphics.DrawImage(img, rect);
        }

        /// <summary>
        /// Shows a tooltip on the grid
        /// </summary>
        void OpcGridLogGetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            
            // The controller can also ask about other controls. Every such call resets the
            // remembered row.
            if (e.SelectedControl == gridRequestLog)
            {
                // MainView is viewRequestLog, set in the designer. The cast gives access to
                // CalcHitInfo for the mouse position.
                GridView view = gridRequestLog.MainView as GridView;

                // Retrieve the view information.
                GridHitInfo hi = view.CalcHitInfo(e.ControlMousePosition);
                // Check whether the mouse cursor is over a row.
                if (hi.InRow)
                {
                    int rowHandle = hi.RowHandle;
                    // When the mouse moves to a different row, this call clears the state and
                    // returns no info, so the old tooltip closes. The next call shows the new
                    // row's tooltip.
                    if (rowSelectedTooltipRequestLog != -1 && rowSelectedTooltipRequestLog != rowHandle)
                    {
                        rowSelectedTooltipRequestLog = -1;
                        return;
                    }
                    // Remembered so that the next call can tell whether the mouse stayed on the
                    // same row.
                    rowSelectedTooltipRequestLog = rowHandle;

                    // GetRow takes the view's row handle directly, so the descending sort needs no
                    // index mapping here, unlike in the custom draw handlers.
                    var row = view.GetRow(rowHandle);
                    // The row's ToString() is used as the whole tooltip text.
                    e.Info = new ToolTipControlInfo("", row.ToString(), Properties.Resources.hdstatjb);
                    e.Info.IconType = ToolTipIconType.Information;
                }
                else
                {
                    // Outside any row the state is cleared, so entering a row later shows its
                    // tooltip on the first call.
                    rowSelectedTooltipRequestLog = -1;
                }
            }
            else
            {
                rowSelectedTooltipRequestLog = -1;
            }
        }


        /// <summary>
        /// Same row-change handling as the request log, for the sessions grid, using each session's
        /// DetailedInfo.
        /// </summary>
        void OpcGridSessionsAndSubscriptionGetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // toolTipControllerSessions also carries a tooltip for btnCopyEndpoint. Calls for that
            // button fall to the else branch and only reset the row state.
            if (e.SelectedControl == gridSessions)
            {
                GridView view = gridSessions.MainView as GridView;

                // Retrieve the view information.
                GridHitInfo hi = view.CalcHitInfo(e.ControlMousePosition);
                // Check whether the mouse cursor is over a row.
                if (hi.InRow)
                {
                    int rowHandle = hi.RowHandle;
                    if (rowSelectedTooltipSessions != -1 && rowSelectedTooltipSessions != rowHandle)
                    {
                        rowSelectedTooltipSessions = -1;
                        return;
                    }
                    rowSelectedTooltipSessions = rowHandle;

                    // The row is read as an OpcSession, and its DetailedInfo becomes the tooltip
                    // text.
                    var row = view.GetRow(rowHandle) as OpcSession;
                    e.Info = new ToolTipControlInfo(string.Empty, row.DetailedInfo, Properties.Resources.hdstatke);
                    e.Info.IconType = ToolTipIconType.Information;
                }
                else
                {
                    rowSelectedTooltipSessions = -1;
                }
            }
            else
            {
                rowSelectedTooltipSessions = -1;
            }
        }

        /// <summary>
        /// Same row-change handling, for the subscriptions grid.
        /// </summary>
        private void OpcGridSubscriptionGetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl == gridSubscriptions)
            {
                GridView view = gridSubscriptions.MainView as GridView;

                // Retrieve the view information.
                GridHitInfo hi = view.CalcHitInfo(e.ControlMousePosition);
                // Check whether the mouse cursor is over a row.
                if (hi.InRow)
                {
                    int rowHandle = hi.RowHandle;
                    if (rowSelectedTooltipSubscription != -1 && rowSelectedTooltipSubscription != rowHandle)
                    {
                        rowSelectedTooltipSubscription = -1;
                        return;
                    }
                    rowSelectedTooltipSubscription = rowHandle;

                    // The row is read as an OpcSubscription, and its DetailedInfo becomes the
                    // tooltip text.
                    var row = view.GetRow(rowHandle) as OpcSubscription;
                    e.Info = new ToolTipControlInfo("", row.DetailedInfo, Properties.Resources.hdstatke);
                    e.Info.IconType = ToolTipIconType.Information;
                }
                else
                {
                    rowSelectedTooltipSubscription = -1;
                }
            }
            else
            {
                rowSelectedTooltipSubscription = -1;
            }

        }

        /// <summary>
        /// Opens the modal list of every endpoint. The button is enabled only when the last Running
        /// state reported two or more endpoints.
        /// </summary>
        private void EndpointButtonClick(object sender, EventArgs e)
        {
            // Shows every endpoint URL from the last state refresh in a modal list.
            using (var epf = new EndpointsViewer(m_allEndPoints))
            {
                // The using block disposes the viewer as soon as the modal dialog closes.
                epf.ShowDialog();
            }
        }

        private void CopyEndpointClick(object sender, EventArgs e)
        {
            // Copies the first endpoint, the same one shown in the label. The button is enabled
            // only while the last state refresh had at least one endpoint.
            Clipboard.SetText(m_allEndPoints.First());
        }

        #endregion

        #region --- Designer ---

        /// <summary>
        /// Creates the controls and wires them to this class's handlers: btnConfig to
        /// OpcButtonConfigClick, the tab control to OpcTabControlSelectionChanged, both log views
        /// to their custom draw handlers, and the three tooltip controllers to their
        /// GetActiveObjectInfo handlers. Column FieldName values bind to the properties of the log,
        /// session and subscription items.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlOpc));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnConfig = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tabControl1 = new Crownwood.DotNetMagic.Controls.TabControl();
            this.tabGeneral = new Crownwood.DotNetMagic.Controls.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.gridSubscriptions = new DevExpress.XtraGrid.GridControl();
            this.gridView5 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn11 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn12 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit6 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repositoryItemComboBox6 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.toolTipControllerSubscriptions = new DevExpress.Utils.ToolTipController(this.components);
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.gridSessions = new DevExpress.XtraGrid.GridControl();
            this.viewSessions = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSessionId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreated = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colApplicationUri = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLogon = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUser = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSecurity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colActive = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit5 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repositoryItemComboBox5 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.toolTipControllerSessions = new DevExpress.Utils.ToolTipController(this.components);
            this.btnCopyEndpoint = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lbEndpoints = new System.Windows.Forms.Label();
            this.lbStatus = new System.Windows.Forms.Label();
            this.lbVersion = new System.Windows.Forms.Label();
            this.lbEndpointsStatic = new System.Windows.Forms.Label();
            this.lbVersionStatic = new System.Windows.Forms.Label();
            this.lbStatusStatic = new System.Windows.Forms.Label();
            this.btnViewEndpoints = new System.Windows.Forms.Button();
            this.tabTags = new Crownwood.DotNetMagic.Controls.TabPage();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.picTagsWarning = new System.Windows.Forms.PictureBox();
            this.treeAddressSpace = new DevExpress.XtraTreeList.TreeList();
            this.colDisplayName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colNodeId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colDescription = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.lblTagsWarning = new System.Windows.Forms.Label();
            this.tabRequestLog = new Crownwood.DotNetMagic.Controls.TabPage();
            this.tbRequestLogLayout = new System.Windows.Forms.TableLayoutPanel();
            this.picRequestLogWarning = new System.Windows.Forms.PictureBox();
            this.gridRequestLog = new DevExpress.XtraGrid.GridControl();
            this.viewRequestLog = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colReqLogType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReqLogStamp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colReqLogUser = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.colReqLogNode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReqLogFrom = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReqLogTo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReqLogDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.toolTipControllerRequestLog = new DevExpress.Utils.ToolTipController(this.components);
            this.lblRequestLogWarning = new System.Windows.Forms.Label();
            this.tabServerLog = new Crownwood.DotNetMagic.Controls.TabPage();
            this.gridServerLog = new DevExpress.XtraGrid.GridControl();
            this.viewServerLog = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colLogLevel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLogStamp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.stampEditLog = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colLogMessage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.memoEditLog = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSubscriptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox6)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSessions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewSessions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox5)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tabTags.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTagsWarning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeAddressSpace)).BeginInit();
            this.tabRequestLog.SuspendLayout();
            this.tbRequestLogLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picRequestLogWarning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridRequestLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewRequestLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
            this.tabServerLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridServerLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewServerLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stampEditLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditLog)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1,
            this.btnConfig,
            this.toolStripSeparator2});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // btnConfig
            // 
            resources.ApplyResources(this.btnConfig, "btnConfig");
            this.btnConfig.Name = "btnConfig";
            this.btnConfig.Click += new System.EventHandler(this.OpcButtonConfigClick);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tabControl1
            // 
            this.tabControl1.AllowCtrlTab = false;
            this.tabControl1.AllowDragReorder = false;
            this.tabControl1.AllowDrop = false;
            this.tabControl1.Appearance = Crownwood.DotNetMagic.Controls.VisualAppearance.MultiDocument;
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.MediaPlayerDockSides = false;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.OfficeDockSides = false;
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.ShowArrows = false;
            this.tabControl1.ShowClose = false;
            this.tabControl1.ShowDropSelect = false;
            this.tabControl1.Style = Crownwood.DotNetMagic.Common.VisualStyle.Office2007Silver;
            this.tabControl1.TabPages.AddRange(new Crownwood.DotNetMagic.Controls.TabPage[] {
            this.tabGeneral,
            this.tabTags,
            this.tabRequestLog,
            this.tabServerLog});
            this.tabControl1.TextTips = true;
            this.tabControl1.SelectionChanged += new Crownwood.DotNetMagic.Controls.SelectTabHandler(this.OpcTabControlSelectionChanged);
            // 
            // tabGeneral
            // 
            this.tabGeneral.Controls.Add(this.tableLayoutPanel2);
            this.tabGeneral.InactiveBackColor = System.Drawing.Color.Empty;
            this.tabGeneral.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.tabGeneral.InactiveTextColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.tabGeneral, "tabGeneral");
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.SelectBackColor = System.Drawing.Color.Empty;
            this.tabGeneral.SelectTextBackColor = System.Drawing.Color.Empty;
            this.tabGeneral.SelectTextColor = System.Drawing.Color.Empty;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.groupBox2, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.groupBox3, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // groupBox2
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.groupBox2, 2);
            this.groupBox2.Controls.Add(this.gridSubscriptions);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // gridSubscriptions
            // 
            resources.ApplyResources(this.gridSubscriptions, "gridSubscriptions");
            this.gridSubscriptions.MainView = this.gridView5;
            this.gridSubscriptions.Name = "gridSubscriptions";
            this.gridSubscriptions.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSpinEdit6,
            this.repositoryItemComboBox6});
            this.gridSubscriptions.ToolTipController = this.toolTipControllerSubscriptions;
            this.gridSubscriptions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView5});
            // 
            // gridView5
            // 
            this.gridView5.Appearance.Row.Options.UseTextOptions = true;
            this.gridView5.Appearance.Row.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView5.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn10,
            this.gridColumn6,
            this.gridColumn4,
            this.gridColumn11,
            this.gridColumn12});
            this.gridView5.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridView5.GridControl = this.gridSubscriptions;
            this.gridView5.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridView5.Name = "gridView5";
            this.gridView5.OptionsBehavior.AutoPopulateColumns = false;
            this.gridView5.OptionsBehavior.AutoSelectAllInEditor = false;
            this.gridView5.OptionsBehavior.AutoUpdateTotalSummary = false;
            this.gridView5.OptionsBehavior.Editable = false;
            this.gridView5.OptionsBehavior.KeepGroupExpandedOnSorting = false;
            this.gridView5.OptionsCustomization.AllowColumnMoving = false;
            this.gridView5.OptionsCustomization.AllowFilter = false;
            this.gridView5.OptionsCustomization.AllowGroup = false;
            this.gridView5.OptionsCustomization.AllowSort = false;
            this.gridView5.OptionsDetail.AllowZoomDetail = false;
            this.gridView5.OptionsDetail.EnableMasterViewMode = false;
            this.gridView5.OptionsMenu.EnableColumnMenu = false;
            this.gridView5.OptionsMenu.EnableFooterMenu = false;
            this.gridView5.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView5.OptionsNavigation.AutoMoveRowFocus = false;
            this.gridView5.OptionsNavigation.UseTabKey = false;
            this.gridView5.OptionsPrint.AutoWidth = false;
            this.gridView5.OptionsPrint.ExpandAllGroups = false;
            this.gridView5.OptionsPrint.PrintFooter = false;
            this.gridView5.OptionsPrint.PrintGroupFooter = false;
            this.gridView5.OptionsPrint.PrintHeader = false;
            this.gridView5.OptionsPrint.PrintHorzLines = false;
            this.gridView5.OptionsPrint.PrintVertLines = false;
            this.gridView5.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView5.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridView5.OptionsSelection.EnableAppearanceHideSelection = false;
            this.gridView5.OptionsView.ShowDetailButtons = false;
            this.gridView5.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView5.OptionsView.ShowGroupPanel = false;
            this.gridView5.OptionsView.ShowIndicator = false;
            this.gridView5.ScrollStyle = DevExpress.XtraGrid.Views.Grid.ScrollStyleFlags.LiveVertScroll;
            // 
            // gridColumn10
            // 
            this.gridColumn10.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn10.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridColumn10.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gridColumn10.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn10.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridColumn10.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.gridColumn10, "gridColumn10");
            this.gridColumn10.FieldName = "SubscriptionId";
            this.gridColumn10.Name = "gridColumn10";
            // 
            // gridColumn6
            // 
            this.gridColumn6.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn6.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridColumn6.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gridColumn6.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn6.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridColumn6.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.gridColumn6, "gridColumn6");
            this.gridColumn6.FieldName = "SessionId";
            this.gridColumn6.Name = "gridColumn6";
            // 
            // gridColumn4
            // 
            this.gridColumn4.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn4.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridColumn4.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gridColumn4.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn4.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridColumn4.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.gridColumn4, "gridColumn4");
            this.gridColumn4.FieldName = "UserName";
            this.gridColumn4.Name = "gridColumn4";
            // 
            // gridColumn11
            // 
            this.gridColumn11.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn11.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridColumn11.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gridColumn11.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn11.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridColumn11.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.gridColumn11, "gridColumn11");
            this.gridColumn11.FieldName = "PublishingInterval";
            this.gridColumn11.Name = "gridColumn11";
            // 
            // gridColumn12
            // 
            this.gridColumn12.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn12.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridColumn12.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gridColumn12.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn12.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gridColumn12.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.gridColumn12, "gridColumn12");
            this.gridColumn12.FieldName = "MonitoredItemCount";
            this.gridColumn12.Name = "gridColumn12";
            // 
            // repositoryItemSpinEdit6
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit6, "repositoryItemSpinEdit6");
            this.repositoryItemSpinEdit6.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemSpinEdit6.Buttons"))))});
            this.repositoryItemSpinEdit6.Name = "repositoryItemSpinEdit6";
            // 
            // repositoryItemComboBox6
            // 
            resources.ApplyResources(this.repositoryItemComboBox6, "repositoryItemComboBox6");
            this.repositoryItemComboBox6.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox6.Buttons"))))});
            this.repositoryItemComboBox6.Items.AddRange(new object[] {
            resources.GetString("repositoryItemComboBox6.Items"),
            resources.GetString("repositoryItemComboBox6.Items1")});
            this.repositoryItemComboBox6.Name = "repositoryItemComboBox6";
            // 
            // toolTipControllerSubscriptions
            // 
            this.toolTipControllerSubscriptions.AutoPopDelay = 999999;
            this.toolTipControllerSubscriptions.InitialDelay = 1;
            this.toolTipControllerSubscriptions.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.OpcGridSubscriptionGetActiveObjectInfo);
            // 
            // groupBox3
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.groupBox3, 2);
            this.groupBox3.Controls.Add(this.gridSessions);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // gridSessions
            // 
            resources.ApplyResources(this.gridSessions, "gridSessions");
            this.gridSessions.MainView = this.viewSessions;
            this.gridSessions.Name = "gridSessions";
            this.gridSessions.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSpinEdit5,
            this.repositoryItemComboBox5});
            this.gridSessions.ToolTipController = this.toolTipControllerSessions;
            this.gridSessions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewSessions});
            // 
            // viewSessions
            // 
            this.viewSessions.Appearance.Row.Options.UseTextOptions = true;
            this.viewSessions.Appearance.Row.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.viewSessions.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSessionId,
            this.colCreated,
            this.colApplicationUri,
            this.colLogon,
            this.colUser,
            this.colSecurity,
            this.colMode,
            this.colActive});
            this.viewSessions.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.viewSessions.GridControl = this.gridSessions;
            this.viewSessions.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.viewSessions.Name = "viewSessions";
            this.viewSessions.OptionsBehavior.AutoPopulateColumns = false;
            this.viewSessions.OptionsBehavior.AutoSelectAllInEditor = false;
            this.viewSessions.OptionsBehavior.AutoUpdateTotalSummary = false;
            this.viewSessions.OptionsBehavior.Editable = false;
            this.viewSessions.OptionsBehavior.KeepGroupExpandedOnSorting = false;
            this.viewSessions.OptionsCustomization.AllowColumnMoving = false;
            this.viewSessions.OptionsCustomization.AllowFilter = false;
            this.viewSessions.OptionsCustomization.AllowGroup = false;
            this.viewSessions.OptionsCustomization.AllowSort = false;
            this.viewSessions.OptionsDetail.AllowZoomDetail = false;
            this.viewSessions.OptionsDetail.EnableMasterViewMode = false;
            this.viewSessions.OptionsMenu.EnableColumnMenu = false;
            this.viewSessions.OptionsMenu.EnableFooterMenu = false;
            this.viewSessions.OptionsMenu.EnableGroupPanelMenu = false;
            this.viewSessions.OptionsNavigation.AutoMoveRowFocus = false;
            this.viewSessions.OptionsNavigation.UseTabKey = false;
            this.viewSessions.OptionsPrint.AutoWidth = false;
            this.viewSessions.OptionsPrint.ExpandAllGroups = false;
            this.viewSessions.OptionsPrint.PrintFooter = false;
            this.viewSessions.OptionsPrint.PrintGroupFooter = false;
            this.viewSessions.OptionsPrint.PrintHeader = false;
            this.viewSessions.OptionsPrint.PrintHorzLines = false;
            this.viewSessions.OptionsPrint.PrintVertLines = false;
            this.viewSessions.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.viewSessions.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.viewSessions.OptionsSelection.EnableAppearanceHideSelection = false;
            this.viewSessions.OptionsView.ShowDetailButtons = false;
            this.viewSessions.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.viewSessions.OptionsView.ShowGroupPanel = false;
            this.viewSessions.OptionsView.ShowIndicator = false;
            this.viewSessions.ScrollStyle = DevExpress.XtraGrid.Views.Grid.ScrollStyleFlags.LiveVertScroll;
            // 
            // colSessionId
            // 
            this.colSessionId.AppearanceCell.Options.UseTextOptions = true;
            this.colSessionId.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colSessionId.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colSessionId.AppearanceHeader.Options.UseTextOptions = true;
            this.colSessionId.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colSessionId.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.colSessionId, "colSessionId");
            this.colSessionId.FieldName = "SessionId";
            this.colSessionId.Name = "colSessionId";
            // 
            // colCreated
            // 
            this.colCreated.AppearanceCell.Options.UseTextOptions = true;
            this.colCreated.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colCreated.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colCreated.AppearanceHeader.Options.UseTextOptions = true;
            this.colCreated.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colCreated.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.colCreated, "colCreated");
            this.colCreated.FieldName = "CreationTimeFormatted";
            this.colCreated.Name = "colCreated";
            // 
            // colApplicationUri
            // 
            this.colApplicationUri.AppearanceCell.Options.UseTextOptions = true;
            this.colApplicationUri.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colApplicationUri.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colApplicationUri.AppearanceHeader.Options.UseTextOptions = true;
            this.colApplicationUri.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colApplicationUri.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.colApplicationUri, "colApplicationUri");
            this.colApplicationUri.FieldName = "ApplicationUri";
            this.colApplicationUri.Name = "colApplicationUri";
            // 
            // colLogon
            // 
            this.colLogon.AppearanceCell.Options.UseTextOptions = true;
            this.colLogon.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colLogon.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colLogon.AppearanceHeader.Options.UseTextOptions = true;
            this.colLogon.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colLogon.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.colLogon, "colLogon");
            this.colLogon.FieldName = "LogonPolicy";
            this.colLogon.Name = "colLogon";
            // 
            // colUser
            // 
            this.colUser.AppearanceCell.Options.UseTextOptions = true;
            this.colUser.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colUser.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colUser.AppearanceHeader.Options.UseTextOptions = true;
            this.colUser.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colUser.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.colUser, "colUser");
            this.colUser.FieldName = "UserName";
            this.colUser.Name = "colUser";
            // 
            // colSecurity
            // 
            this.colSecurity.AppearanceCell.Options.UseTextOptions = true;
            this.colSecurity.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colSecurity.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colSecurity.AppearanceHeader.Options.UseTextOptions = true;
            this.colSecurity.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colSecurity.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.colSecurity, "colSecurity");
            this.colSecurity.FieldName = "SecurityPolicy";
            this.colSecurity.Name = "colSecurity";
            // 
            // colMode
            // 
            this.colMode.AppearanceCell.Options.UseTextOptions = true;
            this.colMode.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colMode.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colMode.AppearanceHeader.Options.UseTextOptions = true;
            this.colMode.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colMode.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.colMode, "colMode");
            this.colMode.FieldName = "SecurityMode";
            this.colMode.Name = "colMode";
            // 
            // colActive
            // 
            this.colActive.AppearanceCell.Options.UseTextOptions = true;
            this.colActive.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colActive.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colActive.AppearanceHeader.Options.UseTextOptions = true;
            this.colActive.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colActive.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.colActive, "colActive");
            this.colActive.FieldName = "ActiveYesNo";
            this.colActive.Name = "colActive";
            // 
            // repositoryItemSpinEdit5
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit5, "repositoryItemSpinEdit5");
            this.repositoryItemSpinEdit5.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemSpinEdit5.Buttons"))))});
            this.repositoryItemSpinEdit5.Name = "repositoryItemSpinEdit5";
            // 
            // repositoryItemComboBox5
            // 
            resources.ApplyResources(this.repositoryItemComboBox5, "repositoryItemComboBox5");
            this.repositoryItemComboBox5.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox5.Buttons"))))});
            this.repositoryItemComboBox5.Items.AddRange(new object[] {
            resources.GetString("repositoryItemComboBox5.Items"),
            resources.GetString("repositoryItemComboBox5.Items1")});
            this.repositoryItemComboBox5.Name = "repositoryItemComboBox5";
            // 
            // toolTipControllerSessions
            // 
            this.toolTipControllerSessions.AutoPopDelay = 999999;
            this.toolTipControllerSessions.InitialDelay = 1;
            this.toolTipControllerSessions.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.OpcGridSessionsAndSubscriptionGetActiveObjectInfo);
            // 
            // btnCopyEndpoint
            // 
            resources.ApplyResources(this.btnCopyEndpoint, "btnCopyEndpoint");
            this.btnCopyEndpoint.Name = "btnCopyEndpoint";
            this.toolTipControllerSessions.SetToolTip(this.btnCopyEndpoint, resources.GetString("btnCopyEndpoint.ToolTip"));
            this.toolTip1.SetToolTip(this.btnCopyEndpoint, resources.GetString("btnCopyEndpoint.ToolTip1"));
            this.btnCopyEndpoint.UseVisualStyleBackColor = false;
            this.btnCopyEndpoint.Click += new System.EventHandler(this.CopyEndpointClick);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.tableLayoutPanel2.SetColumnSpan(this.groupBox1, 2);
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lbEndpoints, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lbStatus, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbVersion, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbEndpointsStatic, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lbVersionStatic, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbStatusStatic, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnViewEndpoints, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnCopyEndpoint, 2, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // lbEndpoints
            // 
            this.lbEndpoints.AutoEllipsis = true;
            this.lbEndpoints.BackColor = System.Drawing.SystemColors.Control;
            this.lbEndpoints.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.lbEndpoints, "lbEndpoints");
            this.lbEndpoints.Name = "lbEndpoints";
            // 
            // lbStatus
            // 
            resources.ApplyResources(this.lbStatus, "lbStatus");
            this.lbStatus.AutoEllipsis = true;
            this.lbStatus.BackColor = System.Drawing.SystemColors.Control;
            this.lbStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tableLayoutPanel1.SetColumnSpan(this.lbStatus, 3);
            this.lbStatus.Name = "lbStatus";
            // 
            // lbVersion
            // 
            this.lbVersion.AutoEllipsis = true;
            this.lbVersion.BackColor = System.Drawing.SystemColors.Control;
            this.lbVersion.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.lbVersion, "lbVersion");
            this.lbVersion.Name = "lbVersion";
            // 
            // lbEndpointsStatic
            // 
            resources.ApplyResources(this.lbEndpointsStatic, "lbEndpointsStatic");
            this.lbEndpointsStatic.Name = "lbEndpointsStatic";
            // 
            // lbVersionStatic
            // 
            resources.ApplyResources(this.lbVersionStatic, "lbVersionStatic");
            this.lbVersionStatic.Name = "lbVersionStatic";
            // 
            // lbStatusStatic
            // 
            resources.ApplyResources(this.lbStatusStatic, "lbStatusStatic");
            this.lbStatusStatic.Name = "lbStatusStatic";
            // 
            // btnViewEndpoints
            // 
            resources.ApplyResources(this.btnViewEndpoints, "btnViewEndpoints");
            this.btnViewEndpoints.Name = "btnViewEndpoints";
            this.btnViewEndpoints.UseVisualStyleBackColor = true;
            this.btnViewEndpoints.Click += new System.EventHandler(this.EndpointButtonClick);
            // 
            // tabTags
            // 
            this.tabTags.Controls.Add(this.tableLayoutPanel3);
            this.tabTags.InactiveBackColor = System.Drawing.Color.Empty;
            this.tabTags.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.tabTags.InactiveTextColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.tabTags, "tabTags");
            this.tabTags.Name = "tabTags";
            this.tabTags.SelectBackColor = System.Drawing.Color.Empty;
            this.tabTags.Selected = false;
            this.tabTags.SelectTextBackColor = System.Drawing.Color.Empty;
            this.tabTags.SelectTextColor = System.Drawing.Color.Empty;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.picTagsWarning, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.treeAddressSpace, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.lblTagsWarning, 1, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // picTagsWarning
            // 
            this.picTagsWarning.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.picTagsWarning, "picTagsWarning");
            this.picTagsWarning.Name = "picTagsWarning";
            this.picTagsWarning.TabStop = false;
            // 
            // treeAddressSpace
            // 
            this.treeAddressSpace.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colDisplayName,
            this.colNodeId,
            this.colDescription});
            this.tableLayoutPanel3.SetColumnSpan(this.treeAddressSpace, 2);
            resources.ApplyResources(this.treeAddressSpace, "treeAddressSpace");
            this.treeAddressSpace.Name = "treeAddressSpace";
            this.treeAddressSpace.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeAddressSpace.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.treeAddressSpace.OptionsView.ShowIndicator = false;
            // 
            // colDisplayName
            // 
            resources.ApplyResources(this.colDisplayName, "colDisplayName");
            this.colDisplayName.FieldName = "Display Name";
            this.colDisplayName.Name = "colDisplayName";
            this.colDisplayName.OptionsColumn.AllowEdit = false;
            this.colDisplayName.OptionsColumn.AllowMove = false;
            this.colDisplayName.OptionsColumn.AllowSort = false;
            this.colDisplayName.OptionsColumn.ReadOnly = true;
            this.colDisplayName.OptionsFilter.AllowAutoFilter = false;
            this.colDisplayName.OptionsFilter.AllowFilter = false;
            // 
            // colNodeId
            // 
            resources.ApplyResources(this.colNodeId, "colNodeId");
            this.colNodeId.FieldName = "Node ID";
            this.colNodeId.Name = "colNodeId";
            this.colNodeId.OptionsColumn.AllowMove = false;
            this.colNodeId.OptionsColumn.AllowSort = false;
            this.colNodeId.OptionsColumn.ReadOnly = true;
            this.colNodeId.OptionsFilter.AllowAutoFilter = false;
            this.colNodeId.OptionsFilter.AllowFilter = false;
            // 
            // colDescription
            // 
            resources.ApplyResources(this.colDescription, "colDescription");
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.OptionsColumn.AllowEdit = false;
            this.colDescription.OptionsColumn.AllowMove = false;
            this.colDescription.OptionsColumn.AllowSort = false;
            this.colDescription.OptionsColumn.ReadOnly = true;
            this.colDescription.OptionsFilter.AllowAutoFilter = false;
            this.colDescription.OptionsFilter.AllowFilter = false;
            // 
            // lblTagsWarning
            // 
            resources.ApplyResources(this.lblTagsWarning, "lblTagsWarning");
            this.lblTagsWarning.Name = "lblTagsWarning";
            // 
            // tabRequestLog
            // 
            this.tabRequestLog.Controls.Add(this.tbRequestLogLayout);
            this.tabRequestLog.InactiveBackColor = System.Drawing.Color.Empty;
            this.tabRequestLog.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.tabRequestLog.InactiveTextColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.tabRequestLog, "tabRequestLog");
            this.tabRequestLog.Name = "tabRequestLog";
            this.tabRequestLog.SelectBackColor = System.Drawing.Color.Empty;
            this.tabRequestLog.Selected = false;
            this.tabRequestLog.SelectTextBackColor = System.Drawing.Color.Empty;
            this.tabRequestLog.SelectTextColor = System.Drawing.Color.Empty;
            // 
            // tbRequestLogLayout
            // 
            resources.ApplyResources(this.tbRequestLogLayout, "tbRequestLogLayout");
            this.tbRequestLogLayout.Controls.Add(this.picRequestLogWarning, 0, 0);
            this.tbRequestLogLayout.Controls.Add(this.gridRequestLog, 0, 1);
            this.tbRequestLogLayout.Controls.Add(this.lblRequestLogWarning, 1, 0);
            this.tbRequestLogLayout.Name = "tbRequestLogLayout";
            // 
            // picRequestLogWarning
            // 
            this.picRequestLogWarning.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.picRequestLogWarning, "picRequestLogWarning");
            this.picRequestLogWarning.Name = "picRequestLogWarning";
            this.picRequestLogWarning.TabStop = false;
            // 
            // gridRequestLog
            // 
            this.tbRequestLogLayout.SetColumnSpan(this.gridRequestLog, 2);
            resources.ApplyResources(this.gridRequestLog, "gridRequestLog");
            this.gridRequestLog.MainView = this.viewRequestLog;
            this.gridRequestLog.Name = "gridRequestLog";
            this.gridRequestLog.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1,
            this.repositoryItemMemoEdit1});
            this.gridRequestLog.ToolTipController = this.toolTipControllerRequestLog;
            this.gridRequestLog.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewRequestLog});
            // 
            // viewRequestLog
            // 
            this.viewRequestLog.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.viewRequestLog.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colReqLogType,
            this.colReqLogStamp,
            this.colReqLogUser,
            this.colReqLogNode,
            this.colReqLogFrom,
            this.colReqLogTo,
            this.colReqLogDesc});
            this.viewRequestLog.GridControl = this.gridRequestLog;
            this.viewRequestLog.Name = "viewRequestLog";
            this.viewRequestLog.OptionsBehavior.AutoPopulateColumns = false;
            this.viewRequestLog.OptionsBehavior.AutoSelectAllInEditor = false;
            this.viewRequestLog.OptionsBehavior.AutoUpdateTotalSummary = false;
            this.viewRequestLog.OptionsBehavior.Editable = false;
            this.viewRequestLog.OptionsBehavior.SmartVertScrollBar = false;
            this.viewRequestLog.OptionsCustomization.AllowColumnMoving = false;
            this.viewRequestLog.OptionsCustomization.AllowFilter = false;
            this.viewRequestLog.OptionsCustomization.AllowGroup = false;
            this.viewRequestLog.OptionsDetail.AllowZoomDetail = false;
            this.viewRequestLog.OptionsDetail.EnableMasterViewMode = false;
            this.viewRequestLog.OptionsDetail.ShowDetailTabs = false;
            this.viewRequestLog.OptionsDetail.SmartDetailExpand = false;
            this.viewRequestLog.OptionsFilter.AllowColumnMRUFilterList = false;
            this.viewRequestLog.OptionsFilter.AllowFilterEditor = false;
            this.viewRequestLog.OptionsFilter.AllowMRUFilterList = false;
            this.viewRequestLog.OptionsMenu.EnableColumnMenu = false;
            this.viewRequestLog.OptionsMenu.EnableFooterMenu = false;
            this.viewRequestLog.OptionsMenu.EnableGroupPanelMenu = false;
            this.viewRequestLog.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.viewRequestLog.OptionsSelection.UseIndicatorForSelection = false;
            this.viewRequestLog.OptionsView.ShowDetailButtons = false;
            this.viewRequestLog.OptionsView.ShowGroupPanel = false;
            this.viewRequestLog.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.viewRequestLog.OptionsView.ShowIndicator = false;
            this.viewRequestLog.OptionsView.ShowPreviewRowLines = DevExpress.Utils.DefaultBoolean.False;
            this.viewRequestLog.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.viewRequestLog.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colReqLogStamp, DevExpress.Data.ColumnSortOrder.Descending)});
            this.viewRequestLog.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.GridRequestLogItemCustomDraw);
            // 
            // colReqLogType
            // 
            this.colReqLogType.AppearanceCell.Options.UseTextOptions = true;
            this.colReqLogType.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colReqLogType.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colReqLogType.AppearanceHeader.Options.UseTextOptions = true;
            this.colReqLogType.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colReqLogType.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.colReqLogType, "colReqLogType");
            this.colReqLogType.FieldName = "Level";
            this.colReqLogType.Name = "colReqLogType";
            this.colReqLogType.OptionsColumn.AllowFocus = false;
            this.colReqLogType.OptionsColumn.FixedWidth = true;
            // 
            // colReqLogStamp
            // 
            this.colReqLogStamp.AppearanceCell.Options.UseTextOptions = true;
            this.colReqLogStamp.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colReqLogStamp.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colReqLogStamp.AppearanceHeader.Options.UseTextOptions = true;
            this.colReqLogStamp.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colReqLogStamp.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.colReqLogStamp, "colReqLogStamp");
            this.colReqLogStamp.ColumnEdit = this.repositoryItemTextEdit1;
            this.colReqLogStamp.FieldName = "LocalStamp";
            this.colReqLogStamp.Name = "colReqLogStamp";
            this.colReqLogStamp.OptionsColumn.AllowFocus = false;
            this.colReqLogStamp.OptionsColumn.FixedWidth = true;
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.DisplayFormat.FormatString = "G";
            this.repositoryItemTextEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // colReqLogUser
            // 
            this.colReqLogUser.AppearanceCell.Options.UseTextOptions = true;
            this.colReqLogUser.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colReqLogUser.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colReqLogUser.AppearanceHeader.Options.UseTextOptions = true;
            this.colReqLogUser.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colReqLogUser.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.colReqLogUser, "colReqLogUser");
            this.colReqLogUser.ColumnEdit = this.repositoryItemMemoEdit1;
            this.colReqLogUser.FieldName = "SessionOwner";
            this.colReqLogUser.Name = "colReqLogUser";
            this.colReqLogUser.OptionsColumn.AllowFocus = false;
            this.colReqLogUser.OptionsColumn.FixedWidth = true;
            // 
            // repositoryItemMemoEdit1
            // 
            this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
            this.repositoryItemMemoEdit1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // colReqLogNode
            // 
            this.colReqLogNode.AppearanceCell.Options.UseTextOptions = true;
            this.colReqLogNode.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colReqLogNode.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colReqLogNode.AppearanceHeader.Options.UseTextOptions = true;
            this.colReqLogNode.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colReqLogNode.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.colReqLogNode, "colReqLogNode");
            this.colReqLogNode.ColumnEdit = this.repositoryItemMemoEdit1;
            this.colReqLogNode.FieldName = "NodeId";
            this.colReqLogNode.Name = "colReqLogNode";
            this.colReqLogNode.OptionsColumn.FixedWidth = true;
            // 
            // colReqLogFrom
            // 
            this.colReqLogFrom.AppearanceCell.Options.UseTextOptions = true;
            this.colReqLogFrom.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colReqLogFrom.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colReqLogFrom.AppearanceHeader.Options.UseTextOptions = true;
            this.colReqLogFrom.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colReqLogFrom.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.colReqLogFrom, "colReqLogFrom");
            this.colReqLogFrom.ColumnEdit = this.repositoryItemTextEdit1;
            this.colReqLogFrom.FieldName = "RangeFromGuiFormat";
            this.colReqLogFrom.Name = "colReqLogFrom";
            this.colReqLogFrom.OptionsColumn.FixedWidth = true;
            // 
            // colReqLogTo
            // 
            this.colReqLogTo.AppearanceCell.Options.UseTextOptions = true;
            this.colReqLogTo.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colReqLogTo.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colReqLogTo.AppearanceHeader.Options.UseTextOptions = true;
            this.colReqLogTo.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colReqLogTo.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.colReqLogTo, "colReqLogTo");
            this.colReqLogTo.ColumnEdit = this.repositoryItemTextEdit1;
            this.colReqLogTo.FieldName = "RangeToGuiFormat";
            this.colReqLogTo.Name = "colReqLogTo";
            this.colReqLogTo.OptionsColumn.FixedWidth = true;
            // 
            // colReqLogDesc
            // 
            this.colReqLogDesc.AppearanceCell.Options.UseTextOptions = true;
            this.colReqLogDesc.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colReqLogDesc.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colReqLogDesc.AppearanceHeader.Options.UseTextOptions = true;
            this.colReqLogDesc.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colReqLogDesc.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.colReqLogDesc, "colReqLogDesc");
            this.colReqLogDesc.ColumnEdit = this.repositoryItemMemoEdit1;
            this.colReqLogDesc.FieldName = "Message";
            this.colReqLogDesc.Name = "colReqLogDesc";
            this.colReqLogDesc.OptionsColumn.AllowFocus = false;
            this.colReqLogDesc.OptionsColumn.FixedWidth = true;
            // 
            // toolTipControllerRequestLog
            // 
            this.toolTipControllerRequestLog.AutoPopDelay = 999999;
            this.toolTipControllerRequestLog.InitialDelay = 1;
            this.toolTipControllerRequestLog.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.OpcGridLogGetActiveObjectInfo);
            // 
            // lblRequestLogWarning
            // 
            resources.ApplyResources(this.lblRequestLogWarning, "lblRequestLogWarning");
            this.lblRequestLogWarning.Name = "lblRequestLogWarning";
            // 
            // tabServerLog
            // 
            this.tabServerLog.Controls.Add(this.gridServerLog);
            this.tabServerLog.InactiveBackColor = System.Drawing.Color.Empty;
            this.tabServerLog.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.tabServerLog.InactiveTextColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.tabServerLog, "tabServerLog");
            this.tabServerLog.Name = "tabServerLog";
            this.tabServerLog.SelectBackColor = System.Drawing.Color.Empty;
            this.tabServerLog.Selected = false;
            this.tabServerLog.SelectTextBackColor = System.Drawing.Color.Empty;
            this.tabServerLog.SelectTextColor = System.Drawing.Color.Empty;
            // 
            // gridServerLog
            // 
            resources.ApplyResources(this.gridServerLog, "gridServerLog");
            this.gridServerLog.MainView = this.viewServerLog;
            this.gridServerLog.Name = "gridServerLog";
            this.gridServerLog.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.stampEditLog,
            this.memoEditLog});
            this.gridServerLog.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewServerLog});
            // 
            // viewServerLog
            // 
            this.viewServerLog.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.viewServerLog.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colLogLevel,
            this.colLogStamp,
            this.colLogMessage});
            this.viewServerLog.GridControl = this.gridServerLog;
            this.viewServerLog.Name = "viewServerLog";
            this.viewServerLog.OptionsBehavior.AutoPopulateColumns = false;
            this.viewServerLog.OptionsBehavior.AutoSelectAllInEditor = false;
            this.viewServerLog.OptionsBehavior.AutoUpdateTotalSummary = false;
            this.viewServerLog.OptionsBehavior.Editable = false;
            this.viewServerLog.OptionsBehavior.SmartVertScrollBar = false;
            this.viewServerLog.OptionsCustomization.AllowColumnMoving = false;
            this.viewServerLog.OptionsCustomization.AllowFilter = false;
            this.viewServerLog.OptionsCustomization.AllowGroup = false;
            this.viewServerLog.OptionsDetail.AllowZoomDetail = false;
            this.viewServerLog.OptionsDetail.EnableMasterViewMode = false;
            this.viewServerLog.OptionsDetail.ShowDetailTabs = false;
            this.viewServerLog.OptionsDetail.SmartDetailExpand = false;
            this.viewServerLog.OptionsFilter.AllowColumnMRUFilterList = false;
            this.viewServerLog.OptionsFilter.AllowFilterEditor = false;
            this.viewServerLog.OptionsFilter.AllowMRUFilterList = false;
            this.viewServerLog.OptionsMenu.EnableColumnMenu = false;
            this.viewServerLog.OptionsMenu.EnableFooterMenu = false;
            this.viewServerLog.OptionsMenu.EnableGroupPanelMenu = false;
            this.viewServerLog.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.viewServerLog.OptionsSelection.UseIndicatorForSelection = false;
            this.viewServerLog.OptionsView.ShowDetailButtons = false;
            this.viewServerLog.OptionsView.ShowGroupPanel = false;
            this.viewServerLog.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.viewServerLog.OptionsView.ShowIndicator = false;
            this.viewServerLog.OptionsView.ShowPreviewRowLines = DevExpress.Utils.DefaultBoolean.False;
            this.viewServerLog.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.viewServerLog.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colLogStamp, DevExpress.Data.ColumnSortOrder.Descending)});
            this.viewServerLog.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.GridServerLogItemCustomDraw);
            // 
            // colLogLevel
            // 
            resources.ApplyResources(this.colLogLevel, "colLogLevel");
            this.colLogLevel.FieldName = "StatusCode";
            this.colLogLevel.Name = "colLogLevel";
            this.colLogLevel.OptionsColumn.AllowFocus = false;
            this.colLogLevel.OptionsColumn.FixedWidth = true;
            // 
            // colLogStamp
            // 
            this.colLogStamp.AppearanceCell.Options.UseTextOptions = true;
            this.colLogStamp.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colLogStamp.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            resources.ApplyResources(this.colLogStamp, "colLogStamp");
            this.colLogStamp.ColumnEdit = this.stampEditLog;
            this.colLogStamp.FieldName = "Stamp";
            this.colLogStamp.Name = "colLogStamp";
            this.colLogStamp.OptionsColumn.AllowFocus = false;
            this.colLogStamp.OptionsColumn.FixedWidth = true;
            // 
            // stampEditLog
            // 
            this.stampEditLog.DisplayFormat.FormatString = "G";
            this.stampEditLog.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.stampEditLog.Name = "stampEditLog";
            // 
            // colLogMessage
            // 
            resources.ApplyResources(this.colLogMessage, "colLogMessage");
            this.colLogMessage.ColumnEdit = this.memoEditLog;
            this.colLogMessage.FieldName = "Message";
            this.colLogMessage.Name = "colLogMessage";
            this.colLogMessage.OptionsColumn.AllowFocus = false;
            this.colLogMessage.OptionsColumn.FixedWidth = true;
            // 
            // memoEditLog
            // 
            this.memoEditLog.Name = "memoEditLog";
            this.memoEditLog.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // ControlOpc
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "ControlOpc";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSubscriptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox6)).EndInit();
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridSessions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewSessions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox5)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tabTags.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picTagsWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeAddressSpace)).EndInit();
            this.tabRequestLog.ResumeLayout(false);
            this.tbRequestLogLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picRequestLogWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridRequestLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewRequestLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
            this.tabServerLog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridServerLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewServerLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stampEditLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditLog)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
