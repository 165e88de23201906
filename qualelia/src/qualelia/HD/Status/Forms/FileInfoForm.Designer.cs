namespace qualelia.HD.Status.Forms
{
    using System.Windows.Forms;
    using qualelia.HD.Common;
    using qualelia.Utility;

    public partial class FileInfoForm
    {
        #region Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FileInfoForm));
            this.gbGeneral = new GroupBox();
            this.lblRange = new DevExpress.XtraEditors.LabelControl();
            this.lblSegment = new DevExpress.XtraEditors.LabelControl();
            this.lblStore = new DevExpress.XtraEditors.LabelControl();
            this.label6 = new Label();
            this.label3 = new Label();
            this.label1 = new Label();
            this.gbSignals = new GroupBox();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSignal = new DevExpress.XtraGrid.Columns.GridColumn();
            this.textEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colUnit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCom1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCom2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnOk = new Button();
            this.gbGeneral.SuspendLayout();
            this.gbSignals.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit)).BeginInit();
            this.SuspendLayout();
            //
            // gbGeneral
            //
            resources.ApplyResources(this.gbGeneral, "gbGeneral");
            this.gbGeneral.Controls.Add(this.lblRange);
            this.gbGeneral.Controls.Add(this.lblSegment);
            this.gbGeneral.Controls.Add(this.lblStore);
            this.gbGeneral.Controls.Add(this.label6);
            this.gbGeneral.Controls.Add(this.label3);
            this.gbGeneral.Controls.Add(this.label1);
            this.gbGeneral.Name = "gbGeneral";
            this.gbGeneral.TabStop = false;
            //
            // lblRange
            //
            resources.ApplyResources(this.lblRange, "lblRange");
            this.lblRange.AutoEllipsis = true;
            this.lblRange.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblRange.Name = "lblRange";
            //
            // lblSegment
            //
            resources.ApplyResources(this.lblSegment, "lblSegment");
            this.lblSegment.AutoEllipsis = true;
            this.lblSegment.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblSegment.Name = "lblSegment";
            //
            // lblStore
            //
            resources.ApplyResources(this.lblStore, "lblStore");
            this.lblStore.AutoEllipsis = true;
            this.lblStore.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblStore.Name = "lblStore";
            //
            // label6
            //
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            //
            // label3
            //
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // gbSignals
            //
            resources.ApplyResources(this.gbSignals, "gbSignals");
            this.gbSignals.Controls.Add(this.gridControl);
            this.gbSignals.Name = "gbSignals";
            this.gbSignals.TabStop = false;
            //
            // gridControl
            //
            resources.ApplyResources(this.gridControl, "gridControl");
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.textEdit});
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            //
            // gridView
            //
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSignal,
            this.colUnit,
            this.colCom1,
            this.colCom2});
            this.gridView.GridControl = this.gridControl;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.AutoPopulateColumns = false;
            this.gridView.OptionsBehavior.Editable = false;
            this.gridView.OptionsCustomization.AllowColumnMoving = false;
            this.gridView.OptionsCustomization.AllowFilter = false;
            this.gridView.OptionsCustomization.AllowGroup = false;
            this.gridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView.OptionsDetail.AllowZoomDetail = false;
            this.gridView.OptionsDetail.EnableMasterViewMode = false;
            this.gridView.OptionsDetail.ShowDetailTabs = false;
            this.gridView.OptionsDetail.SmartDetailExpand = false;
            this.gridView.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridView.OptionsFilter.AllowFilterEditor = false;
            this.gridView.OptionsFilter.AllowMRUFilterList = false;
            this.gridView.OptionsMenu.EnableColumnMenu = false;
            this.gridView.OptionsMenu.EnableFooterMenu = false;
            this.gridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView.OptionsSelection.EnableAppearanceHideSelection = false;
            this.gridView.OptionsSelection.UseIndicatorForSelection = false;
            this.gridView.OptionsView.ShowDetailButtons = false;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.OptionsView.ShowIndicator = false;
            this.gridView.OptionsView.ShowPreviewRowLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colSignal, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView.CustomDrawCell += gridView_CustomDrawCell;
            this.gridView.RowStyle += gridView_RowStyle;
            this.gridView.CustomColumnSort += gridView_SortColumn;
            this.gridView.CustomUnboundColumnData += gridView_CustomUnboundColumnData;
            //
            // colSignal
            //
            resources.ApplyResources(this.colSignal, "colSignal");
            this.colSignal.ColumnEdit = this.textEdit;
            this.colSignal.FieldName = "Signal";
            this.colSignal.Name = "colSignal";
            this.colSignal.OptionsColumn.AllowEdit = false;
            this.colSignal.OptionsColumn.AllowFocus = false;
            this.colSignal.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            this.colSignal.UnboundType = DevExpress.Data.UnboundColumnType.String;
            //
            // textEdit
            //
            this.textEdit.Name = "textEdit";
            this.textEdit.ReadOnly = true;
            //
            // colUnit
            //
            resources.ApplyResources(this.colUnit, "colUnit");
            this.colUnit.ColumnEdit = this.textEdit;
            this.colUnit.FieldName = "Unit";
            this.colUnit.Name = "colUnit";
            this.colUnit.OptionsColumn.AllowEdit = false;
            this.colUnit.OptionsColumn.AllowFocus = false;
            this.colUnit.UnboundType = DevExpress.Data.UnboundColumnType.String;
            //
            // colCom1
            //
            resources.ApplyResources(this.colCom1, "colCom1");
            this.colCom1.ColumnEdit = this.textEdit;
            this.colCom1.FieldName = "Comment1";
            this.colCom1.Name = "colCom1";
            this.colCom1.OptionsColumn.AllowEdit = false;
            this.colCom1.OptionsColumn.AllowFocus = false;
            this.colCom1.UnboundType = DevExpress.Data.UnboundColumnType.String;
            //
            // colCom2
            //
            resources.ApplyResources(this.colCom2, "colCom2");
            this.colCom2.ColumnEdit = this.textEdit;
            this.colCom2.FieldName = "Comment2";
            this.colCom2.Name = "colCom2";
            this.colCom2.OptionsColumn.AllowEdit = false;
            this.colCom2.OptionsColumn.AllowFocus = false;
            this.colCom2.UnboundType = DevExpress.Data.UnboundColumnType.String;
            //
            // btnOk
            //
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            //
            // FileInfoForm
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.gbSignals);
            this.Controls.Add(this.gbGeneral);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormFileInfo";
            this.ShowInTaskbar = false;
            this.gbGeneral.ResumeLayout(false);
            this.gbGeneral.PerformLayout();
            this.gbSignals.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit)).EndInit();
            this.ResumeLayout(false);
        }

        private bool HasSignalId(HdSegmentFileInfo.SignalInfo signal)
        {
            return signal.SignalId == signalId;
        }

        #endregion Methods

        #region Fields

        private System.ComponentModel.IContainer components;
        private GroupBox gbGeneral;
        private DevExpress.XtraEditors.LabelControl lblRange;
        private DevExpress.XtraEditors.LabelControl lblSegment;
        private DevExpress.XtraEditors.LabelControl lblStore;
        private Label label6;
        private Label label3;
        private Label label1;
        private GroupBox gbSignals;
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private DevExpress.XtraGrid.Columns.GridColumn colSignal;
        private DevExpress.XtraGrid.Columns.GridColumn colUnit;
        private DevExpress.XtraGrid.Columns.GridColumn colCom1;
        private DevExpress.XtraGrid.Columns.GridColumn colCom2;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit textEdit;
        private Button btnOk;

        #endregion Fields
    }
}
