using System;
using System.ComponentModel;
using System.Windows.Forms;
using qualelia.HD.Common;

namespace qualelia.HD.Status
{
	public partial class hdstataj
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		#region Component Designer generated code

		private void InitializeComponent()
		{
			components = new Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(hdstataj));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabTimePeriods = new System.Windows.Forms.TabPage();
			this.udRowCount = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.btnRemoveRange = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.dtFrom = new System.Windows.Forms.DateTimePicker();
			this.dtTo = new System.Windows.Forms.DateTimePicker();
			this.btnQuery = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.tpGrid = new DevExpress.XtraGrid.GridControl();
			this.tpView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colStart = new DevExpress.XtraGrid.Columns.GridColumn();
			this.TimeEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateTimeOffsetEdit();
			this.colEnd = new DevExpress.XtraGrid.Columns.GridColumn();
			this.RemoveRowEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.tabInfoFields = new System.Windows.Forms.TabPage();
			this.btnRemoveMeta = new System.Windows.Forms.Button();
			this.metaGrid = new DevExpress.XtraGrid.GridControl();
			this.metaView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.ColDispName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.ColDbName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.ColComment1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.ColComment2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.ColUnit = new DevExpress.XtraGrid.Columns.GridColumn();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.tabControl1.SuspendLayout();
			this.tabTimePeriods.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.udRowCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tpGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tpView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TimeEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RemoveRowEdit)).BeginInit();
			this.tabInfoFields.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.metaGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.metaView)).BeginInit();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabTimePeriods);
			this.tabControl1.Controls.Add(this.tabInfoFields);
			resources.ApplyResources(this.tabControl1, "tabControl1");
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			// 
			// tabTimePeriods
			// 
			this.tabTimePeriods.Controls.Add(this.udRowCount);
			this.tabTimePeriods.Controls.Add(this.label3);
			this.tabTimePeriods.Controls.Add(this.btnRemoveRange);
			this.tabTimePeriods.Controls.Add(this.label1);
			this.tabTimePeriods.Controls.Add(this.dtFrom);
			this.tabTimePeriods.Controls.Add(this.dtTo);
			this.tabTimePeriods.Controls.Add(this.btnQuery);
			this.tabTimePeriods.Controls.Add(this.btnRemove);
			this.tabTimePeriods.Controls.Add(this.tpGrid);
			this.tabTimePeriods.Controls.Add(this.label2);
			resources.ApplyResources(this.tabTimePeriods, "tabTimePeriods");
			this.tabTimePeriods.Name = "tabTimePeriods";
			this.tabTimePeriods.UseVisualStyleBackColor = true;
			// 
			// udRowCount
			// 
			resources.ApplyResources(this.udRowCount, "udRowCount");
			this.udRowCount.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
			this.udRowCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.udRowCount.Name = "udRowCount";
			this.udRowCount.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// btnRemoveRange
			// 
			resources.ApplyResources(this.btnRemoveRange, "btnRemoveRange");
			this.btnRemoveRange.Name = "btnRemoveRange";
			this.toolTip1.SetToolTip(this.btnRemoveRange, resources.GetString("btnRemoveRange.ToolTip"));
			this.btnRemoveRange.UseVisualStyleBackColor = true;
			this.btnRemoveRange.Click += new System.EventHandler(this.OnRemoveRange);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// dtFrom
			// 
			this.dtFrom.Checked = false;
			this.dtFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			resources.ApplyResources(this.dtFrom, "dtFrom");
			this.dtFrom.Name = "dtFrom";
			this.dtFrom.ValueChanged += new System.EventHandler(this.OnFromChanged);
			// 
			// dtTo
			// 
			this.dtTo.Checked = false;
			this.dtTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			resources.ApplyResources(this.dtTo, "dtTo");
			this.dtTo.Name = "dtTo";
			this.dtTo.ValueChanged += new System.EventHandler(this.OnToChanged);
			// 
			// btnQuery
			// 
			resources.ApplyResources(this.btnQuery, "btnQuery");
			this.btnQuery.Name = "btnQuery";
			this.toolTip1.SetToolTip(this.btnQuery, resources.GetString("btnQuery.ToolTip"));
			this.btnQuery.UseVisualStyleBackColor = true;
			this.btnQuery.Click += new System.EventHandler(this.hdstatd);
			// 
			// btnRemove
			// 
			resources.ApplyResources(this.btnRemove, "btnRemove");
			this.btnRemove.Name = "btnRemove";
			this.toolTip1.SetToolTip(this.btnRemove, resources.GetString("btnRemove.ToolTip"));
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += new System.EventHandler(this.OnRemoveSelected);
			// 
			// tpGrid
			// 
			resources.ApplyResources(this.tpGrid, "tpGrid");
			this.tpGrid.MainView = this.tpView;
			this.tpGrid.Name = "tpGrid";
			this.tpGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.RemoveRowEdit,
            this.TimeEdit});
			this.tpGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.tpView});
			// 
			// tpView
			// 
			this.tpView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName,
            this.colStart,
            this.colEnd});
			this.tpView.GridControl = this.tpGrid;
			this.tpView.Name = "tpView";
			this.tpView.OptionsBehavior.AutoPopulateColumns = false;
			this.tpView.OptionsCustomization.AllowColumnMoving = false;
			this.tpView.OptionsCustomization.AllowFilter = false;
			this.tpView.OptionsCustomization.AllowGroup = false;
			this.tpView.OptionsCustomization.AllowQuickHideColumns = false;
			this.tpView.OptionsDetail.AllowZoomDetail = false;
			this.tpView.OptionsDetail.EnableMasterViewMode = false;
			this.tpView.OptionsDetail.ShowDetailTabs = false;
			this.tpView.OptionsDetail.SmartDetailExpand = false;
			this.tpView.OptionsFilter.AllowFilterEditor = false;
			this.tpView.OptionsFilter.AllowMRUFilterList = false;
			this.tpView.OptionsMenu.EnableColumnMenu = false;
			this.tpView.OptionsMenu.EnableFooterMenu = false;
			this.tpView.OptionsMenu.EnableGroupPanelMenu = false;
			this.tpView.OptionsMenu.ShowAutoFilterRowItem = false;
			this.tpView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
			this.tpView.OptionsMenu.ShowGroupSortSummaryItems = false;
			this.tpView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.tpView.OptionsSelection.EnableAppearanceHideSelection = false;
			this.tpView.OptionsSelection.MultiSelect = true;
			this.tpView.OptionsSelection.UseIndicatorForSelection = false;
			this.tpView.OptionsView.ShowAutoFilterRow = true;
			this.tpView.OptionsView.ShowDetailButtons = false;
			this.tpView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			this.tpView.OptionsView.ShowGroupPanel = false;
			this.tpView.OptionsView.ShowIndicator = false;
			this.tpView.OptionsView.ShowPreviewRowLines = DevExpress.Utils.DefaultBoolean.False;
			// 
			// colName
			// 
			resources.ApplyResources(this.colName, "colName");
			this.colName.FieldName = "Name";
			this.colName.Name = "colName";
			this.colName.OptionsColumn.AllowEdit = false;
			// 
			// colStart
			// 
			resources.ApplyResources(this.colStart, "colStart");
			this.colStart.ColumnEdit = this.TimeEdit;
			this.colStart.FieldName = "StartTime";
			this.colStart.Name = "colStart";
			this.colStart.OptionsColumn.AllowEdit = false;
			// 
			// TimeEdit
			// 
			resources.ApplyResources(this.TimeEdit, "TimeEdit");
			this.TimeEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("TimeEdit.Buttons"))))});
			this.TimeEdit.DisplayFormat.FormatString = "G";
			this.TimeEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			this.TimeEdit.MaskSettings.Set("mask", "dd/MM/yyyy HH:mm:ss zzz");
			this.TimeEdit.MaskSettings.Set("useAdvancingCaret", true);
			this.TimeEdit.MaskSettings.Set("spinWithCarry", true);
			this.TimeEdit.MaskSettings.Set("culture", null);
			this.TimeEdit.Name = "TimeEdit";
			// 
			// colEnd
			// 
			resources.ApplyResources(this.colEnd, "colEnd");
			this.colEnd.ColumnEdit = this.TimeEdit;
			this.colEnd.FieldName = "EndTime";
			this.colEnd.Name = "colEnd";
			this.colEnd.OptionsColumn.AllowEdit = false;
			// 
			// RemoveRowEdit
			// 
			this.RemoveRowEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RemoveRowEdit.Buttons"))))});
			this.RemoveRowEdit.Name = "RemoveRowEdit";
			this.RemoveRowEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// tabInfoFields
			// 
			this.tabInfoFields.Controls.Add(this.btnRemoveMeta);
			this.tabInfoFields.Controls.Add(this.metaGrid);
			resources.ApplyResources(this.tabInfoFields, "tabInfoFields");
			this.tabInfoFields.Name = "tabInfoFields";
			this.tabInfoFields.UseVisualStyleBackColor = true;
			// 
			// btnRemoveMeta
			// 
			resources.ApplyResources(this.btnRemoveMeta, "btnRemoveMeta");
			this.btnRemoveMeta.Name = "btnRemoveMeta";
			this.btnRemoveMeta.UseVisualStyleBackColor = true;
			this.btnRemoveMeta.Click += new System.EventHandler(this.OnRemoveMeta);
			// 
			// metaGrid
			// 
			resources.ApplyResources(this.metaGrid, "metaGrid");
			this.metaGrid.MainView = this.metaView;
			this.metaGrid.Name = "metaGrid";
			this.metaGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.metaView});
			// 
			// metaView
			// 
			this.metaView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.ColDispName,
            this.ColDbName,
            this.ColComment1,
            this.ColComment2,
            this.ColUnit});
			this.metaView.GridControl = this.metaGrid;
			this.metaView.Name = "metaView";
			this.metaView.OptionsBehavior.AutoPopulateColumns = false;
			this.metaView.OptionsBehavior.Editable = false;
			this.metaView.OptionsCustomization.AllowColumnMoving = false;
			this.metaView.OptionsCustomization.AllowFilter = false;
			this.metaView.OptionsCustomization.AllowGroup = false;
			this.metaView.OptionsCustomization.AllowQuickHideColumns = false;
			this.metaView.OptionsDetail.AllowZoomDetail = false;
			this.metaView.OptionsDetail.EnableMasterViewMode = false;
			this.metaView.OptionsDetail.ShowDetailTabs = false;
			this.metaView.OptionsDetail.SmartDetailExpand = false;
			this.metaView.OptionsFilter.AllowFilterEditor = false;
			this.metaView.OptionsFilter.AllowMRUFilterList = false;
			this.metaView.OptionsMenu.EnableColumnMenu = false;
			this.metaView.OptionsMenu.EnableFooterMenu = false;
			this.metaView.OptionsMenu.EnableGroupPanelMenu = false;
			this.metaView.OptionsMenu.ShowAutoFilterRowItem = false;
			this.metaView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
			this.metaView.OptionsMenu.ShowGroupSortSummaryItems = false;
			this.metaView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.metaView.OptionsSelection.EnableAppearanceHideSelection = false;
			this.metaView.OptionsSelection.MultiSelect = true;
			this.metaView.OptionsSelection.UseIndicatorForSelection = false;
			this.metaView.OptionsView.ShowAutoFilterRow = true;
			this.metaView.OptionsView.ShowDetailButtons = false;
			this.metaView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			this.metaView.OptionsView.ShowGroupPanel = false;
			this.metaView.OptionsView.ShowIndicator = false;
			this.metaView.OptionsView.ShowPreviewRowLines = DevExpress.Utils.DefaultBoolean.False;
			// 
			// ColDispName
			// 
			resources.ApplyResources(this.ColDispName, "ColDispName");
			this.ColDispName.FieldName = "DisplayName";
			this.ColDispName.Name = "ColDispName";
			// 
			// ColDbName
			// 
			resources.ApplyResources(this.ColDbName, "ColDbName");
			this.ColDbName.FieldName = "DbColumnName";
			this.ColDbName.Name = "ColDbName";
			// 
			// ColComment1
			// 
			resources.ApplyResources(this.ColComment1, "ColComment1");
			this.ColComment1.FieldName = "Comment1";
			this.ColComment1.Name = "ColComment1";
			// 
			// ColComment2
			// 
			resources.ApplyResources(this.ColComment2, "ColComment2");
			this.ColComment2.FieldName = "Comment2";
			this.ColComment2.Name = "ColComment2";
			// 
			// ColUnit
			// 
			resources.ApplyResources(this.ColUnit, "ColUnit");
			this.ColUnit.FieldName = "Unit";
			this.ColUnit.Name = "ColUnit";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.btnRefresh);
			this.panel2.Controls.Add(this.btnOk);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// btnRefresh
			// 
			resources.ApplyResources(this.btnRefresh, "btnRefresh");
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.UseVisualStyleBackColor = true;
			this.btnRefresh.Click += new System.EventHandler(this.OnRefresh);
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Name = "btnOk";
			this.btnOk.UseVisualStyleBackColor = true;
			// 
			// ControlTimePeriodDetails
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.panel2);
			this.Name = "ControlTimePeriodDetails";
			this.tabControl1.ResumeLayout(false);
			this.tabTimePeriods.ResumeLayout(false);
			this.tabTimePeriods.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.udRowCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tpGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tpView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TimeEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RemoveRowEdit)).EndInit();
			this.tabInfoFields.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.metaGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.metaView)).EndInit();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabTimePeriods;
		private System.Windows.Forms.TabPage tabInfoFields;
		private DevExpress.XtraGrid.GridControl tpGrid;
		private DevExpress.XtraGrid.Views.Grid.GridView tpView;
		private DevExpress.XtraGrid.Columns.GridColumn colName;
		private DevExpress.XtraGrid.Columns.GridColumn colStart;
		private DevExpress.XtraGrid.Columns.GridColumn colEnd;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit RemoveRowEdit;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnQuery;
		private System.Windows.Forms.DateTimePicker dtTo;
		private System.Windows.Forms.DateTimePicker dtFrom;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ToolTip toolTip1;
		private DevExpress.XtraGrid.GridControl metaGrid;
		private DevExpress.XtraGrid.Views.Grid.GridView metaView;
		private DevExpress.XtraGrid.Columns.GridColumn ColDispName;
		private DevExpress.XtraGrid.Columns.GridColumn ColDbName;
		private DevExpress.XtraGrid.Columns.GridColumn ColComment1;
		private DevExpress.XtraGrid.Columns.GridColumn ColComment2;
		private DevExpress.XtraGrid.Columns.GridColumn ColUnit;
		private System.Windows.Forms.Button btnRemoveMeta;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnRemoveRange;
		private System.Windows.Forms.NumericUpDown udRowCount;
		private System.Windows.Forms.Label label3;
		private DevExpress.XtraEditors.Repository.RepositoryItemDateTimeOffsetEdit TimeEdit;

		private void ApplyStartTime()
		{
			dtFrom.Value = startUtc.ToLocalTime();
		}

		private void ApplyStopTime()
		{
			dtTo.Value = stopUtc.ToLocalTime();
		}

		#region properties

		public string hdstataq
		{
			get { return signalId; }
			set { signalId = value; }
		}

		public HdStoreInfo hdstatar
		{
			get { return storeInfo; }
			set { storeInfo = value; }
		}

		#endregion
	}
}
