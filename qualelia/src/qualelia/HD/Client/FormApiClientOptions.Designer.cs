namespace qualelia.HD.Client
{
	partial class FormApiClientOptions
	{
		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormApiClientOptions));
			this.gridClients = new DevExpress.XtraGrid.GridControl();
			this.viewClients = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colAddress = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colUser = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colMethod = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colTime = new DevExpress.XtraGrid.Columns.GridColumn();
			((System.ComponentModel.ISupportInitialize)(this.gridClients)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.viewClients)).BeginInit();
			this.SuspendLayout();
			// 
			// gridClients
			// 
			resources.ApplyResources(this.gridClients, "gridClients");
			this.gridClients.MainView = this.viewClients;
			this.gridClients.Name = "gridClients";
			this.gridClients.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.viewClients});
			// 
			// viewClients
			// 
			this.viewClients.Appearance.Row.Options.UseTextOptions = true;
			this.viewClients.Appearance.Row.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.viewClients.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.colAddress,
			this.colUser,
			this.colMethod,
			this.colTime});
			this.viewClients.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
			this.viewClients.GridControl = this.gridClients;
			this.viewClients.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
			this.viewClients.Name = "viewClients";
			this.viewClients.OptionsBehavior.AutoPopulateColumns = false;
			this.viewClients.OptionsBehavior.AutoSelectAllInEditor = false;
			this.viewClients.OptionsBehavior.AutoUpdateTotalSummary = false;
			this.viewClients.OptionsBehavior.KeepGroupExpandedOnSorting = false;
			this.viewClients.OptionsBehavior.ReadOnly = true;
			this.viewClients.OptionsCustomization.AllowColumnMoving = false;
			this.viewClients.OptionsCustomization.AllowFilter = false;
			this.viewClients.OptionsCustomization.AllowGroup = false;
			this.viewClients.OptionsCustomization.AllowSort = false;
			this.viewClients.OptionsDetail.AllowZoomDetail = false;
			this.viewClients.OptionsDetail.EnableMasterViewMode = false;
			this.viewClients.OptionsMenu.EnableColumnMenu = false;
			this.viewClients.OptionsMenu.EnableFooterMenu = false;
			this.viewClients.OptionsMenu.EnableGroupPanelMenu = false;
			this.viewClients.OptionsNavigation.AutoMoveRowFocus = false;
			this.viewClients.OptionsNavigation.UseTabKey = false;
			this.viewClients.OptionsPrint.AutoWidth = false;
			this.viewClients.OptionsPrint.ExpandAllGroups = false;
			this.viewClients.OptionsPrint.PrintFooter = false;
			this.viewClients.OptionsPrint.PrintGroupFooter = false;
			this.viewClients.OptionsPrint.PrintHeader = false;
			this.viewClients.OptionsPrint.PrintHorzLines = false;
			this.viewClients.OptionsPrint.PrintVertLines = false;
			this.viewClients.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.viewClients.OptionsSelection.EnableAppearanceFocusedRow = false;
			this.viewClients.OptionsSelection.EnableAppearanceHideSelection = false;
			this.viewClients.OptionsView.ShowDetailButtons = false;
			this.viewClients.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			this.viewClients.OptionsView.ShowGroupPanel = false;
			this.viewClients.OptionsView.ShowIndicator = false;
			this.viewClients.ScrollStyle = DevExpress.XtraGrid.Views.Grid.ScrollStyleFlags.LiveVertScroll;
			this.viewClients.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
			new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colTime, DevExpress.Data.ColumnSortOrder.Descending)});
			// 
			// colAddress
			// 
			this.colAddress.AppearanceCell.Options.UseTextOptions = true;
			this.colAddress.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.colAddress, "colAddress");
			this.colAddress.FieldName = "Address";
			this.colAddress.Name = "colAddress";
			// 
			// colUser
			// 
			this.colUser.AppearanceCell.Options.UseTextOptions = true;
			this.colUser.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.colUser, "colUser");
			this.colUser.FieldName = "User";
			this.colUser.Name = "colUser";
			// 
			// colMethod
			// 
			this.colMethod.AppearanceCell.Options.UseTextOptions = true;
			this.colMethod.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.colMethod, "colMethod");
			this.colMethod.FieldName = "ApiMethod";
			this.colMethod.Name = "colMethod";
			// 
			// colTime
			// 
			this.colTime.AppearanceCell.Options.UseTextOptions = true;
			this.colTime.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.colTime, "colTime");
			this.colTime.DisplayFormat.FormatString = "d";
			this.colTime.FieldName = "RequestDateLocal";
			this.colTime.Name = "colTime";
			// 
			// FormApiClientOptions
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gridClients);
			this.Name = "FormApiClientOptions";
			((System.ComponentModel.ISupportInitialize)(this.gridClients)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.viewClients)).EndInit();
			this.ResumeLayout(false);
		}

		private DevExpress.XtraGrid.GridControl gridClients;
		private DevExpress.XtraGrid.Views.Grid.GridView viewClients;
		private DevExpress.XtraGrid.Columns.GridColumn colAddress;
		private DevExpress.XtraGrid.Columns.GridColumn colMethod;
		private DevExpress.XtraGrid.Columns.GridColumn colUser;
		private DevExpress.XtraGrid.Columns.GridColumn colTime;
	}
}
