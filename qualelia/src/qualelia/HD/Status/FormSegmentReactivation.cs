/*
 * Lists a store's segments that are not yet reactivated, lets the user pick which ones to
 * reactivate, and passes the picked ones to the manager. The constructor binds the grid to one
 * list and then fills it through RefreshSegments. RefreshSegments asks the manager for the
 * segments and then tries to find each segment's path. A segment can be ticked only when a path
 * was found. Clicking the Reactivate column toggles every selected row. OK hands the ticked
 * segments to a background task, shows a message and closes the form. The checkbox filters the
 * grid to found rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using qualelia.HD.Common;
using qualelia.HD.Status.Properties;
using qualelia.Logging;

namespace qualelia.HD.Status
{
    public partial class FormSegmentReactivation : Form
    {
        private readonly HdStoreInfo _store;
        private readonly hdstatm afm;
        /// <summary>
        /// Bound once as the grid's DataSource, so RefreshSegments clears and refills this same
        /// instance instead of assigning a new list.
        /// </summary>
        private readonly List<Item> items;

        private IContainer components;
        private Label label1;
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private DevExpress.XtraGrid.Columns.GridColumn colFilename;
        private DevExpress.XtraGrid.Columns.GridColumn colFrom;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit dateEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colTo;
        private DevExpress.XtraGrid.Columns.GridColumn colLost;
        private DevExpress.XtraGrid.Columns.GridColumn colLevel;
        private DevExpress.XtraGrid.Columns.GridColumn colReactivate;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit checkEdit;
        private Button btnOk;
        private Button btnRefresh;
        private DevExpress.XtraGrid.Columns.GridColumn colPath;
        private Button btnCancel;
        private CheckBox checkBox1;

        // Displayed /editable properties on a segment
        private class Item
        {
            private bool reactivate;
            private readonly string path;


            public bool Reactivate
            {
                get => reactivate;
                // The value is ANDed with Found, so an item without a path can never be ticked,
                // even when the setter is given true.
                set => reactivate = value && Found;
            }

            /// <summary>
            /// Null becomes an empty string, so Found and the Path column never see null.
            /// </summary>
            public string Path => path ?? string.Empty;


            public Item(SegmentReactivationInfo info, string path)
            {
                Info = info;
                this.path = path;
                // Goes through the setter, so only items with a found path start out ticked.
                Reactivate = true;
            }

            public string Filename => Info.Filename;

            /// <summary>
            /// new DateTime(ticks) has Kind Unspecified, which ToLocalTime treats as UTC, so the
            /// stored ticks are shown in local time.
            /// </summary>
            public DateTime From => new DateTime(Info.T_from).ToLocalTime();
            public DateTime To => new DateTime(Info.T_to).ToLocalTime();
            public DateTime Lost => new DateTime(Info.T_unknown).ToLocalTime();


            public bool Found => !string.IsNullOrEmpty(Path);

            public SegmentReactivationInfo Info { get;  }

            /// <summary>
            /// Info objects of any other type report -1.
            /// </summary>
            public int Level => (Info as TimeSegmentReactivationInfo)?.Level ?? -1;
        }
        /// <summary>
        /// items must exist before it is bound, and afm and _store must be set before
        /// RefreshSegments reads them. The grid is then sorted with the most recently lost segments
        /// first.
        /// </summary>
        internal FormSegmentReactivation(hdstatm manager, HdStoreInfo store)
        {
            items = new List<Item>();
            InitializeComponent();
            afm = manager; _store = store;
            Icon = qualelia.Icons.Gui.All.Ico.Refresh();
            gridControl.DataSource = items;
            RefreshSegments();
            colLost.SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
        }

        private void RefreshSegments()
        {
            var segments = afm.hdstatt(_store.Name);
            // When hdstatt returns null, the rows already shown are left as they are.
            if (segments == null)
                return;
            List<Item> newSegments = new List<Item>();
            ///look for segments in directories
            foreach (SegmentReactivationInfo info in segments)
            {
                // Segments that are already reactivated are skipped.
                if(info.Reactivated == false)
                {
                    string path = null;
                    try
                    {
                        path = afm.hdstatu(_store.Name, info);
                    }
                    catch (Exception ex)
                    {
                        // A failed path lookup is only logged. The item is still added with a null
                        // path, so it appears in the grid but cannot be ticked.
                        qualeliaLogger.Log($"Failed to search for lost segment '{info}' in store '{_store.Name}': {ex.Message}");
                    }
                    newSegments.Add(new Item(info, path));
                }
            }

            items.Clear();
            items.AddRange(newSegments);
            // The list changes without notifying the view, so the view has to be told to reload
            // it.
            gridView.RefreshData();
        }

        /// <summary>
        /// The view is not editable, so ticks are toggled here by hand. Clicks with Shift or Ctrl
        /// held are left to change the selection only. Each selected row is inverted on its own, so
        /// with one ticked and one unticked row selected, the two swap.
        /// </summary>
        private void gridView_Click(object sender, EventArgs e)
        {
            var ht = gridView.CalcHitInfo(gridControl.PointToClient(Cursor.Position));
            if (!ht.InRow)
                return;
            if (ht.Column != colReactivate)
                return;
            if ((ModifierKeys & (Keys.Shift | Keys.Control)) != 0)
                return;
            if (!(gridView.GetRow(ht.RowHandle) is Item))
                return;
            foreach (int rowHandle in gridView.GetSelectedRows())
            {
                if (gridView.GetRow(rowHandle) is Item i)
                {
                    i.Reactivate = !i.Reactivate;
                    gridView.RefreshRow(rowHandle);
                }
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            btnRefresh.Enabled = false;
            // Refreshing runs on the UI thread, so the button is disabled and a wait cursor is
            // shown until it returns.
            Cursor = Cursors.WaitCursor;
            ///look for segments in directories
            RefreshSegments();
            btnRefresh.Enabled = true;
            Cursor = Cursors.Default;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            List<SegmentReactivationInfo> selectedSegments = new List<SegmentReactivationInfo>();
            for (int i = 0; i < gridView.RowCount; ++i)
            {
                if (gridView.GetRow(i) is Item item && item.Reactivate)
                    selectedSegments.Add(item.Info);
            }
            // When nothing is ticked, the form just closes. Otherwise the task is not awaited, and
            // the message appears while reactivation may still be running.
            if (selectedSegments.Count > 0)
            {
                Task.Run(() =>
                {
                    afm.hdstatv(_store.Name, selectedSegments);
                });
                MessageBox.Show(Resources.hdstatjx, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void gridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (!(gridView.GetRow(e.RowHandle) is Item item))
                return;
            // Only rows with a found path are tinted: lime green when selected, light green
            // otherwise.
            if (!item.Found)
                return;
            if (gridView.GetSelectedRows().Contains(e.RowHandle))
                e.Appearance.BackColor = Color.LimeGreen;
            else
                e.Appearance.BackColor = Color.LightGreen;
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox1.Checked)
                gridView.ActiveFilterString = "[Found] = True";
            else
                gridView.ActiveFilterString = string.Empty;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Editable is set to false here, which is why gridView_Click toggles the Reactivate values
        /// itself.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormSegmentReactivation));
            label1 = new Label();
            gridControl = new DevExpress.XtraGrid.GridControl();
            gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            colFilename = new DevExpress.XtraGrid.Columns.GridColumn();
            colPath = new DevExpress.XtraGrid.Columns.GridColumn();
            colFrom = new DevExpress.XtraGrid.Columns.GridColumn();
            dateEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            colTo = new DevExpress.XtraGrid.Columns.GridColumn();
            colLost = new DevExpress.XtraGrid.Columns.GridColumn();
            colLevel = new DevExpress.XtraGrid.Columns.GridColumn();
            colReactivate = new DevExpress.XtraGrid.Columns.GridColumn();
            checkEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            btnOk = new Button();
            btnRefresh = new Button();
            btnCancel = new Button();
            checkBox1 = new CheckBox();
            ((ISupportInitialize)gridControl).BeginInit();
            ((ISupportInitialize)gridView).BeginInit();
            ((ISupportInitialize)dateEdit).BeginInit();
            ((ISupportInitialize)dateEdit.CalendarTimeProperties).BeginInit();
            ((ISupportInitialize)checkEdit).BeginInit();
            SuspendLayout();
            // label1
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // gridControl
            resources.ApplyResources(gridControl, "gridControl");
            gridControl.MainView = gridView;
            gridControl.Name = "gridControl";
            gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { dateEdit, checkEdit });
            gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView });
            // gridView
            gridView.Appearance.FocusedRow.BackColor = Color.FromArgb(191, 205, 219);
            gridView.Appearance.FocusedRow.ForeColor = Color.Black;
            gridView.Appearance.FocusedRow.Options.UseBackColor = true;
            gridView.Appearance.FocusedRow.Options.UseForeColor = true;
            gridView.Appearance.SelectedRow.BackColor = Color.FromArgb(191, 205, 219);
            gridView.Appearance.SelectedRow.ForeColor = Color.Black;
            gridView.Appearance.SelectedRow.Options.UseBackColor = true;
            gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colFilename, colPath, colFrom, colTo, colLost, colLevel, colReactivate });
            gridView.GridControl = gridControl;
            gridView.Name = "gridView";
            gridView.OptionsBehavior.AutoPopulateColumns = false;
            gridView.OptionsBehavior.Editable = false;
            gridView.OptionsCustomization.AllowColumnMoving = false;
            gridView.OptionsCustomization.AllowFilter = false;
            gridView.OptionsCustomization.AllowGroup = false;
            gridView.OptionsCustomization.AllowQuickHideColumns = false;
            gridView.OptionsDetail.AllowZoomDetail = false;
            gridView.OptionsDetail.EnableMasterViewMode = false;
            gridView.OptionsDetail.ShowDetailTabs = false;
            gridView.OptionsDetail.SmartDetailExpand = false;
            gridView.OptionsFilter.AllowColumnMRUFilterList = false;
            gridView.OptionsFilter.AllowFilterEditor = false;
            gridView.OptionsFilter.AllowMRUFilterList = false;
            gridView.OptionsMenu.EnableColumnMenu = false;
            gridView.OptionsMenu.EnableFooterMenu = false;
            gridView.OptionsMenu.EnableGroupPanelMenu = false;
            gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView.OptionsSelection.EnableAppearanceHideSelection = false;
            gridView.OptionsSelection.MultiSelect = true;
            gridView.OptionsSelection.UseIndicatorForSelection = false;
            gridView.OptionsView.ShowDetailButtons = false;
            gridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            gridView.OptionsView.ShowGroupPanel = false;
            gridView.OptionsView.ShowIndicator = false;
            gridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(gridView_CustomDrawCell);
            gridView.Click += new EventHandler(gridView_Click);
            // colFilename
            resources.ApplyResources(colFilename, "colFilename");
            colFilename.FieldName = "Filename";
            colFilename.Name = "colFilename";
            colFilename.OptionsColumn.AllowEdit = false;
            colFilename.OptionsColumn.AllowFocus = false;
            // colPath
            resources.ApplyResources(colPath, "colPath");
            colPath.FieldName = "Path";
            colPath.Name = "colPath";
            // colFrom
            resources.ApplyResources(colFrom, "colFrom");
            colFrom.ColumnEdit = dateEdit;
            colFrom.FieldName = "From";
            colFrom.Name = "colFrom";
            colFrom.OptionsColumn.AllowEdit = false;
            colFrom.OptionsColumn.AllowFocus = false;
            // dateEdit
            resources.ApplyResources(dateEdit, "dateEdit");
            dateEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("dateEdit.Buttons")) });
            dateEdit.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("dateEdit.CalendarTimeProperties.Buttons")) });
            dateEdit.DisplayFormat.FormatString = "g";
            dateEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            dateEdit.EditFormat.FormatString = "g";
            dateEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            dateEdit.Name = "dateEdit";
            // colTo
            resources.ApplyResources(colTo, "colTo");
            colTo.ColumnEdit = dateEdit;
            colTo.FieldName = "To";
            colTo.Name = "colTo";
            colTo.OptionsColumn.AllowEdit = false;
            colTo.OptionsColumn.AllowFocus = false;
            // colLost
            resources.ApplyResources(colLost, "colLost");
            colLost.ColumnEdit = dateEdit;
            colLost.FieldName = "Lost";
            colLost.Name = "colLost";
            colLost.OptionsColumn.AllowEdit = false;
            colLost.OptionsColumn.AllowFocus = false;
            // colLevel
            resources.ApplyResources(colLevel, "colLevel");
            colLevel.FieldName = "Level";
            colLevel.Name = "colLevel";
            colLevel.OptionsColumn.AllowEdit = false;
            colLevel.OptionsColumn.AllowFocus = false;
            // colReactivate
            resources.ApplyResources(colReactivate, "colReactivate");
            colReactivate.ColumnEdit = checkEdit;
            colReactivate.FieldName = "Reactivate";
            colReactivate.Name = "colReactivate";
            colReactivate.OptionsColumn.AllowFocus = false;
            // checkEdit
            resources.ApplyResources(checkEdit, "checkEdit");
            checkEdit.Name = "checkEdit";
            // btnOk
            resources.ApplyResources(btnOk, "btnOk");
            btnOk.Name = "btnOk";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += new EventHandler(btnOk_Click);
            // btnRefresh
            resources.ApplyResources(btnRefresh, "btnRefresh");
            btnRefresh.Name = "btnRefresh";
            btnRefresh.UseVisualStyleBackColor = true;
            btnRefresh.Click += new EventHandler(btnRefresh_Click);
            // btnCancel
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // checkBox1
            resources.ApplyResources(checkBox1, "checkBox1");
            checkBox1.Name = "checkBox1";
            checkBox1.UseVisualStyleBackColor = true;
            checkBox1.CheckedChanged += new EventHandler(checkBox1_CheckedChanged);
            // FormSegmentReactivation
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(checkBox1);
            Controls.Add(btnCancel);
            Controls.Add(btnRefresh);
            Controls.Add(btnOk);
            Controls.Add(gridControl);
            Controls.Add(label1);
            Name = "FormSegmentReactivation";
            ((ISupportInitialize)gridControl).EndInit();
            ((ISupportInitialize)gridView).EndInit();
            ((ISupportInitialize)dateEdit.CalendarTimeProperties).EndInit();
            ((ISupportInitialize)dateEdit).EndInit();
            ((ISupportInitialize)checkEdit).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
