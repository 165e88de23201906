using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
namespace qualelia.User.Forms.Controls
{
	partial class UserRightsControl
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserRightsControl));
			this.grid = new DevExpress.XtraGrid.GridControl();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miCopyRights = new System.Windows.Forms.ToolStripMenuItem();
			this.miPasteRights = new System.Windows.Forms.ToolStripMenuItem();
			this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colScope = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.colValue = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colFinalValue = new DevExpress.XtraGrid.Columns.GridColumn();
			this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
			((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
			this.SuspendLayout();
			// 
			// grid
			// 
			this.grid.ContextMenuStrip = this.contextMenuStrip1;
			resources.ApplyResources(this.grid, "grid");
			this.grid.MainView = this.gridView;
			this.grid.Name = "grid";
			this.grid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1});
			this.grid.ToolTipController = this.toolTipController;
			this.grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miCopyRights,
            this.miPasteRights});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
			this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			// 
			// miCopyRights
			// 
			this.miCopyRights.Name = "miCopyRights";
			resources.ApplyResources(this.miCopyRights, "miCopyRights");
			this.miCopyRights.Click += new System.EventHandler(this.miCopyRights_Click);
			// 
			// miPasteRights
			// 
			this.miPasteRights.Name = "miPasteRights";
			resources.ApplyResources(this.miPasteRights, "miPasteRights");
			this.miPasteRights.Click += new System.EventHandler(this.miPasteRights_Click);
			// 
			// gridView
			// 
			this.gridView.Appearance.HeaderPanel.Font = ((System.Drawing.Font)(resources.GetObject("gridView.Appearance.HeaderPanel.Font")));
			this.gridView.Appearance.HeaderPanel.Options.UseFont = true;
			this.gridView.Appearance.Row.BackColor = System.Drawing.Color.White;
			this.gridView.Appearance.Row.ForeColor = System.Drawing.Color.Black;
			this.gridView.Appearance.Row.Options.UseBackColor = true;
			this.gridView.Appearance.Row.Options.UseForeColor = true;
			this.gridView.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
			this.gridView.Appearance.SelectedRow.Options.UseForeColor = true;
			this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colScope,
            this.colDescription,
            this.colValue,
            this.colFinalValue});
			this.gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this.gridView.GridControl = this.grid;
			this.gridView.GroupCount = 1;
			resources.ApplyResources(this.gridView, "gridView");
			this.gridView.Name = "gridView";
			this.gridView.OptionsBehavior.AutoExpandAllGroups = true;
			this.gridView.OptionsBehavior.AutoPopulateColumns = false;
			this.gridView.OptionsCustomization.AllowColumnMoving = false;
			this.gridView.OptionsCustomization.AllowFilter = false;
			this.gridView.OptionsCustomization.AllowQuickHideColumns = false;
			this.gridView.OptionsCustomization.AllowSort = false;
			this.gridView.OptionsMenu.EnableColumnMenu = false;
			this.gridView.OptionsMenu.ShowAutoFilterRowItem = false;
			this.gridView.OptionsNavigation.UseTabKey = false;
			this.gridView.OptionsView.GroupDrawMode = DevExpress.XtraGrid.Views.Grid.GroupDrawMode.Office;
			this.gridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedRow;
			this.gridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			this.gridView.OptionsView.ShowGroupPanel = false;
			this.gridView.OptionsView.ShowIndicator = false;
			this.gridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colScope, DevExpress.Data.ColumnSortOrder.Ascending)});
			this.gridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView_CustomDrawCell);
			this.gridView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gridView_RowCellStyle);
			this.gridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridView_CustomRowCellEdit);
			this.gridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gridView_ShowingEditor);
			this.gridView.CustomColumnSort += new DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler(this.gridView_CustomColumnSort);
			this.gridView.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.gridView_CustomRowFilter);
			this.gridView.DoubleClick += new System.EventHandler(this.gridView_DoubleClick);
			// 
			// colScope
			// 
			resources.ApplyResources(this.colScope, "colScope");
			this.colScope.FieldName = "ScopeAsText";
			this.colScope.Name = "colScope";
			this.colScope.OptionsColumn.AllowEdit = false;
			this.colScope.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
			// 
			// colDescription
			// 
			resources.ApplyResources(this.colDescription, "colDescription");
			this.colDescription.ColumnEdit = this.repositoryItemTextEdit1;
			this.colDescription.FieldName = "Description";
			this.colDescription.Name = "colDescription";
			this.colDescription.OptionsColumn.AllowEdit = false;
			// 
			// repositoryItemTextEdit1
			// 
			resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
			this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
			// 
			// colValue
			// 
			resources.ApplyResources(this.colValue, "colValue");
			this.colValue.FieldName = "ValueAsText";
			this.colValue.Name = "colValue";
			// 
			// colFinalValue
			// 
			resources.ApplyResources(this.colFinalValue, "colFinalValue");
			this.colFinalValue.FieldName = "FinalValueAsText";
			this.colFinalValue.Name = "colFinalValue";
			this.colFinalValue.OptionsColumn.AllowEdit = false;
			this.colFinalValue.OptionsColumn.ReadOnly = true;
			// 
			// toolTipController
			// 
			this.toolTipController.AutoPopDelay = 10000;
			this.toolTipController.InitialDelay = 250;
			this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController_GetActiveObjectInfo);
			// 
			// UserRightsControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grid);
			this.Name = "UserRightsControl";
			((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		protected DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
		protected DevExpress.Utils.ToolTipController toolTipController;
		protected DevExpress.XtraGrid.GridControl grid;
		protected DevExpress.XtraGrid.Views.Grid.GridView gridView;
		protected DevExpress.XtraGrid.Columns.GridColumn colScope;
		protected DevExpress.XtraGrid.Columns.GridColumn colDescription;
		protected DevExpress.XtraGrid.Columns.GridColumn colValue;
		protected DevExpress.XtraGrid.Columns.GridColumn colFinalValue;
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem miCopyRights;
		private ToolStripMenuItem miPasteRights;
	}
}
