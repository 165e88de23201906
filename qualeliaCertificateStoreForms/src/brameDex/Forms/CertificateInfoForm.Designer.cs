namespace brameDex.Forms
{
    partial class CertificateInfoForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CertificateInfoForm));
            this.gridCtrlCertInfo = new DevExpress.XtraGrid.GridControl();
            this.gridViewCertInfo = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colCategory = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.gbChainInfo = new System.Windows.Forms.GroupBox();
            this.gridCtrlCertChain = new DevExpress.XtraGrid.GridControl();
            this.gridViewCertChain = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colChainCert = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gbCertInfo = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.gridCtrlCertInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCertInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
            this.gbChainInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridCtrlCertChain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCertChain)).BeginInit();
            this.gbCertInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridCtrlCertInfo
            // 
            resources.ApplyResources(this.gridCtrlCertInfo, "gridCtrlCertInfo");
            this.gridCtrlCertInfo.MainView = this.gridViewCertInfo;
            this.gridCtrlCertInfo.Name = "gridCtrlCertInfo";
            this.gridCtrlCertInfo.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoEdit1});
            this.gridCtrlCertInfo.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewCertInfo});
            // 
            // gridViewCertInfo
            // 
            this.gridViewCertInfo.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colCategory,
            this.colType,
            this.colValue});
            this.gridViewCertInfo.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridViewCertInfo.GridControl = this.gridCtrlCertInfo;
            this.gridViewCertInfo.GroupCount = 1;
            resources.ApplyResources(this.gridViewCertInfo, "gridViewCertInfo");
            this.gridViewCertInfo.Name = "gridViewCertInfo";
            this.gridViewCertInfo.OptionsBehavior.ReadOnly = true;
            this.gridViewCertInfo.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewCertInfo.OptionsCustomization.AllowFilter = false;
            this.gridViewCertInfo.OptionsCustomization.AllowSort = false;
            this.gridViewCertInfo.OptionsDetail.AllowZoomDetail = false;
            this.gridViewCertInfo.OptionsDetail.EnableMasterViewMode = false;
            this.gridViewCertInfo.OptionsDetail.ShowDetailTabs = false;
            this.gridViewCertInfo.OptionsDetail.SmartDetailExpand = false;
            this.gridViewCertInfo.OptionsFilter.AllowFilterEditor = false;
            this.gridViewCertInfo.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewCertInfo.OptionsHint.ShowColumnHeaderHints = false;
            this.gridViewCertInfo.OptionsMenu.EnableColumnMenu = false;
            this.gridViewCertInfo.OptionsMenu.EnableFooterMenu = false;
            this.gridViewCertInfo.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewCertInfo.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewCertInfo.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridViewCertInfo.OptionsSelection.EnableAppearanceHideSelection = false;
            this.gridViewCertInfo.OptionsView.RowAutoHeight = true;
            this.gridViewCertInfo.OptionsView.ShowColumnHeaders = false;
            this.gridViewCertInfo.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewCertInfo.OptionsView.ShowGroupPanel = false;
            this.gridViewCertInfo.OptionsView.ShowIndicator = false;
            this.gridViewCertInfo.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colCategory, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridViewCertInfo.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridViewCertInfo_RowCellStyle);
            this.gridViewCertInfo.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gridViewCertInfo_CustomColumnDisplayText);
            // 
            // colCategory
            // 
            resources.ApplyResources(this.colCategory, "colCategory");
            this.colCategory.FieldName = "Category";
            this.colCategory.Name = "colCategory";
            this.colCategory.OptionsColumn.AllowEdit = false;
            this.colCategory.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // colType
            // 
            resources.ApplyResources(this.colType, "colType");
            this.colType.FieldName = "Type";
            this.colType.Name = "colType";
            this.colType.OptionsColumn.AllowEdit = false;
            // 
            // colValue
            // 
            this.colValue.AppearanceCell.Options.UseTextOptions = true;
            this.colValue.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.colValue, "colValue");
            this.colValue.ColumnEdit = this.repositoryItemMemoEdit1;
            this.colValue.FieldName = "Value";
            this.colValue.Name = "colValue";
            // 
            // repositoryItemMemoEdit1
            // 
            this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
            this.repositoryItemMemoEdit1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // gbChainInfo
            // 
            this.gbChainInfo.Controls.Add(this.gridCtrlCertChain);
            resources.ApplyResources(this.gbChainInfo, "gbChainInfo");
            this.gbChainInfo.Name = "gbChainInfo";
            this.gbChainInfo.TabStop = false;
            // 
            // gridCtrlCertChain
            // 
            resources.ApplyResources(this.gridCtrlCertChain, "gridCtrlCertChain");
            this.gridCtrlCertChain.MainView = this.gridViewCertChain;
            this.gridCtrlCertChain.Name = "gridCtrlCertChain";
            this.gridCtrlCertChain.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewCertChain});
            // 
            // gridViewCertChain
            // 
            this.gridViewCertChain.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colChainCert});
            this.gridViewCertChain.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridViewCertChain.GridControl = this.gridCtrlCertChain;
            resources.ApplyResources(this.gridViewCertChain, "gridViewCertChain");
            this.gridViewCertChain.Name = "gridViewCertChain";
            this.gridViewCertChain.OptionsBehavior.Editable = false;
            this.gridViewCertChain.OptionsBehavior.ReadOnly = true;
            this.gridViewCertChain.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewCertChain.OptionsCustomization.AllowFilter = false;
            this.gridViewCertChain.OptionsCustomization.AllowGroup = false;
            this.gridViewCertChain.OptionsCustomization.AllowSort = false;
            this.gridViewCertChain.OptionsDetail.AllowZoomDetail = false;
            this.gridViewCertChain.OptionsDetail.EnableMasterViewMode = false;
            this.gridViewCertChain.OptionsDetail.ShowDetailTabs = false;
            this.gridViewCertChain.OptionsDetail.SmartDetailExpand = false;
            this.gridViewCertChain.OptionsFilter.AllowFilterEditor = false;
            this.gridViewCertChain.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewCertChain.OptionsHint.ShowColumnHeaderHints = false;
            this.gridViewCertChain.OptionsMenu.EnableColumnMenu = false;
            this.gridViewCertChain.OptionsMenu.EnableFooterMenu = false;
            this.gridViewCertChain.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewCertChain.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewCertChain.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridViewCertChain.OptionsSelection.EnableAppearanceHideSelection = false;
            this.gridViewCertChain.OptionsView.RowAutoHeight = true;
            this.gridViewCertChain.OptionsView.ShowColumnHeaders = false;
            this.gridViewCertChain.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewCertChain.OptionsView.ShowGroupPanel = false;
            this.gridViewCertChain.OptionsView.ShowIndicator = false;
            this.gridViewCertChain.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridViewCertChain_RowCellStyle);
            this.gridViewCertChain.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewCertChain_FocusedRowChanged);
            // 
            // colChainCert
            // 
            resources.ApplyResources(this.colChainCert, "colChainCert");
            this.colChainCert.FieldName = "DisplayName";
            this.colChainCert.Name = "colChainCert";
            // 
            // gbCertInfo
            // 
            this.gbCertInfo.Controls.Add(this.gridCtrlCertInfo);
            resources.ApplyResources(this.gbCertInfo, "gbCertInfo");
            this.gbCertInfo.Name = "gbCertInfo";
            this.gbCertInfo.TabStop = false;
            // 
            // CertificateInfoForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbCertInfo);
            this.Controls.Add(this.gbChainInfo);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CertificateInfoForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.gridCtrlCertInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCertInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
            this.gbChainInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridCtrlCertChain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewCertChain)).EndInit();
            this.gbCertInfo.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private DevExpress.XtraGrid.GridControl gridCtrlCertInfo;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewCertInfo;
        private DevExpress.XtraGrid.Columns.GridColumn colCategory;
        private DevExpress.XtraGrid.Columns.GridColumn colType;
        private DevExpress.XtraGrid.Columns.GridColumn colValue;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
        private System.Windows.Forms.GroupBox gbChainInfo;
        private System.Windows.Forms.GroupBox gbCertInfo;
        private DevExpress.XtraGrid.GridControl gridCtrlCertChain;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewCertChain;
        private DevExpress.XtraGrid.Columns.GridColumn colChainCert;
    }
}
