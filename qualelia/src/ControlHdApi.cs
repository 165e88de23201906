/*
 * Shows an API server's state in a user control: a panel with status, port, certificate thumbprint
 * and API version, and two grids listing clients and streams. A two-second timer calls
 * UpdateStatus while the control is visible. UpdateStatus reads an HdApiInfo snapshot from
 * ServerConnection and refills the two lists bound to the grids, or clears everything when no
 * snapshot comes back. Toolbar buttons open a configuration dialog that saves settings back
 * through ServerConnection, and a key dialog for the current user. Clicking a client's method cell
 * opens a history dialog filtered to that client's host.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using qualelia.HD.Common;
using qualelia.HD.Common.Status;
using HdApiClientInfo = qualelia.HD.Common.Status.HdApiClientInfo;
using HdApiConfig = qualelia.HD.Common.Status.HdApiConfig;
using HdApiInfo = qualelia.HD.Common.Status.HdApiInfo;
using qualelia.HD.Status.Properties;
using qualelia.Logging;
using Google.Protobuf.Reflection;
using selnoNix.V1;
using qualelia.HD.Client;
using qualelia.HD.Status;

public class ControlHdApi : UserControl
{
	/// <summary>
	/// Bound once as the grid's data source and only cleared and refilled in place afterwards, so
	/// the binding always points at this same list.
	/// </summary>
	private readonly List<HdApiClientInfo> clients;

	private readonly List<HdApiStreamInfo> streams;

	/// <summary>
	/// Last snapshot UpdateStatus received, or null. The config dialog takes its certificate PEM
	/// from it and the key dialog receives it.
	/// </summary>
	private HdApiInfo? apiInfo;

	private System.ComponentModel.IContainer? components;

	private System.Windows.Forms.Label label3;

	private System.Windows.Forms.Label lblApiVersion;

	private System.Windows.Forms.ToolStrip toolStrip;

	private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;

	private System.Windows.Forms.GroupBox gbClients;

	private System.Windows.Forms.GroupBox gbServer;

	private System.Windows.Forms.Label label2;

	private System.Windows.Forms.Label label1;

	private System.Windows.Forms.Label lblStatus;

	private System.Windows.Forms.ToolTip toolTip;

	private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;

	private System.Windows.Forms.ToolStripButton btnConfig;

	private System.Windows.Forms.Label lblPort;

	private System.Windows.Forms.Timer updateTimer;

	private System.Windows.Forms.Label lblCert;

	private System.Windows.Forms.Label label8;

	private System.Windows.Forms.ToolStripButton btnGetKey;

	protected DevExpress.XtraGrid.GridControl gridClients;

	protected DevExpress.XtraGrid.Views.Grid.GridView viewClients;

	protected DevExpress.XtraGrid.Columns.GridColumn colAddress;

	protected DevExpress.XtraGrid.Columns.GridColumn colUser;

	private DevExpress.XtraGrid.Columns.GridColumn colCount;

	protected DevExpress.XtraGrid.Columns.GridColumn colMethod;

	private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit buttonEditCallHistory;

	protected DevExpress.XtraGrid.Columns.GridColumn colTime;

	private System.Windows.Forms.GroupBox gbStreams;

	protected DevExpress.XtraGrid.GridControl gridStreams;

	protected DevExpress.XtraGrid.Views.Grid.GridView viewStreams;

	protected DevExpress.XtraGrid.Columns.GridColumn colStreamAddress;

	protected DevExpress.XtraGrid.Columns.GridColumn colStreamUser;

	private DevExpress.XtraGrid.Columns.GridColumn colStreamSigCount;

	protected DevExpress.XtraGrid.Columns.GridColumn colStreamMethod;

	protected DevExpress.XtraGrid.Columns.GridColumn colStreamTime;

	private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;

	private System.Windows.Forms.SplitContainer splitContainer1;

	/// <summary>
	/// Expression-bodied, so every access walks the chain again and follows whatever
	/// hdstatcf.hdstatag holds at that moment.
	/// </summary>
	private hdstatby ServerConnection => hdstatcf.hdstatag.hdstataj;

	public ControlHdApi()
	{
		// Must run first, because it creates the grids, labels, buttons and timer that the
		// following lines use.
		InitializeComponent();
		InitializeIcons();
		clients = new List<HdApiClientInfo>();
		gridClients.DataSource = clients;
		streams = new List<HdApiStreamInfo>();
		gridStreams.DataSource = streams;
		// The first refresh happens only after one 2000 ms interval, not at construction.
		updateTimer.Start();
		// The version shown is a string option read from the locally generated proto descriptor of
		// HdApiService.
		lblApiVersion.Text = HdApiService.Descriptor.File.GetOptions()!.GetExtension<string>(SelnoNixExtensions.ProtoVersion);
	}

	private void InitializeIcons()
	{
		btnConfig.Image = qualelia.Icons.Gui.All.Images.ToolboxService(16);
		btnGetKey.Image = qualelia.Icons.Gui.All.Images.KeyFilledOrange(16);
	}

	private void updateTimer_Tick(object? sender, EventArgs e)
	{
		// The timer keeps ticking while the control is hidden, but hidden ticks do no polling.
		if (Visible)
		{
			UpdateStatus();
			viewClients.Invalidate();
			viewStreams.Invalidate();
		}
	}

	public void ClearStatus()
	{
		// BeginInvoke queues the call on the UI thread and returns at once. UpdateStatus uses
		// Invoke instead and blocks its caller until done.
		if (InvokeRequired)
		{
			BeginInvoke(new Action(ClearStatus));
			return;
		}
		toolStrip.Enabled = false;
		lblPort.Text = "?";
		lblStatus.Text = "?";
		lblCert.Text = "?";
		lblStatus.BackColor = SystemColors.Control;
		clients.Clear();
		streams.Clear();
		viewClients.RefreshData();
		viewStreams.RefreshData();
	}

	public void UpdateStatus()
	{
		if (InvokeRequired)
		{
			Invoke(new Action(UpdateStatus));
			return;
		}
		try
		{
			// A null snapshot also resets apiInfo, so a later config dialog gets an empty PEM
			// string.
			HdApiInfo? context = ServerConnection.hdstato();
			if (context == null)
			{
				ClearStatus();
				apiInfo = null;
				return;
			}
			apiInfo = context;
			toolStrip.Enabled = true;
			lblPort.Text = context.Port.ToString();
			lblCert.Text = (string.IsNullOrEmpty(context.CertificateThumbprint) ? "-" : context.CertificateThumbprint);
			// Three cases: enabled with no error gives green and the port formatted into a
			// resource text; enabled with an error gives red and the error text; disabled gives
			// the system colour.
			if (context.Enabled)
			{
				if (string.IsNullOrEmpty(context.Error))
				{
					lblStatus.BackColor = Color.LimeGreen;
					lblStatus.Text = string.Format(Resources.hdstatjg, context.Port);
				}
				else
				{
					lblStatus.Text = context.Error;
					lblStatus.BackColor = Color.Red;
				}
			}
			else
			{
				lblStatus.Text = Resources.hdstatdx;
				lblStatus.BackColor = SystemColors.Control;
			}
			clients.Clear();
			clients.AddRange(context.Clients);
			viewClients.RefreshData();
			streams.Clear();
			streams.AddRange(context.Streams);
			viewStreams.RefreshData();
		}
		catch
		{
		}
	}

	private void btnConfig_Click(object? sender, EventArgs e)
	{
		// A false result ends the click; otherwise context is handed to the dialog below.
		if (!hdstatcf.hdstatag.hdstatab(this, PdaClientUser.ServerFlags.View, out var context))
		{
			return;
		}
		// When no configuration is returned, an error is shown and editing starts from a default
		// HdApiConfig.
		HdApiConfig? hdApiConfig = ServerConnection.hdstatn();
		if (hdApiConfig == null)
		{
			MessageBox.Show(this, Resources.hdstateh, Resources.hdstatej, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			hdApiConfig = new HdApiConfig();
		}
		using hdstatbc configDialog = new hdstatbc(hdApiConfig, apiInfo?.CertificatePem ?? "");
		configDialog.hdstatg(context, hdstatcf.hdstatag.hdstatak);
		if (configDialog.hdstatah)
		{
			return;
		}
		// Cancel leaves retry false, and continue jumps to the while check, ending the loop. A
		// successful save refreshes and also ends it. A failed save sets retry and shows the
		// dialog again with its current entries.
		bool retry;
		do
		{
			retry = false;
			if (configDialog.ShowDialog(this) != DialogResult.OK)
			{
				continue;
			}
			if (configDialog.hdstatah)
			{
				return;
			}
			hdApiConfig = configDialog.hdstatc();
			if (ServerConnection.hdstatm(hdApiConfig, hdstatcf.hdstatag.hdstatak))
			{
				UpdateStatus();
				continue;
			}
			retry = true;
			MessageBox.Show(this, Resources.hdstateh, Resources.hdstatej, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
		while (retry);
	}

	private void btnGetKey_Click(object? sender, EventArgs e)
	{
		// A null result aborts without asking the server for a key.
		if (hdstatcf.hdstatag.hdstatz(this, null, true, false) == null)
		{
			return;
		}
		try
		{
			PdaClientUser user = hdstatcf.hdstatag.hdstatak;
			string? text = ServerConnection.hdstatq(user);
			// With no key and hdstatad true, the user is offered the config dialog. With no key
			// and hdstatad false, the key dialog still opens with a null key.
			if (text == null && hdstatcf.hdstatag.hdstatad())
			{
				if (MessageBox.Show(this, string.Format(Resources.hdstatfo, ((HdUser)user).UserName), btnGetKey.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.Yes)
				{
					btnConfig_Click(sender, e);
				}
				return;
			}
			using FormHdApiKeyCurrentUser keyDialog = new FormHdApiKeyCurrentUser(apiInfo, ((HdUser)user).UserName, text);
			keyDialog.ShowDialog(this);
		}
		catch (Exception arg)
		{
			// Failures are logged at debug level and shown to the user instead of propagating.
			qualeliaLogger.DebugFormat("Unexpected exception while retrieving API key: {0}", arg);
			MessageBox.Show(this, arg.Message, btnGetKey.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
	}

	private void buttonEditCallHistory_ButtonPressed(object sender, ButtonPressedEventArgs e)
	{
		using FormApiClientOptions historyDialog = new FormApiClientOptions();
		// The text after the last colon is removed to drop the port, e.g. "server:50051" becomes
		// "server".
		HdApiClientInfo hdApiClientInfo = viewClients.GetRow(viewClients.FocusedRowHandle) as HdApiClientInfo;
		historyDialog.SetAddressFilter(hdApiClientInfo.Address.Remove(hdApiClientInfo.Address.LastIndexOf(":")));
		historyDialog.ShowDialog();
	}

	private void gridClients_Click(object? sender, EventArgs e)
	{
		// Click carries no coordinates, so the cursor position is hit-tested. Only cells in
		// colMethod continue.
		DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo gridHitInfo = viewClients.CalcHitInfo(gridClients.PointToClient(Cursor.Position));
		if (!gridHitInfo.InRowCell || gridHitInfo.Column != colMethod)
		{
			return;
		}
		using FormApiClientOptions historyDialog = new FormApiClientOptions();
		HdApiClientInfo hdApiClientInfo = viewClients.GetRow(viewClients.FocusedRowHandle) as HdApiClientInfo;
		historyDialog.SetAddressFilter(hdApiClientInfo.Address.Remove(hdApiClientInfo.Address.LastIndexOf(":")));
		historyDialog.ShowDialog();
	}

	/// <summary>
	/// components owns the tooltip and the update timer, so disposing it also disposes the timer.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds the layout. The timer interval is 2000 ms, both views are read-only and sorted by
	/// request time descending, and column FieldNames bind to properties of the list items.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlHdApi));
		this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
		this.toolStrip = new System.Windows.Forms.ToolStrip();
		this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
		this.btnConfig = new System.Windows.Forms.ToolStripButton();
		this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
		this.btnGetKey = new System.Windows.Forms.ToolStripButton();
		this.gbClients = new System.Windows.Forms.GroupBox();
		this.gridClients = new DevExpress.XtraGrid.GridControl();
		this.viewClients = new DevExpress.XtraGrid.Views.Grid.GridView();
		this.colAddress = new DevExpress.XtraGrid.Columns.GridColumn();
		this.colUser = new DevExpress.XtraGrid.Columns.GridColumn();
		this.colCount = new DevExpress.XtraGrid.Columns.GridColumn();
		this.colMethod = new DevExpress.XtraGrid.Columns.GridColumn();
		this.buttonEditCallHistory = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
		this.colTime = new DevExpress.XtraGrid.Columns.GridColumn();
		this.gbServer = new System.Windows.Forms.GroupBox();
		this.lblCert = new System.Windows.Forms.Label();
		this.label8 = new System.Windows.Forms.Label();
		this.lblApiVersion = new System.Windows.Forms.Label();
		this.lblPort = new System.Windows.Forms.Label();
		this.lblStatus = new System.Windows.Forms.Label();
		this.label3 = new System.Windows.Forms.Label();
		this.label2 = new System.Windows.Forms.Label();
		this.label1 = new System.Windows.Forms.Label();
		this.toolTip = new System.Windows.Forms.ToolTip(this.components);
		this.updateTimer = new System.Windows.Forms.Timer(this.components);
		this.gbStreams = new System.Windows.Forms.GroupBox();
		this.gridStreams = new DevExpress.XtraGrid.GridControl();
		this.viewStreams = new DevExpress.XtraGrid.Views.Grid.GridView();
		this.colStreamAddress = new DevExpress.XtraGrid.Columns.GridColumn();
		this.colStreamUser = new DevExpress.XtraGrid.Columns.GridColumn();
		this.colStreamSigCount = new DevExpress.XtraGrid.Columns.GridColumn();
		this.colStreamMethod = new DevExpress.XtraGrid.Columns.GridColumn();
		this.colStreamTime = new DevExpress.XtraGrid.Columns.GridColumn();
		this.splitContainer1 = new System.Windows.Forms.SplitContainer();
		((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
		this.toolStrip.SuspendLayout();
		this.gbClients.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.gridClients)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.viewClients)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.buttonEditCallHistory)).BeginInit();
		this.gbServer.SuspendLayout();
		this.gbStreams.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.gridStreams)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.viewStreams)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
		this.splitContainer1.Panel1.SuspendLayout();
		this.splitContainer1.Panel2.SuspendLayout();
		this.splitContainer1.SuspendLayout();
		this.SuspendLayout();
		// 
		// repositoryItemButtonEdit1
		// 
		this.repositoryItemButtonEdit1.AllowFocused = false;
		this.repositoryItemButtonEdit1.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
		resources.ApplyResources(this.repositoryItemButtonEdit1, "repositoryItemButtonEdit1");
		this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
		this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
		this.repositoryItemButtonEdit1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
		// 
		// toolStrip
		// 
		resources.ApplyResources(this.toolStrip, "toolStrip");
		this.toolStrip.BackColor = System.Drawing.Color.Transparent;
		this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
		this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator2,
            this.btnConfig,
            this.toolStripSeparator7,
            this.btnGetKey});
		this.toolStrip.Name = "toolStrip";
		// 
		// toolStripSeparator2
		// 
		this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
		this.toolStripSeparator2.Name = "toolStripSeparator2";
		resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
		// 
		// btnConfig
		// 
		resources.ApplyResources(this.btnConfig, "btnConfig");
		this.btnConfig.Name = "btnConfig";
		this.btnConfig.Click += new System.EventHandler(this.btnConfig_Click);
		// 
		// toolStripSeparator7
		// 
		this.toolStripSeparator7.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
		this.toolStripSeparator7.Name = "toolStripSeparator7";
		resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
		// 
		// btnGetKey
		// 
		resources.ApplyResources(this.btnGetKey, "btnGetKey");
		this.btnGetKey.Name = "btnGetKey";
		this.btnGetKey.Click += new System.EventHandler(this.btnGetKey_Click);
		// 
		// gbClients
		// 
		this.gbClients.Controls.Add(this.gridClients);
		resources.ApplyResources(this.gbClients, "gbClients");
		this.gbClients.Name = "gbClients";
		this.gbClients.TabStop = false;
		// 
		// gridClients
		// 
		resources.ApplyResources(this.gridClients, "gridClients");
		this.gridClients.MainView = this.viewClients;
		this.gridClients.Name = "gridClients";
		this.gridClients.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.buttonEditCallHistory});
		this.gridClients.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewClients});
		this.gridClients.Click += new System.EventHandler(this.gridClients_Click);
		// 
		// viewClients
		// 
		this.viewClients.Appearance.Row.Options.UseTextOptions = true;
		this.viewClients.Appearance.Row.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
		this.viewClients.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colAddress,
            this.colUser,
            this.colCount,
            this.colMethod,
            this.colTime});
		this.viewClients.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
		this.viewClients.GridControl = this.gridClients;
		this.viewClients.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
		this.viewClients.Name = "viewClients";
		this.viewClients.OptionsBehavior.AutoPopulateColumns = false;
		this.viewClients.OptionsBehavior.AutoSelectAllInEditor = false;
		this.viewClients.OptionsBehavior.AutoUpdateTotalSummary = false;
		this.viewClients.OptionsBehavior.Editable = false;
		this.viewClients.OptionsBehavior.KeepGroupExpandedOnSorting = false;
		this.viewClients.OptionsCustomization.AllowColumnMoving = false;
		this.viewClients.OptionsCustomization.AllowFilter = false;
		this.viewClients.OptionsCustomization.AllowGroup = false;
		this.viewClients.OptionsCustomization.AllowSort = false;
		this.viewClients.OptionsDetail.AllowZoomDetail = false;
		this.viewClients.OptionsDetail.EnableMasterViewMode = false;
		this.viewClients.OptionsMenu.EnableColumnMenu = false;
		this.viewClients.OptionsMenu.EnableFooterMenu = false;
		this.viewClients.OptionsMenu.EnableGroupPanelMenu = false;
		this.viewClients.OptionsNavigation.AutoMoveRowFocus = false;
		this.viewClients.OptionsNavigation.UseTabKey = false;
		this.viewClients.OptionsPrint.AutoWidth = false;
		this.viewClients.OptionsPrint.ExpandAllGroups = false;
		this.viewClients.OptionsPrint.PrintFooter = false;
		this.viewClients.OptionsPrint.PrintGroupFooter = false;
		this.viewClients.OptionsPrint.PrintHeader = false;
		this.viewClients.OptionsPrint.PrintHorzLines = false;
		this.viewClients.OptionsPrint.PrintVertLines = false;
		this.viewClients.OptionsSelection.EnableAppearanceFocusedCell = false;
		this.viewClients.OptionsSelection.EnableAppearanceFocusedRow = false;
		this.viewClients.OptionsSelection.EnableAppearanceHideSelection = false;
		this.viewClients.OptionsView.ShowDetailButtons = false;
		this.viewClients.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
		this.viewClients.OptionsView.ShowGroupPanel = false;
		this.viewClients.OptionsView.ShowIndicator = false;
		this.viewClients.ScrollStyle = DevExpress.XtraGrid.Views.Grid.ScrollStyleFlags.LiveVertScroll;
		this.viewClients.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colTime, DevExpress.Data.ColumnSortOrder.Descending)});
		// 
		// colAddress
		// 
		this.colAddress.AppearanceCell.Options.UseTextOptions = true;
		this.colAddress.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
		resources.ApplyResources(this.colAddress, "colAddress");
		this.colAddress.FieldName = "Address";
		this.colAddress.Name = "colAddress";
		this.colAddress.OptionsColumn.ReadOnly = true;
		// 
		// colUser
		// 
		this.colUser.AppearanceCell.Options.UseTextOptions = true;
		this.colUser.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
		resources.ApplyResources(this.colUser, "colUser");
		this.colUser.FieldName = "User";
		this.colUser.Name = "colUser";
		this.colUser.OptionsColumn.ReadOnly = true;
		// 
		// colCount
		// 
		resources.ApplyResources(this.colCount, "colCount");
		this.colCount.FieldName = "Count";
		this.colCount.Name = "colCount";
		this.colCount.OptionsColumn.ReadOnly = true;
		// 
		// colMethod
		// 
		this.colMethod.AppearanceCell.Options.UseTextOptions = true;
		this.colMethod.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
		resources.ApplyResources(this.colMethod, "colMethod");
		this.colMethod.ColumnEdit = this.buttonEditCallHistory;
		this.colMethod.FieldName = "ApiMethod";
		this.colMethod.Name = "colMethod";
		this.colMethod.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
		// 
		// ButtonEditCallHistory
		// 
		this.buttonEditCallHistory.AllowFocused = false;
		this.buttonEditCallHistory.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
		resources.ApplyResources(this.buttonEditCallHistory, "ButtonEditCallHistory");
		this.buttonEditCallHistory.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
		this.buttonEditCallHistory.Name = "ButtonEditCallHistory";
		this.buttonEditCallHistory.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
		this.buttonEditCallHistory.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEditCallHistory_ButtonPressed);
		// 
		// colTime
		// 
		this.colTime.AppearanceCell.Options.UseTextOptions = true;
		this.colTime.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
		resources.ApplyResources(this.colTime, "colTime");
		this.colTime.DisplayFormat.FormatString = "d";
		this.colTime.FieldName = "RequestDateLocal";
		this.colTime.Name = "colTime";
		this.colTime.OptionsColumn.ReadOnly = true;
		// 
		// gbServer
		// 
		this.gbServer.Controls.Add(this.lblCert);
		this.gbServer.Controls.Add(this.label8);
		this.gbServer.Controls.Add(this.lblApiVersion);
		this.gbServer.Controls.Add(this.lblPort);
		this.gbServer.Controls.Add(this.lblStatus);
		this.gbServer.Controls.Add(this.label3);
		this.gbServer.Controls.Add(this.label2);
		this.gbServer.Controls.Add(this.label1);
		resources.ApplyResources(this.gbServer, "gbServer");
		this.gbServer.Name = "gbServer";
		this.gbServer.TabStop = false;
		// 
		// lblCert
		// 
		resources.ApplyResources(this.lblCert, "lblCert");
		this.lblCert.AutoEllipsis = true;
		this.lblCert.BackColor = System.Drawing.SystemColors.Control;
		this.lblCert.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.lblCert.Name = "lblCert";
		// 
		// label8
		// 
		resources.ApplyResources(this.label8, "label8");
		this.label8.Name = "label8";
		// 
		// lblApiVersion
		// 
		this.lblApiVersion.AutoEllipsis = true;
		this.lblApiVersion.BackColor = System.Drawing.SystemColors.Control;
		this.lblApiVersion.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		resources.ApplyResources(this.lblApiVersion, "lblApiVersion");
		this.lblApiVersion.Name = "lblApiVersion";
		// 
		// lblPort
		// 
		this.lblPort.AutoEllipsis = true;
		this.lblPort.BackColor = System.Drawing.SystemColors.Control;
		this.lblPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		resources.ApplyResources(this.lblPort, "lblPort");
		this.lblPort.Name = "lblPort";
		// 
		// lblStatus
		// 
		resources.ApplyResources(this.lblStatus, "lblStatus");
		this.lblStatus.AutoEllipsis = true;
		this.lblStatus.BackColor = System.Drawing.SystemColors.Control;
		this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.lblStatus.Name = "lblStatus";
		// 
		// label3
		// 
		resources.ApplyResources(this.label3, "label3");
		this.label3.Name = "label3";
		// 
		// label2
		// 
		resources.ApplyResources(this.label2, "label2");
		this.label2.Name = "label2";
		// 
		// label1
		// 
		resources.ApplyResources(this.label1, "label1");
		this.label1.Name = "label1";
		// 
		// updateTimer
		// 
		this.updateTimer.Interval = 2000;
		this.updateTimer.Tick += new System.EventHandler(this.updateTimer_Tick);
		// 
		// gbStreams
		// 
		this.gbStreams.Controls.Add(this.gridStreams);
		resources.ApplyResources(this.gbStreams, "gbStreams");
		this.gbStreams.Name = "gbStreams";
		this.gbStreams.TabStop = false;
		// 
		// gridStreams
		// 
		resources.ApplyResources(this.gridStreams, "gridStreams");
		this.gridStreams.MainView = this.viewStreams;
		this.gridStreams.Name = "gridStreams";
		this.gridStreams.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewStreams});
		// 
		// viewStreams
		// 
		this.viewStreams.Appearance.Row.Options.UseTextOptions = true;
		this.viewStreams.Appearance.Row.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
		this.viewStreams.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colStreamAddress,
            this.colStreamUser,
            this.colStreamSigCount,
            this.colStreamMethod,
            this.colStreamTime});
		this.viewStreams.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
		this.viewStreams.GridControl = this.gridStreams;
		this.viewStreams.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
		this.viewStreams.Name = "viewStreams";
		this.viewStreams.OptionsBehavior.AutoPopulateColumns = false;
		this.viewStreams.OptionsBehavior.AutoSelectAllInEditor = false;
		this.viewStreams.OptionsBehavior.AutoUpdateTotalSummary = false;
		this.viewStreams.OptionsBehavior.Editable = false;
		this.viewStreams.OptionsBehavior.KeepGroupExpandedOnSorting = false;
		this.viewStreams.OptionsCustomization.AllowColumnMoving = false;
		this.viewStreams.OptionsCustomization.AllowFilter = false;
		this.viewStreams.OptionsCustomization.AllowGroup = false;
		this.viewStreams.OptionsCustomization.AllowSort = false;
		this.viewStreams.OptionsDetail.AllowZoomDetail = false;
		this.viewStreams.OptionsDetail.EnableMasterViewMode = false;
		this.viewStreams.OptionsMenu.EnableColumnMenu = false;
		this.viewStreams.OptionsMenu.EnableFooterMenu = false;
		this.viewStreams.OptionsMenu.EnableGroupPanelMenu = false;
		this.viewStreams.OptionsNavigation.AutoMoveRowFocus = false;
		this.viewStreams.OptionsNavigation.UseTabKey = false;
		this.viewStreams.OptionsPrint.AutoWidth = false;
		this.viewStreams.OptionsPrint.ExpandAllGroups = false;
		this.viewStreams.OptionsPrint.PrintFooter = false;
		this.viewStreams.OptionsPrint.PrintGroupFooter = false;
		this.viewStreams.OptionsPrint.PrintHeader = false;
		this.viewStreams.OptionsPrint.PrintHorzLines = false;
		this.viewStreams.OptionsPrint.PrintVertLines = false;
		this.viewStreams.OptionsSelection.EnableAppearanceFocusedCell = false;
		this.viewStreams.OptionsSelection.EnableAppearanceFocusedRow = false;
		this.viewStreams.OptionsSelection.EnableAppearanceHideSelection = false;
		this.viewStreams.OptionsView.ShowDetailButtons = false;
		this.viewStreams.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
		this.viewStreams.OptionsView.ShowGroupPanel = false;
		this.viewStreams.OptionsView.ShowIndicator = false;
		this.viewStreams.ScrollStyle = DevExpress.XtraGrid.Views.Grid.ScrollStyleFlags.LiveVertScroll;
		this.viewStreams.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colStreamTime, DevExpress.Data.ColumnSortOrder.Descending)});
		// 
		// colStreamAddress
		// 
		this.colStreamAddress.AppearanceCell.Options.UseTextOptions = true;
		this.colStreamAddress.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
		resources.ApplyResources(this.colStreamAddress, "colStreamAddress");
		this.colStreamAddress.FieldName = "Address";
		this.colStreamAddress.Name = "colStreamAddress";
		this.colStreamAddress.OptionsColumn.ReadOnly = true;
		// 
		// colStreamUser
		// 
		this.colStreamUser.AppearanceCell.Options.UseTextOptions = true;
		this.colStreamUser.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
		resources.ApplyResources(this.colStreamUser, "colStreamUser");
		this.colStreamUser.FieldName = "User";
		this.colStreamUser.Name = "colStreamUser";
		this.colStreamUser.OptionsColumn.ReadOnly = true;
		// 
		// colStreamSigCount
		// 
		resources.ApplyResources(this.colStreamSigCount, "colStreamSigCount");
		this.colStreamSigCount.FieldName = "SigCount";
		this.colStreamSigCount.Name = "colStreamSigCount";
		this.colStreamSigCount.OptionsColumn.ReadOnly = true;
		// 
		// colStreamMethod
		// 
		this.colStreamMethod.AppearanceCell.Options.UseTextOptions = true;
		this.colStreamMethod.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
		resources.ApplyResources(this.colStreamMethod, "colStreamMethod");
		this.colStreamMethod.FieldName = "ApiMethod";
		this.colStreamMethod.Name = "colStreamMethod";
		this.colStreamMethod.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
		// 
		// colStreamTime
		// 
		this.colStreamTime.AppearanceCell.Options.UseTextOptions = true;
		this.colStreamTime.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
		resources.ApplyResources(this.colStreamTime, "colStreamTime");
		this.colStreamTime.DisplayFormat.FormatString = "d";
		this.colStreamTime.FieldName = "RequestDateLocal";
		this.colStreamTime.Name = "colStreamTime";
		this.colStreamTime.OptionsColumn.ReadOnly = true;
		// 
		// splitContainer1
		// 
		resources.ApplyResources(this.splitContainer1, "splitContainer1");
		this.splitContainer1.Name = "splitContainer1";
		// 
		// splitContainer1.Panel1
		// 
		this.splitContainer1.Panel1.Controls.Add(this.gbClients);
		// 
		// splitContainer1.Panel2
		// 
		this.splitContainer1.Panel2.Controls.Add(this.gbStreams);
		// 
		// ControlHdApi
		// 
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.splitContainer1);
		this.Controls.Add(this.gbServer);
		this.Controls.Add(this.toolStrip);
		this.Name = "ControlHdApi";
		((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
		this.toolStrip.ResumeLayout(false);
		this.toolStrip.PerformLayout();
		this.gbClients.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.gridClients)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.viewClients)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.buttonEditCallHistory)).EndInit();
		this.gbServer.ResumeLayout(false);
		this.gbServer.PerformLayout();
		this.gbStreams.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.gridStreams)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.viewStreams)).EndInit();
		this.splitContainer1.Panel1.ResumeLayout(false);
		this.splitContainer1.Panel2.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
		this.splitContainer1.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
