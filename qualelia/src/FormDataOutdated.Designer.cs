using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;

partial class FormDataOutdated
{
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
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDataOutdated));
        this.gbFully = new System.Windows.Forms.GroupBox();
        this.gridFully = new DevExpress.XtraGrid.GridControl();
        this.viewFully = new DevExpress.XtraGrid.Views.Grid.GridView();
        this.colRange = new DevExpress.XtraGrid.Columns.GridColumn();
        this.rangeEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
        this.colPath = new DevExpress.XtraGrid.Columns.GridColumn();
        this.textEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
        this.gbPartly = new System.Windows.Forms.GroupBox();
        this.gridPartly = new DevExpress.XtraGrid.GridControl();
        this.viewPartly = new DevExpress.XtraGrid.Views.Grid.GridView();
        this.colRange2 = new DevExpress.XtraGrid.Columns.GridColumn();
        this.rangeEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
        this.colPath2 = new DevExpress.XtraGrid.Columns.GridColumn();
        this.textEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
        this.panel1 = new System.Windows.Forms.Panel();
        this.label = new System.Windows.Forms.Label();
        this.pb = new System.Windows.Forms.PictureBox();
        this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
        this.panel2 = new System.Windows.Forms.Panel();
        this.btnCancel = new System.Windows.Forms.Button();
        this.btnNext = new System.Windows.Forms.Button();
        this.gbFully.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.gridFully)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.viewFully)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.rangeEdit)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit)).BeginInit();
        this.gbPartly.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.gridPartly)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.viewPartly)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.rangeEdit2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit2)).BeginInit();
        this.panel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pb)).BeginInit();
        this.tableLayoutPanel.SuspendLayout();
        this.panel2.SuspendLayout();
        this.SuspendLayout();
        // 
        // gbFully
        // 
        this.gbFully.Controls.Add(this.gridFully);
        resources.ApplyResources(this.gbFully, "gbFully");
        this.gbFully.Name = "gbFully";
        this.gbFully.TabStop = false;
        // 
        // gridFully
        // 
        resources.ApplyResources(this.gridFully, "gridFully");
        this.gridFully.EmbeddedNavigator.Name = "";
        this.gridFully.MainView = this.viewFully;
        this.gridFully.Name = "gridFully";
        this.gridFully.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.textEdit,
            this.rangeEdit});
        this.gridFully.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewFully});
        // 
        // viewFully
        // 
        this.viewFully.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colRange,
            this.colPath});
        this.viewFully.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
        this.viewFully.GridControl = this.gridFully;
        this.viewFully.Name = "viewFully";
        this.viewFully.OptionsCustomization.AllowFilter = false;
        this.viewFully.OptionsCustomization.AllowGroup = false;
        this.viewFully.OptionsFilter.AllowColumnMRUFilterList = false;
        this.viewFully.OptionsFilter.AllowFilterEditor = false;
        this.viewFully.OptionsFilter.AllowMRUFilterList = false;
        this.viewFully.OptionsMenu.EnableColumnMenu = false;
        this.viewFully.OptionsMenu.EnableFooterMenu = false;
        this.viewFully.OptionsMenu.EnableGroupPanelMenu = false;
        this.viewFully.OptionsNavigation.AutoMoveRowFocus = false;
        this.viewFully.OptionsNavigation.UseTabKey = false;
        this.viewFully.OptionsSelection.EnableAppearanceFocusedCell = false;
        this.viewFully.OptionsSelection.EnableAppearanceFocusedRow = false;
        this.viewFully.OptionsSelection.EnableAppearanceHideSelection = false;
        this.viewFully.OptionsSelection.UseIndicatorForSelection = false;
        this.viewFully.OptionsView.ShowDetailButtons = false;
        this.viewFully.OptionsView.ShowGroupPanel = false;
        this.viewFully.OptionsView.ShowIndicator = false;
        this.viewFully.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colRange, DevExpress.Data.ColumnSortOrder.Ascending)});
        // 
        // colRange
        // 
        resources.ApplyResources(this.colRange, "colRange");
        this.colRange.ColumnEdit = this.rangeEdit;
        this.colRange.FieldName = "Range";
        this.colRange.Name = "colRange";
        this.colRange.OptionsColumn.AllowEdit = false;
        // 
        // rangeEdit
        // 
        resources.ApplyResources(this.rangeEdit, "rangeEdit");
        this.rangeEdit.DisplayFormat.FormatString = "G";
        this.rangeEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
        this.rangeEdit.Name = "rangeEdit";
        // 
        // colPath
        // 
        resources.ApplyResources(this.colPath, "colPath");
        this.colPath.ColumnEdit = this.textEdit;
        this.colPath.FieldName = "Dir";
        this.colPath.Name = "colPath";
        this.colPath.OptionsColumn.AllowEdit = false;
        // 
        // textEdit
        // 
        resources.ApplyResources(this.textEdit, "textEdit");
        this.textEdit.Name = "textEdit";
        // 
        // gbPartly
        // 
        this.gbPartly.Controls.Add(this.gridPartly);
        resources.ApplyResources(this.gbPartly, "gbPartly");
        this.gbPartly.Name = "gbPartly";
        this.gbPartly.TabStop = false;
        // 
        // gridPartly
        // 
        resources.ApplyResources(this.gridPartly, "gridPartly");
        this.gridPartly.EmbeddedNavigator.Name = "";
        this.gridPartly.MainView = this.viewPartly;
        this.gridPartly.Name = "gridPartly";
        this.gridPartly.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.textEdit2,
            this.rangeEdit2});
        this.gridPartly.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewPartly});
        // 
        // viewPartly
        // 
        this.viewPartly.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colRange2,
            this.colPath2});
        this.viewPartly.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
        this.viewPartly.GridControl = this.gridPartly;
        this.viewPartly.Name = "viewPartly";
        this.viewPartly.OptionsCustomization.AllowFilter = false;
        this.viewPartly.OptionsCustomization.AllowGroup = false;
        this.viewPartly.OptionsFilter.AllowColumnMRUFilterList = false;
        this.viewPartly.OptionsFilter.AllowFilterEditor = false;
        this.viewPartly.OptionsFilter.AllowMRUFilterList = false;
        this.viewPartly.OptionsMenu.EnableColumnMenu = false;
        this.viewPartly.OptionsMenu.EnableFooterMenu = false;
        this.viewPartly.OptionsMenu.EnableGroupPanelMenu = false;
        this.viewPartly.OptionsNavigation.AutoMoveRowFocus = false;
        this.viewPartly.OptionsNavigation.UseTabKey = false;
        this.viewPartly.OptionsSelection.EnableAppearanceFocusedCell = false;
        this.viewPartly.OptionsSelection.EnableAppearanceFocusedRow = false;
        this.viewPartly.OptionsSelection.EnableAppearanceHideSelection = false;
        this.viewPartly.OptionsSelection.UseIndicatorForSelection = false;
        this.viewPartly.OptionsView.ShowDetailButtons = false;
        this.viewPartly.OptionsView.ShowGroupPanel = false;
        this.viewPartly.OptionsView.ShowIndicator = false;
        this.viewPartly.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colRange2, DevExpress.Data.ColumnSortOrder.Ascending)});
        // 
        // colRange2
        // 
        resources.ApplyResources(this.colRange2, "colRange2");
        this.colRange2.ColumnEdit = this.rangeEdit2;
        this.colRange2.FieldName = "Range";
        this.colRange2.Name = "colRange2";
        this.colRange2.OptionsColumn.AllowEdit = false;
        // 
        // rangeEdit2
        // 
        resources.ApplyResources(this.rangeEdit2, "rangeEdit2");
        this.rangeEdit2.DisplayFormat.FormatString = "G";
        this.rangeEdit2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
        this.rangeEdit2.Name = "rangeEdit2";
        // 
        // colPath2
        // 
        resources.ApplyResources(this.colPath2, "colPath2");
        this.colPath2.ColumnEdit = this.textEdit2;
        this.colPath2.FieldName = "Dir";
        this.colPath2.Name = "colPath2";
        this.colPath2.OptionsColumn.AllowEdit = false;
        // 
        // textEdit2
        // 
        resources.ApplyResources(this.textEdit2, "textEdit2");
        this.textEdit2.Name = "textEdit2";
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.label);
        this.panel1.Controls.Add(this.pb);
        resources.ApplyResources(this.panel1, "panel1");
        this.panel1.Name = "panel1";
        // 
        // label
        // 
        resources.ApplyResources(this.label, "label");
        this.label.Name = "label";
        // 
        // pb
        // 
        resources.ApplyResources(this.pb, "pb");
        this.pb.Image = global::qualelia.HD.Status.Properties.Resources.hdstatbqd;
        this.pb.Name = "pb";
        this.pb.TabStop = false;
        // 
        // tableLayoutPanel
        // 
        resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
        this.tableLayoutPanel.Controls.Add(this.gbPartly, 0, 1);
        this.tableLayoutPanel.Controls.Add(this.gbFully, 0, 0);
        this.tableLayoutPanel.Name = "tableLayoutPanel";
        // 
        // panel2
        // 
        this.panel2.Controls.Add(this.btnCancel);
        this.panel2.Controls.Add(this.btnNext);
        resources.ApplyResources(this.panel2, "panel2");
        this.panel2.Name = "panel2";
        // 
        // btnCancel
        // 
        resources.ApplyResources(this.btnCancel, "btnCancel");
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        // 
        // btnNext
        // 
        resources.ApplyResources(this.btnNext, "btnNext");
        this.btnNext.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btnNext.Name = "btnNext";
        this.btnNext.UseVisualStyleBackColor = true;
        // 
        // FormDataOutdated
        // 
        this.AcceptButton = this.btnNext;
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ControlBox = false;
        this.Controls.Add(this.tableLayoutPanel);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.panel2);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
        this.Name = "FormDataOutdated";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.TopMost = true;
        this.gbFully.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.gridFully)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.viewFully)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.rangeEdit)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit)).EndInit();
        this.gbPartly.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.gridPartly)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.viewPartly)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.rangeEdit2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit2)).EndInit();
        this.panel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.pb)).EndInit();
        this.tableLayoutPanel.ResumeLayout(false);
        this.panel2.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.GroupBox gbFully;
    private DevExpress.XtraGrid.GridControl gridFully;
    private DevExpress.XtraGrid.Views.Grid.GridView viewFully;
    private DevExpress.XtraGrid.Columns.GridColumn colRange;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit rangeEdit;
    private GridColumn colPath;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit textEdit;
    private System.Windows.Forms.GroupBox gbPartly;
    private DevExpress.XtraGrid.GridControl gridPartly;
    private DevExpress.XtraGrid.Views.Grid.GridView viewPartly;
    private DevExpress.XtraGrid.Columns.GridColumn colRange2;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit rangeEdit2;
    private GridColumn colPath2;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit textEdit2;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label label;
    private System.Windows.Forms.PictureBox pb;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button btnNext;
}
