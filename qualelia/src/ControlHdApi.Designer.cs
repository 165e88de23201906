using qualelia.HD.Client;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.HD.Status.Properties;
using qualelia.Logging;
using selnoNix.V1;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class ControlHdApi : UserControl {
    private const int ColumnAddress = 0;
    private const int ColumnUser = 1;
    private const int ColumnMethod = 2;
    private const int ColumnTime = 3;
    private System.Collections.Generic.List<HdApiClientInfo> clients;
    private HdApiInfo apiInfo;
    private System.ComponentModel.IContainer components;
    private Label label3;
    private Label lblApiVersion;
    private ToolStrip toolStrip;
    private ToolStripSeparator toolStripSeparator7;
    private GroupBox gbClients;
    private GroupBox gbServer;
    private Label label2;
    private Label label1;
    protected DevExpress.XtraGrid.GridControl gridClients;
    protected DevExpress.XtraGrid.Views.Grid.GridView viewClients;
    protected DevExpress.XtraGrid.Columns.GridColumn colAddress;
    protected DevExpress.XtraGrid.Columns.GridColumn colUser;
    protected DevExpress.XtraGrid.Columns.GridColumn colMethod;
    protected DevExpress.XtraGrid.Columns.GridColumn colTime;
    private Label lblStatus;
    private ToolTip toolTip;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripButton btnConfig;
    private Label lblPort;
    private Timer timer;
    private Label lblCert;
    private Label label8;
    private DevExpress.XtraGrid.Columns.GridColumn colCount;
    private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit ButtonEditCallHistory;
    private ToolStripButton btnGetKey;

    public ControlHdApi() {
        this.InitializeComponent();
        this.clients = new System.Collections.Generic.List<HdApiClientInfo>();
        this.gridClients.DataSource = this.clients;
        this.timer.Start();
        this.lblApiVersion.Text = HdApiService.Descriptor.File.GetOptions().GetExtension(SelnoNixExtensions.ProtoVersion);
    }

    private StatusClient Client
    {
        get
        {
            return StatusApp.Current.Client;
        }
    }

    private void timer_Tick(object sender, System.EventArgs e) {
        if (this.Visible) {
            this.UpdateStatus();
            this.viewClients.Invalidate();
        }
    }

    private void viewClients_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e) {
        HdApiClientInfo apiClientInfo = this.viewClients.GetRow(e.RowHandle) as HdApiClientInfo;
        if (apiClientInfo != null) {
            if ((System.DateTime.Now - apiClientInfo.RequestDateLocal).TotalMinutes <= 10.0) 
                e.Appearance.BackColor = System.Drawing.Color.PaleGreen;
            else
                e.Appearance.BackColor = System.Drawing.Color.Gainsboro;
        }
    }

    public void ClearStatus() {
        if (this.InvokeRequired) {
            this.BeginInvoke(new System.Action(this.ClearStatus));
        } else {
            this.toolStrip.Enabled = false;
            this.lblPort.Text = "?";
            this.lblStatus.Text = "?";
            this.lblCert.Text = "?";
            this.lblStatus.BackColor = System.Drawing.SystemColors.Control;
            this.clients.Clear();
            this.viewClients.RefreshData();
        }
    }

    public void UpdateStatus() {
        if (this.InvokeRequired) {
            this.Invoke(new System.Action(this.UpdateStatus));
        } else {
            try {
                HdApiInfo info = this.Client.GetApiInfo();
                if (info == null) {
                    this.ClearStatus();
                    this.apiInfo = null;
                } else {
                    this.apiInfo = info;
                    this.toolStrip.Enabled = true;
                    this.lblPort.Text = info.Port.ToString();
                    this.lblCert.Text = !string.IsNullOrEmpty(info.CertificateThumbprint) ? info.CertificateThumbprint : "-";
                    if (info.Enabled) {
                        if (string.IsNullOrEmpty(info.Error)) {
                            this.lblStatus.BackColor = System.Drawing.Color.LimeGreen;
                            this.lblStatus.Text = string.Format(Resources.ApiRunningOnPort, info.Port);
                        } else {
                            this.lblStatus.Text = info.Error;
                            this.lblStatus.BackColor = System.Drawing.Color.Red;
                        }
                    } else {
                        this.lblStatus.Text = Resources.ApiDisabled;
                        this.lblStatus.BackColor = System.Drawing.SystemColors.Control;
                    }
                    this.clients.Clear();
                    this.clients.AddRange(info.Clients);
                    this.viewClients.RefreshData();
                }
            } catch { }
        }
    }

    private void btnConfig_Click(object sender, System.EventArgs e) {
        IHdReader hdReader;
        if (!StatusApp.Current.CheckRights(this, PdaClientUser.ServerFlags.ManageApi, out hdReader))
            return;
        HdApiConfig apiConfig = this.Client.GetApiConfig();
        if (apiConfig == null) {
            System.Windows.Forms.MessageBox.Show(this, Resources.ApiConfigError, Resources.ApiConfigErrorCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            apiConfig = new HdApiConfig();
        }
        using (ApiConfigForm configForm = new ApiConfigForm(apiConfig)) {
            bool flag = true;
            configForm.Initialize(hdReader, StatusApp.Current.CurrentUser);
            if (configForm.Aborted)
                return;
            while (flag) {
                flag = false;
                if (configForm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
                    if (configForm.Aborted)
                        break;
                    apiConfig = configForm.GetConfig();
                    if (this.Client.SetApiConfig(apiConfig, StatusApp.Current.CurrentUser))
                        this.UpdateStatus();
                    else {
                        System.Windows.Forms.MessageBox.Show(this, Resources.ApiConfigError, Resources.ApiConfigErrorCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        flag = true;
                    }
                }
            }
        }
    }

    private void btnGetKey_Click(object sender, System.EventArgs e) {
        if (StatusApp.Current.GetReader(this, null, true, false) == null) return;
        try {
            var user = StatusApp.Current.CurrentUser;
            var userSecret = this.Client.GetApiKey(user);

            if (userSecret == null && StatusApp.Current.CanManageApi()) {
                var text = string.Format(Resources.NoApiKeyConfigureNow, user.UserName);
                if (MessageBox.Show(this, text, btnGetKey.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes) {
                    btnConfig_Click(sender, e);
                }
                return;
            }

            using (var form = new ApiKeyForm(apiInfo, user.UserName, userSecret)) {
                form.ShowDialog(this);
            }
        } catch (Exception ex) {
            qualeliaLogger.DebugFormat("Unexpected exception while retrieving API key: {0}", ex);
            MessageBox.Show(this, ex.Message, btnGetKey.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    private void ButtonEditCallHistory_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
    {
        using (CallHistoryForm historyForm = new CallHistoryForm())
        {
            HdApiClientInfo row = this.viewClients.GetRow(this.viewClients.FocusedRowHandle) as HdApiClientInfo;
            string str = row.Address.Remove(row.Address.LastIndexOf(":"));
            historyForm.LoadHistory(str);
            historyForm.ShowDialog();
        }
    }

    protected override void Dispose(bool disposing) {
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof (ControlHdApi));
        this.toolStrip = new ToolStrip();
        this.toolStripSeparator2 = new ToolStripSeparator();
        this.btnConfig = new ToolStripButton();
        this.toolStripSeparator7 = new ToolStripSeparator();
        this.btnGetKey = new ToolStripButton();
        this.gbClients = new GroupBox();
        this.gridClients = new DevExpress.XtraGrid.GridControl();
        this.viewClients = new DevExpress.XtraGrid.Views.Grid.GridView();
        this.colAddress = new DevExpress.XtraGrid.Columns.GridColumn();
        this.colUser = new DevExpress.XtraGrid.Columns.GridColumn();
        this.colCount = new DevExpress.XtraGrid.Columns.GridColumn();
        this.colMethod = new DevExpress.XtraGrid.Columns.GridColumn();
        this.ButtonEditCallHistory = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
        this.colTime = new DevExpress.XtraGrid.Columns.GridColumn();
        this.gbServer = new GroupBox();
        this.lblCert = new Label();
        this.label8 = new Label();
        this.lblApiVersion = new Label();
        this.lblPort = new Label();
        this.lblStatus = new Label();
        this.label3 = new Label();
        this.label2 = new Label();
        this.label1 = new Label();
        this.toolTip = new ToolTip(this.components);
        this.timer = new Timer(this.components);
        this.toolStrip.SuspendLayout();
        this.gbClients.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this.gridClients).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.viewClients).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.ButtonEditCallHistory).BeginInit();
        this.gbServer.SuspendLayout();
        this.SuspendLayout();
        resources.ApplyResources(this.toolStrip, "toolStrip");
        this.toolStrip.BackColor = Color.Transparent;
        this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
        this.toolStrip.Items.AddRange(new ToolStripItem[]
        {
      this.toolStripSeparator2,
      this.btnConfig,
      this.toolStripSeparator7,
      this.btnGetKey
        });
        this.toolStrip.Name = "toolStrip";
        this.toolStripSeparator2.Margin = new Padding(0, 0, 5, 0);
        this.toolStripSeparator2.Name = "toolStripSeparator2";
        resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
        this.btnConfig.Image = Resources.ImageConfig;
        resources.ApplyResources(this.btnConfig, "btnConfig");
        this.btnConfig.Name = "btnConfig";
        this.btnConfig.Click += new EventHandler(this.btnConfig_Click);
        this.toolStripSeparator7.Margin = new Padding(0, 0, 5, 0);
        this.toolStripSeparator7.Name = "toolStripSeparator7";
        resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
        this.btnGetKey.Image = Resources.ImageKey;
        resources.ApplyResources(this.btnGetKey, "btnGetKey");
        this.btnGetKey.Name = "btnGetKey";
        this.btnGetKey.Click += new EventHandler(this.btnGetKey_Click);
        this.gbClients.Controls.Add(this.gridClients);
        resources.ApplyResources(this.gbClients, "gbClients");
        this.gbClients.Name = "gbClients";
        this.gbClients.TabStop = false;
        resources.ApplyResources(this.gridClients, "gridClients");
        this.gridClients.MainView = this.viewClients;
        this.gridClients.Name = "gridClients";
        this.gridClients.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[]
        {
      this.ButtonEditCallHistory
        });
        this.gridClients.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[]
        {
      this.viewClients
        });
        this.viewClients.Appearance.Row.Options.UseTextOptions = true;
        this.viewClients.Appearance.Row.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
        this.viewClients.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[]
        {
      this.colAddress,
      this.colUser,
      this.colCount,
      this.colMethod,
      this.colTime
        });
        this.viewClients.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
        this.viewClients.GridControl = this.gridClients;
        this.viewClients.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
        this.viewClients.Name = "viewClients";
        this.viewClients.OptionsBehavior.AutoPopulateColumns = false;
        this.viewClients.OptionsBehavior.AutoSelectAllInEditor = false;
        this.viewClients.OptionsBehavior.AutoUpdateTotalSummary = false;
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
        this.viewClients.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[]
        {
      new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colTime, DevExpress.Data.ColumnSortOrder.Descending)
        });
        this.colAddress.AppearanceCell.Options.UseTextOptions = true;
        this.colAddress.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        resources.ApplyResources(this.colAddress, "colAddress");
        this.colAddress.FieldName = "Address";
        this.colAddress.Name = "colAddress";
        this.colAddress.OptionsColumn.ReadOnly = true;
        this.colUser.AppearanceCell.Options.UseTextOptions = true;
        this.colUser.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        resources.ApplyResources(this.colUser, "colUser");
        this.colUser.FieldName = "User";
        this.colUser.Name = "colUser";
        this.colUser.OptionsColumn.ReadOnly = true;
        resources.ApplyResources(this.colCount, "colCount");
        this.colCount.FieldName = "Count";
        this.colCount.Name = "colCount";
        this.colCount.OptionsColumn.ReadOnly = true;
        this.colMethod.AppearanceCell.Options.UseTextOptions = true;
        this.colMethod.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        resources.ApplyResources(this.colMethod, "colMethod");
        this.colMethod.ColumnEdit = this.ButtonEditCallHistory;
        this.colMethod.FieldName = "ApiMethod";
        this.colMethod.Name = "colMethod";
        this.colMethod.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
        resources.ApplyResources(this.ButtonEditCallHistory, "ButtonEditCallHistory");
        this.ButtonEditCallHistory.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
        {
      new DevExpress.XtraEditors.Controls.EditorButton()
        });
        this.ButtonEditCallHistory.Name = "ButtonEditCallHistory";
        this.ButtonEditCallHistory.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
        this.ButtonEditCallHistory.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ButtonEditCallHistory_ButtonPressed);
        this.colTime.AppearanceCell.Options.UseTextOptions = true;
        this.colTime.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
        resources.ApplyResources(this.colTime, "colTime");
        this.colTime.DisplayFormat.FormatString = "d";
        this.colTime.FieldName = "RequestDateLocal";
        this.colTime.Name = "colTime";
        this.colTime.OptionsColumn.ReadOnly = true;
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
        resources.ApplyResources(this.lblCert, "lblCert");
        this.lblCert.AutoEllipsis = true;
        this.lblCert.BackColor = SystemColors.Control;
        this.lblCert.BorderStyle = BorderStyle.FixedSingle;
        this.lblCert.Name = "lblCert";
        resources.ApplyResources(this.label8, "label8");
        this.label8.Name = "label8";
        this.lblApiVersion.AutoEllipsis = true;
        this.lblApiVersion.BackColor = SystemColors.Control;
        this.lblApiVersion.BorderStyle = BorderStyle.FixedSingle;
        resources.ApplyResources(this.lblApiVersion, "lblApiVersion");
        this.lblApiVersion.Name = "lblApiVersion";
        this.lblPort.AutoEllipsis = true;
        this.lblPort.BackColor = SystemColors.Control;
        this.lblPort.BorderStyle = BorderStyle.FixedSingle;
        resources.ApplyResources(this.lblPort, "lblPort");
        this.lblPort.Name = "lblPort";
        resources.ApplyResources(this.lblStatus, "lblStatus");
        this.lblStatus.AutoEllipsis = true;
        this.lblStatus.BackColor = SystemColors.Control;
        this.lblStatus.BorderStyle = BorderStyle.FixedSingle;
        this.lblStatus.Name = "lblStatus";
        resources.ApplyResources(this.label3, "label3");
        this.label3.Name = "label3";
        resources.ApplyResources(this.label2, "label2");
        this.label2.Name = "label2";
        resources.ApplyResources(this.label1, "label1");
        this.label1.Name = "label1";
        this.timer.Interval = 2000;
        this.timer.Tick += new EventHandler(this.timer_Tick);
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.gbClients);
        this.Controls.Add(this.gbServer);
        this.Controls.Add(this.toolStrip);
        this.Name = "ControlHdApi";
        this.toolStrip.ResumeLayout(false);
        this.toolStrip.PerformLayout();
        this.gbClients.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)this.gridClients).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.viewClients).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.ButtonEditCallHistory).EndInit();
        this.gbServer.ResumeLayout(false);
        this.gbServer.PerformLayout();
        this.ResumeLayout(false);
    }
}
