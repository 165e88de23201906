namespace qualelia.HD.Client.Files.Plugins
{
	partial class ControlDatOptions
	{
		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlDatOptions));
			this.gbInfo = new System.Windows.Forms.GroupBox();
			this.btnRemove = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.tbInfoModName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.udInfoModNr = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.cbInfoFields = new System.Windows.Forms.CheckBox();
			this.gridInfoFields = new DevExpress.XtraGrid.GridControl();
			this.viewInfoFields = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colChanNr = new DevExpress.XtraGrid.Columns.GridColumn();
			this.spinEdit = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
			this.colInfo = new DevExpress.XtraGrid.Columns.GridColumn();
			this.comboEdit = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.colChanName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.textEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.cbErase = new System.Windows.Forms.CheckBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.gbDataCap = new System.Windows.Forms.GroupBox();
			this.lblMbps = new System.Windows.Forms.Label();
			this.udDataCap = new System.Windows.Forms.NumericUpDown();
			this.cbDataCap = new System.Windows.Forms.CheckBox();
			this.gbData = new System.Windows.Forms.GroupBox();
			this.gbInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.udInfoModNr)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridInfoFields)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.viewInfoFields)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit)).BeginInit();
			this.gbDataCap.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.udDataCap)).BeginInit();
			this.gbData.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbInfo
			// 
			this.gbInfo.Controls.Add(this.btnRemove);
			this.gbInfo.Controls.Add(this.btnAdd);
			this.gbInfo.Controls.Add(this.tbInfoModName);
			this.gbInfo.Controls.Add(this.label2);
			this.gbInfo.Controls.Add(this.udInfoModNr);
			this.gbInfo.Controls.Add(this.label1);
			this.gbInfo.Controls.Add(this.cbInfoFields);
			this.gbInfo.Controls.Add(this.gridInfoFields);
			resources.ApplyResources(this.gbInfo, "gbInfo");
			this.gbInfo.Name = "gbInfo";
			this.gbInfo.TabStop = false;
			// 
			// btnRemove
			// 
			resources.ApplyResources(this.btnRemove, "btnRemove");
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += new System.EventHandler(this.OnBtnRemoveAnnotation);
			// 
			// btnAdd
			// 
			resources.ApplyResources(this.btnAdd, "btnAdd");
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.OnGridRowAdded);
			// 
			// tbInfoModName
			// 
			resources.ApplyResources(this.tbInfoModName, "tbInfoModName");
			this.tbInfoModName.Name = "tbInfoModName";
			this.tbInfoModName.TextChanged += new System.EventHandler(this.OnControlValueChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// udInfoModNr
			// 
			resources.ApplyResources(this.udInfoModNr, "udInfoModNr");
			this.udInfoModNr.Maximum = new decimal(new int[] {
            8190,
            0,
            0,
            0});
			this.udInfoModNr.Name = "udInfoModNr";
			this.udInfoModNr.Value = new decimal(new int[] {
            8190,
            0,
            0,
            0});
			this.udInfoModNr.ValueChanged += new System.EventHandler(this.OnControlValueChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// cbInfoFields
			// 
			resources.ApplyResources(this.cbInfoFields, "cbInfoFields");
			this.cbInfoFields.Checked = true;
			this.cbInfoFields.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbInfoFields.Name = "cbInfoFields";
			this.cbInfoFields.UseVisualStyleBackColor = true;
			this.cbInfoFields.CheckedChanged += new System.EventHandler(this.OnControlValueChanged);
			// 
			// gridInfoFields
			// 
			resources.ApplyResources(this.gridInfoFields, "gridInfoFields");
			this.gridInfoFields.MainView = this.viewInfoFields;
			this.gridInfoFields.Name = "gridInfoFields";
			this.gridInfoFields.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.textEdit,
            this.spinEdit,
            this.comboEdit});
			this.gridInfoFields.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewInfoFields});
			// 
			// viewInfoFields
			// 
			this.viewInfoFields.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colChanNr,
            this.colInfo,
            this.colChanName});
			this.viewInfoFields.GridControl = this.gridInfoFields;
			this.viewInfoFields.Name = "viewInfoFields";
			this.viewInfoFields.OptionsCustomization.AllowFilter = false;
			this.viewInfoFields.OptionsCustomization.AllowGroup = false;
			this.viewInfoFields.OptionsFilter.AllowColumnMRUFilterList = false;
			this.viewInfoFields.OptionsFilter.AllowFilterEditor = false;
			this.viewInfoFields.OptionsFilter.AllowMRUFilterList = false;
			this.viewInfoFields.OptionsMenu.EnableColumnMenu = false;
			this.viewInfoFields.OptionsMenu.EnableFooterMenu = false;
			this.viewInfoFields.OptionsMenu.EnableGroupPanelMenu = false;
			this.viewInfoFields.OptionsNavigation.AutoMoveRowFocus = false;
			this.viewInfoFields.OptionsNavigation.UseTabKey = false;
			this.viewInfoFields.OptionsSelection.EnableAppearanceHideSelection = false;
			this.viewInfoFields.OptionsSelection.UseIndicatorForSelection = false;
			this.viewInfoFields.OptionsView.ShowDetailButtons = false;
			this.viewInfoFields.OptionsView.ShowGroupPanel = false;
			this.viewInfoFields.OptionsView.ShowIndicator = false;
			this.viewInfoFields.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colChanNr, DevExpress.Data.ColumnSortOrder.Ascending)});
			this.viewInfoFields.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.OnRowFocus);
			this.viewInfoFields.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.OnRowUnfocus);
			// 
			// colChanNr
			// 
			resources.ApplyResources(this.colChanNr, "colChanNr");
			this.colChanNr.ColumnEdit = this.spinEdit;
			this.colChanNr.FieldName = "ChannelNumber";
			this.colChanNr.Name = "colChanNr";
			this.colChanNr.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
			// 
			// spinEdit
			// 
			resources.ApplyResources(this.spinEdit, "spinEdit");
			this.spinEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinEdit.IsFloatValue = false;
			this.spinEdit.Mask.EditMask = resources.GetString("spinEdit.Mask.EditMask");
			this.spinEdit.MaxValue = new decimal(new int[] {
            2047,
            0,
            0,
            0});
			this.spinEdit.Name = "spinEdit";
			// 
			// colInfo
			// 
			resources.ApplyResources(this.colInfo, "colInfo");
			this.colInfo.ColumnEdit = this.comboEdit;
			this.colInfo.FieldName = "Key";
			this.colInfo.Name = "colInfo";
			// 
			// comboEdit
			// 
			resources.ApplyResources(this.comboEdit, "comboEdit");
			this.comboEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboEdit.Buttons"))))});
			this.comboEdit.Name = "comboEdit";
			// 
			// colChanName
			// 
			resources.ApplyResources(this.colChanName, "colChanName");
			this.colChanName.ColumnEdit = this.textEdit;
			this.colChanName.FieldName = "ChannelName";
			this.colChanName.Name = "colChanName";
			this.colChanName.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
			// 
			// textEdit
			// 
			resources.ApplyResources(this.textEdit, "textEdit");
			this.textEdit.Name = "textEdit";
			// 
			// cbErase
			// 
			resources.ApplyResources(this.cbErase, "cbErase");
			this.cbErase.Name = "cbErase";
			this.cbErase.UseVisualStyleBackColor = true;
			this.cbErase.CheckedChanged += new System.EventHandler(this.OnControlValueChanged);
			// 
			// gbDataCap
			// 
			this.gbDataCap.Controls.Add(this.lblMbps);
			this.gbDataCap.Controls.Add(this.udDataCap);
			this.gbDataCap.Controls.Add(this.cbDataCap);
			resources.ApplyResources(this.gbDataCap, "gbDataCap");
			this.gbDataCap.Name = "gbDataCap";
			this.gbDataCap.TabStop = false;
			// 
			// lblMbps
			// 
			resources.ApplyResources(this.lblMbps, "lblMbps");
			this.lblMbps.Name = "lblMbps";
			// 
			// udDataCap
			// 
			this.udDataCap.DecimalPlaces = 1;
			resources.ApplyResources(this.udDataCap, "udDataCap");
			this.udDataCap.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.udDataCap.Name = "udDataCap";
			this.udDataCap.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.udDataCap.ValueChanged += new System.EventHandler(this.OnControlValueChanged);
			// 
			// cbDataCap
			// 
			resources.ApplyResources(this.cbDataCap, "cbDataCap");
			this.cbDataCap.Name = "cbDataCap";
			this.cbDataCap.UseVisualStyleBackColor = true;
			this.cbDataCap.CheckedChanged += new System.EventHandler(this.OnControlValueChanged);
			// 
			// gbData
			// 
			this.gbData.Controls.Add(this.cbErase);
			resources.ApplyResources(this.gbData, "gbData");
			this.gbData.Name = "gbData";
			this.gbData.TabStop = false;
			// 
			// ControlDatOptions
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gbInfo);
			this.Controls.Add(this.gbDataCap);
			this.Controls.Add(this.gbData);
			this.Name = "ControlDatOptions";
			this.gbInfo.ResumeLayout(false);
			this.gbInfo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.udInfoModNr)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridInfoFields)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.viewInfoFields)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit)).EndInit();
			this.gbDataCap.ResumeLayout(false);
			this.gbDataCap.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.udDataCap)).EndInit();
			this.gbData.ResumeLayout(false);
			this.gbData.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.GroupBox gbInfo;
		private System.Windows.Forms.NumericUpDown udInfoModNr;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox cbInfoFields;
		private DevExpress.XtraGrid.GridControl gridInfoFields;
		private DevExpress.XtraGrid.Views.Grid.GridView viewInfoFields;
		private DevExpress.XtraGrid.Columns.GridColumn colChanNr;
		private DevExpress.XtraGrid.Columns.GridColumn colInfo;
		private DevExpress.XtraGrid.Columns.GridColumn colChanName;
		private System.Windows.Forms.TextBox tbInfoModName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox cbErase;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnAdd;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit textEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit spinEdit;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox comboEdit;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.GroupBox gbDataCap;
		private System.Windows.Forms.Label lblMbps;
		private System.Windows.Forms.NumericUpDown udDataCap;
		private System.Windows.Forms.CheckBox cbDataCap;
		private System.Windows.Forms.GroupBox gbData;
	}
}
