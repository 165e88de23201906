/*
 * Edits the options of a backup-restore task: skipping errors, verifying input, using a working
 * copy and an optional custom working folder with credentials. It also shows two grids of
 * estimated space, one per disk directory and one per store. hdstatb loads a task's options while
 * the loading flag is set, and then triggers RefreshSpace. RefreshSpace clears both lists and
 * queues CalculateSpace on a pool thread. That worker fills diskSpaceItems and storeSpaceItems
 * under their locks, and CalculationDone then refreshes the grids on the UI thread. The
 * calculating flag and the 500 ms timerRefresh keep calculations from overlapping and debounce
 * typing, while hdcfp writes the control state back into the task options and asks for
 * confirmation.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using qualelia.HD.Common;
using qualelia.HD.Status.Properties;
using qualelia.User.Forms.Controls;
using Debug = System.Diagnostics.Debug;
using Environment = System.Environment;
using StandardImages = qualelia.Icons.Gui.Standard.Images;
using AllImages = qualelia.Icons.Gui.All.Images;

internal partial class hdstataf : UserControl, hdcfdd, hdcfcm
{
    #region Item

    /// <summary>
    /// Base for both grid row types. It keeps the raw required byte count, and -1 in it means
    /// unknown.
    /// </summary>
    private abstract class Item
    {
        /// <summary>
        /// Negative values mean unknown and show as "?". Otherwise the value is shown in GiB with
        /// two decimals, for example 1610612736 gives "1.50 GB".
        /// </summary>
        protected static string Format(long bytes)
        {
            if (bytes < 0)
                return "?";

            // The division is done in float, and "F2" rounds to two decimals using the current
            // culture's decimal separator.
            return (bytes / (1024f * 1024f * 1024f)).ToString("F2") + " GB";
        }

        /// <summary>
        /// The grid binds to this text by the field name "Required". The raw BytesRequired value is
        /// kept for the colour comparison in view_CustomDrawCell.
        /// </summary>
        public string Required { get { return Format(BytesRequired); } }
        /// <summary>
        /// Stays -1 until CalculateSpace assigns a requirement.
        /// </summary>
        public long BytesRequired = -1;
    }

    #endregion

    #region DiskSpaceItem

    private class DiskSpaceItem : Item
    {
        public DiskSpaceItem()
        {
            // Path starts as an empty UncPath so that Dir can be read before a real path is
            // assigned, because a null Path would throw in the Dir getter.
            Path = new UncPath("");
        }

        /// <summary>
        /// Dir is bound to colPath and Available to colAvailable, both through their field names.
        /// </summary>
        public string Dir { get { return Path.Dir; } }
        public string Available { get { return Format(BytesAvailable); } }
        public UncPath Path;
        /// <summary>
        /// Filled by GetSpace, and left at -1 when the query throws.
        /// </summary>
        public long BytesAvailable = -1;
    }

    #endregion

    #region StoreSpaceItem

    private class StoreSpaceItem : Item
    {
        public StoreSpaceItem(string name, HdStoreType type)
        {
            // A null or empty name is displayed as "?", but CalculateSpace still groups store rows
            // by the raw name.
            Name = string.IsNullOrEmpty(name) ? "?" : name;
            Type = type;
        }

        public string Name { get; }
        public HdStoreType Type { get; }
        /// <summary>
        /// Returns -1 when no size limit is known, which the grid shows as "?" and draws in the
        /// default colour. When usage is unknown, the whole limit counts as available. Otherwise it
        /// is the limit minus usage, for example 10 GB - 4 GB = 6 GB.
        /// </summary>
        public long BytesStoreAvailable
        {
            get
            {
                if (BytesSizeLimit < 0)
                    return -1;

                if (BytesUsed < 0)
                    return BytesSizeLimit;

                return BytesSizeLimit - BytesUsed;
            }
        }
        public string Available { get { return Format(BytesStoreAvailable); } }

        /// <summary>
        /// Filled by GetSpace from the store's path. The -1 default counts as "nothing known used".
        /// </summary>
        public long BytesUsed = -1;
        /// <summary>
        /// Set from SizeGB in CalculateSpace, and -1 until then.
        /// </summary>
        public long BytesSizeLimit = -1;
    }

    #endregion

    /// <summary>
    /// Owner passed to the public constructor. It is cast to hdstatn for the store client
    /// arguments, and its hdstatat supplies backup sizes.
    /// </summary>
    private readonly hdstatm tt;
    /// <summary>
    /// Bound as the grid's data source and also filled by the worker thread. Each access that
    /// changes it locks on the list itself.
    /// </summary>
    private readonly List<DiskSpaceItem> diskSpaceItems;
    private readonly List<StoreSpaceItem> storeSpaceItems;
    /// <summary>
    /// Starts as an empty task so that reads have an object before hdstatb supplies the real one.
    /// </summary>
    private BackupRestoreTask task;
    /// <summary>
    /// The password editor that takes the place of tbPass. Credentials are always read from its
    /// Password property.
    /// </summary>
    private readonly PasswordEdit passwordEdit;
    /// <summary>
    /// True from queueing CalculateSpace until CalculationDone. While it is set, RefreshSpace
    /// re-arms the timer instead of starting another run.
    /// </summary>
    private bool calculating;
    /// <summary>
    /// Set only while hdstatb copies options into the controls, so that their change events do not
    /// trigger calculations.
    /// </summary>
    private bool loading;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox gbWorkingCopy;
    private System.Windows.Forms.PictureBox pbInfoCustomWorkingCopy;
    private System.Windows.Forms.PictureBox pbInfoWorkingCopy;
    private System.Windows.Forms.TextBox tbDir;
    private System.Windows.Forms.CheckBox cbWorkingDir;
    private System.Windows.Forms.CheckBox cbWorkingCopy;
    private System.Windows.Forms.Button btnTest;
    private System.Windows.Forms.Button btnBrowse;
    private System.Windows.Forms.Label lblPwd;
    private System.Windows.Forms.Label lblUser;
    private System.Windows.Forms.TextBox tbPass;
    private System.Windows.Forms.TextBox tbUser;
    private System.Windows.Forms.Label lblPath;
    private System.Windows.Forms.GroupBox gbInput;
    private System.Windows.Forms.PictureBox pbInfoSkip;
    private System.Windows.Forms.CheckBox cbVerify;
    private System.Windows.Forms.PictureBox pbInfoVerify;
    private System.Windows.Forms.CheckBox cbSkip;
    private System.Windows.Forms.ToolTip toolTip;
    private DevExpress.XtraGrid.GridControl gridDiskSpace;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit textEdit;
    private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand3;
    private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand4;
    private DevExpress.XtraGrid.Views.BandedGrid.BandedGridView viewSpace;
    private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
    private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colPath;
    private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;
    private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colRequired;
    private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colAvailable;
    private System.Windows.Forms.Button btnRefresh;
    private System.Windows.Forms.Timer timerRefresh;
    private DevExpress.XtraGrid.GridControl gridStoreSpace;
    private DevExpress.XtraGrid.Views.BandedGrid.BandedGridView viewStoreSpace;
    private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colStoreName;
    private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colStoreSpaceRequired;
    private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colStoreSpaceAvailable;
    private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandStore;
    private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBandStoreSpace;

    private hdstataf()
    {
        // The lists must exist before they are bound to the grids below.
        diskSpaceItems = new List<DiskSpaceItem>();
        storeSpaceItems = new List<StoreSpaceItem>();
        task = new BackupRestoreTask();

        // Creates all the controls, so it has to run before SetImages, the password replacement
        // and the icon placement.
        InitializeComponent();

        this.SetImages();

        // From here on the password is read and written through passwordEdit rather than tbPass.
        passwordEdit = PasswordEdit.ReplaceControl(tbPass);
        // A changed password only clears the grids. A new calculation waits for the timer, a
        // checkbox or the refresh button.
        passwordEdit.PasswordChanged += ClearSpace;

        // The grids hold these same list objects, so later changes become visible once RefreshData
        // is called.
        gridDiskSpace.DataSource = diskSpaceItems;
        gridStoreSpace.DataSource = storeSpaceItems;

        // Each info icon is placed right after its checkbox's current width, so it follows the
        // checkbox text as laid out.
        this.pbInfoVerify.Location = new Point(this.cbVerify.Location.X + this.cbVerify.Size.Width, this.pbInfoVerify.Location.Y);
        this.pbInfoSkip.Location = new Point(this.cbSkip.Location.X + this.cbSkip.Size.Width, this.pbInfoSkip.Location.Y);

        pbInfoWorkingCopy.Location = new Point(cbWorkingCopy.Location.X + cbWorkingCopy.Size.Width, pbInfoWorkingCopy.Location.Y);
        pbInfoCustomWorkingCopy.Location = new Point(cbWorkingDir.Location.X + cbWorkingDir.Size.Width, pbInfoCustomWorkingCopy.Location.Y);
    }

    public hdstataf(hdstatm owner) : this()
    {
        // The private constructor runs first, so controls and lists already exist when the owner
        // is stored.
        tt = owner;
    }

    /// <summary>
    /// Assigns the 16 px icons for the buttons and the four info boxes.
    /// </summary>
    private void SetImages()
    {
        btnRefresh.Image = StandardImages.Refresh(16);

        pbInfoCustomWorkingCopy.Image = StandardImages.Info(16);
        pbInfoSkip.Image = StandardImages.Info(16);
        pbInfoVerify.Image = StandardImages.Info(16);
        pbInfoWorkingCopy.Image = StandardImages.Info(16);

        btnBrowse.Image = AllImages.FolderOpen(16);
        btnTest.Image = AllImages.FolderOpenTest(16);
    }

    /// <summary>
    /// Runs on the UI thread, re-invoking itself if called from another thread. A null task is
    /// ignored and the previous task stays in place.
    /// </summary>
    public void hdstatb(BackupRestoreTask restoreTask)
    {
        if (restoreTask == null)
            return;

        if (InvokeRequired)
        {
            Invoke((MethodInvoker) delegate { hdstatb(restoreTask); });
            return;
        }

        // While loading is set, RefreshSpace returns at once, so the CheckedChanged and
        // TextChanged events raised by the assignments below do not each start a calculation. A
        // single refresh runs after the flag is cleared.
        loading = true;

        // The task is replaced before its options are read, so the later calculation uses the same
        // task.
        task = restoreTask;

        BackupRestoreOptions options = task.Options;

        // The CheckedChanged handlers raised here still update enabled states and label colours.
        // Only their calculation is skipped while loading is set.
        cbSkip.Checked = options.SkipErrors;
        cbVerify.Checked = options.VerifyInput;

        cbWorkingCopy.Checked = options.WorkingCopy;
        cbWorkingDir.Checked = options.UseWorkingCopyPath;

        // When the text actually changes, tbDir_TextChanged restarts timerRefresh. A timed refresh
        // can therefore follow the direct one below.
        tbDir.Text = options.WorkingCopyPath.Dir;
        tbUser.Text = options.WorkingCopyPath.User;
        passwordEdit.Password = options.WorkingCopyPath.Pass;

        loading = false;

        // The sender is null, so no wait cursor is shown for this initial calculation.
        RefreshSpace(null, EventArgs.Empty);
    }

    private void btnBrowse_Click(object sender, EventArgs e)
    {
        // The dialog is disposed when the block ends, whether or not the user chose a folder.
        using (hdcfas dialog = new hdcfas())
        {
            dialog.hdcfp = tbDir.Text;

            // On OK, the chosen path passes through hdstatcb.hdstatm before it is stored. The
            // assignment triggers the debounced refresh through TextChanged.
            if (dialog.hdcfb(this) == DialogResult.OK)
                tbDir.Text = hdstatcb.hdstatm(dialog.hdcfr, false);
        }
    }

    /// <summary>
    /// Runs on a pool thread, so the control values are read through Invoke. Any exception becomes
    /// the generic failure message.
    /// </summary>
    private void TestDirectory(object state)
    {
        // These defaults are what the user sees if reading the controls or creating the client
        // throws before the test runs.
        bool success = false;
        StorageConfig storageConfig = new StorageConfig(true, false);
        string message = Resources.hdstateh;

        try
        {
            // Invoke blocks until the UI thread has run the delegate, so storageConfig is complete
            // before the test uses it.
            Invoke((Action) (delegate
            {
                storageConfig.UncPath = new UncPath(tbDir.Text, tbUser.Text, hdcbu.hdcd(passwordEdit.Password));
                storageConfig.SizeGB = 0;
            }));

            using (HdStoreClient storage = new HdStoreClient(((hdstatn) tt).hdstatd, ((hdstatn) tt).hdstatc, false, null, null))
            {
                // The test overwrites message, and that text is shown only when the test fails.
                success = storage.TestStoragePath(storageConfig, out message, true);
            }
        }
        catch
        {
            success = false;
            message = Resources.hdstateh;
        }

        // The result is reported on the UI thread. Errors here, for example from a control that
        // has since been disposed, are ignored.
        try
        {
            // Invoke throws once the control's handle is gone, and the empty catch below absorbs
            // that.
            Invoke((Action) (delegate
            {
                btnTest.Enabled = true;

                Cursor = Cursors.Default;

                // Success shows the hdstatnc text with an information icon. Failure shows the
                // returned or generic message with an error icon.
                MessageBox.Show(this, success ? Resources.hdstatnc : message, Resources.hdstatnb, MessageBoxButtons.OK,
                    success ? MessageBoxIcon.Asterisk : MessageBoxIcon.Error);
            }));
        }
        catch
        {
        }
    }

    /// <summary>
    /// The button and cursor are restored by TestDirectory when it finishes.
    /// </summary>
    private void btnTest_Click(object sender, EventArgs e)
    {
        // Disabling the button stops a second test from being queued while one is still running.
        btnTest.Enabled = false;

        Cursor = Cursors.WaitCursor;

        // TestDirectory ignores its state argument and reads the folder and credentials itself.
        ThreadPool.QueueUserWorkItem(TestDirectory);
    }

    private void tbDir_TextChanged(object sender, EventArgs e)
    {
        // User and password apply only to a UNC path (one starting with \\) in a custom working
        // folder. Otherwise they are disabled.
        bool isUnc = cbWorkingCopy.Checked && cbWorkingDir.Checked && tbDir.Text.StartsWith(@"\\");

        this.tbUser.Enabled = isUnc;
        passwordEdit.ReadOnly = !isUnc;

        // Toggling the timer off and on restarts its 500 ms interval. This way typing recalculates
        // only once, after a pause.
        timerRefresh.Enabled = false;
        timerRefresh.Enabled = true;
    }

    private void timerRefresh_Tick(object sender, EventArgs e)
    {
        // Disabling the timer on every tick makes it one-shot, so each restart yields exactly one
        // RefreshSpace call.
        timerRefresh.Enabled = false;

        RefreshSpace(sender, e);
    }

    /// <summary>
    /// Master switch. When it is off, the custom-folder controls and the refresh button are
    /// disabled whatever cbWorkingDir holds.
    /// </summary>
    private void cbWorkingCopy_CheckedChanged(object sender, EventArgs e)
    {
        bool enabled = cbWorkingCopy.Checked;
        cbWorkingDir.Enabled = enabled;
        btnRefresh.Enabled = enabled;

        // The folder controls need both checkboxes, for example working copy on but custom folder
        // off keeps tbDir disabled.
        enabled = enabled && cbWorkingDir.Checked;
        tbDir.Enabled = enabled;
        btnTest.Enabled = btnBrowse.Enabled = enabled;

        bool isUnc = enabled && tbDir.Text.StartsWith(@"\\");
        tbUser.Enabled = isUnc;
        passwordEdit.ReadOnly = !isUnc;

        lblPwd.ForeColor = lblUser.ForeColor = lblPath.ForeColor = enabled ? SystemColors.WindowText : SystemColors.GrayText;

        // With the working copy off, RefreshSpace only clears the grids and returns, leaving them
        // empty.
        this.RefreshSpace(sender, e);
    }

    private void cbWorkingDir_CheckedChanged(object sender, EventArgs e)
    {
        // Unlike the handler above, this one enables the folder, browse and test controls from
        // this checkbox alone.
        bool enabled = cbWorkingDir.Checked;
        tbDir.Enabled = enabled;
        btnTest.Enabled = btnBrowse.Enabled = enabled;

        bool isUnc = enabled && tbDir.Text.StartsWith(@"\\");
        tbUser.Enabled = isUnc;
        passwordEdit.ReadOnly = !isUnc;

        lblPwd.ForeColor = lblUser.ForeColor = lblPath.ForeColor = enabled ? SystemColors.WindowText : SystemColors.GrayText;

        // Switching between a custom folder and the destination directories changes how
        // CalculateSpace builds the disk rows, so the grids are recalculated.
        this.RefreshSpace(sender, e);
    }

    /// <summary>
    /// One handler serves both grids. The row handle is mapped to the index in the bound list,
    /// which is the list read below.
    /// </summary>
    private void view_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
    {
        // Negative handles are not data rows, so there is no list item to read.
        if (e.RowHandle < 0)
            return;

        BandedGridView view = sender as BandedGridView;

        if (view == null)
            return;

        // Row handles can differ from list positions once the view is sorted. The data-source
        // index is what addresses the bound list.
        int row = view.GetDataSourceRowIndex(e.RowHandle);

        if (row < 0)
            return;

        // Columns are compared by reference. colAvailable belongs to viewSpace, so diskSpaceItems
        // is the matching list here.
        if (e.Column == colAvailable)
        {
            DiskSpaceItem item = diskSpaceItems[row];

            // Unknown values keep the normal text colour. Green means the required space fits into
            // the available space, and red means it does not.
            if (item.BytesAvailable < 0 || item.BytesRequired < 0)
                e.Appearance.ForeColor = SystemColors.WindowText;
            else if (item.BytesRequired <= item.BytesAvailable)
                e.Appearance.ForeColor = Color.Green;
            else
                e.Appearance.ForeColor = Color.Red;
        }
        else if (e.Column == colStoreSpaceAvailable)
        {
            StoreSpaceItem item = storeSpaceItems[row];

            // Equality counts as enough in both grids. For example, a 10 GB limit with 4 GB used
            // leaves 6 GB, so a 6 GB requirement is green and a 7 GB requirement is red.
            if (item.BytesStoreAvailable == -1)
                e.Appearance.ForeColor = SystemColors.WindowText;
            else if (item.BytesStoreAvailable >= item.BytesRequired)
                e.Appearance.ForeColor = Color.Green;
            else
                e.Appearance.ForeColor = Color.Red;
        }
        else if (e.Column == colStoreName)
        {
            StoreSpaceItem item = storeSpaceItems[row];

            // The store icon is drawn 2 px from the left and centred vertically. The text is then
            // shifted right by the icon width plus 6 px. e.Handled stops the default drawing.
            Rectangle bounds = e.Bounds;

            e.Appearance.DrawBackground(e.Cache, bounds);

            // The icon depends on the store type. When none is returned, the text fills the whole
            // cell.
            Image img = hdcfcp.hdcfi(item.Type, false, true);

            if (img != null)
            {
                Rectangle bounds2 = e.Bounds; 
                // For example, a 20 px high cell with a 16 px icon puts the icon 2 px down from
                // the cell's top.
                bounds2.Offset(2, (bounds.Height - img.Height)/2);

                e.Graphics.DrawImageUnscaled(img, bounds2);

                // For example, a 16 px icon moves the text 22 px right and narrows it by 22 px.
                Size xOffset = new Size(img.Width + 6, 0);
                bounds.Location = bounds.Location + xOffset;
                bounds.Size = bounds.Size - xOffset;
            }

            e.Appearance.DrawString(e.Cache, e.DisplayText, bounds);

            e.Handled = true;
        }
    }

    /// <summary>
    /// Shared by all four info boxes, whose tooltip texts come from the resources.
    /// </summary>
    private void pbInfo_Click(object sender, EventArgs e)
    {
        // Tooltip line breaks are turned into spaces so the message box shows one paragraph.
        string text = toolTip.GetToolTip(sender as Control);

        // A "\r\n" pair becomes one space, because "\n" turns into a space and "\r" is removed.
        MessageBox.Show(this, text.Replace("\n", " ").Replace("\r", ""), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    /// <summary>
    /// Both lists are also filled by the worker thread, so they are cleared under the same locks.
    /// </summary>
    private void ClearSpace(object sender, EventArgs e)
    {
        // Each grid is refreshed right after its list is cleared, so it never paints rows of an
        // emptied list.
        lock (this.diskSpaceItems)
            diskSpaceItems.Clear();
        ((BaseView) viewSpace).RefreshData();

        lock (this.storeSpaceItems)
            storeSpaceItems.Clear();
        ((BaseView) viewStoreSpace).RefreshData();

        // Edits to the user name or password reach this method without a recalculation.
        // Re-enabling the button lets the user start one.
        this.btnRefresh.Enabled = cbWorkingCopy.Checked;
    }

    /// <summary>
    /// Both outputs stay -1 when the query throws. Callers treat -1 as unknown.
    /// </summary>
    private void GetSpace(UncPath path, out long bytesAvailable, out long bytesUsed)
    {
        // Preset so that an exception anywhere in the query leaves both outputs at -1.
        bytesAvailable = -1L;
        bytesUsed = -1L;

        try
        {
            using (HdStoreClient storage = new HdStoreClient(((hdstatn) this.tt).hdstatd, ((hdstatn) this.tt).hdstatc, false, null, null))
            {
                long total;
                // The total is discarded. Disk rows use the available figure, and store rows use
                // the used figure.
                storage.GetDiskSpace(path, out total, out bytesAvailable, true, out bytesUsed);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Runs on a pool thread. It fills the two lists under their locks, and CalculationDone
    /// refreshes the grids on the UI thread.
    /// </summary>
    private void CalculateSpace(object state)
    {
        // Receives whichever GetSpace output a caller does not need.
        long unused;

        if (this.tt != null && this.task != null)
        {
            List<long> required = new List<long>();
            // required[i] holds the bytes needed for backup i at its destination. The disk loop
            // below indexes it by the same position.
            for (int i = 0; i < this.task.Count; i++)
            {
                BackupInfo backupInfo = this.task.Backups[i];
                HdStoreConfig storeConfig = this.task.Destinations[i];
                // The owner works out the bytes a backup needs at its destination path, and a
                // negative result means unknown.
                long bytes = this.tt.hdstatat(backupInfo, storeConfig.Storage.UncPath);
                required.Add(bytes);
            }
            // With a custom working folder there is only one disk row. Its requirement is the
            // largest single backup, for example 3 GB and 5 GB give 5 GB. If any backup's size is
            // unknown (negative), the row shows "?".
            if (cbWorkingDir.Checked)
            {
                long maxRequired = -1L;
                foreach (long bytes in required)
                {
                    if (bytes < 0L)
                    {
                        maxRequired = -1L;
                        break;
                    }
                    maxRequired = Math.Max(maxRequired, bytes);
                }

                DiskSpaceItem diskSpaceItem = new DiskSpaceItem();
                diskSpaceItem.BytesRequired = maxRequired;
                // The custom folder, with the user name and password typed in, is the only path
                // queried for free space.
                diskSpaceItem.Path = new UncPath(this.tbDir.Text, this.tbUser.Text, hdcbu.hdcd(this.passwordEdit.Password));
                this.GetSpace(diskSpaceItem.Path, out diskSpaceItem.BytesAvailable, out unused);
                lock (this.diskSpaceItems)
                {
                    this.diskSpaceItems.Add(diskSpaceItem);
                }
            }
            else
            {
                // Without a custom folder, destinations are grouped by directory, ignoring case.
                // Each group keeps the largest requirement among its backups, and its free space
                // is queried only once.
                Dictionary<string, DiskSpaceItem> itemsByDir = new Dictionary<string, DiskSpaceItem>();
                for (int j = 0; j < this.task.Count; j++)
                {
                    HdStoreConfig storeConfig = this.task.Destinations[j];
                    DiskSpaceItem diskSpaceItem;
                    // Lowercase keys merge differently cased paths, for example "C:\Backup" and
                    // "c:\backup" share one row, which shows the first destination's path.
                    itemsByDir.TryGetValue(storeConfig.Storage.UncPath.Dir.ToLowerInvariant(), out diskSpaceItem);
                    if (diskSpaceItem == null)
                    {
                        diskSpaceItem = new DiskSpaceItem();
                        diskSpaceItem.Path = this.task.Destinations[j].Storage.UncPath;
                        this.GetSpace(diskSpaceItem.Path, out diskSpaceItem.BytesAvailable, out unused);
                    }
                    // BytesRequired starts at -1, so the first Math.Max takes required[j] as it
                    // is.
                    diskSpaceItem.BytesRequired = Math.Max(diskSpaceItem.BytesRequired, required[j]);
                    // The key comes from the item's own path, which matches the lookup key for
                    // both new and existing items.
                    itemsByDir[diskSpaceItem.Path.Dir.ToLowerInvariant()] = diskSpaceItem;
                }

                lock (this.diskSpaceItems)
                {
                    foreach (KeyValuePair<string, DiskSpaceItem> pair in itemsByDir)
                    {
                        this.diskSpaceItems.Add(pair.Value);
                    }
                }
            }
        }
        // Store rows are keyed by store name. A store's requirement is the sum of the sizes of all
        // backups going to it. Its limit is SizeGB * 2^30, for example 2 GB gives 2147483648
        // bytes.
        Dictionary<string, StoreSpaceItem> itemsByStore = new Dictionary<string, StoreSpaceItem>();
        for (int k = 0; k < this.task.Count; k++)
        {
            BackupInfo backupInfo = this.task.Backups[k];
            HdStoreConfig storeConfig = this.task.Destinations[k];
            string name = storeConfig.Name;
            StoreSpaceItem storeSpaceItem;
            // Store names are compared case-sensitively. Destinations with the same name share one
            // row, which takes the first one's type and limit.
            itemsByStore.TryGetValue(name, out storeSpaceItem);

            if (storeSpaceItem == null)
            {
                storeSpaceItem = new StoreSpaceItem(name, storeConfig.Type);
                // This starts at 0 rather than -1 because the backup sizes are added to it, not
                // combined by maximum.
                storeSpaceItem.BytesRequired = 0L;
                storeSpaceItem.BytesSizeLimit = storeConfig.Storage.SizeGB * 1073741824L;
                // Used space is queried once per store, at the store's own path.
                this.GetSpace(storeConfig.Storage.UncPath, out unused, out storeSpaceItem.BytesUsed);
            }
            // Each backup's size is the used-bytes figure GetSpace reports for the backup's path.
            // For example, backups of 2 GB and 3 GB to one store require 5 GB.
            this.GetSpace(backupInfo.Path, out unused, out long backupSize);
            storeSpaceItem.BytesRequired += backupSize;
            itemsByStore[name] = storeSpaceItem;
        }
        lock (this.storeSpaceItems)
            foreach (KeyValuePair<string, StoreSpaceItem> pair in itemsByStore)
                storeSpaceItems.Add(pair.Value);
        // Called on the worker thread. CalculationDone moves itself to the UI thread.
        CalculationDone();
    }

    /// <summary>
    /// calculating is cleared before the disposed check, so a later refresh is not blocked even
    /// when the UI is no longer updated.
    /// </summary>
    private void CalculationDone()
    {
        calculating = false;
        if (IsDisposed)
            return;
        // The grids and the button belong to the UI thread, so the rest runs there through Invoke.
        if (InvokeRequired)
        {
            Invoke((MethodInvoker) delegate { CalculationDone(); });
            return;
        }

        ((BaseView) viewSpace).RefreshData();
        ((BaseView) viewStoreSpace).RefreshData();

        // The cursor is reset even when the run did not start from the button and no wait cursor
        // was shown.
        Cursor = Cursors.Default;
        btnRefresh.Enabled = true;
    }

    /// <summary>
    /// Shared by the refresh button, the timer, the checkboxes and loading. If a calculation is
    /// still running, the timer is re-armed so that this method runs again once the timer fires.
    /// </summary>
    private void RefreshSpace(object sender, EventArgs e)
    {
        if (loading)
            return;

        if (calculating)
        {
            this.timerRefresh.Enabled = true;
        }
        else
        {
            // The grids are cleared on every refresh, including the early returns below, which
            // leave them empty.
            ClearSpace(sender, e);
            if (!cbWorkingCopy.Checked)
                return;
            // A custom folder without a path has nothing to query, so the grids stay empty.
            if (cbWorkingDir.Checked && string.IsNullOrEmpty(tbDir.Text))
                return;
            // A disabled refresh button means a calculation is pending, so a second one is not
            // queued.
            if (!btnRefresh.Enabled)
                return;
            btnRefresh.Enabled = false;
            // Only a click on the refresh button shows the wait cursor. Timer and checkbox
            // refreshes do not.
            if (sender == btnRefresh)
                Cursor = Cursors.WaitCursor;

            // Set on the UI thread before queuing. CalculationDone clears it from the worker
            // thread.
            calculating = true;
            // CalculateSpace ignores the state argument.
            ThreadPool.QueueUserWorkItem(CalculateSpace, 5);
        }
    }

    /// <summary>
    /// Raised by hdcfp after the options have been written back.
    /// </summary>
    public event Action hdcfa;

    /// <summary>
    /// The control itself is what the host shows.
    /// </summary>
    public Control hdcfb
    {
        get { return this; }
    }

    /// <summary>
    /// Display text taken from the resources.
    /// </summary>
    public string hdcfd
    {
        get { return Resources.hdstatni; }
    }

    /// <summary>
    /// Constant true.
    /// </summary>
    public bool hdcfe
    {
        get { return true; }
    }

    /// <summary>
    /// Writes the control state back into the task options, raises hdcfa, and then returns true
    /// only if the user confirms with Yes.
    /// </summary>
    public bool hdcfp()
    {
        // When the task or its options are missing, nothing is written back, but the event and the
        // confirmation still happen.
        if (task != null && task.Options != null)
        {
            BackupRestoreOptions options = task.Options;

            options.SkipErrors = cbSkip.Checked;
            options.VerifyInput = cbVerify.Checked;
            options.WorkingCopy = cbWorkingCopy.Checked;
            options.UseWorkingCopyPath = cbWorkingDir.Checked;
            // The password passes through hdcbu.hdcd, as it does in TestDirectory and
            // CalculateSpace.
            options.WorkingCopyPath = new UncPath(tbDir.Text, tbUser.Text, hdcbu.hdcd(passwordEdit.Password));
        }

        if (hdcfa != null)
            hdcfa();

        // The options were already written even if the user answers No. Only the return value
        // reflects the answer.
        return MessageBox.Show(this, Resources.hdstatcx, Resources.hdstatcw, MessageBoxButtons.YesNo,
                            MessageBoxIcon.Warning) == DialogResult.Yes;
    }

    /// <summary>
    /// Does nothing.
    /// </summary>
    public void hdcfq()
    {
    }

    /// <summary>
    /// Raised by OnHelpRequested with the help key below.
    /// </summary>
    public event EventHandler<hdcfcl> hdcfac;

    /// <summary>
    /// Constant help key passed in hdcfcl.
    /// </summary>
    public string hdcfab
    {
        get { return "HdSv_RestoreBackup_Options"; }
    }

    private void OnHelpRequested()
    {
        // Raised only when there are subscribers, which receive hdcfab as the key.
        if (hdcfac != null)
            hdcfac(this, new hdcfcl(hdcfab));
    }

    protected override void Dispose(bool disposing)
    {
        // components holds toolTip and timerRefresh, so disposing it also stops the timer.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the controls and applies their text and layout from resources. It wires RefreshSpace
    /// to btnRefresh, ClearSpace to tbUser, one draw handler to both views and pbInfo_Click to the
    /// four info boxes. cbWorkingCopy starts checked and the three labels start grey.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources =
            new System.ComponentModel.ComponentResourceManager(
                typeof (hdstataf));
        this.gbWorkingCopy = new System.Windows.Forms.GroupBox();
        this.gridStoreSpace = new DevExpress.XtraGrid.GridControl();
        this.viewStoreSpace = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
        this.gridBandStore = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
        this.colStoreName = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
        this.gridBandStoreSpace = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
        this.colStoreSpaceRequired = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
        this.colStoreSpaceAvailable = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
        this.btnRefresh = new System.Windows.Forms.Button();
        this.gridDiskSpace = new DevExpress.XtraGrid.GridControl();
        this.viewSpace = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
        this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
        this.colPath = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
        this.textEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
        this.gridBand2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
        this.colRequired = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
        this.colAvailable = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
        this.pbInfoCustomWorkingCopy = new System.Windows.Forms.PictureBox();
        this.pbInfoWorkingCopy = new System.Windows.Forms.PictureBox();
        this.tbDir = new System.Windows.Forms.TextBox();
        this.cbWorkingDir = new System.Windows.Forms.CheckBox();
        this.cbWorkingCopy = new System.Windows.Forms.CheckBox();
        this.btnTest = new System.Windows.Forms.Button();
        this.btnBrowse = new System.Windows.Forms.Button();
        this.lblPwd = new System.Windows.Forms.Label();
        this.lblUser = new System.Windows.Forms.Label();
        this.tbPass = new System.Windows.Forms.TextBox();
        this.tbUser = new System.Windows.Forms.TextBox();
        this.lblPath = new System.Windows.Forms.Label();
        this.gridBand3 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
        this.gridBand4 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
        this.gbInput = new System.Windows.Forms.GroupBox();
        this.pbInfoSkip = new System.Windows.Forms.PictureBox();
        this.cbVerify = new System.Windows.Forms.CheckBox();
        this.pbInfoVerify = new System.Windows.Forms.PictureBox();
        this.cbSkip = new System.Windows.Forms.CheckBox();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.timerRefresh = new System.Windows.Forms.Timer(this.components);
        this.gbWorkingCopy.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.gridStoreSpace)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.viewStoreSpace)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.gridDiskSpace)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.viewSpace)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pbInfoCustomWorkingCopy)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pbInfoWorkingCopy)).BeginInit();
        this.gbInput.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pbInfoSkip)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pbInfoVerify)).BeginInit();
        this.SuspendLayout();
        // 
        // gbWorkingCopy
        // 
        this.gbWorkingCopy.Controls.Add(this.gridStoreSpace);
        this.gbWorkingCopy.Controls.Add(this.btnRefresh);
        this.gbWorkingCopy.Controls.Add(this.gridDiskSpace);
        this.gbWorkingCopy.Controls.Add(this.pbInfoCustomWorkingCopy);
        this.gbWorkingCopy.Controls.Add(this.pbInfoWorkingCopy);
        this.gbWorkingCopy.Controls.Add(this.tbDir);
        this.gbWorkingCopy.Controls.Add(this.cbWorkingDir);
        this.gbWorkingCopy.Controls.Add(this.cbWorkingCopy);
        this.gbWorkingCopy.Controls.Add(this.btnTest);
        this.gbWorkingCopy.Controls.Add(this.btnBrowse);
        this.gbWorkingCopy.Controls.Add(this.lblPwd);
        this.gbWorkingCopy.Controls.Add(this.lblUser);
        this.gbWorkingCopy.Controls.Add(this.tbPass);
        this.gbWorkingCopy.Controls.Add(this.tbUser);
        this.gbWorkingCopy.Controls.Add(this.lblPath);
        resources.ApplyResources(this.gbWorkingCopy, "gbWorkingCopy");
        this.gbWorkingCopy.Name = "gbWorkingCopy";
        this.gbWorkingCopy.TabStop = false;
        // 
        // gridStoreSpace
        // 
        resources.ApplyResources(this.gridStoreSpace, "gridStoreSpace");
        this.gridStoreSpace.MainView = this.viewStoreSpace;
        this.gridStoreSpace.Name = "gridStoreSpace";
        this.gridStoreSpace.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewStoreSpace});
        // 
        // viewStoreSpace
        // 
        this.viewStoreSpace.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBandStore,
            this.gridBandStoreSpace});
        this.viewStoreSpace.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colStoreName,
            this.colStoreSpaceRequired,
            this.colStoreSpaceAvailable});
        this.viewStoreSpace.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
        this.viewStoreSpace.GridControl = this.gridStoreSpace;
        this.viewStoreSpace.Name = "viewStoreSpace";
        this.viewStoreSpace.OptionsBehavior.Editable = false;
        this.viewStoreSpace.OptionsCustomization.AllowFilter = false;
        this.viewStoreSpace.OptionsCustomization.AllowGroup = false;
        this.viewStoreSpace.OptionsFilter.AllowColumnMRUFilterList = false;
        this.viewStoreSpace.OptionsFilter.AllowFilterEditor = false;
        this.viewStoreSpace.OptionsFilter.AllowMRUFilterList = false;
        this.viewStoreSpace.OptionsMenu.EnableColumnMenu = false;
        this.viewStoreSpace.OptionsMenu.EnableFooterMenu = false;
        this.viewStoreSpace.OptionsMenu.EnableGroupPanelMenu = false;
        this.viewStoreSpace.OptionsNavigation.AutoMoveRowFocus = false;
        this.viewStoreSpace.OptionsNavigation.UseTabKey = false;
        this.viewStoreSpace.OptionsSelection.EnableAppearanceFocusedCell = false;
        this.viewStoreSpace.OptionsSelection.EnableAppearanceFocusedRow = false;
        this.viewStoreSpace.OptionsSelection.EnableAppearanceHideSelection = false;
        this.viewStoreSpace.OptionsSelection.MultiSelect = true;
        this.viewStoreSpace.OptionsSelection.UseIndicatorForSelection = false;
        this.viewStoreSpace.OptionsView.ShowDetailButtons = false;
        this.viewStoreSpace.OptionsView.ShowGroupPanel = false;
        this.viewStoreSpace.OptionsView.ShowIndicator = false;
        this.viewStoreSpace.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.view_CustomDrawCell);
        // 
        // gridBandStore
        // 
        resources.ApplyResources(this.gridBandStore, "gridBandStore");
        this.gridBandStore.Columns.Add(this.colStoreName);
        this.gridBandStore.VisibleIndex = 0;
        // 
        // colStoreName
        // 
        resources.ApplyResources(this.colStoreName, "colStoreName");
        this.colStoreName.FieldName = "Name";
        this.colStoreName.Name = "colStoreName";
        // 
        // gridBandStoreSpace
        // 
        resources.ApplyResources(this.gridBandStoreSpace, "gridBandStoreSpace");
        this.gridBandStoreSpace.Columns.Add(this.colStoreSpaceRequired);
        this.gridBandStoreSpace.Columns.Add(this.colStoreSpaceAvailable);
        this.gridBandStoreSpace.VisibleIndex = 1;
        // 
        // colStoreSpaceRequired
        // 
        resources.ApplyResources(this.colStoreSpaceRequired, "colStoreSpaceRequired");
        this.colStoreSpaceRequired.FieldName = "Required";
        this.colStoreSpaceRequired.Name = "colStoreSpaceRequired";
        // 
        // colStoreSpaceAvailable
        // 
        resources.ApplyResources(this.colStoreSpaceAvailable, "colStoreSpaceAvailable");
        this.colStoreSpaceAvailable.FieldName = "Available";
        this.colStoreSpaceAvailable.Name = "colStoreSpaceAvailable";
        // 
        // btnRefresh
        // 
        resources.ApplyResources(this.btnRefresh, "btnRefresh");
        this.btnRefresh.Name = "btnRefresh";
        this.btnRefresh.UseVisualStyleBackColor = true;
        this.btnRefresh.Click += new System.EventHandler(this.RefreshSpace);
        // 
        // gridDiskSpace
        // 
        resources.ApplyResources(this.gridDiskSpace, "gridDiskSpace");
        this.gridDiskSpace.MainView = this.viewSpace;
        this.gridDiskSpace.Name = "gridDiskSpace";
        this.gridDiskSpace.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.textEdit});
        this.gridDiskSpace.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewSpace});
        // 
        // viewSpace
        // 
        this.viewSpace.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand1,
            this.gridBand2});
        this.viewSpace.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colPath,
            this.colRequired,
            this.colAvailable});
        this.viewSpace.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
        this.viewSpace.GridControl = this.gridDiskSpace;
        this.viewSpace.Name = "viewSpace";
        this.viewSpace.OptionsBehavior.Editable = false;
        this.viewSpace.OptionsCustomization.AllowFilter = false;
        this.viewSpace.OptionsCustomization.AllowGroup = false;
        this.viewSpace.OptionsFilter.AllowColumnMRUFilterList = false;
        this.viewSpace.OptionsFilter.AllowFilterEditor = false;
        this.viewSpace.OptionsFilter.AllowMRUFilterList = false;
        this.viewSpace.OptionsMenu.EnableColumnMenu = false;
        this.viewSpace.OptionsMenu.EnableFooterMenu = false;
        this.viewSpace.OptionsMenu.EnableGroupPanelMenu = false;
        this.viewSpace.OptionsNavigation.AutoMoveRowFocus = false;
        this.viewSpace.OptionsNavigation.UseTabKey = false;
        this.viewSpace.OptionsSelection.EnableAppearanceFocusedCell = false;
        this.viewSpace.OptionsSelection.EnableAppearanceFocusedRow = false;
        this.viewSpace.OptionsSelection.EnableAppearanceHideSelection = false;
        this.viewSpace.OptionsSelection.MultiSelect = true;
        this.viewSpace.OptionsSelection.UseIndicatorForSelection = false;
        this.viewSpace.OptionsView.ShowDetailButtons = false;
        this.viewSpace.OptionsView.ShowGroupPanel = false;
        this.viewSpace.OptionsView.ShowIndicator = false;
        this.viewSpace.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.view_CustomDrawCell);
        // 
        // gridBand1
        // 
        resources.ApplyResources(this.gridBand1, "gridBand1");
        this.gridBand1.Columns.Add(this.colPath);
        this.gridBand1.VisibleIndex = 0;
        // 
        // colPath
        // 
        resources.ApplyResources(this.colPath, "colPath");
        this.colPath.ColumnEdit = this.textEdit;
        this.colPath.FieldName = "Dir";
        this.colPath.Name = "colPath";
        // 
        // textEdit
        // 
        this.textEdit.Name = "textEdit";
        // 
        // gridBand2
        // 
        resources.ApplyResources(this.gridBand2, "gridBand2");
        this.gridBand2.Columns.Add(this.colRequired);
        this.gridBand2.Columns.Add(this.colAvailable);
        this.gridBand2.VisibleIndex = 1;
        // 
        // colRequired
        // 
        resources.ApplyResources(this.colRequired, "colRequired");
        this.colRequired.ColumnEdit = this.textEdit;
        this.colRequired.FieldName = "Required";
        this.colRequired.Name = "colRequired";
        // 
        // colAvailable
        // 
        resources.ApplyResources(this.colAvailable, "colAvailable");
        this.colAvailable.ColumnEdit = this.textEdit;
        this.colAvailable.FieldName = "Available";
        this.colAvailable.Name = "colAvailable";
        // 
        // pbInfoCustomWorkingCopy
        // 
        resources.ApplyResources(this.pbInfoCustomWorkingCopy, "pbInfoCustomWorkingCopy");
        this.pbInfoCustomWorkingCopy.Name = "pbInfoCustomWorkingCopy";
        this.pbInfoCustomWorkingCopy.TabStop = false;
        this.toolTip.SetToolTip(this.pbInfoCustomWorkingCopy, resources.GetString("pbInfoCustomWorkingCopy.ToolTip"));
        this.pbInfoCustomWorkingCopy.Click += new System.EventHandler(this.pbInfo_Click);
        // 
        // pbInfoWorkingCopy
        // 
        resources.ApplyResources(this.pbInfoWorkingCopy, "pbInfoWorkingCopy");
        this.pbInfoWorkingCopy.Name = "pbInfoWorkingCopy";
        this.pbInfoWorkingCopy.TabStop = false;
        this.toolTip.SetToolTip(this.pbInfoWorkingCopy, resources.GetString("pbInfoWorkingCopy.ToolTip"));
        this.pbInfoWorkingCopy.Click += new System.EventHandler(this.pbInfo_Click);
        // 
        // tbDir
        // 
        resources.ApplyResources(this.tbDir, "tbDir");
        this.tbDir.Name = "tbDir";
        this.tbDir.TextChanged += new System.EventHandler(this.tbDir_TextChanged);
        // 
        // cbWorkingDir
        // 
        resources.ApplyResources(this.cbWorkingDir, "cbWorkingDir");
        this.cbWorkingDir.Name = "cbWorkingDir";
        this.cbWorkingDir.UseVisualStyleBackColor = true;
        this.cbWorkingDir.CheckedChanged += new System.EventHandler(this.cbWorkingDir_CheckedChanged);
        // 
        // cbWorkingCopy
        // 
        resources.ApplyResources(this.cbWorkingCopy, "cbWorkingCopy");
        this.cbWorkingCopy.Checked = true;
        this.cbWorkingCopy.CheckState = System.Windows.Forms.CheckState.Checked;
        this.cbWorkingCopy.Name = "cbWorkingCopy";
        this.cbWorkingCopy.UseVisualStyleBackColor = true;
        this.cbWorkingCopy.CheckedChanged += new System.EventHandler(this.cbWorkingCopy_CheckedChanged);
        // 
        // btnTest
        // 
        resources.ApplyResources(this.btnTest, "btnTest");
        this.btnTest.Name = "btnTest";
        this.btnTest.UseVisualStyleBackColor = true;
        this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
        // 
        // btnBrowse
        // 
        resources.ApplyResources(this.btnBrowse, "btnBrowse");
        this.btnBrowse.Name = "btnBrowse";
        this.btnBrowse.UseVisualStyleBackColor = true;
        this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
        // 
        // lblPwd
        // 
        resources.ApplyResources(this.lblPwd, "lblPwd");
        this.lblPwd.ForeColor = System.Drawing.SystemColors.GrayText;
        this.lblPwd.Name = "lblPwd";
        // 
        // lblUser
        // 
        resources.ApplyResources(this.lblUser, "lblUser");
        this.lblUser.ForeColor = System.Drawing.SystemColors.GrayText;
        this.lblUser.Name = "lblUser";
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
        this.tbUser.TextChanged += new System.EventHandler(this.ClearSpace);
        // 
        // lblPath
        // 
        resources.ApplyResources(this.lblPath, "lblPath");
        this.lblPath.ForeColor = System.Drawing.SystemColors.GrayText;
        this.lblPath.Name = "lblPath";
        // 
        // gridBand3
        // 
        resources.ApplyResources(this.gridBand3, "gridBand3");
        this.gridBand3.VisibleIndex = -1;
        // 
        // gridBand4
        // 
        resources.ApplyResources(this.gridBand4, "gridBand4");
        this.gridBand4.VisibleIndex = -1;
        // 
        // gbInput
        // 
        this.gbInput.Controls.Add(this.pbInfoSkip);
        this.gbInput.Controls.Add(this.cbVerify);
        this.gbInput.Controls.Add(this.pbInfoVerify);
        this.gbInput.Controls.Add(this.cbSkip);
        resources.ApplyResources(this.gbInput, "gbInput");
        this.gbInput.Name = "gbInput";
        this.gbInput.TabStop = false;
        // 
        // pbInfoSkip
        // 
        resources.ApplyResources(this.pbInfoSkip, "pbInfoSkip");
        this.pbInfoSkip.Name = "pbInfoSkip";
        this.pbInfoSkip.TabStop = false;
        this.toolTip.SetToolTip(this.pbInfoSkip, resources.GetString("pbInfoSkip.ToolTip"));
        this.pbInfoSkip.Click += new System.EventHandler(this.pbInfo_Click);
        // 
        // cbVerify
        // 
        resources.ApplyResources(this.cbVerify, "cbVerify");
        this.cbVerify.Name = "cbVerify";
        this.cbVerify.UseVisualStyleBackColor = true;
        // 
        // pbInfoVerify
        // 
        resources.ApplyResources(this.pbInfoVerify, "pbInfoVerify");
        this.pbInfoVerify.Name = "pbInfoVerify";
        this.pbInfoVerify.TabStop = false;
        this.toolTip.SetToolTip(this.pbInfoVerify, resources.GetString("pbInfoVerify.ToolTip"));
        this.pbInfoVerify.Click += new System.EventHandler(this.pbInfo_Click);
        // 
        // cbSkip
        // 
        resources.ApplyResources(this.cbSkip, "cbSkip");
        this.cbSkip.Name = "cbSkip";
        this.cbSkip.UseVisualStyleBackColor = true;
        // 
        // toolTip
        // 
        this.toolTip.AutoPopDelay = 30000;
        this.toolTip.InitialDelay = 500;
        this.toolTip.ReshowDelay = 100;
        this.toolTip.UseAnimation = false;
        // 
        // timerRefresh
        // 
        this.timerRefresh.Interval = 500;
        this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
        // 
        // ControlRestoreOptions
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.gbWorkingCopy);
        this.Controls.Add(this.gbInput);
        this.Name = "ControlRestoreOptions";
        this.gbWorkingCopy.ResumeLayout(false);
        this.gbWorkingCopy.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.gridStoreSpace)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.viewStoreSpace)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.gridDiskSpace)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.viewSpace)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pbInfoCustomWorkingCopy)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pbInfoWorkingCopy)).EndInit();
        this.gbInput.ResumeLayout(false);
        this.gbInput.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pbInfoSkip)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pbInfoVerify)).EndInit();
        this.ResumeLayout(false);
    }
}
