using System;
using System.Collections.Generic;

partial class hdstatx
{
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
            components.Dispose();
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(hdstatx));
            this.gbLog = new System.Windows.Forms.GroupBox();
            this.gridMsg = new DevExpress.XtraGrid.GridControl();
            this.viewMsg = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.edTime = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.colMessage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gbProgress = new System.Windows.Forms.GroupBox();
            this.gridFiles = new DevExpress.XtraGrid.GridControl();
            this.viewFiles = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colFile = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFileStart = new DevExpress.XtraGrid.Columns.GridColumn();
            this.edFileTime = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colFileStop = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFileSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFileState = new DevExpress.XtraGrid.Columns.GridColumn();
            this.edFilePic = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.label7 = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblBuffer = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.progressFile = new System.Windows.Forms.ProgressBar();
            this.pnlStore = new System.Windows.Forms.Panel();
            this.pbStore = new System.Windows.Forms.PictureBox();
            this.lblStore = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblThroughput = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlProgress = new System.Windows.Forms.Panel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.btnImport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.btnStoreMigration = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnAbort = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.gbLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridMsg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewMsg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTime)).BeginInit();
            this.gbProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFileTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFilePic)).BeginInit();
            this.pnlStore.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbStore)).BeginInit();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbLog
            // 
            resources.ApplyResources(this.gbLog, "gbLog");
            this.gbLog.Controls.Add(this.gridMsg);
            this.gbLog.Name = "gbLog";
            this.gbLog.TabStop = false;
            // 
            // gridMsg
            // 
            resources.ApplyResources(this.gridMsg, "gridMsg");
            this.gridMsg.MainView = this.viewMsg;
            this.gridMsg.Name = "gridMsg";
            this.gridMsg.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.edTime});
            this.gridMsg.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewMsg});
            // 
            // viewMsg
            // 
            this.viewMsg.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colTime,
            this.colMessage});
            this.viewMsg.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.viewMsg.GridControl = this.gridMsg;
            this.viewMsg.Name = "viewMsg";
            this.viewMsg.OptionsBehavior.Editable = false;
            this.viewMsg.OptionsCustomization.AllowFilter = false;
            this.viewMsg.OptionsCustomization.AllowGroup = false;
            this.viewMsg.OptionsFilter.AllowColumnMRUFilterList = false;
            this.viewMsg.OptionsFilter.AllowFilterEditor = false;
            this.viewMsg.OptionsFilter.AllowMRUFilterList = false;
            this.viewMsg.OptionsMenu.EnableColumnMenu = false;
            this.viewMsg.OptionsMenu.EnableFooterMenu = false;
            this.viewMsg.OptionsMenu.EnableGroupPanelMenu = false;
            this.viewMsg.OptionsNavigation.AutoFocusNewRow = true;
            this.viewMsg.OptionsNavigation.AutoMoveRowFocus = false;
            this.viewMsg.OptionsNavigation.UseTabKey = false;
            this.viewMsg.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.viewMsg.OptionsSelection.EnableAppearanceHideSelection = false;
            this.viewMsg.OptionsSelection.MultiSelect = true;
            this.viewMsg.OptionsSelection.UseIndicatorForSelection = false;
            this.viewMsg.OptionsView.ShowDetailButtons = false;
            this.viewMsg.OptionsView.ShowGroupPanel = false;
            this.viewMsg.OptionsView.ShowIndicator = false;
            this.viewMsg.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colTime, DevExpress.Data.ColumnSortOrder.Descending)});
            this.viewMsg.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.viewMessages_CustomDrawCell);
            // 
            // colTime
            // 
            resources.ApplyResources(this.colTime, "colTime");
            this.colTime.ColumnEdit = this.edTime;
            this.colTime.FieldName = "StampLocal";
            this.colTime.Name = "colTime";
            // 
            // edTime
            // 
            resources.ApplyResources(this.edTime, "edTime");
            this.edTime.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edTime.Name = "edTime";
            this.edTime.Tag = "";
            // 
            // colMessage
            // 
            resources.ApplyResources(this.colMessage, "colMessage");
            this.colMessage.FieldName = "Text";
            this.colMessage.Name = "colMessage";
            // 
            // gbProgress
            // 
            this.gbProgress.Controls.Add(this.gridFiles);
            this.gbProgress.Controls.Add(this.label7);
            this.gbProgress.Controls.Add(this.lblStatus);
            this.gbProgress.Controls.Add(this.lblBuffer);
            this.gbProgress.Controls.Add(this.label4);
            this.gbProgress.Controls.Add(this.progressFile);
            this.gbProgress.Controls.Add(this.pnlStore);
            this.gbProgress.Controls.Add(this.label2);
            this.gbProgress.Controls.Add(this.lblThroughput);
            this.gbProgress.Controls.Add(this.label3);
            this.gbProgress.Controls.Add(this.label1);
            this.gbProgress.Controls.Add(this.pnlProgress);
            resources.ApplyResources(this.gbProgress, "gbProgress");
            this.gbProgress.Name = "gbProgress";
            this.gbProgress.TabStop = false;
            // 
            // gridFiles
            // 
            resources.ApplyResources(this.gridFiles, "gridFiles");
            this.gridFiles.MainView = this.viewFiles;
            this.gridFiles.Name = "gridFiles";
            this.gridFiles.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.edFileTime,
            this.edFilePic});
            this.gridFiles.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewFiles});
            // 
            // viewFiles
            // 
            this.viewFiles.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colFile,
            this.colFileStart,
            this.colFileStop,
            this.colFileSize,
            this.colFileState});
            this.viewFiles.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.viewFiles.GridControl = this.gridFiles;
            this.viewFiles.Name = "viewFiles";
            this.viewFiles.OptionsBehavior.Editable = false;
            this.viewFiles.OptionsCustomization.AllowColumnMoving = false;
            this.viewFiles.OptionsCustomization.AllowFilter = false;
            this.viewFiles.OptionsCustomization.AllowGroup = false;
            this.viewFiles.OptionsCustomization.AllowSort = false;
            this.viewFiles.OptionsFilter.AllowColumnMRUFilterList = false;
            this.viewFiles.OptionsFilter.AllowFilterEditor = false;
            this.viewFiles.OptionsFilter.AllowMRUFilterList = false;
            this.viewFiles.OptionsMenu.EnableColumnMenu = false;
            this.viewFiles.OptionsMenu.EnableFooterMenu = false;
            this.viewFiles.OptionsMenu.EnableGroupPanelMenu = false;
            this.viewFiles.OptionsNavigation.AutoMoveRowFocus = false;
            this.viewFiles.OptionsNavigation.UseTabKey = false;
            this.viewFiles.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.viewFiles.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.viewFiles.OptionsSelection.EnableAppearanceHideSelection = false;
            this.viewFiles.OptionsSelection.UseIndicatorForSelection = false;
            this.viewFiles.OptionsView.ShowDetailButtons = false;
            this.viewFiles.OptionsView.ShowGroupPanel = false;
            this.viewFiles.OptionsView.ShowIndicator = false;
            this.viewFiles.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.viewFiles_CustomDrawCell);
            this.viewFiles.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.viewFiles_CustomUnboundColumnData);
            // 
            // colFile
            // 
            resources.ApplyResources(this.colFile, "colFile");
            this.colFile.FieldName = "Path";
            this.colFile.Name = "colFile";
            // 
            // colFileStart
            // 
            resources.ApplyResources(this.colFileStart, "colFileStart");
            this.colFileStart.ColumnEdit = this.edFileTime;
            this.colFileStart.FieldName = "Start";
            this.colFileStart.Name = "colFileStart";
            // 
            // edFileTime
            // 
            resources.ApplyResources(this.edFileTime, "edFileTime");
            this.edFileTime.DisplayFormat.FormatString = "G";
            this.edFileTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edFileTime.Name = "edFileTime";
            // 
            // colFileStop
            // 
            resources.ApplyResources(this.colFileStop, "colFileStop");
            this.colFileStop.ColumnEdit = this.edFileTime;
            this.colFileStop.FieldName = "Stop";
            this.colFileStop.Name = "colFileStop";
            // 
            // colFileSize
            // 
            this.colFileSize.AppearanceCell.Options.UseTextOptions = true;
            this.colFileSize.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.colFileSize, "colFileSize");
            this.colFileSize.FieldName = "Size";
            this.colFileSize.Name = "colFileSize";
            // 
            // colFileState
            // 
            resources.ApplyResources(this.colFileState, "colFileState");
            this.colFileState.ColumnEdit = this.edFilePic;
            this.colFileState.FieldName = "State";
            this.colFileState.Name = "colFileState";
            this.colFileState.OptionsColumn.ShowCaption = false;
            this.colFileState.UnboundDataType = typeof(object);
            // 
            // edFilePic
            // 
            this.edFilePic.Name = "edFilePic";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.AutoEllipsis = true;
            this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStatus.Name = "lblStatus";
            // 
            // lblBuffer
            // 
            resources.ApplyResources(this.lblBuffer, "lblBuffer");
            this.lblBuffer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblBuffer.Name = "lblBuffer";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // progressFile
            // 
            resources.ApplyResources(this.progressFile, "progressFile");
            this.progressFile.Name = "progressFile";
            this.progressFile.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // pnlStore
            // 
            resources.ApplyResources(this.pnlStore, "pnlStore");
            this.pnlStore.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlStore.Controls.Add(this.pbStore);
            this.pnlStore.Controls.Add(this.lblStore);
            this.pnlStore.Name = "pnlStore";
            // 
            // pbStore
            // 
            resources.ApplyResources(this.pbStore, "pbStore");
            this.pbStore.Name = "pbStore";
            this.pbStore.TabStop = false;
            // 
            // lblStore
            // 
            resources.ApplyResources(this.lblStore, "lblStore");
            this.lblStore.Name = "lblStore";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // lblThroughput
            // 
            this.lblThroughput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.lblThroughput, "lblThroughput");
            this.lblThroughput.Name = "lblThroughput";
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
            // pnlProgress
            // 
            resources.ApplyResources(this.pnlProgress, "pnlProgress");
            this.pnlProgress.Name = "pnlProgress";
            // 
            // toolStrip
            // 
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator7,
            this.btnImport,
            this.toolStripSeparator8,
            this.btnStoreMigration,
            this.toolStripSeparator1,
            this.btnAbort,
            this.toolStripSeparator9});
            this.toolStrip.Name = "toolStrip";
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // btnImport
            // 
            resources.ApplyResources(this.btnImport, "btnImport");
            this.btnImport.Name = "btnImport";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // btnStoreMigration
            // 
            resources.ApplyResources(this.btnStoreMigration, "btnStoreMigration");
            this.btnStoreMigration.Name = "btnStoreMigration";
            this.btnStoreMigration.Click += new System.EventHandler(this.btnStoreMigration_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // btnAbort
            // 
            resources.ApplyResources(this.btnAbort, "btnAbort");
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.Click += new System.EventHandler(this.hdstatc);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // hdstatx
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbLog);
            this.Controls.Add(this.gbProgress);
            this.Controls.Add(this.toolStrip);
            this.Name = "ControlDatImport";
            this.gbLog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridMsg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewMsg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTime)).EndInit();
            this.gbProgress.ResumeLayout(false);
            this.gbProgress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFileTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFilePic)).EndInit();
            this.pnlStore.ResumeLayout(false);
            this.pnlStore.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbStore)).EndInit();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
    }

    #endregion

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.GroupBox gbLog;
    private DevExpress.XtraGrid.GridControl gridMsg;
    private DevExpress.XtraGrid.Views.Grid.GridView viewMsg;
    private DevExpress.XtraGrid.Columns.GridColumn colTime;
    private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit edTime;
    private DevExpress.XtraGrid.Columns.GridColumn colMessage;
    private System.Windows.Forms.GroupBox gbProgress;
    private System.Windows.Forms.PictureBox pbStore;
    private System.Windows.Forms.Panel pnlStore;
    private System.Windows.Forms.Label lblStore;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label lblThroughput;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Panel pnlProgress;
    private System.Windows.Forms.ProgressBar progressFile;
    private DevExpress.XtraGrid.GridControl gridFiles;
    private DevExpress.XtraGrid.Views.Grid.GridView viewFiles;
    private DevExpress.XtraGrid.Columns.GridColumn colFile;
    private DevExpress.XtraGrid.Columns.GridColumn colFileStart;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit edFileTime;
    private DevExpress.XtraGrid.Columns.GridColumn colFileStop;
    private DevExpress.XtraGrid.Columns.GridColumn colFileState;
    private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit edFilePic;
    private System.Windows.Forms.Label lblBuffer;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label lblStatus;
    private System.Windows.Forms.ToolStrip toolStrip;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
    private System.Windows.Forms.ToolStripButton btnImport;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
    private System.Windows.Forms.ToolStripButton btnStoreMigration;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripButton btnAbort;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
    private DevExpress.XtraGrid.Columns.GridColumn colFileSize;
}
