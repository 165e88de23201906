partial class hdstatao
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(hdstatao));
        this.split1 = new System.Windows.Forms.SplitContainer();
        this.imgWarning = new System.Windows.Forms.Label();
        this.gbSelection = new System.Windows.Forms.GroupBox();
        this.gridSelect = new DevExpress.XtraGrid.GridControl();
        this.viewSelect = new DevExpress.XtraGrid.Views.Grid.GridView();
        this.colPath = new DevExpress.XtraGrid.Columns.GridColumn();
        this.textEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
        this.colRange = new DevExpress.XtraGrid.Columns.GridColumn();
        this.rangeEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
        this.colColor = new DevExpress.XtraGrid.Columns.GridColumn();
        this.colA = new DevExpress.XtraGrid.Columns.GridColumn();
        this.radioEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
        this.colB = new DevExpress.XtraGrid.Columns.GridColumn();
        this.colGroup = new DevExpress.XtraGrid.Columns.GridColumn();
        this.WarningMultipleSources = new System.Windows.Forms.Label();
        this.split2 = new System.Windows.Forms.SplitContainer();
        this.gbTimeline = new System.Windows.Forms.GroupBox();
        this.ctrlTimeline = new TimeRangeControlx();
        this.split3 = new System.Windows.Forms.SplitContainer();
        this.gbTreeA = new System.Windows.Forms.GroupBox();
        this.treeA = new HdTreeView();
        this.gbDetailsB = new System.Windows.Forms.GroupBox();
        this.treeB = new HdTreeView();
        ((System.ComponentModel.ISupportInitialize)(this.split1)).BeginInit();
        this.split1.Panel1.SuspendLayout();
        this.split1.Panel2.SuspendLayout();
        this.split1.SuspendLayout();
        this.gbSelection.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.gridSelect)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.viewSelect)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.rangeEdit)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radioEdit)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.split2)).BeginInit();
        this.split2.Panel1.SuspendLayout();
        this.split2.Panel2.SuspendLayout();
        this.split2.SuspendLayout();
        this.gbTimeline.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.split3)).BeginInit();
        this.split3.Panel1.SuspendLayout();
        this.split3.Panel2.SuspendLayout();
        this.split3.SuspendLayout();
        this.gbTreeA.SuspendLayout();
        this.gbDetailsB.SuspendLayout();
        this.SuspendLayout();
        // 
        // split1
        // 
        resources.ApplyResources(this.split1, "split1");
        this.split1.Name = "split1";
        // 
        // split1.Panel1
        // 
        this.split1.Panel1.Controls.Add(this.imgWarning);
        this.split1.Panel1.Controls.Add(this.gbSelection);
        this.split1.Panel1.Controls.Add(this.WarningMultipleSources);
        // 
        // split1.Panel2
        // 
        this.split1.Panel2.Controls.Add(this.split2);
        // 
        // imgWarning
        // 
        resources.ApplyResources(this.imgWarning, "imgWarning");
        this.imgWarning.Name = "imgWarning";
        // 
        // gbSelection
        // 
        resources.ApplyResources(this.gbSelection, "gbSelection");
        this.gbSelection.Controls.Add(this.gridSelect);
        this.gbSelection.Name = "gbSelection";
        this.gbSelection.TabStop = false;
        // 
        // gridSelect
        // 
        resources.ApplyResources(this.gridSelect, "gridSelect");
        this.gridSelect.MainView = this.viewSelect;
        this.gridSelect.Name = "gridSelect";
        this.gridSelect.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
        this.radioEdit,
        this.textEdit,
        this.rangeEdit});
        this.gridSelect.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
        this.viewSelect});
        // 
        // viewSelect
        // 
        this.viewSelect.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(205)))), ((int)(((byte)(219)))));
        this.viewSelect.Appearance.FocusedRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("viewSelect.Appearance.FocusedRow.BackColor2")));
        this.viewSelect.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
        this.viewSelect.Appearance.FocusedRow.Options.UseBackColor = true;
        this.viewSelect.Appearance.FocusedRow.Options.UseForeColor = true;
        this.viewSelect.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(205)))), ((int)(((byte)(219)))));
        this.viewSelect.Appearance.SelectedRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("viewSelect.Appearance.SelectedRow.BackColor2")));
        this.viewSelect.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
        this.viewSelect.Appearance.SelectedRow.Options.UseBackColor = true;
        this.viewSelect.Appearance.SelectedRow.Options.UseForeColor = true;
        this.viewSelect.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
        this.colPath,
        this.colRange,
        this.colColor,
        this.colA,
        this.colB,
        this.colGroup});
        this.viewSelect.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
        this.viewSelect.GridControl = this.gridSelect;
        this.viewSelect.GroupCount = 1;
        resources.ApplyResources(this.viewSelect, "viewSelect");
        this.viewSelect.Name = "viewSelect";
        this.viewSelect.OptionsBehavior.AutoExpandAllGroups = true;
        this.viewSelect.OptionsCustomization.AllowFilter = false;
        this.viewSelect.OptionsCustomization.AllowGroup = false;
        this.viewSelect.OptionsFilter.AllowColumnMRUFilterList = false;
        this.viewSelect.OptionsFilter.AllowFilterEditor = false;
        this.viewSelect.OptionsFilter.AllowMRUFilterList = false;
        this.viewSelect.OptionsMenu.EnableColumnMenu = false;
        this.viewSelect.OptionsMenu.EnableFooterMenu = false;
        this.viewSelect.OptionsMenu.EnableGroupPanelMenu = false;
        this.viewSelect.OptionsNavigation.AutoMoveRowFocus = false;
        this.viewSelect.OptionsNavigation.UseTabKey = false;
        this.viewSelect.OptionsSelection.EnableAppearanceFocusedCell = false;
        this.viewSelect.OptionsSelection.EnableAppearanceFocusedRow = false;
        this.viewSelect.OptionsSelection.EnableAppearanceHideSelection = false;
        this.viewSelect.OptionsSelection.UseIndicatorForSelection = false;
        this.viewSelect.OptionsView.ShowDetailButtons = false;
        this.viewSelect.OptionsView.ShowGroupPanel = false;
        this.viewSelect.OptionsView.ShowIndicator = false;
        this.viewSelect.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
        new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colGroup, DevExpress.Data.ColumnSortOrder.Ascending)});
        this.viewSelect.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.viewIndex_CustomDrawCell);
        this.viewSelect.EndSorting += new System.EventHandler(this.viewSort);
        this.viewSelect.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.viewSelect_CustomColumnDisplayText);
        // 
        // colPath
        // 
        resources.ApplyResources(this.colPath, "colPath");
        this.colPath.ColumnEdit = this.textEdit;
        this.colPath.FieldName = "Path";
        this.colPath.Name = "colPath";
        this.colPath.OptionsColumn.AllowEdit = false;
        this.colPath.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
        // 
        // textEdit
        // 
        resources.ApplyResources(this.textEdit, "textEdit");
        this.textEdit.Name = "textEdit";
        // 
        // colRange
        // 
        resources.ApplyResources(this.colRange, "colRange");
        this.colRange.ColumnEdit = this.rangeEdit;
        this.colRange.FieldName = "Range";
        this.colRange.Name = "colRange";
        this.colRange.OptionsColumn.AllowEdit = false;
        this.colRange.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
        // 
        // rangeEdit
        // 
        this.rangeEdit.DisplayFormat.FormatString = "G";
        this.rangeEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
        this.rangeEdit.Name = "rangeEdit";
        // 
        // colColor
        // 
        resources.ApplyResources(this.colColor, "colColor");
        this.colColor.FieldName = "Color";
        this.colColor.Name = "colColor";
        this.colColor.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
        // 
        // colA
        // 
        resources.ApplyResources(this.colA, "colA");
        this.colA.ColumnEdit = this.radioEdit;
        this.colA.FieldName = "SelectA";
        this.colA.Name = "colA";
        this.colA.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
        // 
        // radioEdit
        // 
        this.radioEdit.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
        this.radioEdit.Name = "radioEdit";
        this.radioEdit.CheckedChanged += new System.EventHandler(this.viewSelect_CheckedChanged);
        // 
        // colB
        // 
        resources.ApplyResources(this.colB, "colB");
        this.colB.ColumnEdit = this.radioEdit;
        this.colB.FieldName = "SelectB";
        this.colB.Name = "colB";
        this.colB.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
        // 
        // colGroup
        // 
        resources.ApplyResources(this.colGroup, "colGroup");
        this.colGroup.ColumnEdit = this.textEdit;
        this.colGroup.FieldName = "Group";
        this.colGroup.Name = "colGroup";
        this.colGroup.OptionsColumn.AllowEdit = false;
        this.colGroup.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
        this.colGroup.OptionsColumn.ShowCaption = false;
        // 
        // WarningMultipleSources
        // 
        resources.ApplyResources(this.WarningMultipleSources, "WarningMultipleSources");
        this.WarningMultipleSources.Name = "WarningMultipleSources";
        // 
        // split2
        // 
        resources.ApplyResources(this.split2, "split2");
        this.split2.Name = "split2";
        // 
        // split2.Panel1
        // 
        this.split2.Panel1.Controls.Add(this.gbTimeline);
        // 
        // split2.Panel2
        // 
        this.split2.Panel2.Controls.Add(this.split3);
        // 
        // gbTimeline
        // 
        this.gbTimeline.Controls.Add(this.ctrlTimeline);
        resources.ApplyResources(this.gbTimeline, "gbTimeline");
        this.gbTimeline.Name = "gbTimeline";
        this.gbTimeline.TabStop = false;
        // 
        // ctrlTimeline
        // 
        this.ctrlTimeline.AllData = new System.DateTime(2024, 2, 25, 14, 27, 37, 9);
        this.ctrlTimeline.Buttons = new TimeRangeControlx.TimeRangeCtrl[0];
        resources.ApplyResources(this.ctrlTimeline, "ctrlTimeline");
        this.ctrlTimeline.Font = new System.Drawing.Font("Arial", 7F);
        this.ctrlTimeline.Name = "ctrlTimeline";
        this.ctrlTimeline.ShowTicks = 0;
        // 
        // split3
        // 
        resources.ApplyResources(this.split3, "split3");
        this.split3.Name = "split3";
        // 
        // split3.Panel1
        // 
        this.split3.Panel1.Controls.Add(this.gbTreeA);
        // 
        // split3.Panel2
        // 
        this.split3.Panel2.Controls.Add(this.gbDetailsB);
        // 
        // gbTreeA
        // 
        this.gbTreeA.Controls.Add(this.treeA);
        resources.ApplyResources(this.gbTreeA, "gbTreeA");
        this.gbTreeA.Name = "gbTreeA";
        this.gbTreeA.TabStop = false;
        // 
        // treeA
        // 
        resources.ApplyResources(this.treeA, "treeA");
        this.treeA.AggregateOptions = qualelia.HD.Client.Interfaces.HdTreeAggregateOptions.IncludeAggregationSignals;
        this.treeA.AllowDrag = false;
        this.treeA.AttachedSignalFilter = true;
        this.treeA.AutoCheck = false;
        this.treeA.ContextOptions = qualelia.HD.Client.Interfaces.HdTreeContextOptions.Default;
        this.treeA.UnknownReader = null;
        this.treeA.UnknownSignalForeColor = System.Drawing.Color.Red;
        this.treeA.LocationNameFilter = null;
        this.treeA.LogicalFilter = qualelia.HD.Client.Interfaces.HdTreeLogicalFilter.AllAvailable;
        this.treeA.Mode = qualelia.HD.Common.HdTreeMode.DataAccess;
        this.treeA.MultiSelect = true;
        this.treeA.Name = "treeA";
        this.treeA.SelectedSignalId = null;
        this.treeA.ShowAsterisks = false;
        this.treeA.ShowAttachments = true;
        this.treeA.ShowCheckboxes = false;
        this.treeA.SignalIdFilter = null;
        this.treeA.StoreTypeFilter = qualelia.HD.Client.Interfaces.HdTreeTypeFilter.StandardAggregationRecording;
        this.treeA.WriteStatusFilter = qualelia.HD.Client.Interfaces.HdTreeWriteFilter.ReaderMode;
        // 
        // gbDetailsB
        // 
        this.gbDetailsB.Controls.Add(this.treeB);
        resources.ApplyResources(this.gbDetailsB, "gbDetailsB");
        this.gbDetailsB.Name = "gbDetailsB";
        this.gbDetailsB.TabStop = false;
        // 
        // treeB
        // 
        resources.ApplyResources(this.treeB, "treeB");
        this.treeB.AggregateOptions = qualelia.HD.Client.Interfaces.HdTreeAggregateOptions.IncludeAggregationSignals;
        this.treeB.AllowDrag = false;
        this.treeB.AttachedSignalFilter = true;
        this.treeB.AutoCheck = false;
        this.treeB.ContextOptions = qualelia.HD.Client.Interfaces.HdTreeContextOptions.Default;
        this.treeB.UnknownReader = null;
        this.treeB.UnknownSignalForeColor = System.Drawing.Color.Red;
        this.treeB.LocationNameFilter = null;
        this.treeB.LogicalFilter = qualelia.HD.Client.Interfaces.HdTreeLogicalFilter.AllAvailable;
        this.treeB.Mode = qualelia.HD.Common.HdTreeMode.DataAccess;
        this.treeB.MultiSelect = true;
        this.treeB.Name = "treeB";
        this.treeB.SelectedSignalId = null;
        this.treeB.ShowAsterisks = false;
        this.treeB.ShowAttachments = true;
        this.treeB.ShowCheckboxes = false;
        this.treeB.SignalIdFilter = null;
        this.treeB.StoreTypeFilter = qualelia.HD.Client.Interfaces.HdTreeTypeFilter.StandardAggregationRecording;
        this.treeB.WriteStatusFilter = qualelia.HD.Client.Interfaces.HdTreeWriteFilter.ReaderMode;
        // 
        // $this
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.split1);
        this.Name = "ControlValidate";
        this.split1.Panel1.ResumeLayout(false);
        this.split1.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.split1)).EndInit();
        this.split1.ResumeLayout(false);
        this.gbSelection.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.gridSelect)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.viewSelect)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.rangeEdit)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radioEdit)).EndInit();
        this.split2.Panel1.ResumeLayout(false);
        this.split2.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.split2)).EndInit();
        this.split2.ResumeLayout(false);
        this.gbTimeline.ResumeLayout(false);
        this.split3.Panel1.ResumeLayout(false);
        this.split3.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.split3)).EndInit();
        this.split3.ResumeLayout(false);
        this.gbTreeA.ResumeLayout(false);
        this.gbDetailsB.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.SplitContainer split1;
    private System.Windows.Forms.GroupBox gbSelection;
    private DevExpress.XtraGrid.GridControl gridSelect;
    private DevExpress.XtraGrid.Views.Grid.GridView viewSelect;
    private DevExpress.XtraGrid.Columns.GridColumn colPath;
    private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit radioEdit;
    private DevExpress.XtraGrid.Columns.GridColumn colA;
    private DevExpress.XtraGrid.Columns.GridColumn colB;
    private DevExpress.XtraGrid.Columns.GridColumn colRange;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit textEdit;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit rangeEdit;
    private DevExpress.XtraGrid.Columns.GridColumn colColor;
    private System.Windows.Forms.SplitContainer split2;
    private System.Windows.Forms.GroupBox gbTimeline;
    private System.Windows.Forms.SplitContainer split3;
    private System.Windows.Forms.GroupBox gbTreeA;
    private System.Windows.Forms.GroupBox gbDetailsB;
    private TimeRangeControlx ctrlTimeline;
    private HdTreeView treeA;
    private HdTreeView treeB;
    private DevExpress.XtraGrid.Columns.GridColumn colGroup;
    private System.Windows.Forms.Label imgWarning;
    private System.Windows.Forms.Label WarningMultipleSources;
}
