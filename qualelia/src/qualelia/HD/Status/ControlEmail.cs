/*
 * Shows the state of the e-mail notification service as a colored status label, a toolbar with a
 * configuration button, and a grid of configured messages. UpdateControls puts the control into an
 * unknown, inactive state. UpdateGUIConnection reads the e-mail info and notification settings
 * through hdstatcf.hdstatag.hdstataj, colors the label and binds each message to an
 * HdMailMessageInfoViewModel row. Both methods move themselves onto the UI thread when called from
 * another thread. The configuration button edits the current settings in FormEmailConfig, writes
 * them back, and refreshes the view only if the write succeeds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using qualelia.HD.Common;
using qualelia.HD.Common.Status;
using qualelia.HD.Status.Properties;
using qualelia.Icons.Gui;
using All = qualelia.Icons.Gui.All;

namespace qualelia.HD.Status
{
    public class ControlEmail : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private GroupBox gbServer;
        private Label lblStatus;
        private Label label1;
        private ToolStrip toolStrip;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton btnConfig;
        private ToolStripSeparator toolStripSeparator7;
        private DevExpress.XtraGrid.GridControl msgGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colMsg;
        private DevExpress.XtraGrid.Columns.GridColumn colAccount;
        private DevExpress.XtraGrid.Columns.GridColumn colTo;
        private DevExpress.XtraGrid.Columns.GridColumn colActive;
        private DevExpress.XtraGrid.Columns.GridColumn colLast;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colTrigger;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit checkEditActive;

        public ControlEmail()
        {
            // Controls must exist before Style assigns images to them, and UpdateControls then
            // shows the disconnected state until UpdateGUIConnection supplies data.
            InitializeComponent();
            Style();
            UpdateControls();
        }

        /// <summary>
        /// From another thread this is queued with BeginInvoke and returns at once, so the reset
        /// happens later on the UI thread.
        /// </summary>
        public void UpdateControls()
        {
            if (this.InvokeRequired)
            {
                // the gui is updated in its own thread via update events
                BeginInvoke(new Action(UpdateControls));
                return;
            }

            // Keeps the configuration button unusable while no server data is shown.
            toolStrip.Enabled = false;

            lblStatus.Text = "?";
            lblStatus.BackColor = SystemColors.Control;
            // Clearing the data source empties the grid, so no stale messages remain visible.
            msgGrid.DataSource = null;
        }

        public void UpdateGUIConnection()
        {
            this.UpdateGUIConnection(true);
        }

        public void UpdateGUIConnection(bool estimate)
        {
            // Invoke blocks until the UI thread has run the update, unlike the queued reset in
            // UpdateControls.
            if (this.InvokeRequired)
            {
                // the gui is updated in its own thread via update events
                Invoke(new Action<bool>(UpdateGUIConnection), estimate);
                return;
            }

            try
            {
                // Both results come from the server side; a null from either is treated as not
                // connected.
                var conf = hdstatcf.hdstatag.hdstataj.GetEmailInfo();
                var notificationSettings = hdstatcf.hdstatag.hdstataj.GetNotificationSettings();
                if ((conf != null) && (notificationSettings != null))
                {
                    toolStrip.Enabled = true;
                    // Three outcomes: enabled with no error text gives a green label, enabled with
                    // error text shows that text on red, and disabled shows the neutral system
                    // color.
                    if (conf.Enabled)
                    {
                        // check if error returned
                        if (String.IsNullOrEmpty(conf.Error))
                        {
                            lblStatus.BackColor = Color.LimeGreen;
                            lblStatus.Text = string.Format(Resources.ok);
                        }
                        else
                        {
                            lblStatus.Text = conf.Error;
                            lblStatus.BackColor = Color.Red;
                        }
                    }
                    else
                    {
                        // not enabled
                        lblStatus.Text = Resources.ID_DISABLE;
                        lblStatus.BackColor = SystemColors.Control;
                    }

                    // Select is deferred, so the wrappers are built when the grid enumerates the
                    // sequence; each HdMessageInfo becomes one row sharing the same notification
                    // settings.
                    msgGrid.DataSource = conf.messageInfo.Select(msg => new HdMailMessageInfoViewModel(msg, notificationSettings));
                }
                else
                {
                    // not connected
                    UpdateControls();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The check editor uses a user-defined check style, so these images are what the Active
        /// column shows for true and false.
        /// </summary>
        private void Style()
        {
            btnConfig.Image = All.Images.ToolboxService(16);
            checkEditActive.ImageOptions.ImageChecked = qualelia.Icons.Gui.All.Images.CheckmarkGreen(16);
            checkEditActive.ImageOptions.ImageUnchecked = qualelia.Icons.Gui.All.Images.CrossRed(16);
        }

        private void btnConfig_Click(object sender, EventArgs e)
        {
            HdEmailConfig config = hdstatcf.hdstatag.hdstataj.GetEmailConfig();
            // A null configuration is handled like a lost connection, and no dialog is opened.
            if (config == null)
            {
                // connection lost
                MessageBox.Show(this, Resources.ID_ERROR_DATA_SERVER_CONN,
                    Resources.ID_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The using block disposes the dialog whether it ends with OK or Cancel; Cancel leaves
            // the server settings untouched.
            using (FormEmailConfig dlg = new FormEmailConfig())
            {
                dlg.SetInformationInGui(config);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    config = dlg.GetInformationFromGui();
                    if (hdstatcf.hdstatag.hdstataj.ModifyEmailConfig(config))
                    {
                        UpdateGUIConnection();
                    }
                    else
                    {
                        // error setting values
                        MessageBox.Show(this, Resources.ID_ERROR_DATA_SERVER_CONN,
                            Resources.ID_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Column FieldName values must match property names on HdMailMessageInfoViewModel for the
        /// grid to find the data; the view is read-only because Editable is false.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlEmail));
            this.gbServer = new GroupBox();
            this.lblStatus = new Label();
            this.label1 = new Label();
            this.toolStrip = new ToolStrip();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.btnConfig = new ToolStripButton();
            this.toolStripSeparator7 = new ToolStripSeparator();
            this.msgGrid = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colMsg = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colTrigger = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAccount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colActive = new DevExpress.XtraGrid.Columns.GridColumn();
            this.checkEditActive = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colLast = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gbServer.SuspendLayout();
            this.toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.msgGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditActive)).BeginInit();
            this.SuspendLayout();
            // 
            // gbServer
            // 
            this.gbServer.Controls.Add(this.lblStatus);
            this.gbServer.Controls.Add(this.label1);
            resources.ApplyResources(this.gbServer, "gbServer");
            this.gbServer.Name = "gbServer";
            this.gbServer.TabStop = false;
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.AutoEllipsis = true;
            this.lblStatus.BackColor = SystemColors.Control;
            this.lblStatus.BorderStyle = BorderStyle.FixedSingle;
            this.lblStatus.Name = "lblStatus";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // toolStrip
            // 
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
                this.toolStripSeparator2,
                this.btnConfig,
                this.toolStripSeparator7});
            this.toolStrip.Name = "toolStrip";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Margin = new Padding(0, 0, 5, 0);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // btnConfig
            // 
            resources.ApplyResources(this.btnConfig, "btnConfig");
            this.btnConfig.Name = "btnConfig";
            this.btnConfig.Click += new EventHandler(this.btnConfig_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Margin = new Padding(0, 0, 5, 0);
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // msgGrid
            // 
            resources.ApplyResources(this.msgGrid, "msgGrid");
            this.msgGrid.MainView = this.gridView1;
            this.msgGrid.Name = "msgGrid";
            this.msgGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
                this.repositoryItemTextEdit1,
                this.checkEditActive});
            this.msgGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.ActiveFilterEnabled = false;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
                this.colMsg,
                this.colTrigger,
                this.colAccount,
                this.colTo,
                this.colActive,
                this.colLast});
            this.gridView1.GridControl = this.msgGrid;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsCustomization.AllowColumnMoving = false;
            this.gridView1.OptionsFilter.AllowFilterEditor = false;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsView.AllowHtmlDrawGroups = false;
            this.gridView1.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.gridView1.OptionsView.ShowDetailButtons = false;
            this.gridView1.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.OptionsView.ShowPreviewRowLines = DevExpress.Utils.DefaultBoolean.False;
            // 
            // colMsg
            // 
            resources.ApplyResources(this.colMsg, "colMsg");
            this.colMsg.ColumnEdit = this.repositoryItemTextEdit1;
            this.colMsg.FieldName = "Subject";
            this.colMsg.Name = "colMsg";
            // 
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // colTrigger
            // 
            resources.ApplyResources(this.colTrigger, "colTrigger");
            this.colTrigger.FieldName = "Trigger";
            this.colTrigger.Name = "colTrigger";
            // 
            // colAccount
            // 
            resources.ApplyResources(this.colAccount, "colAccount");
            this.colAccount.FieldName = "Account";
            this.colAccount.Name = "colAccount";
            // 
            // colTo
            // 
            resources.ApplyResources(this.colTo, "colTo");
            this.colTo.FieldName = "To";
            this.colTo.Name = "colTo";
            // 
            // colActive
            // 
            resources.ApplyResources(this.colActive, "colActive");
            this.colActive.ColumnEdit = this.checkEditActive;
            this.colActive.FieldName = "Active";
            this.colActive.Name = "colActive";
            // 
            // checkEditActive
            // 
            resources.ApplyResources(this.checkEditActive, "checkEditActive");
            this.checkEditActive.CheckStyle = CheckStyles.UserDefined;
            this.checkEditActive.Name = "checkEditActive";
            // 
            // colLast
            // 
            resources.ApplyResources(this.colLast, "colLast");
            this.colLast.DisplayFormat.FormatString = "d";
            this.colLast.FieldName = "LastSent";
            this.colLast.Name = "colLast";
            // 
            // ControlEmail
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.msgGrid);
            this.Controls.Add(this.gbServer);
            this.Controls.Add(this.toolStrip);
            this.Name = "ControlEmail";
            this.gbServer.ResumeLayout(false);
            this.gbServer.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.msgGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditActive)).EndInit();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Presents one HdMessageInfo under the property names the grid columns bind to; setters write
    /// straight through to the wrapped object.
    /// </summary>
    public class HdMailMessageInfoViewModel
    {
        private readonly NotificationSettings notificationConfig;
        public HdMailMessageInfoViewModel(HdMessageInfo info, NotificationSettings notificationConfig)
        {
            Info = info;
            this.notificationConfig = notificationConfig;
        }

        public HdMessageInfo Info { get; set; }

        public string Subject
        {
            get
            {
                // Null or empty subjects fall back to the trigger, e.g. Subject "" with TriggerTag
                // "Daily" displays "Daily".
                if (!string.IsNullOrEmpty(Info.Subject))
                    return Info.Subject;
                return Trigger;
            }
            set
            {
                Info.Subject = value;
            }
        }

        public string Trigger
        {
            get
            {
                return Info.TriggerTag;
            }
            set
            {
                Info.Trigger = value;
            }
        }

        public string Account
        {
            get
            {
                return Info.Account;
            }
            set
            {
                Info.Account = value;
            }
        }

        public string To
        {
            get
            {
                return Info.To;
            }
            set
            {
                Info.To = value;
            }
        }

        public string LastSent
        {
            get
            {
                // DateTime.MinValue marks a message never sent and gives an empty cell; other
                // values are converted to local time and formatted with the current culture.
                if (Info.LastSent == DateTime.MinValue)
                    return string.Empty;
                return Info.LastSent.ToLocalTime().ToString();
            }
            set
            {
                // DateTime.Parse throws on null or unparsable text, so the setter accepts only a
                // valid date string.
                Info.LastSent = DateTime.Parse(value);
            }
        }

        /// <summary>
        /// Shown through the check editor as a green checkmark or red cross.
        /// </summary>
        public bool Active
        {
            get
            {
                return Info.Active;
            }
            set
            {
                Info.Active = value;
            }
        }
    }
}
