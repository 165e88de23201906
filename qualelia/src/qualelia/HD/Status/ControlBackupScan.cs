/*
 * Wizard page that scans a local or UNC folder for backups and lets the user pick which ones to
 * restore or migrate, and into which stores. Initialize fills the destination combo from the
 * service and subscribes to the label manager's GotBackupInfo event. The refresh button then
 * starts labelManager.ScanBackups with a source path, store filter and time range built from the
 * controls. Results arrive one at a time in OnGotBackupInfo and are appended to the list bound to
 * the grid; a null backup ends the scan. Any option change discards the results. The wizard reads
 * SelectedBackups and DestinationStorages, which pair up by index.
 */
using qualelia.HD.Client;
using qualelia.HD.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using IO = System.IO;
using Prop = qualelia.HD.Status.Properties.Resources;
using System.Linq;

namespace qualelia.HD.Status
{
    class ControlBackupScan : UserControl, IControlScanBackup
    {
        #region Nested classes, structs, enums

        /// <summary>
        /// Chosen once in the constructor. Initialize uses it to change captions and layout,
        /// ControlDescription uses it to pick a text, and ControlVerifySelection runs its expiry
        /// check only for Restore. Backup keeps the designer captions unchanged.
        /// </summary>
        public enum Format
        {
            Backup,
            Restore,
            Migrate
        }

        /// <summary>
        /// Row object for the grid. The columns bind by FieldName to Dir, StoreName, StorePath,
        /// Range and IsChecked, so renaming one of these properties silently empties its column.
        /// </summary>
        class Item
        {
            /// <summary>
            /// Backing state for the check column. The check editor is read-only and the view is
            /// not editable, so only viewScan_Click changes it.
            /// </summary>
            bool isChecked;

            public Item(BackupInfo backup)
            {
                // Every found backup starts selected.
                isChecked = true;
                Backup = backup;
            }

            public string          Dir         { get { return Backup.Path.Dir; } }
            public HdStoreType     StoreType   { get { return Backup.StoreType; } }
            public string          StoreName   { get { return Backup.StoreName; } }
            /// <summary>
            /// Shows "?" when the backup carries no origin configuration or storage path.
            /// </summary>
            public string          StorePath   { get { return Backup?.OriginConfig?.Storage.UncPath?.Dir ?? "?"; } }
            /// <summary>
            /// The grid sorts ascending on this column, so the display order differs from the order
            /// of the items list.
            /// </summary>
            public TimeRangeUtc    Range       { get { return Backup.RangeRaw; } }

            public bool            IsChecked   { get { return isChecked; } set { isChecked = value; } }

            /// <summary>
            /// The grid shows this instance; SelectedBackups hands out clones of it instead.
            /// </summary>
            public BackupInfo      Backup;
        }

        #endregion Nested classes, structs, enums

        #region Constructor

        /// <summary>
        /// Holds timerDots, so disposing the container in Dispose also stops the dot animation.
        /// </summary>
        System.ComponentModel.IContainer components;
        private GroupBox gbScan;
        private Button btnRefresh;
        private DevExpress.XtraGrid.GridControl gridScan;
        private DevExpress.XtraGrid.Views.Grid.GridView viewScan;
        private DevExpress.XtraGrid.Columns.GridColumn colPath;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit textEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colRange;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit rangeEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colChecked;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit checkEdit;
        private GroupBox gbOptions;
        private CheckBox cbDeepScan;
        private Label label2;
        private DateTimePicker dtStop;
        private CheckBox cbFilterRange;
        private DateTimePicker dtStart;
        private Panel pnlFilterRange;
        private CheckBox cbFilterName;
        private Panel pnlFilterStore;
        private GroupBox gbDestination;
        private DevExpress.XtraEditors.ImageComboBoxEdit cbStores;
        private GroupBox gbInput;
        private ComboBox cbDir;
        private Button btnTest;
        private Button btnBrowse;
        private Label label5;
        private Label label3;
        private TextBox tbPass;
        private TextBox tbUser;
        private Label label4;
        private RadioButton rbToDestination;
        private CheckBox cbCreateStores;
        private RadioButton rbToOrigin;
        private Label label1;
        private DevExpress.XtraGrid.Columns.GridColumn colStorePath;
        /// <summary>
        /// Runs at 250 ms from the constructor onward and keeps rewriting lblScan, even while the
        /// label is hidden.
        /// </summary>
        private System.Windows.Forms.Timer timerDots;
        private Label lblScan;

        /// <summary>
        /// Runs only InitializeComponent. labelManager, format and items stay unset, so any handler
        /// that touches them needs the public constructor.
        /// </summary>
        private ControlBackupScan()
        {
            InitializeComponent();
        }
        /// <summary>
        /// labelManager and format are assigned before InitializeComponent. The data and event
        /// wiring happens later, in Initialize.
        /// </summary>
        public ControlBackupScan(LabelManager h, Format format)
        {
            labelManager = h;
            this.format = format;
            InitializeComponent();

            cbStores.Properties.SmallImages = StoreImages.ImageList;
            cbStores.Properties.LargeImages = StoreImages.ImageList;
            // This list instance is never replaced, only cleared and appended to, so the grid
            // stays bound to it. List<T> raises no change notifications, so every change is
            // followed by viewScan.RefreshData.
            items = new List<Item>();
            gridScan.DataSource = items;

            // Pickers show the date and the time with seconds in the current culture, because
            // ranges are filtered to the second.
            string formatDate = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " +
                CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
            dtStart.CustomFormat = formatDate;
            dtStop .CustomFormat = formatDate;
            DateTime now = DateTime.Now;
            // Default filter window is the last seven days up to now.
            dtStart.Value        = now - TimeSpan.FromDays(7);
            dtStop.Value         = now;
            
            lblScan.Text = Prop.hdstatbsq;
            // The label stays hidden until a scan starts, but the timer already animates its text.
            timerDots.Start();
        }

        #endregion Constructor

        #region Events

        /// <summary>
        /// Raised with false from Initialize. After that, raised with whether a destination exists
        /// and, for clicks, whether any backup is checked.
        /// </summary>
        public event Action<bool>      WizardButtonsEnabledChanged;
        /// <summary>
        /// Raised synchronously from ControlVerifySelection, and only when it returns true.
        /// </summary>
        public event Action            SelectionVerified;

        #endregion Events

        #region Public Methods

        /// <summary>
        /// Sets up captions, the destination store list and the scan subscription. Until a scan
        /// produces results the wizard's buttons stay disabled.
        /// </summary>
        public void Initialize()
        {
            // Nothing can be selected yet, so forward navigation starts off.
            OnWizardButtonsEnabledChanged(false);

            if (format == Format.Restore)
            {
                colChecked.Caption = Prop.hdstatbjc;
                rbToOrigin.Text      = Prop.hdstatbji;
                rbToDestination.Text = Prop.hdstatbjh;
            }
            else if (format == Format.Migrate)
            {
                // Migration always targets the original stores, so the destination choice and
                // store filter are hidden.
                rbToOrigin.Checked = true;
                gbDestination     .Visible      = false;
                pnlFilterStore    .Visible      = false;
                colChecked        .Caption      = Prop.hdstatbrm;
            }

            cbStores.Properties.Items.Clear();
            // The connection lives only while the store lists are read and is disposed at the end
            // of the using block.
            using (var data = new DataAccess(labelManager.ServiceUri, labelManager.AuthHeader, false, null, null))
            {
                var stores = new List<HdStoreConfig>();

                // Add enabled active stores
                var activeStores = data.GetStoreConfigs();
                // A null reply adds no active stores; the combo may then hold only backup stores,
                // or nothing.
                if (activeStores != null)
                {
                    foreach (var store in activeStores)
                    {
                        if (store.Enabled)
                        {
                            stores.Add(store);
                            cbStores.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(
                                store.Name, StoreImages.GetStoreImageIndex(store.Type, false, store.Enabled)));
                        }
                    }
                }

                // Add enabled backup stores
                var backupStores = data.GetStoreInfos(false, false, true);
                if (backupStores != null)
                {
                    foreach (var store in backupStores)
                    {
                        // Backup stores are listed as a config carrying only name, type and UNC
                        // path, so they can share the list with the active store configs.
                        var info = new HdStoreConfig(store.Name, store.Type);
                        info.Storage.UncPath = store.UncPath;
                        stores.Add(info);

                        cbStores.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(
                            store.Name, StoreImages.GetStoreImageIndex(store.Type, store.IsBackup, store.Enabled)));
                    }
                }

                // The Tag list and the combo items are appended in the same loop passes, so index
                // i in one matches index i in the other. DestinationStorages and SrcStoreType
                // index the Tag by SelectedIndex on that basis.
                cbStores.Tag = stores;
                // A single candidate is preselected so the user need not pick it.
                if (stores.Count == 1)
                {
                    // Setting SelectedIndex raises SelectedIndexChanged, which runs
                    // OnOptionsChanged and so clears any earlier results and enables the refresh
                    // button.
                    cbStores.SelectedIndex = 0;
                }
            }

            // Subscribed here and removed in OnDisposed so the label manager does not keep calling
            // a disposed page.
            labelManager.GotBackupInfo += OnGotBackupInfo;
            this.Disposed              += OnDisposed;
        }

        /// <summary>
        /// Write-only. It fills the folder drop-down from the tasks' UNC directories, for example
        /// "\\srv\Bak" and "\\SRV\bak" become one entry. A null list, null tasks and empty
        /// directories add nothing, but the old items are still cleared.
        /// </summary>
        public List<BackupTask> RecentStorages
        {
            set
            {
                cbDir.Items.Clear();

                if (value != null)
                {
                    // Keyed by lower-case path so folders differing only in case appear once. The
                    // last spelling seen is the one shown.
                    var stripped = new Dictionary<string, string>();
                    foreach (var task in value)
                    {
                        if (task == null || task.UncPath == null)
                            continue;
                        string dir = task.UncPath.Dir;
                        if (!string.IsNullOrEmpty(dir))
                            stripped[dir.ToLower()] = dir;
                    }

                    var sorted = new List<string>(stripped.Values);
                    // List.Sort uses the default string comparer, which is culture-sensitive.
                    sorted.Sort();
                    sorted.ForEach(s => cbDir.Items.Add(s));
                }
            }
        }

        /// <summary>
        /// Reports the checkbox even while it is disabled, so a value left checked from earlier
        /// still counts.
        /// </summary>
        public bool DeepScan { get { return cbDeepScan.Checked; } }

        /// <summary>
        /// Rebuilt on each read, in the order of the items list (arrival order), not the grid's
        /// sorted display order.
        /// </summary>
        public List<BackupInfo> SelectedBackups
        {
            get
            {
                var list = new List<BackupInfo>();
                // Returns clones, so callers cannot alter the items shown in the grid.
                items.FindAll(i => i.IsChecked).ForEach(i => list.Add(i.Backup.Clone()));
                return list;
            }
        }

        /// <summary>
        /// Rebuilt on each read, so its entries always line up with a fresh SelectedBackups. In
        /// origin mode each entry is the backup's own OriginConfig, which may itself be null.
        /// </summary>
        public List<HdStoreConfig> DestinationStorages
        {
            get
            {
                var list = new List<HdStoreConfig>();
                // cbStores.Tag is filled in Initialize in the same order as the combo items, so
                // SelectedIndex addresses the matching config. With no selection and "to
                // destination" chosen, every entry in the result is null.
                HdStoreConfig dst = cbStores.SelectedIndex < 0 ? null : (cbStores.Tag as List<HdStoreConfig>)[cbStores.SelectedIndex];
                foreach (var item in SelectedBackups)
                {
                    // One entry per selected backup, in the same order as SelectedBackups, so
                    // callers can pair the two lists by index.
                    list.Add(rbToOrigin.Checked ? item.OriginConfig : dst);
                }
                return list;
            }
        }

        #endregion Public Methods

        #region Private Properties

        /// <summary>
        /// Built fresh from the folder, user and password controls on every read. The password goes
        /// through Protect rather than being stored as typed. It reads controls, so it must be used
        /// on the UI thread.
        /// </summary>
        private UncPath SrcPath
        {
            get
            {
                return new UncPath(cbDir.Text, tbUser.Text, tbPass.Text.Protect());
            }
        }

        /// <summary>
        /// Sentinel names sent to the scan: "**" when restoring to the original stores, "*" when
        /// the store-name filter is off, the selected store's name when it is on, and an empty
        /// string when it is on but no store is selected.
        /// </summary>
        private string SrcStoreName { get { return rbToOrigin.Checked ? "**" : !cbFilterName.Checked ? "*" : cbStores.SelectedIndex >= 0 ? cbStores.Text : ""; } }

        /// <summary>
        /// With no store selected this falls back to HdStoreType.Time. The index lookup relies on
        /// cbStores.Tag holding one config per combo item in the same order.
        /// </summary>
        private HdStoreType SrcStoreType { get { return cbStores.SelectedIndex < 0 ? HdStoreType.Time : (cbStores.Tag as List<HdStoreConfig>)[cbStores.SelectedIndex].Type; } }

        /// <summary>
        /// With the filter off the scan gets TimeRangeUtc.Infinite. With it on, the raw ticks of
        /// both pickers' values are passed unchanged.
        /// </summary>
        private TimeRangeUtc TimeRange
        {
            get
            {
                if (cbFilterRange.Checked)
                {
                    // dtStart and dtStop hold the local DateTime values the pickers show; their
                    // ticks are used as they are.
                    return new TimeRangeUtc(dtStart.Value.Ticks, dtStop.Value.Ticks, false);
                }
                else
                {
                    return TimeRangeUtc.Infinite;
                }
            }
        }

        #endregion Private Properties

        #region IControl Members

        /// <summary>
        /// The host places this page itself as the wizard's control.
        /// </summary>
        public Control Control
        {
            get { return this; }
        }

        /// <summary>
        /// Returns whether the wizard may advance. For Backup and Migrate it is always true. For
        /// Restore it depends on the expiry check and the user's answer to the warning dialog.
        /// </summary>
        public bool ControlVerifySelection()
        {
            bool hasVerified = true;
            if (Format.Restore == format)
            {
                // verify that backups to restore are not expired
                hasVerified = false;
                List<BackupInfo> backups = SelectedBackups;
                List<HdStoreConfig> destStores = DestinationStorages;
                List<BackupInfo> exp1 = new List<BackupInfo>(); // stop time expired
                List<BackupInfo> exp2 = new List<BackupInfo>(); // start time expired
                // Both lists come from SelectedBackups, so they have the same length. The bound on
                // both still guards the indexing if they ever differ.
                for (int i = 0; i < backups.Count && i < destStores.Count; i++)
                {
                    BackupInfo backup = backups[i];
                    HdStoreConfig store = destStores[i];
                    // Cut-off is now minus the store's retention period. For example, TimeInDays =
                    // 30 puts it at 30 days ago. A backup that stops before the cut-off lies
                    // wholly in expired data; one that only starts before it is partly expired.
                    long expiredTicks = DateTime.UtcNow.Ticks - TimeSpan.FromDays(store.Storage.TimeInDays).Ticks;
                    
                    if (backup.RangeRaw.StopTicks < expiredTicks)
                        exp1.Add(backup);
                    else if (backup.RangeRaw.StartTicks < expiredTicks)
                        exp2.Add(backup);
                }

                // warn user
                if (exp1.Count > 0 || exp2.Count > 0)
                {
                    // Receives the fully expired and partly expired backups as separate lists, so
                    // the dialog can tell the two groups apart.
                    ExpiredBackupsDlg dlg = new ExpiredBackupsDlg(exp1, exp2);
                    // The selection passes only if the user confirms the warning. Cancelling keeps
                    // the page and does not raise SelectionVerified.
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        hasVerified = true;
                    }
                }
                else
                {
                    hasVerified = true;
                }
            }

            // Listeners run before the result is returned to the caller.
            if (hasVerified && SelectionVerified != null)
                SelectionVerified.Invoke();

            return hasVerified;
        }

        /// <summary>
        /// No per-page filling happens here; the page is filled by Initialize and the scan
        /// callbacks.
        /// </summary>
        public void ControlFillForPage()
        {
        }

        public string ControlDescription
        {
            get
            {
                // Migrate has its own description; Backup and Restore share the other one.
                return format == Format.Migrate ? Prop.hdstatbvb : Prop.hdstatbvc;
            }
        }

        #endregion IControl Members

        #region Private Methods

        /// <summary>
        /// Disposing components also disposes timerDots. The GotBackupInfo handler is removed
        /// separately, in OnDisposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void OnWizardButtonsEnabledChanged(bool enabled)
        {
            if (null != WizardButtonsEnabledChanged)
            {
                WizardButtonsEnabledChanged(enabled);
            }
        }

        /// <summary>
        /// Draws the empty-grid text centred in gray text colour. Setting Handled keeps the grid
        /// from drawing its own empty foreground.
        /// </summary>
        private void viewScan_CustomDrawEmptyForeground(object sender, DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs e)
        {
            e.Handled = true;
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            using (Brush brush = new SolidBrush(SystemColors.GrayText))
                e.Graphics.DrawString(Prop.hdstatbse, e.Appearance.Font, brush, e.Bounds, sf);
        }

        /// <summary>
        /// Only path cells of data rows are drawn by hand; negative row handles, such as group or
        /// new-item rows, keep the default drawing.
        /// </summary>
        private void viewScan_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // draw path with icon
            if (e.RowHandle >= 0 && e.Column == colPath)
            {
                // The grid is sorted by range, so row handles differ from positions in items. The
                // data-source index is needed to reach the right Item.
                int index = viewScan.GetDataSourceRowIndex(e.RowHandle);
                if (index >= 0)
                {
                    StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
                    format.Trimming          = StringTrimming.EllipsisCharacter;
                    format.LineAlignment     = StringAlignment.Center;
                    format.Alignment         = StringAlignment.Near;

                    e.Handled = true;
                    e.Appearance.DrawBackground(e.Cache, e.Bounds);

                    Rectangle bounds = e.Bounds;
                    // items[index] is valid because the index comes from GetDataSourceRowIndex and
                    // items is the grid's data source.
                    Image img = StoreImages.GetTypeImage(items[index].StoreType, true);
                    // The icon sits 2 px in from the left edge and is centred vertically. Example:
                    // a cell at X = 10 with a 16 px icon draws the icon at 12, then the text
                    // starts at 12 + 16 + 2 = 30.
                    bounds.X    += 2;
                    bounds.Width -= 2;
                    e.Graphics.DrawImageUnscaled(img, bounds.X, bounds.Y + (bounds.Height - img.Height) / 2);

                    bounds.X    += img.Width + 2;
                    bounds.Width -= img.Width + 2;
                    e.Appearance.DrawString(e.Cache, e.DisplayText, bounds, format);
                }
            }
        }

        /// <summary>
        /// Opens a picker limited to fixed, network and removable drives that starts at the current
        /// path. Cancelling leaves the path unchanged. Accepting sets cbDir.Text, which through
        /// cbDir_TextChanged clears earlier results.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (StoragePicker dlg = new StoragePicker(
                labelManager.ServiceUri, labelManager.AuthHeader))
            {
                // init dialog
                dlg.AllowCurInWin9x = false;
                dlg.Info = dlg.FreeSpaceShown = false;
                dlg.Existing = true;
                dlg.AllowLocalPath = true;
                dlg.AddDriveType(IO.DriveType.Fixed);
                dlg.AddDriveType(IO.DriveType.Network);
                dlg.AddDriveType(IO.DriveType.Removable);
                dlg.CurPath = cbDir.Text;
                dlg.Title = Prop.hdstatbmq;

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    cbDir.Text = dlg.CurPath;
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. info receives null, because QueueUserWorkItem was called
        /// without a state object.
        /// </summary>
        private void testServerConnection(Object info)
        {
            StorageConfig config = new StorageConfig(true);
            string message = Prop.hdstatbmj;
            bool success = false;
            try
            {
                // Runs on a thread-pool thread, and SrcPath reads text boxes, so the config must
                // be filled on the UI thread through Invoke.
                Invoke(new Action(() => {
                    config.UncPath = SrcPath;
                    config.SizeGB = 0;
                }));
                using (var data = new DataAccess(labelManager.ServiceUri, labelManager.AuthHeader, false, null, null))
                {
                    // When the call throws, the catch below replaces whatever message it may have
                    // set with the generic failure text.
                    success = data.TestConfigV3(config, out message);
                }
            }
            catch
            {
                success = false;
                message = Prop.hdstatbmj;
            }

            // Swallows a failed Invoke, for example when the control was disposed while the test
            // was running. In that case the button is not re-enabled.
            try
            {
                Invoke(new Action(() => {
                    btnTest.Enabled = true;
                    Cursor = Cursors.Default;
                    // A success shows the fixed success text. A failure shows the message returned
                    // by TestConfigV3, or the generic text if the call threw.
                    MessageBox.Show(this, success ? Prop.hdstatbux : message,
                    Prop.hdstatbuw, MessageBoxButtons.OK, success ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                }));
            }
            catch { }
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            // Disabled until the worker finishes so only one connection test runs at a time. The
            // worker re-enables it.
            btnTest.Enabled = false;
            Cursor = Cursors.WaitCursor;
            // The connection test may block for long on an unreachable share, so it runs off the
            // UI thread.
            ThreadPool.QueueUserWorkItem(testServerConnection);
        }

        /// <summary>
        /// Example: "\\server\share" enables the user and password boxes, while "D:\backups"
        /// disables them. Either way the change resets the results.
        /// </summary>
        private void cbDir_TextChanged(object sender, EventArgs e)
        {
            // User and password apply only to UNC shares, so they are enabled only for paths
            // starting with \\.
            bool enabled = cbDir.Enabled && cbDir.Text.StartsWith(@"\\");
            tbUser.Enabled = enabled;
            tbPass.Enabled = enabled;

            OnOptionsChanged(sender, e);
        }

        /// <summary>
        /// Switching between the two radio buttons raises CheckedChanged on both, so this runs
        /// twice per switch and clears the results twice.
        /// </summary>
        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            cbStores.Visible = rbToDestination.Checked;
            cbFilterName.Enabled = rbToDestination.Checked;
            cbDeepScan.Enabled = rbToDestination.Checked;

            // The create-stores option is offered only when restoring to the original stores.
            cbCreateStores.Visible = rbToOrigin.Checked;

            // Store name and path columns are shown whenever results may come from several stores:
            // either restoring to origin, or with the name filter off.
            bool isAsOrigin = rbToOrigin.Checked || !cbFilterName.Checked;
            // A VisibleIndex of -1 hides a column. Indices 1 and 2 place the store name and path
            // right after the path column.
            colStoreName.VisibleIndex = isAsOrigin ? 1 : -1;
            colStorePath.VisibleIndex = isAsOrigin ? 2 : -1;

            OnOptionsChanged(sender, e);
        }

        /// <summary>
        /// Wired to cbFilterName.CheckedChanged in InitializeComponent. Here column visibility
        /// depends only on the name filter, while rb_CheckedChanged also takes origin mode into
        /// account.
        /// </summary>
        private void cbDeepScan_CheckedChanged(object sender, EventArgs e)
        {
            colStoreName.VisibleIndex = cbFilterName.Checked ? -1 : 1;
            colStorePath.VisibleIndex = cbFilterName.Checked ? -1 : 2;
            // Deep scan is available only while scanning is limited to the chosen store's name.
            cbDeepScan.Enabled = cbFilterName.Checked;

            OnOptionsChanged(sender, e);
        }

        private void cbFilterRange_CheckedChanged(object sender, EventArgs e)
        {
            dtStart.Enabled = cbFilterRange.Checked;
            dtStop.Enabled = cbFilterRange.Checked;

            OnOptionsChanged(sender, e);
        }

        /// <summary>
        /// The check editor is read-only, so this click handler is the only way check states
        /// change.
        /// </summary>
        private void viewScan_Click(object sender, EventArgs e)
        {
            Point pt = gridScan.PointToClient(Cursor.Position);
            GridHitInfo info = viewScan.CalcHitInfo(pt);

            // if clicked on checkbox, and shift/ctrl is not pressed, then check/uncheck also on all selected rows
            if (info.InRow && info.Column == colChecked && (ModifierKeys & (Keys.Shift | Keys.Control)) == 0)
            {
                // GetRow takes the row handle directly, so no data-source index conversion is
                // needed here, unlike in viewScan_CustomDrawCell.
                Item item = viewScan.GetRow(info.RowHandle) as Item;
                if (item != null)
                {
                    // All selected rows take the inverse of the clicked row's state, not each
                    // their own inverse, so mixed selections end up uniform.
                    bool check = !item.IsChecked;
                    foreach (int i in viewScan.GetSelectedRows())
                    {
                        item = viewScan.GetRow(i) as Item;
                        if (item != null)
                        {
                            item.IsChecked = check;
                            // Item raises no change notifications, so each changed row is
                            // repainted explicitly.
                            viewScan.RefreshRow(i);
                        }
                    }
                }

                // Forward needs a destination (origin, or a chosen store) and at least one checked
                // backup.
                OnWizardButtonsEnabledChanged(
                    (rbToOrigin.Checked || cbStores.SelectedIndex >= 0) &&
                    items.Exists(i => i.IsChecked));
            }
        }

        /// <summary>
        /// Any change to source, credentials, filters or destination discards earlier results. This
        /// keeps the grid from showing backups found under different options.
        /// </summary>
        private void OnOptionsChanged(object sender, EventArgs e)
        {
            labelManager.ClearBackupInfo();
            items.Clear();
            viewScan.RefreshData();

            // Returns the page to idle: no progress label, refresh available. Wizard buttons are
            // not touched here.
            lblScan.Visible = false;
            btnRefresh.Enabled = true;
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Clears old results before starting. It also hides the progress label, so the label
            // is shown again right after.
            OnOptionsChanged(sender, e);

            lblScan.Visible = true;
            btnRefresh.Enabled = false;
            // When the scan cannot be started, the page returns to the idle state. Otherwise the
            // end-of-scan callback does this.
            if (!labelManager.ScanBackups(SrcPath, SrcStoreType, SrcStoreName, TimeRange, cbDeepScan.Checked))
            {
                MessageBox.Show(this, Prop.hdstatbka, Prop.hdstatbml,
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);

                lblScan.Visible = false;
                btnRefresh.Enabled = true;
            }
        }

        // callback from main window
        private void OnGotBackupInfo(BackupInfo backup)
        {
            // Scan results may arrive on a non-UI thread. BeginInvoke re-enters this method on the
            // UI thread without blocking the sender.
            if (InvokeRequired)
            {
                // The backup is passed as the argument so the UI-thread call sees the same object,
                // and the sender does not wait for the grid update.
                BeginInvoke(new Action<BackupInfo>(OnGotBackupInfo), backup);
                return;
            }

            // A null backup marks the end of the scan. The "nothing found" message shows only when
            // no result arrived before it.
            if (backup == null)
            {
                if (items.Count == 0)
                {
                    // Shown with an empty caption, after the scan has ended without results.
                    MessageBox.Show(this, Prop.hdstatbjz, "",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                lblScan.Visible = false;
                btnRefresh.Enabled = true;
                return;
            }

            // Each result is appended as it arrives, already checked, so the grid fills
            // progressively during the scan.
            items.Add(new Item(backup));
            // Needed because the bound List<T> does not tell the grid about the added row.
            viewScan.RefreshData();

            // New items start checked, so a destination alone is enough to enable the wizard
            // buttons here.
            OnWizardButtonsEnabledChanged(rbToOrigin.Checked || cbStores.SelectedIndex >= 0);
        }

        private void timerDots_Tick(object sender, EventArgs e)
        {
            string s = lblScan.Text.TrimEnd('.');
            // Counts the trailing dots and advances by one, modulo 4. Zero dots becomes one, and
            // three dots becomes (3 + 1) % 4 = 0. At the 250 ms interval, the animation repeats
            // every second.
            int cnt = (lblScan.Text.Length - s.Length + 1) % 4;
            // Rebuilt from the resource text each tick so the label never accumulates dots beyond
            // three.
            s = Prop.hdstatbsq;
            for (int i = 0; i < cnt; i++)
                s += ".";
            lblScan.Text = s;
        }

        /// <summary>
        /// Detaches the scan callback that Initialize attached, so results arriving after disposal
        /// do not reach this page.
        /// </summary>
        private void OnDisposed(object sender, EventArgs e)
        {
            labelManager.GotBackupInfo -= OnGotBackupInfo;
        }

        #endregion Private Methods

        #region Private Fields

        /// <summary>
        /// Supplies the service URI and auth header for DataAccess and StoragePicker, starts scans,
        /// clears backup info and raises GotBackupInfo.
        /// </summary>
        private LabelManager               labelManager;
        private Format                     format;
        /// <summary>
        /// The grid's data source, set once in the constructor. Also the source for SelectedBackups
        /// and the check state.
        /// </summary>
        private List<Item>                 items;

        #endregion Private Fields

        /// <summary>
        /// Layout and texts come from resources. The change events of dtStart, dtStop, tbUser,
        /// tbPass and cbStores are routed straight to OnOptionsChanged here, so editing any of them
        /// discards scan results.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlBackupScan));
            this.gbScan = new System.Windows.Forms.GroupBox();
            this.lblScan = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.gridScan = new DevExpress.XtraGrid.GridControl();
            this.viewScan = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colPath = new DevExpress.XtraGrid.Columns.GridColumn();
            this.textEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colStoreName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStorePath = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRange = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rangeEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colChecked = new DevExpress.XtraGrid.Columns.GridColumn();
            this.checkEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gbOptions = new System.Windows.Forms.GroupBox();
            this.pnlFilterRange = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.dtStop = new System.Windows.Forms.DateTimePicker();
            this.cbFilterRange = new System.Windows.Forms.CheckBox();
            this.dtStart = new System.Windows.Forms.DateTimePicker();
            this.pnlFilterStore = new System.Windows.Forms.Panel();
            this.cbFilterName = new System.Windows.Forms.CheckBox();
            this.cbDeepScan = new System.Windows.Forms.CheckBox();
            this.gbDestination = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.rbToDestination = new System.Windows.Forms.RadioButton();
            this.cbCreateStores = new System.Windows.Forms.CheckBox();
            this.rbToOrigin = new System.Windows.Forms.RadioButton();
            this.cbStores = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.gbInput = new System.Windows.Forms.GroupBox();
            this.cbDir = new System.Windows.Forms.ComboBox();
            this.btnTest = new System.Windows.Forms.Button();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbPass = new System.Windows.Forms.TextBox();
            this.tbUser = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.timerDots = new System.Windows.Forms.Timer(this.components);
            this.gbScan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridScan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewScan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rangeEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit)).BeginInit();
            this.gbOptions.SuspendLayout();
            this.pnlFilterRange.SuspendLayout();
            this.pnlFilterStore.SuspendLayout();
            this.gbDestination.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbStores.Properties)).BeginInit();
            this.gbInput.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbScan
            // 
            this.gbScan.Controls.Add(this.lblScan);
            this.gbScan.Controls.Add(this.btnRefresh);
            this.gbScan.Controls.Add(this.gridScan);
            resources.ApplyResources(this.gbScan, "gbScan");
            this.gbScan.Name = "gbScan";
            this.gbScan.TabStop = false;
            // 
            // lblScan
            // 
            resources.ApplyResources(this.lblScan, "lblScan");
            this.lblScan.BackColor = System.Drawing.SystemColors.Window;
            this.lblScan.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblScan.ForeColor = System.Drawing.SystemColors.WindowFrame;
            this.lblScan.Name = "lblScan";
            // 
            // btnRefresh
            // 
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.Image = global::qualelia.HD.Status.Properties.Resources.hdstatbqe;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // gridScan
            // 
            resources.ApplyResources(this.gridScan, "gridScan");
            this.gridScan.MainView = this.viewScan;
            this.gridScan.Name = "gridScan";
            this.gridScan.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.checkEdit,
            this.textEdit,
            this.rangeEdit});
            this.gridScan.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewScan});
            // 
            // viewScan
            // 
            this.viewScan.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colPath,
            this.colStoreName,
            this.colStorePath,
            this.colRange,
            this.colChecked});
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
            this.viewScan.OptionsView.ShowDetailButtons = false;
            this.viewScan.OptionsView.ShowGroupPanel = false;
            this.viewScan.OptionsView.ShowIndicator = false;
            this.viewScan.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colRange, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.viewScan.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.viewScan_CustomDrawCell);
            this.viewScan.CustomDrawEmptyForeground += new DevExpress.XtraGrid.Views.Base.CustomDrawEventHandler(this.viewScan_CustomDrawEmptyForeground);
            this.viewScan.Click += new System.EventHandler(this.viewScan_Click);
            // 
            // colPath
            // 
            resources.ApplyResources(this.colPath, "colPath");
            this.colPath.ColumnEdit = this.textEdit;
            this.colPath.FieldName = "Dir";
            this.colPath.Name = "colPath";
            this.colPath.OptionsColumn.AllowFocus = false;
            // 
            // textEdit
            // 
            resources.ApplyResources(this.textEdit, "textEdit");
            this.textEdit.Name = "textEdit";
            // 
            // colStoreName
            // 
            resources.ApplyResources(this.colStoreName, "colStoreName");
            this.colStoreName.ColumnEdit = this.textEdit;
            this.colStoreName.FieldName = "StoreName";
            this.colStoreName.Name = "colStoreName";
            this.colStoreName.OptionsColumn.AllowFocus = false;
            // 
            // colStorePath
            // 
            resources.ApplyResources(this.colStorePath, "colStorePath");
            this.colStorePath.ColumnEdit = this.textEdit;
            this.colStorePath.FieldName = "StorePath";
            this.colStorePath.Name = "colStorePath";
            this.colStorePath.OptionsColumn.AllowFocus = false;
            // 
            // colRange
            // 
            resources.ApplyResources(this.colRange, "colRange");
            this.colRange.ColumnEdit = this.rangeEdit;
            this.colRange.FieldName = "Range";
            this.colRange.Name = "colRange";
            this.colRange.OptionsColumn.AllowFocus = false;
            // 
            // rangeEdit
            // 
            resources.ApplyResources(this.rangeEdit, "rangeEdit");
            this.rangeEdit.DisplayFormat.FormatString = "G";
            this.rangeEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.rangeEdit.Name = "rangeEdit";
            // 
            // colChecked
            // 
            resources.ApplyResources(this.colChecked, "colChecked");
            this.colChecked.ColumnEdit = this.checkEdit;
            this.colChecked.FieldName = "IsChecked";
            this.colChecked.Name = "colChecked";
            this.colChecked.OptionsColumn.AllowFocus = false;
            // 
            // checkEdit
            // 
            this.checkEdit.Name = "checkEdit";
            this.checkEdit.ReadOnly = true;
            // 
            // gbOptions
            // 
            resources.ApplyResources(this.gbOptions, "gbOptions");
            this.gbOptions.Controls.Add(this.pnlFilterRange);
            this.gbOptions.Controls.Add(this.pnlFilterStore);
            this.gbOptions.Name = "gbOptions";
            this.gbOptions.TabStop = false;
            // 
            // pnlFilterRange
            // 
            this.pnlFilterRange.Controls.Add(this.label2);
            this.pnlFilterRange.Controls.Add(this.dtStop);
            this.pnlFilterRange.Controls.Add(this.cbFilterRange);
            this.pnlFilterRange.Controls.Add(this.dtStart);
            resources.ApplyResources(this.pnlFilterRange, "pnlFilterRange");
            this.pnlFilterRange.Name = "pnlFilterRange";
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
            this.dtStop.ValueChanged += new System.EventHandler(this.OnOptionsChanged);
            // 
            // cbFilterRange
            // 
            resources.ApplyResources(this.cbFilterRange, "cbFilterRange");
            this.cbFilterRange.Name = "cbFilterRange";
            this.cbFilterRange.UseVisualStyleBackColor = true;
            this.cbFilterRange.CheckedChanged += new System.EventHandler(this.cbFilterRange_CheckedChanged);
            // 
            // dtStart
            // 
            resources.ApplyResources(this.dtStart, "dtStart");
            this.dtStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtStart.Name = "dtStart";
            this.dtStart.ValueChanged += new System.EventHandler(this.OnOptionsChanged);
            // 
            // pnlFilterStore
            // 
            this.pnlFilterStore.Controls.Add(this.cbFilterName);
            this.pnlFilterStore.Controls.Add(this.cbDeepScan);
            resources.ApplyResources(this.pnlFilterStore, "pnlFilterStore");
            this.pnlFilterStore.Name = "pnlFilterStore";
            // 
            // cbFilterName
            // 
            resources.ApplyResources(this.cbFilterName, "cbFilterName");
            this.cbFilterName.Checked = true;
            this.cbFilterName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFilterName.Name = "cbFilterName";
            this.cbFilterName.UseVisualStyleBackColor = true;
            this.cbFilterName.CheckedChanged += new System.EventHandler(this.cbDeepScan_CheckedChanged);
            // 
            // cbDeepScan
            // 
            resources.ApplyResources(this.cbDeepScan, "cbDeepScan");
            this.cbDeepScan.Name = "cbDeepScan";
            this.cbDeepScan.UseVisualStyleBackColor = true;
            // 
            // gbDestination
            // 
            this.gbDestination.Controls.Add(this.label1);
            this.gbDestination.Controls.Add(this.rbToDestination);
            this.gbDestination.Controls.Add(this.cbCreateStores);
            this.gbDestination.Controls.Add(this.rbToOrigin);
            this.gbDestination.Controls.Add(this.cbStores);
            resources.ApplyResources(this.gbDestination, "gbDestination");
            this.gbDestination.Name = "gbDestination";
            this.gbDestination.TabStop = false;
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // rbToDestination
            // 
            resources.ApplyResources(this.rbToDestination, "rbToDestination");
            this.rbToDestination.Checked = true;
            this.rbToDestination.Name = "rbToDestination";
            this.rbToDestination.TabStop = true;
            this.rbToDestination.UseVisualStyleBackColor = true;
            this.rbToDestination.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // cbCreateStores
            // 
            resources.ApplyResources(this.cbCreateStores, "cbCreateStores");
            this.cbCreateStores.Name = "cbCreateStores";
            this.cbCreateStores.UseVisualStyleBackColor = true;
            // 
            // rbToOrigin
            // 
            resources.ApplyResources(this.rbToOrigin, "rbToOrigin");
            this.rbToOrigin.Name = "rbToOrigin";
            this.rbToOrigin.UseVisualStyleBackColor = true;
            this.rbToOrigin.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // cbStores
            // 
            resources.ApplyResources(this.cbStores, "cbStores");
            this.cbStores.Name = "cbStores";
            this.cbStores.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbStores.Properties.Buttons"))))});
            this.cbStores.SelectedIndexChanged += new System.EventHandler(this.OnOptionsChanged);
            // 
            // gbInput
            // 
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
            // cbDir
            // 
            resources.ApplyResources(this.cbDir, "cbDir");
            this.cbDir.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbDir.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbDir.Name = "cbDir";
            this.cbDir.TextChanged += new System.EventHandler(this.cbDir_TextChanged);
            // 
            // btnTest
            // 
            resources.ApplyResources(this.btnTest, "btnTest");
            this.btnTest.Image = global::qualelia.HD.Status.Properties.Resources.hdstatbpp;
            this.btnTest.Name = "btnTest";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Image = global::qualelia.HD.Status.Properties.Resources.hdstatbpl;
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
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
            this.tbPass.UseSystemPasswordChar = true;
            this.tbPass.TextChanged += new System.EventHandler(this.OnOptionsChanged);
            // 
            // tbUser
            // 
            resources.ApplyResources(this.tbUser, "tbUser");
            this.tbUser.Name = "tbUser";
            this.tbUser.TextChanged += new System.EventHandler(this.OnOptionsChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // timerDots
            // 
            this.timerDots.Interval = 250;
            this.timerDots.Tick += new System.EventHandler(this.timerDots_Tick);
            // 
            // ControlBackupScan
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbScan);
            this.Controls.Add(this.gbOptions);
            this.Controls.Add(this.gbDestination);
            this.Controls.Add(this.gbInput);
            this.Name = "ControlBackupScan";
            this.gbScan.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridScan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewScan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rangeEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit)).EndInit();
            this.gbOptions.ResumeLayout(false);
            this.pnlFilterRange.ResumeLayout(false);
            this.pnlFilterRange.PerformLayout();
            this.pnlFilterStore.ResumeLayout(false);
            this.pnlFilterStore.PerformLayout();
            this.gbDestination.ResumeLayout(false);
            this.gbDestination.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbStores.Properties)).EndInit();
            this.gbInput.ResumeLayout(false);
            this.gbInput.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Shown or hidden by rb_CheckedChanged and cbDeepScan_CheckedChanged, together with
        /// colStorePath.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colStoreName;
    }
}
