/*
 * Shows a list of store info objects in a DevExpress grid, wrapping each in a row item that
 * carries a status icon, a details icon and a check flag. SetStores replaces the rows, keeps
 * earlier checks by store name and refreshes the view. CustomDrawCell paints a type icon before
 * the name, blanks zero counts, and draws proportional bars behind the size, temp and span text.
 * Clicks on the check column toggle every selected row and raise CheckedChanged, while clicks on
 * the details column or double clicks raise hdstata with that row's store. Binding, drawing and
 * click handling all share gridStoreItems, reaching it through GetDataSourceRowIndex.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using qualelia;
using qualelia.Drawing;
using qualelia.HD.Common;
using qualelia.HD.Status;
using qualelia.Icons;
using qualelia.Icons.Gui.Standard;
using qualelia.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace hdstat
{
    public class ControlStoreList : UserControl
    {
        /// <summary>
        /// One grid row: the column FieldNames bind to "Store.X" paths, "IconActive", "IconDetails"
        /// and "Checked" on this type.
        /// </summary>
        internal class StoreListItem
        {
            public StoreListItem(HdStoreInfo store)
            {
                Store = store;

                // Branch order sets priority: an active migration wins over any enabled state, so
                // a migrating disabled store still gets the export icon.
                if (store.StoreMigrationActive)
                    IconActive = iconStoreMigration;
                else if (store.EnabledState == StoreEnabledState.Enabled && store.Active == true)
                    IconActive = iconStoreActive;
                else if (store.EnabledState == StoreEnabledState.Enabled && store.Active == false)
                    IconActive = iconStoreInactive;
                else if (store.EnabledState == StoreEnabledState.Disabled_License)
                    IconActive = iconStoreDisabledLicense;
                else
                    IconActive = iconStoreDisabled;

            }

            /// <summary>
            /// Static images are created once and shared by every row item.
            /// </summary>
            private static readonly Image iconStoreActive = qualelia.Icons.Gui.All.Images.CheckmarkGreen(16);
            private static readonly Image iconStoreInactive = qualelia.Icons.Gui.Standard.Images.Delete(16);
            private static readonly Image iconStoreDisabled = qualelia.Icons.Gui.All.Images.LockClosedOrange(16);
            private static readonly Image iconStoreDisabledLicense = qualelia.Icons.Gui.All.Images.WarningYellowFilled(16);
            private static readonly Image iconStoreMigration = qualelia.Icons.Gui.Standard.Images.Export(16);
            private static readonly Image iconDetails = qualelia.Icons.Gui.Standard.Images.Info(16);

            public HdStoreInfo Store { get; }
            public Image IconActive { get; }
            public Image IconDetails => iconDetails;
            /// <summary>
            /// Plain auto-property with no change notification, so callers must refresh the view
            /// after setting it.
            /// </summary>
            public bool Checked { get; set; }
        }

        /// <summary>
        /// The grid's DataSource; the GridStores setter clears and refills this same instance so
        /// the binding never needs to be replaced.
        /// </summary>
        private readonly List<StoreListItem> gridStoreItems = new List<StoreListItem>();

        public ControlStoreList()
        {
            InitializeComponent();
            InitializeCustomComponents();

            // List<T> raises no change events, so later edits to the list appear only after
            // RefreshData or RefreshRow.
            gridStores.DataSource = gridStoreItems; // use datasource

            // Bold copy of the count column's font, owned by this control and released in Dispose.
            storeFont = new Font(colTimePeriodStoreCount.AppearanceCell.Font.FontFamily,
                colTimePeriodStoreCount.AppearanceCell.Font.Size,
                FontStyle.Bold);
        }

        private void InitializeCustomComponents()
        {
            colStoreDetails.AppearanceCell.Image = qualelia.Icons.Gui.Standard.Images.Info(16);
        }

        private readonly Font storeFont;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            storeFont.Dispose();
            base.Dispose(disposing);
        }

        public bool MultiSelect
        {
            get => viewStores.OptionsSelection.MultiSelect;
            set => viewStores.OptionsSelection.MultiSelect = value;
        }

        public List<HdStoreInfo> GridStores
        {
            // Builds a new list on each call, so callers get a snapshot and changes to it do not
            // reach the grid.
            get => gridStoreItems.Select(x => x.Store).ToList();
            // Private, so rows change only through SetStores; null leaves the grid empty.
            private set
            {
                gridStoreItems.Clear();
                if (value != null)
                    gridStoreItems.AddRange(value.Select(x => new StoreListItem(x)));
            }
        }
        public List<HdStoreInfo> CheckedStores => gridStoreItems.Where(x => x.Checked).Select(x => x.Store).ToList();

        public void SetStores(List<HdStoreInfo> stores)
        {
            // Names are captured first because the setter creates fresh items with Checked false;
            // e.g. checked A and B, new list A and C, leaves only A checked, and any duplicate
            // names are all checked.
            List<string> checkStores = CheckedStores.Select(x => x.Name).ToList();

            if (stores == null)
                stores = new List<HdStoreInfo>();
            GridStores = stores;

            // The temp storage column shows only if at least one store uses temp storage, so an
            // empty list hides it.
            colStoreTempStorage.Visible = stores.Exists(x => x.TempStorage);

            // The event fires only if something was checked before, even when no name survives;
            // with nothing checked before, no event is raised.
            if (checkStores.Any())
            {
                foreach (var store in gridStoreItems)
                    store.Checked = checkStores.Contains(store.Store.Name);
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }

            // Needed because the bound List<T> cannot tell the grid it was refilled.
            viewStores.RefreshData();
        }

        public bool ColStoreDetails
        {
            get => colStoreDetails.Visible;
            set => colStoreDetails.Visible = value;
        }

        public bool ColChecked
        {
            get => colChecked.Visible;
            set => colChecked.Visible = value;
        }

        internal event EventHandler<hdstatbo> hdstata;

        /// <summary>
        /// Negative handles are not data rows; the handle is mapped to a list index and
        /// bounds-checked before the store is passed on.
        /// </summary>
        private void StoreDetailsClick(int rowHandle)
        {
            if (rowHandle < 0)
                return;
            int ix = viewStores.GetDataSourceRowIndex(rowHandle);
            List<HdStoreInfo> stores = GridStores;
            if (ix < 0 || ix >= stores.Count)
                return;

            hdstata?.Invoke(this, new hdstatbo(stores[ix]));
        }

        private void viewStores_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // Same handle-to-index mapping and bounds check as StoreDetailsClick, so cells without
            // a matching store draw by default.
            if (e.RowHandle < 0)
                return;
            int ix = viewStores.GetDataSourceRowIndex(e.RowHandle);
            List<HdStoreInfo> data = GridStores;
            if (ix < 0 || ix >= data.Count)
                return;

            HdStoreInfo storeInfo = data[ix];

            if (e.Column == colStoreName)
            {
                var bounds = e.Bounds;

                // Explicitly draw background for the column. Some the Office2010 skins (or higher) don't properly support
                // transparency for the background of grid cells so "SelectedRow" background will not show for a custom
                // drawn cell. In those skins default behavior is to expect drawing of the background if ANY custom drawing
                // takes place on the cell.
                e.Appearance.DrawBackground(e.Cache, bounds);

                // The icon from hdcfcp.hdcfi for the store's type and enabled flag is drawn left
                // of the name when one is returned.
                var iconStore = hdcfcp.hdcfi(storeInfo.Type, false, storeInfo.Enabled);
                if (iconStore != null)
                {
                    var iconRect = e.Bounds;
                    // Centres the icon vertically and insets it 2px; e.g. a 20px cell and 16px
                    // icon gives a 2px downward offset.
                    iconRect.Offset(2, (bounds.Height - iconStore.Height) / 2);
                    e.Graphics.DrawImageUnscaled(iconStore, iconRect);

                    // Text shifts right by icon width plus 6, e.g. 22px for a 16px icon, and the
                    // width shrinks by the same amount.
                    Size size = new Size(iconStore.Width + 6, 0);
                    bounds.Location += size;
                    bounds.Size -= size; // also trim width to avoid string overlap.
                }

                if (storeInfo.EnabledState == StoreEnabledState.Disabled_GuidLicense)
                {
                    e.Appearance.ForeColor = Color.Red;
                    // Stores in the Disabled_GuidLicense state show their name in red underlined
                    // text.
                    e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Underline);
                }

                e.Appearance.DrawString(e.Cache, e.DisplayText, bounds);
                e.Handled = true;
            }
            else if (e.Column == colTimePeriodStoreCount)
            {
                if (storeInfo.UseUltraTpLicense)
                    e.Appearance.Font = storeFont;

                // A zero count shows as a blank cell; returning without Handled lets the grid draw
                // the emptied text itself.
                if (e.DisplayText.Equals("0"))
                {
                    e.DisplayText = string.Empty;
                    return;
                }
            }
            else if (e.Column == colStoreSize || e.Column == colStoreTempStorage || e.Column == colStoreSpan)
            {
                // Explicitly draw background for the column. Some the Office2010 skins (or higher) don't properly support
                // transparency for the background of grid cells so "SelectedRow" background will not show for a custom
                // drawn cell. In those skins default behavior is to expect drawing of the background if ANY custom drawing
                // takes place on the cell.
                e.Appearance.DrawBackground(e.Cache, e.Bounds);

                // Draw a progress bar in the background of each cell
                var rectBar = e.Bounds;
                // Bar width is the cell width times the column's ratio, rounded; e.g. 120px at
                // 0.25 gives 30px.
                if (e.Column == colStoreSize)
                    rectBar.Width = (int)Math.Round(rectBar.Width * storeInfo.SizeRatio);
                else if (e.Column == colStoreTempStorage)
                    rectBar.Width = (int)Math.Round(rectBar.Width * storeInfo.TempSizeRatio);
                else
                    rectBar.Width = (int)Math.Round(rectBar.Width * storeInfo.TimeRatio);

                // A bar that rounds to zero width is skipped, leaving just the background.
                if (rectBar.Width > 0)
                {
                    var clr = Colors.GreyLight(0xFF);

                    e.Graphics.FillRectangle(e.Cache.GetSolidBrush(clr), rectBar);
                }

                // Text uses the full cell bounds so it is drawn over the bar rather than beside
                // it.
                e.Appearance.DrawString(e.Cache, e.DisplayText, e.Bounds);
                e.Handled = true;
            }
        }

        internal event EventHandler CheckedChanged;

        private void viewStores_Click(object sender, EventArgs e)
        {
            // Click args carry no location, so the hit is found from the cursor position in grid
            // coordinates.
            GridHitInfo hi = viewStores.CalcHitInfo(gridStores.PointToClient(Cursor.Position));
            if (!hi.InRowCell)
                return;

            if (hi.Column == colStoreDetails)
                StoreDetailsClick(hi.RowHandle);
            else if (hi.Column == colChecked)
            {
                StoreListItem item = viewStores.GetRow(hi.RowHandle) as StoreListItem;
                if (item == null)
                    return;
                // The clicked row's flipped state is applied to every selected row, so a mixed
                // selection ends up uniform rather than each row toggling on its own.
                var check = !item.Checked;
                var rows = viewStores.GetSelectedRows();
                foreach (var rowHandle in rows)
                {
                    item = viewStores.GetRow(rowHandle) as StoreListItem;
                    if (item != null)
                    {
                        item.Checked = check;
                        viewStores.RefreshRow(rowHandle);
                    }
                }
                // Raised once after all selected rows are updated, not once per row.
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void viewStores_DoubleClick(object sender, EventArgs e)
        {
            GridHitInfo hi = viewStores.CalcHitInfo(gridStores.PointToClient(Cursor.Position));
            // Ignores double clicks on the check column so that quick toggling does not also open
            // details.
            if (hi.InRowCell && hi.Column == colChecked)
                return;
            // Uses the focused row; this handler is also attached to the details picture editor's
            // Click.
            StoreDetailsClick(viewStores.FocusedRowHandle);
        }

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraGrid.GridControl gridStores;
        private DevExpress.XtraGrid.Views.Grid.GridView viewStores;
        private DevExpress.XtraGrid.Columns.GridColumn colStoreName;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit textEditStores;
        private DevExpress.XtraGrid.Columns.GridColumn colStorePath;
        private DevExpress.XtraGrid.Columns.GridColumn colStoreSignals;
        private DevExpress.XtraGrid.Columns.GridColumn colStoreTempStorage;
        private DevExpress.XtraGrid.Columns.GridColumn colStoreSize;
        private DevExpress.XtraGrid.Columns.GridColumn colStoreSpan;
        private DevExpress.XtraGrid.Columns.GridColumn colStoreActive;
        private DevExpress.XtraGrid.Columns.GridColumn colStoreDetails;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit picEditStores;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit picEditStoreActive;
        private DevExpress.XtraGrid.Columns.GridColumn colTimePeriodStoreCount;
        private DevExpress.XtraGrid.Columns.GridColumn colChecked;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;

        /// <summary>
        /// Columns are bound by FieldName to StoreListItem paths, the view is read-only, and the
        /// draw, click and double-click handlers are hooked to the view here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlStoreList));
            this.gridStores = new DevExpress.XtraGrid.GridControl();
            this.viewStores = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colStoreName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.textEditStores = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colStorePath = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTimePeriodStoreCount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStoreSignals = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStoreTempStorage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStoreSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStoreSpan = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStoreActive = new DevExpress.XtraGrid.Columns.GridColumn();
            this.picEditStoreActive = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.colStoreDetails = new DevExpress.XtraGrid.Columns.GridColumn();
            this.picEditStores = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.colChecked = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gridStores)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewStores)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditStores)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picEditStoreActive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picEditStores)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridStores
            // 
            resources.ApplyResources(this.gridStores, "gridStores");
            this.gridStores.EmbeddedNavigator.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("gridStores.EmbeddedNavigator.Margin")));
            this.gridStores.MainView = this.viewStores;
            this.gridStores.Name = "gridStores";
            this.gridStores.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.textEditStores,
            this.picEditStores,
            this.picEditStoreActive,
            this.repositoryItemCheckEdit1});
            this.gridStores.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewStores});
            // 
            // viewStores
            // 
            this.viewStores.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(191, 205, 219);
            this.viewStores.Appearance.FocusedRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("viewStores.Appearance.FocusedRow.BackColor2")));
            this.viewStores.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
            this.viewStores.Appearance.FocusedRow.Options.UseBackColor = true;
            this.viewStores.Appearance.FocusedRow.Options.UseForeColor = true;
            this.viewStores.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(191, 205, 219);
            this.viewStores.Appearance.SelectedRow.BackColor2 = ((System.Drawing.Color)(resources.GetObject("viewStores.Appearance.SelectedRow.BackColor2")));
            this.viewStores.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.viewStores.Appearance.SelectedRow.Options.UseBackColor = true;
            this.viewStores.Appearance.SelectedRow.Options.UseForeColor = true;
            this.viewStores.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colStoreName,
            this.colStorePath,
            this.colTimePeriodStoreCount,
            this.colStoreSignals,
            this.colStoreTempStorage,
            this.colStoreSize,
            this.colStoreSpan,
            this.colStoreActive,
            this.colStoreDetails,
            this.colChecked});
            this.viewStores.DetailHeight = 673;
            this.viewStores.GridControl = this.gridStores;
            this.viewStores.Name = "viewStores";
            this.viewStores.OptionsBehavior.AutoPopulateColumns = false;
            this.viewStores.OptionsBehavior.Editable = false;
            this.viewStores.OptionsCustomization.AllowColumnMoving = false;
            this.viewStores.OptionsCustomization.AllowFilter = false;
            this.viewStores.OptionsCustomization.AllowGroup = false;
            this.viewStores.OptionsDetail.AllowZoomDetail = false;
            this.viewStores.OptionsDetail.EnableMasterViewMode = false;
            this.viewStores.OptionsDetail.ShowDetailTabs = false;
            this.viewStores.OptionsDetail.SmartDetailExpand = false;
            this.viewStores.OptionsFilter.AllowColumnMRUFilterList = false;
            this.viewStores.OptionsFilter.AllowFilterEditor = false;
            this.viewStores.OptionsFilter.AllowMRUFilterList = false;
            this.viewStores.OptionsMenu.EnableColumnMenu = false;
            this.viewStores.OptionsMenu.EnableFooterMenu = false;
            this.viewStores.OptionsMenu.EnableGroupPanelMenu = false;
            this.viewStores.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.viewStores.OptionsSelection.EnableAppearanceHideSelection = false;
            this.viewStores.OptionsSelection.UseIndicatorForSelection = false;
            this.viewStores.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.viewStores.OptionsView.ShowDetailButtons = false;
            this.viewStores.OptionsView.ShowGroupPanel = false;
            this.viewStores.OptionsView.ShowIndicator = false;
            this.viewStores.OptionsView.ShowPreviewRowLines = DevExpress.Utils.DefaultBoolean.False;
            this.viewStores.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.viewStores_CustomDrawCell);
            this.viewStores.Click += new System.EventHandler(this.viewStores_Click);
            this.viewStores.DoubleClick += new System.EventHandler(this.viewStores_DoubleClick);
            // 
            // colStoreName
            // 
            resources.ApplyResources(this.colStoreName, "colStoreName");
            this.colStoreName.ColumnEdit = this.textEditStores;
            this.colStoreName.FieldName = "Store.Name";
            this.colStoreName.MinWidth = 40;
            this.colStoreName.Name = "colStoreName";
            this.colStoreName.OptionsColumn.AllowFocus = false;
            // 
            // textEditStores
            // 
            resources.ApplyResources(this.textEditStores, "textEditStores");
            this.textEditStores.Name = "textEditStores";
            // 
            // colStorePath
            // 
            resources.ApplyResources(this.colStorePath, "colStorePath");
            this.colStorePath.ColumnEdit = this.textEditStores;
            this.colStorePath.FieldName = "Store.Dir";
            this.colStorePath.MinWidth = 40;
            this.colStorePath.Name = "colStorePath";
            this.colStorePath.OptionsColumn.AllowFocus = false;
            // 
            // colTimePeriodStoreCount
            // 
            resources.ApplyResources(this.colTimePeriodStoreCount, "colTimePeriodStoreCount");
            this.colTimePeriodStoreCount.FieldName = "Store.TimePeriodStoreCount";
            this.colTimePeriodStoreCount.MinWidth = 40;
            this.colTimePeriodStoreCount.Name = "colTimePeriodStoreCount";
            this.colTimePeriodStoreCount.OptionsColumn.AllowFocus = false;
            // 
            // colStoreSignals
            // 
            resources.ApplyResources(this.colStoreSignals, "colStoreSignals");
            this.colStoreSignals.FieldName = "Store.SignalCount";
            this.colStoreSignals.MinWidth = 40;
            this.colStoreSignals.Name = "colStoreSignals";
            this.colStoreSignals.OptionsColumn.AllowFocus = false;
            // 
            // colStoreTempStorage
            // 
            this.colStoreTempStorage.AppearanceCell.Options.UseTextOptions = true;
            this.colStoreTempStorage.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.colStoreTempStorage, "colStoreTempStorage");
            this.colStoreTempStorage.FieldName = "Store.TempSizeText";
            this.colStoreTempStorage.MinWidth = 40;
            this.colStoreTempStorage.Name = "colStoreTempStorage";
            this.colStoreTempStorage.OptionsColumn.AllowFocus = false;
            // 
            // colStoreSize
            // 
            this.colStoreSize.AppearanceCell.Options.UseTextOptions = true;
            this.colStoreSize.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.colStoreSize, "colStoreSize");
            this.colStoreSize.ColumnEdit = this.textEditStores;
            this.colStoreSize.FieldName = "Store.SizeText";
            this.colStoreSize.MinWidth = 40;
            this.colStoreSize.Name = "colStoreSize";
            this.colStoreSize.OptionsColumn.AllowFocus = false;
            // 
            // colStoreSpan
            // 
            this.colStoreSpan.AppearanceCell.Options.UseTextOptions = true;
            this.colStoreSpan.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.colStoreSpan, "colStoreSpan");
            this.colStoreSpan.ColumnEdit = this.textEditStores;
            this.colStoreSpan.FieldName = "Store.TimeText";
            this.colStoreSpan.MinWidth = 40;
            this.colStoreSpan.Name = "colStoreSpan";
            this.colStoreSpan.OptionsColumn.AllowFocus = false;
            // 
            // colStoreActive
            // 
            resources.ApplyResources(this.colStoreActive, "colStoreActive");
            this.colStoreActive.ColumnEdit = this.picEditStoreActive;
            this.colStoreActive.MinWidth = 40;
            this.colStoreActive.FieldName = "IconActive";
            this.colStoreActive.Name = "colStoreActive";
            this.colStoreActive.OptionsColumn.AllowFocus = false;
            this.colStoreActive.OptionsColumn.AllowMove = false;
            this.colStoreActive.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colStoreActive.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            // 
            // picEditStoreActive
            // 
            this.picEditStoreActive.Name = "picEditStoreActive";
            // 
            // colStoreDetails
            // 
            this.colStoreDetails.AppearanceCell.Options.UseImage = true;
            resources.ApplyResources(this.colStoreDetails, "colStoreDetails");
            this.colStoreDetails.ColumnEdit = this.picEditStores;
            this.colStoreDetails.MinWidth = 40;
            this.colStoreDetails.FieldName = "IconDetails";
            this.colStoreDetails.Name = "colStoreDetails";
            this.colStoreDetails.OptionsColumn.AllowFocus = false;
            this.colStoreDetails.OptionsColumn.AllowMove = false;
            this.colStoreDetails.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colStoreDetails.OptionsColumn.ShowCaption = false;
            this.colStoreDetails.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            // 
            // picEditStores
            // 
            this.picEditStores.Name = "picEditStores";
            this.picEditStores.Click += new System.EventHandler(this.viewStores_DoubleClick);
            // 
            // colChecked
            // 
            resources.ApplyResources(this.colChecked, "colChecked");
            this.colChecked.ColumnEdit = this.repositoryItemCheckEdit1;
            this.colChecked.FieldName = "Checked";
            this.colChecked.MaxWidth = 40;
            this.colChecked.MinWidth = 40;
            this.colChecked.Name = "colChecked";
            this.colChecked.OptionsColumn.AllowFocus = false;
            this.colChecked.OptionsColumn.AllowMove = false;
            this.colChecked.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colChecked.OptionsColumn.ShowCaption = false;
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // ControlStoreList
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridStores);
            this.Name = "ControlStoreList";
            ((System.ComponentModel.ISupportInitialize)(this.gridStores)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewStores)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditStores)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picEditStoreActive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picEditStores)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
