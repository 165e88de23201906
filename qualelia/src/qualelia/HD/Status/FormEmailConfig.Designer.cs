using System;
using qualelia.HD.Common;
using qualelia.Mail.Common;

namespace qualelia.HD.Status
{
    partial class FormEmailConfig
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEmailConfig));
            this.tabControl1 = new Crownwood.DotNetMagic.Controls.TabControl();
            this.General = new Crownwood.DotNetMagic.Controls.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbEnabled = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.Accounts = new Crownwood.DotNetMagic.Controls.TabPage();
            this.emailAccounts = new qualelia.Mail.Forms.EmailAccountsCtrl();
            this.Messages = new Crownwood.DotNetMagic.Controls.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.gcMessages = new DevExpress.XtraGrid.GridControl();
            this.gvMessages = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colEnabled = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colSubject = new DevExpress.XtraGrid.Columns.GridColumn();
            this.lbMessageList = new System.Windows.Forms.Label();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.listBoxFields = new DevExpress.XtraEditors.ListBoxControl();
            this.emailMessage = new qualelia.Mail.Forms.EmailMsgCtrl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabPage1 = new Crownwood.DotNetMagic.Controls.TabPage();
            this.tabPage2 = new Crownwood.DotNetMagic.Controls.TabPage();
            this.tabControl1.SuspendLayout();
            this.General.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.Accounts.SuspendLayout();
            this.Messages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcMessages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMessages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxFields)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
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
            this.General,
            this.Accounts,
            this.Messages});
            this.tabControl1.TextTips = true;
            this.tabControl1.SelectionChanged += new Crownwood.DotNetMagic.Controls.SelectTabHandler(this.tabControl1_SelectionChanged);
            // 
            // General
            // 
            this.General.Controls.Add(this.groupBox1);
            this.General.InactiveBackColor = System.Drawing.Color.Empty;
            this.General.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.General.InactiveTextColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.General, "General");
            this.General.Name = "General";
            this.General.SelectBackColor = System.Drawing.Color.Empty;
            this.General.SelectTextBackColor = System.Drawing.Color.Empty;
            this.General.SelectTextColor = System.Drawing.Color.Empty;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.cbEnabled);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cbEnabled
            // 
            resources.ApplyResources(this.cbEnabled, "cbEnabled");
            this.cbEnabled.Name = "cbEnabled";
            this.cbEnabled.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // Accounts
            // 
            this.Accounts.Controls.Add(this.emailAccounts);
            this.Accounts.InactiveBackColor = System.Drawing.Color.Empty;
            this.Accounts.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.Accounts.InactiveTextColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.Accounts, "Accounts");
            this.Accounts.Name = "Accounts";
            this.Accounts.SelectBackColor = System.Drawing.Color.Empty;
            this.Accounts.Selected = false;
            this.Accounts.SelectTextBackColor = System.Drawing.Color.Empty;
            this.Accounts.SelectTextColor = System.Drawing.Color.Empty;
            // 
            // emailAccounts
            // 
            this.emailAccounts.BtnOpenLogVisible = false;
            resources.ApplyResources(this.emailAccounts, "ctrlAccounts");
            this.emailAccounts.Name = "ctrlAccounts";
            // 
            // Messages
            // 
            this.Messages.Controls.Add(this.splitContainer1);
            this.Messages.InactiveBackColor = System.Drawing.Color.Empty;
            this.Messages.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.Messages.InactiveTextColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.Messages, "Messages");
            this.Messages.Name = "Messages";
            this.Messages.SelectBackColor = System.Drawing.Color.Empty;
            this.Messages.Selected = false;
            this.Messages.SelectTextBackColor = System.Drawing.Color.Empty;
            this.Messages.SelectTextColor = System.Drawing.Color.Empty;
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.emailMessage);
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.gcMessages);
            this.splitContainer2.Panel1.Controls.Add(this.lbMessageList);
            this.splitContainer2.Panel1.Controls.Add(this.btnAdd);
            this.splitContainer2.Panel1.Controls.Add(this.btnCopy);
            this.splitContainer2.Panel1.Controls.Add(this.btnRemove);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.label1);
            this.splitContainer2.Panel2.Controls.Add(this.listBoxFields);
            // 
            // gcMessages
            // 
            resources.ApplyResources(this.gcMessages, "gcMessages");
            this.gcMessages.MainView = this.gvMessages;
            this.gcMessages.Name = "gcMessages";
            this.gcMessages.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.gcMessages.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvMessages});
            // 
            // gvMessages
            // 
            this.gvMessages.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colEnabled,
            this.colSubject});
            this.gvMessages.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gvMessages.GridControl = this.gcMessages;
            this.gvMessages.Name = "gvMessages";
            this.gvMessages.OptionsCustomization.AllowFilter = false;
            this.gvMessages.OptionsCustomization.AllowGroup = false;
            this.gvMessages.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gvMessages.OptionsFilter.AllowFilterEditor = false;
            this.gvMessages.OptionsFilter.AllowMRUFilterList = false;
            this.gvMessages.OptionsMenu.EnableColumnMenu = false;
            this.gvMessages.OptionsMenu.EnableFooterMenu = false;
            this.gvMessages.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvMessages.OptionsNavigation.AutoMoveRowFocus = false;
            this.gvMessages.OptionsNavigation.UseTabKey = false;
            this.gvMessages.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvMessages.OptionsSelection.EnableAppearanceHideSelection = false;
            this.gvMessages.OptionsSelection.UseIndicatorForSelection = false;
            this.gvMessages.OptionsView.ShowColumnHeaders = false;
            this.gvMessages.OptionsView.ShowDetailButtons = false;
            this.gvMessages.OptionsView.ShowErrorPanel = DevExpress.Utils.DefaultBoolean.False;
            this.gvMessages.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gvMessages.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gvMessages.OptionsView.ShowGroupPanel = false;
            this.gvMessages.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gvMessages.OptionsView.ShowIndicator = false;
            this.gvMessages.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gvMessages.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gvMessages_CustomDrawCell);
            this.gvMessages.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvMessages_FocusedRowChanged);
            // 
            // colEnabled
            // 
            resources.ApplyResources(this.colEnabled, "colEnabled");
            this.colEnabled.ColumnEdit = this.repositoryItemCheckEdit1;
            this.colEnabled.FieldName = "Enabled";
            this.colEnabled.MaxWidth = 20;
            this.colEnabled.Name = "colEnabled";
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // colSubject
            // 
            resources.ApplyResources(this.colSubject, "colSubject");
            this.colSubject.FieldName = "Subject";
            this.colSubject.Name = "colSubject";
            this.colSubject.OptionsColumn.AllowEdit = false;
            // 
            // lbMessageList
            // 
            resources.ApplyResources(this.lbMessageList, "lbMessageList");
            this.lbMessageList.Name = "lbMessageList";
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnCopy
            // 
            resources.ApplyResources(this.btnCopy, "btnCopy");
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // listBoxFields
            // 
            resources.ApplyResources(this.listBoxFields, "listBoxFields");
            this.listBoxFields.Name = "listBoxFields";
            // 
            // emailMessage
            // 
            this.emailMessage.Abort = false;
            resources.ApplyResources(this.emailMessage, "ctrlMessages");
            this.emailMessage.Name = "ctrlMessages";
            this.emailMessage.ShowFields = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // tabPage1
            // 
            this.tabPage1.InactiveBackColor = System.Drawing.Color.Empty;
            this.tabPage1.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.tabPage1.InactiveTextColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.SelectBackColor = System.Drawing.Color.Empty;
            this.tabPage1.Selected = false;
            this.tabPage1.SelectTextBackColor = System.Drawing.Color.Empty;
            this.tabPage1.SelectTextColor = System.Drawing.Color.Empty;
            // 
            // tabPage2
            // 
            this.tabPage2.InactiveBackColor = System.Drawing.Color.Empty;
            this.tabPage2.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.tabPage2.InactiveTextColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.SelectBackColor = System.Drawing.Color.Empty;
            this.tabPage2.Selected = false;
            this.tabPage2.SelectTextBackColor = System.Drawing.Color.Empty;
            this.tabPage2.SelectTextColor = System.Drawing.Color.Empty;
            // 
            // FormEmailConfig
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Name = "FormEmailConfig";
            this.tabControl1.ResumeLayout(false);
            this.General.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.Accounts.ResumeLayout(false);
            this.Messages.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcMessages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMessages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxFields)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Crownwood.DotNetMagic.Controls.TabControl tabControl1;
        private Crownwood.DotNetMagic.Controls.TabPage Accounts;
        private qualelia.Mail.Forms.EmailAccountsCtrl emailAccounts;
        private Crownwood.DotNetMagic.Controls.TabPage Messages;
        private qualelia.Mail.Forms.EmailMsgCtrl emailMessage;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Label lbMessageList;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.ListBoxControl listBoxFields;
        private Crownwood.DotNetMagic.Controls.TabPage tabPage1;
        private Crownwood.DotNetMagic.Controls.TabPage tabPage2;
        private Crownwood.DotNetMagic.Controls.TabPage General;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox cbEnabled;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraGrid.GridControl gcMessages;
        private DevExpress.XtraGrid.Views.Grid.GridView gvMessages;
        private DevExpress.XtraGrid.Columns.GridColumn colEnabled;
        private DevExpress.XtraGrid.Columns.GridColumn colSubject;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;

        private class EmailMessageSettingsItem
        {
            private readonly FormEmailConfig parent;

            public EmailMessageSettingsItem(EmailMessageSettings item, FormEmailConfig parent)
            {
                Item = item;
                this.parent = parent;
            }
            public EmailMessageSettings Item { get; }

            public bool Enabled
            {
                get { return Item.Enabled; }
                set { Item.Enabled = value; }
            }

            public string Subject
            {
                get
                {
                    if (string.IsNullOrEmpty(Item.Subject))
                        return Item.Trigger;
                    return Item.ToString();
                }
            }
        }
    }
}
