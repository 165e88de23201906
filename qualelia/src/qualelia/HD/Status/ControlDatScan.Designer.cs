namespace qualelia.HD.Status
{
    partial class ControlDatScan
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlDatScan));
            this.textEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.timeEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.checkEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gbScan = new System.Windows.Forms.GroupBox();
            this.imgWarning = new System.Windows.Forms.Label();
            this.lblRows = new System.Windows.Forms.Label();
            this.lblRead = new System.Windows.Forms.Label();
            this.lblScan = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.gridScan = new ScanGridControl();
            this.viewScan = new ScanGridView();
            this.colPath = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colModified = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dateTimeEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.colStart = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStop = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colImport = new DevExpress.XtraGrid.Columns.GridColumn();
            this.WarningMultipleSources = new System.Windows.Forms.Label();
            this.gbFilter = new System.Windows.Forms.GroupBox();
            this.cbScanRange = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dtStop = new System.Windows.Forms.DateTimePicker();
            this.dtStart = new System.Windows.Forms.DateTimePicker();
            this.gbDestination = new System.Windows.Forms.GroupBox();
            this.tbUsernameStore = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbStores = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.gbInput = new System.Windows.Forms.GroupBox();
            this.tbFilePass = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cbSubDirs = new System.Windows.Forms.CheckBox();
            this.cbDir = new System.Windows.Forms.ComboBox();
            this.btnTest = new System.Windows.Forms.Button();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbPass = new System.Windows.Forms.TextBox();
            this.tbUser = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tmLabel = new System.Windows.Forms.Timer(this.components);
            this.tmTimeChecker = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.textEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit)).BeginInit();
            this.gbScan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridScan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewScan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimeEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimeEdit.CalendarTimeProperties)).BeginInit();
            this.gbFilter.SuspendLayout();
            this.gbDestination.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbStores.Properties)).BeginInit();
            this.gbInput.SuspendLayout();
            this.SuspendLayout();
            // 
            // textEdit
            // 
            resources.ApplyResources(this.textEdit, "textEdit");
            this.textEdit.Name = "textEdit";
            // 
            // timeEdit
            // 
            resources.ApplyResources(this.timeEdit, "timeEdit");
            this.timeEdit.DisplayFormat.FormatString = "G";
            this.timeEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.timeEdit.Name = "timeEdit";
            // 
            // checkEdit
            // 
            this.checkEdit.Name = "checkEdit";
            this.checkEdit.ReadOnly = true;
            // 
            // gbScan
            // 
            this.gbScan.Controls.Add(this.imgWarning);
            this.gbScan.Controls.Add(this.lblRows);
            this.gbScan.Controls.Add(this.lblRead);
            this.gbScan.Controls.Add(this.lblScan);
            this.gbScan.Controls.Add(this.btnRefresh);
            this.gbScan.Controls.Add(this.gridScan);
            this.gbScan.Controls.Add(this.WarningMultipleSources);
            resources.ApplyResources(this.gbScan, "gbScan");
            this.gbScan.Name = "gbScan";
            this.gbScan.TabStop = false;
            // 
            // imgWarning
            // 
            resources.ApplyResources(this.imgWarning, "imgWarning");
            this.imgWarning.Name = "imgWarning";
            // 
            // lblRows
            // 
            resources.ApplyResources(this.lblRows, "lblRows");
            this.lblRows.Name = "lblRows";
            // 
            // lblRead
            // 
            resources.ApplyResources(this.lblRead, "lblRead");
            this.lblRead.BackColor = System.Drawing.SystemColors.Window;
            this.lblRead.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblRead.ForeColor = System.Drawing.SystemColors.WindowFrame;
            this.lblRead.Name = "lblRead";
            this.lblRead.VisibleChanged += new System.EventHandler(this.ResizeLabel);
            // 
            // lblScan
            // 
            resources.ApplyResources(this.lblScan, "lblScan");
            this.lblScan.BackColor = System.Drawing.SystemColors.Window;
            this.lblScan.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblScan.ForeColor = System.Drawing.SystemColors.WindowFrame;
            this.lblScan.Name = "lblScan";
            this.lblScan.VisibleChanged += new System.EventHandler(this.ResizeLabel);
            // 
            // btnRefresh
            // 
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefreshClick);
            // 
            // gridScan
            // 
            resources.ApplyResources(this.gridScan, "gridScan");
            this.gridScan.MainView = this.viewScan;
            this.gridScan.Name = "gridScan";
            this.gridScan.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.dateTimeEdit});
            this.gridScan.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewScan});
            // 
            // viewScan
            // 
            this.viewScan.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(205)))), ((int)(((byte)(219)))));
            this.viewScan.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
            this.viewScan.Appearance.FocusedRow.Options.UseBackColor = true;
            this.viewScan.Appearance.FocusedRow.Options.UseForeColor = true;
            this.viewScan.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(205)))), ((int)(((byte)(219)))));
            this.viewScan.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.viewScan.Appearance.SelectedRow.Options.UseBackColor = true;
            this.viewScan.Appearance.SelectedRow.Options.UseForeColor = true;
            this.viewScan.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colPath,
            this.colModified,
            this.colStart,
            this.colStop,
            this.colImport});
            this.viewScan.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.viewScan.GridControl = this.gridScan;
            this.viewScan.Name = "viewScan";
            this.viewScan.OptionsBehavior.Editable = false;
            this.viewScan.OptionsCustomization.AllowFilter = false;
            this.viewScan.OptionsCustomization.AllowGroup = false;
            this.viewScan.OptionsFilter.AllowColumnMRUFilterList = false;
            this.viewScan.OptionsFilter.AllowFilterEditor = false;
            this.viewScan.OptionsFilter.AllowMRUFilterList = false;
            this.viewScan.OptionsMenu.EnableColumnMenu = false;
            this.viewScan.OptionsMenu.EnableFooterMenu = false;
            this.viewScan.OptionsMenu.EnableGroupPanelMenu = false;
            this.viewScan.OptionsNavigation.AutoMoveRowFocus = false;
            this.viewScan.OptionsNavigation.UseTabKey = false;
            this.viewScan.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.viewScan.OptionsSelection.EnableAppearanceHideSelection = false;
            this.viewScan.OptionsSelection.MultiSelect = true;
            this.viewScan.OptionsSelection.UseIndicatorForSelection = false;
            this.viewScan.OptionsView.ShowAutoFilterRow = true;
            this.viewScan.OptionsView.ShowDetailButtons = false;
            this.viewScan.OptionsView.ShowGroupPanel = false;
            this.viewScan.OptionsView.ShowIndicator = false;
            this.viewScan.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colModified, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.viewScan.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.colUnknownTime_CustomDrawCell);
            this.viewScan.CustomDrawEmptyForeground += new DevExpress.XtraGrid.Views.Base.CustomDrawEventHandler(this.CustomDrawEmptyForeground);
            this.viewScan.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.viewScan_CustomRowFilter);
            this.viewScan.Click += new System.EventHandler(this.viewCheckCellValueChanged);
            // 
            // colPath
            // 
            resources.ApplyResources(this.colPath, "colPath");
            this.colPath.ColumnEdit = this.textEdit;
            this.colPath.FieldName = "Path";
            this.colPath.Name = "colPath";
            this.colPath.OptionsColumn.AllowFocus = false;
            // 
            // colModified
            // 
            resources.ApplyResources(this.colModified, "colModified");
            this.colModified.ColumnEdit = this.dateTimeEdit;
            this.colModified.FieldName = "Modified";
            this.colModified.Name = "colModified";
            this.colModified.OptionsColumn.AllowFocus = false;
            // 
            // dateTimeEdit
            // 
            resources.ApplyResources(this.dateTimeEdit, "dateTimeEdit");
            this.dateTimeEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dateTimeEdit.Buttons"))))});
            this.dateTimeEdit.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
            this.dateTimeEdit.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dateTimeEdit.CalendarTimeProperties.Buttons"))))});
            this.dateTimeEdit.CalendarTimeProperties.MaskSettings.Set("mask", "");
            this.dateTimeEdit.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
            this.dateTimeEdit.HighlightHolidays = false;
            this.dateTimeEdit.HighlightTodayCell = DevExpress.Utils.DefaultBoolean.True;
            this.dateTimeEdit.Name = "dateTimeEdit";
            this.dateTimeEdit.ShowMonthNavigationButtons = DevExpress.Utils.DefaultBoolean.True;
            this.dateTimeEdit.ShowOk = DevExpress.Utils.DefaultBoolean.True;
            this.dateTimeEdit.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.dateTimeEdit.BeforePopup += new System.EventHandler(this.cbDatePopup);
            this.dateTimeEdit.EditValueChanged += new System.EventHandler(this.cbButtonClick);
            this.dateTimeEdit.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.CustomDisplayTime);
            // 
            // colStart
            // 
            resources.ApplyResources(this.colStart, "colStart");
            this.colStart.ColumnEdit = this.dateTimeEdit;
            this.colStart.FieldName = "Start";
            this.colStart.Name = "colStart";
            this.colStart.OptionsColumn.AllowFocus = false;
            // 
            // colStop
            // 
            resources.ApplyResources(this.colStop, "colStop");
            this.colStop.ColumnEdit = this.dateTimeEdit;
            this.colStop.FieldName = "Stop";
            this.colStop.Name = "colStop";
            this.colStop.OptionsColumn.AllowFocus = false;
            // 
            // colImport
            // 
            resources.ApplyResources(this.colImport, "colImport");
            this.colImport.ColumnEdit = this.checkEdit;
            this.colImport.FieldName = "IsChecked";
            this.colImport.Name = "colImport";
            this.colImport.OptionsColumn.AllowFocus = false;
            // 
            // WarningMultipleSources
            // 
            resources.ApplyResources(this.WarningMultipleSources, "WarningMultipleSources");
            this.WarningMultipleSources.Name = "WarningMultipleSources";
            // 
            // gbFilter
            // 
            this.gbFilter.Controls.Add(this.cbScanRange);
            this.gbFilter.Controls.Add(this.label2);
            this.gbFilter.Controls.Add(this.dtStop);
            this.gbFilter.Controls.Add(this.dtStart);
            resources.ApplyResources(this.gbFilter, "gbFilter");
            this.gbFilter.Name = "gbFilter";
            this.gbFilter.TabStop = false;
            // 
            // cbScanRange
            // 
            resources.ApplyResources(this.cbScanRange, "cbScanRange");
            this.cbScanRange.Name = "cbScanRange";
            this.cbScanRange.UseVisualStyleBackColor = true;
            this.cbScanRange.CheckedChanged += new System.EventHandler(this.cbScanRangeCheckedChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // dtStop
            // 
            resources.ApplyResources(this.dtStop, "dtStop");
            this.dtStop.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtStop.Name = "dtStop";
            this.dtStop.ValueChanged += new System.EventHandler(this.SetFilterChanged);
            // 
            // dtStart
            // 
            resources.ApplyResources(this.dtStart, "dtStart");
            this.dtStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtStart.Name = "dtStart";
            this.dtStart.ValueChanged += new System.EventHandler(this.SetFilterChanged);
            // 
            // gbDestination
            // 
            this.gbDestination.Controls.Add(this.tbUsernameStore);
            this.gbDestination.Controls.Add(this.label6);
            this.gbDestination.Controls.Add(this.label1);
            this.gbDestination.Controls.Add(this.cbStores);
            resources.ApplyResources(this.gbDestination, "gbDestination");
            this.gbDestination.Name = "gbDestination";
            this.gbDestination.TabStop = false;
            // 
            // tbUsernameStore
            // 
            resources.ApplyResources(this.tbUsernameStore, "tbUsernameStore");
            this.tbUsernameStore.Name = "tbUsernameStore";
            this.tbUsernameStore.ReadOnly = true;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbStores
            // 
            resources.ApplyResources(this.cbStores, "cbStores");
            this.cbStores.Name = "cbStores";
            this.cbStores.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbStores.Properties.Buttons"))))});
            this.cbStores.SelectedIndexChanged += new System.EventHandler(this.cbStoresSelChanged);
            // 
            // gbInput
            // 
            this.gbInput.Controls.Add(this.tbFilePass);
            this.gbInput.Controls.Add(this.label8);
            this.gbInput.Controls.Add(this.cbSubDirs);
            this.gbInput.Controls.Add(this.cbDir);
            this.gbInput.Controls.Add(this.btnTest);
            this.gbInput.Controls.Add(this.btnBrowse);
            this.gbInput.Controls.Add(this.label5);
            this.gbInput.Controls.Add(this.label3);
            this.gbInput.Controls.Add(this.tbPass);
            this.gbInput.Controls.Add(this.tbUser);
            this.gbInput.Controls.Add(this.label4);
            resources.ApplyResources(this.gbInput, "gbInput");
            this.gbInput.Name = "gbInput";
            this.gbInput.TabStop = false;
            // 
            // tbFilePass
            // 
            resources.ApplyResources(this.tbFilePass, "tbFilePass");
            this.tbFilePass.Name = "tbFilePass";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // cbSubDirs
            // 
            resources.ApplyResources(this.cbSubDirs, "cbSubDirs");
            this.cbSubDirs.Name = "cbSubDirs";
            this.cbSubDirs.UseVisualStyleBackColor = true;
            this.cbSubDirs.CheckedChanged += new System.EventHandler(this.settingsChanged);
            // 
            // cbDir
            // 
            resources.ApplyResources(this.cbDir, "cbDir");
            this.cbDir.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbDir.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbDir.Name = "cbDir";
            this.cbDir.TextChanged += new System.EventHandler(this.cbDirTextChanged);
            // 
            // btnTest
            // 
            resources.ApplyResources(this.btnTest, "btnTest");
            this.btnTest.Name = "btnTest";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTestClick);
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnSearchClick);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // tbPass
            // 
            resources.ApplyResources(this.tbPass, "tbPass");
            this.tbPass.Name = "tbPass";
            // 
            // tbUser
            // 
            resources.ApplyResources(this.tbUser, "tbUser");
            this.tbUser.Name = "tbUser";
            this.tbUser.TextChanged += new System.EventHandler(this.settingsChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // tmLabel
            // 
            this.tmLabel.Interval = 250;
            this.tmLabel.Tick += new System.EventHandler(this.ShowLabelProgress);
            // 
            // tmTimeChecker
            // 
            this.tmTimeChecker.Interval = 1000;
            this.tmTimeChecker.Tick += new System.EventHandler(this.ScanRangeRefresh);
            // 
            // ControlDatScan
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbScan);
            this.Controls.Add(this.gbFilter);
            this.Controls.Add(this.gbDestination);
            this.Controls.Add(this.gbInput);
            this.Name = "ControlDatScan";
            ((System.ComponentModel.ISupportInitialize)(this.textEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit)).EndInit();
            this.gbScan.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridScan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewScan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimeEdit.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateTimeEdit)).EndInit();
            this.gbFilter.ResumeLayout(false);
            this.gbFilter.PerformLayout();
            this.gbDestination.ResumeLayout(false);
            this.gbDestination.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbStores.Properties)).EndInit();
            this.gbInput.ResumeLayout(false);
            this.gbInput.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox gbScan;
        private System.Windows.Forms.Button btnRefresh;
        private ScanGridControl gridScan;
        private ScanGridView viewScan;
        private DevExpress.XtraGrid.Columns.GridColumn colPath;
        private DevExpress.XtraGrid.Columns.GridColumn colStart;
        private DevExpress.XtraGrid.Columns.GridColumn colImport;
        private System.Windows.Forms.GroupBox gbFilter;
        private System.Windows.Forms.CheckBox cbScanRange;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dtStop;
        private System.Windows.Forms.DateTimePicker dtStart;
        private System.Windows.Forms.GroupBox gbDestination;
        private DevExpress.XtraEditors.ImageComboBoxEdit cbStores;
        private System.Windows.Forms.GroupBox gbInput;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbPass;
        private System.Windows.Forms.TextBox tbUser;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblScan;
        private System.Windows.Forms.Timer tmLabel;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraGrid.Columns.GridColumn colStop;
        private System.Windows.Forms.ComboBox cbDir;
        private DevExpress.XtraGrid.Columns.GridColumn colModified;
        private System.Windows.Forms.CheckBox cbSubDirs;
        private System.Windows.Forms.Timer tmTimeChecker;
        private System.Windows.Forms.Label lblRead;
        private System.Windows.Forms.Label lblRows;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbUsernameStore;
        private System.Windows.Forms.TextBox tbFilePass;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label WarningMultipleSources;
        private System.Windows.Forms.Label imgWarning;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit textEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit timeEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit checkEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit dateTimeEdit;
    }
}
