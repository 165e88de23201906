namespace qualelia.HD.Status
{
    partial class ClientDiagGrid
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientDiagGrid));
            this.gridClients = new DevExpress.XtraGrid.GridControl();
            this.gridViewClients = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colVersion = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUserName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colConnection = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colLicenses = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gridClients)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewClients)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridClients
            // 
            resources.ApplyResources(this.gridClients, "gridClients");
            this.gridClients.MainView = this.gridViewClients;
            this.gridClients.Name = "gridClients";
            this.gridClients.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1,
            this.repositoryItemTextEdit2,
            this.repositoryItemMemoEdit1});
            this.gridClients.ToolTipController = this.toolTipController1;
            this.gridClients.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewClients});
            // 
            // gridViewClients
            // 
            this.gridViewClients.Appearance.EvenRow.BackColor = System.Drawing.Color.LightGreen;
            this.gridViewClients.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewClients.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(205)))), ((int)(((byte)(219)))));
            this.gridViewClients.Appearance.FocusedRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridViewClients.Appearance.FocusedRow.BackColor2")));
            this.gridViewClients.Appearance.FocusedRow.ForeColor = DevExpress.LookAndFeel.DXSkinColors.ForeColors.ControlText;
            this.gridViewClients.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridViewClients.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gridViewClients.Appearance.OddRow.BackColor = System.Drawing.Color.Gainsboro;
            this.gridViewClients.Appearance.OddRow.Options.UseBackColor = true;
            this.gridViewClients.Appearance.Row.Options.UseTextOptions = true;
            this.gridViewClients.Appearance.Row.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.gridViewClients.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(205)))), ((int)(((byte)(219)))));
            this.gridViewClients.Appearance.SelectedRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridViewClients.Appearance.SelectedRow.BackColor2")));
            this.gridViewClients.Appearance.SelectedRow.ForeColor = DevExpress.LookAndFeel.DXSkinColors.ForeColors.ControlText;
            this.gridViewClients.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridViewClients.Appearance.SelectedRow.Options.UseForeColor = true;
            this.gridViewClients.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName,
            this.colVersion,
            this.colAddress,
            this.colUserName,
            this.colConnection,
            this.colLicenses});
            this.gridViewClients.GridControl = this.gridClients;
            resources.ApplyResources(this.gridViewClients, "gridViewClients");
            this.gridViewClients.Name = "gridViewClients";
            this.gridViewClients.OptionsBehavior.Editable = false;
            this.gridViewClients.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewClients.OptionsCustomization.AllowFilter = false;
            this.gridViewClients.OptionsCustomization.AllowGroup = false;
            this.gridViewClients.OptionsMenu.EnableColumnMenu = false;
            this.gridViewClients.OptionsMenu.EnableFooterMenu = false;
            this.gridViewClients.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewClients.OptionsView.RowAutoHeight = true;
            this.gridViewClients.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewClients.OptionsView.ShowGroupPanel = false;
            this.gridViewClients.PreviewLineCount = 1;
            this.gridViewClients.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.CustomDrawRowIndicator);
            this.gridViewClients.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.OnCustomDrawCell);
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            this.colName.ColumnEdit = this.repositoryItemTextEdit1;
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            //
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            this.repositoryItemTextEdit1.ReadOnly = true;

            // Version
            resources.ApplyResources(this.colVersion, "colVersion");
            this.colVersion.ColumnEdit = this.repositoryItemTextEdit1;
            this.colVersion.FieldName = "Version";
            this.colVersion.Name = "colVersion";

            // Address
            resources.ApplyResources(this.colAddress, "colAddress");
            this.colAddress.ColumnEdit = this.repositoryItemTextEdit1;
            this.colAddress.FieldName = "IPAddress";
            this.colAddress.Name = "colAddress";

            // UserName
            resources.ApplyResources(this.colUserName, "colUserName");
            this.colUserName.ColumnEdit = this.repositoryItemTextEdit1;
            this.colUserName.FieldName = "UserName";
            this.colUserName.Name = "colUserName";
            //
            // Connection
            //
            resources.ApplyResources(this.colConnection, "colConnection");
            this.colConnection.ColumnEdit = this.repositoryItemTextEdit1;
            this.colConnection.FieldName = "ConnectionTime";
            this.colConnection.Name = "colConnection";
            //
            // repositoryItemTextEdit2
            //
            resources.ApplyResources(this.repositoryItemTextEdit2, "repositoryItemTextEdit2");
            this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
            this.repositoryItemTextEdit2.ReadOnly = true;
            //
            // colLicences
            //
            resources.ApplyResources(this.colLicenses, "colLicenses");
            this.colLicenses.ColumnEdit = this.repositoryItemMemoEdit1;
            this.colLicenses.FieldName = "Licenses";
            this.colLicenses.Name = "colLicenses";
            // 
            // repositoryItemMemoEdit1
            // 
            this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
            //
            // toolTipController1
            //
            this.toolTipController1.AutoPopDelay = 10000;
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.ToolTipControllerGetActiveObjectInfo);

            // 
            // ClientDiagGrid
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridClients);
            this.Name = "ClientDiagGrid";
            ((System.ComponentModel.ISupportInitialize)(this.gridClients)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewClients)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridClients;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewClients;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colVersion;
        private DevExpress.XtraGrid.Columns.GridColumn colAddress;
        private DevExpress.XtraGrid.Columns.GridColumn colUserName;
        private DevExpress.XtraGrid.Columns.GridColumn colConnection;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit2;
        private DevExpress.XtraGrid.Columns.GridColumn colLicenses;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
    }
}
