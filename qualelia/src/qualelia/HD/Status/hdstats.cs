/*
 * Edits the options of a BackupRestoreTask and shows a grid of space needed against space free for
 * each target directory. hdstatabz loads the options into the check boxes and path fields, and
 * hdcdio writes them back. CalculateSpace works out the space figures on a thread-pool worker and
 * adds rows to the shared items list under a lock; CalculationDone then refreshes the grid on the
 * UI thread. RefreshSpace is the only way that work starts: the calculating flag allows one run at
 * a time, and refreshTimer retries or debounces requests. Path testing also runs on a worker and
 * reports back through Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using qualelia.Forms;
using qualelia.HD.Common;
using qualelia.Logging;

using qualelia.Processing;
using qualelia.Utility;

namespace qualelia.HD.Status
{
    internal partial class hdstats : UserControl, hdcfm
    {
        /// <summary>
        /// Raised by hdcdio after the control values have been written into task.Options and before
        /// the confirmation box is shown.
        /// </summary>
        public event Action hdca;

        /// <summary>
        /// Rows bound to gridSpace. CalculateSpace fills it on a worker thread and ClearSpace
        /// empties it on the UI thread, so both take a lock on the list.
        /// </summary>
        private List<Item> items; 
        /// <summary>
        /// Starts as an empty task so that CalculateSpace and hdcdio have something to read before
        /// hdstatabz supplies the real one.
        /// </summary>
        private BackupRestoreTask task; 
        /// <summary>
        /// calculating is true from the moment RefreshSpace queues a run until CalculationDone.
        /// loading is true while hdstatabz fills the controls, so the change events it fires do not
        /// start a calculation.
        /// </summary>
        private bool calculating, loading;
        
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
        private DevExpress.XtraGrid.GridControl gridSpace;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridView viewSpace;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit textEdit;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand3;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand4;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colPath;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colRequired;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colAvailable;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Timer refreshTimer;


        /// <summary>
        /// One grid row: a directory with its required and available byte counts. A count of -1
        /// means unknown.
        /// </summary>
        private class Item
        {
            public UncPath Path;
            public long BytesRequired;
            public long BytesAvailable;

            public Item()
            {
                // -1 makes both display properties show "?" and makes viewSpace_CustomDrawCell use
                // the default text colour until real figures arrive.
                BytesRequired = -1;
                BytesAvailable = -1;
                Path = new UncPath("");
            }

            public string Dir { get { return Path.Dir; } }
            /// <summary>
            /// Bytes are divided by 1024^3 and printed with two decimals. For example, 5368709120
            /// bytes becomes "5.00 GB", and -1 becomes "?".
            /// </summary>
            public string Required => BytesRequired >= 0 ? $"{BytesRequired / (1024f * 1024 * 1024):F2} GB" : "?";
            public string Available => BytesAvailable >= 0 ? $"{BytesAvailable / (1024f * 1024 * 1024):F2} GB" : "?";
        }

        
        /// <summary>
        /// Binds the grid directly to the items list, so later changes show only after
        /// viewSpace.RefreshData. hdstatnl stays null here, and CalculateSpace then does no work.
        /// </summary>
        private hdstats() 
        {
            hdstatnl = null;

            items = new List<Item>();
            task = new BackupRestoreTask();

            InitializeComponent();
            gridSpace.DataSource = items;
        }


        /// <summary>
        /// Stores the argument in hdstatnl, which browsing, path testing and space calculation all
        /// use.
        /// </summary>
        public hdstats(hdstatc a) : this()
        {
            hdstatnl = a;
        }


        /// <summary>
        /// A null task is ignored. A call from another thread is re-run on the UI thread through
        /// Invoke.
        /// </summary>
        public void hdstatabz(BackupRestoreTask a)
        {
            if (a == null)
                return;
            if (InvokeRequired)
                Invoke((MethodInvoker)delegate {hdstatabz(a); });
            else
            {
                // While loading is set, the CheckedChanged handlers call RefreshSpace and it
                // returns at once, so one explicit refresh runs after all fields are set. Changing
                // tbDir.Text still restarts refreshTimer, so a second refresh can follow about 500
                // ms later.
                loading = true;

                task = a;

                BackupRestoreOptions b = task.Options;
                cbSkip.Checked = b.SkipErrors;
                cbVerify.Checked = b.VerifyInput;
                cbWorkingCopy.Checked = b.WorkingCopy;
                cbWorkingDir.Checked = b.UseWorkingCopyPath;
                tbDir.Text = b.WorkingCopyPath.Dir;
                tbUser.Text = b.WorkingCopyPath.User;
                tbPass.Text = b.WorkingCopyPath.Pass;

                loading = false;

                RefreshSpace(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Opens the hdcey dialog with the current directory text and the three drive types passed
        /// to hdccti. On OK it copies the chosen path back and refreshes the space figures at once.
        /// </summary>
        private void btnBrowse_Click(object a, EventArgs b)
        {
            using (hdcey dlg = new hdcey(hdstatnl.hdstatbvo, hdstatnl.hdstatbvn))
            {
                dlg.hdccty = false;
                dlg.hdcctz = true;
                dlg.hdccuc = false;
                dlg.hdccub = true;
                dlg.hdccua = true;
                dlg.hdccti(System.IO.DriveType.Fixed);
                dlg.hdccti(System.IO.DriveType.Network);
                dlg.hdccti(System.IO.DriveType.Removable);
                dlg.hdcctx = tbDir.Text;
                dlg.hdccud = Properties.Resources.hdstatbmq;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    tbDir.Text = dlg.hdcctx;
                    RefreshSpace(null, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool worker. The text boxes are read inside Invoke because they belong
        /// to the UI thread. Any exception while testing is turned into a failure with the default
        /// message.
        /// </summary>
        private void TestPath(object a)
        {
            bool test = false;
            StorageConfig config = new StorageConfig(true);
            string log = Properties.Resources.hdstatbmj;
            
            try 
            {
                Invoke((Action)delegate 
                {
                    config.UncPath = new UncPath(tbDir.Text, tbUser.Text, hdcad.hdcb(tbPass.Text));
                    config.SizeGB = 0;
                });
                
                using (hdstate status = new hdstate(hdstatnl.hdstatbvo, hdstatnl.hdstatbvn, false, null, null))
                    test = status.hdstatet(config, out log);
            }
            catch
            {                
                test = false;                
                log = Properties.Resources.hdstatbmj;
            }                        
            
            try
            {
                // Always re-enables the test button and restores the cursor, whatever the result.
                // Exceptions from this Invoke are discarded.
                Invoke((Action)delegate
                {
                    btnTest.Enabled = true;
                    Cursor = Cursors.Default;
                    MessageBox.Show(this, test ? Properties.Resources.hdstatbux : log, Properties.Resources.hdstatbuw, MessageBoxButtons.OK, test ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                }
                );
            }
            catch
            { }
        }

        /// <summary>
        /// Disables the button until TestPath reports back, so only one test runs at a time.
        /// </summary>
        private void btnTest_Click(object a, EventArgs b)
        {
            btnTest.Enabled = false;
            Cursor = Cursors.WaitCursor;
            System.Threading.ThreadPool.QueueUserWorkItem(TestPath);
        }

        /// <summary>
        /// User and password fields are enabled only for a path beginning with two backslashes, and
        /// only while both working-copy boxes are checked.
        /// </summary>
        private void tbDir_TextChanged(object a, EventArgs b)
        {
            bool c = cbWorkingCopy.Checked && cbWorkingDir.Checked && tbDir.Text.StartsWith("\\\\");
            tbUser.Enabled = c;
            tbPass.Enabled = c;
            // Turning the timer off and on again restarts its 500 ms countdown. The space figures
            // are therefore recalculated once typing pauses, not on every keystroke.
            refreshTimer.Enabled = false;
            refreshTimer.Enabled = true;
        }

        /// <summary>
        /// The timer fires once per request. It is stopped before RefreshSpace, which may turn it
        /// on again if a calculation is still running.
        /// </summary>
        private void refreshTimer_Tick(object a, EventArgs b)
        {
            refreshTimer.Enabled = false;
            RefreshSpace(a, b);
        }

        /// <summary>
        /// Sets enabled states in a chain. cbWorkingCopy controls the directory check box and
        /// refresh button; both boxes checked enable the path, browse and test controls; a path
        /// starting with two backslashes also enables the credential fields.
        /// </summary>
        private void cbWorkingCopy_CheckedChanged(object a, EventArgs b)
        {
            bool c = cbWorkingCopy.Checked;
            cbWorkingDir.Enabled = c;
            btnRefresh.Enabled = c;
            c = c && cbWorkingDir.Checked;
            tbDir.Enabled = c;
            btnBrowse.Enabled = btnTest.Enabled = c;
            tbUser.Enabled = tbPass.Enabled = c && tbDir.Text.StartsWith("\\\\");
            lblUser.ForeColor = lblPwd.ForeColor = lblPath.ForeColor = c ? SystemColors.WindowText : SystemColors.GrayText;
            RefreshSpace(a, b);
        }

        /// <summary>
        /// Recomputes the path-related enabled states and label colours from cbWorkingDir alone.
        /// </summary>
        private void cbWorkingDir_CheckedChanged(object a, EventArgs b)
        {
            bool c = cbWorkingDir.Checked;
            tbDir.Enabled = c;
            btnBrowse.Enabled = btnTest.Enabled = c;
            tbUser.Enabled = tbPass.Enabled = c && tbDir.Text.StartsWith("\\\\");            
            lblUser.ForeColor = lblPwd.ForeColor = lblPath.ForeColor = c ? SystemColors.WindowText : SystemColors.GrayText;
            RefreshSpace(a, b);
        }

        /// <summary>
        /// Colours only the Available cell: green when required is at most available, red when it
        /// is larger, and the default colour when either count is -1. For example, 3 GB required
        /// with 2 GB free is shown in red.
        /// </summary>
        private void viewSpace_CustomDrawCell(object a, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs b)
        {
            if (b.RowHandle >= 0 && b.Column == colAvailable)
            {
                // Converts the view's row handle into an index in items, because sorting can make
                // them differ.
                int idx = viewSpace.GetDataSourceRowIndex(b.RowHandle);
                if (idx >= 0)
                {
                    if (items[idx].BytesAvailable < 0 || items[idx].BytesRequired < 0)
                        b.Appearance.ForeColor = System.Drawing.SystemColors.WindowText;
                    else if (items[idx].BytesRequired <= items[idx].BytesAvailable)
                        b.Appearance.ForeColor = Color.Green;
                    else
                        b.Appearance.ForeColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// Shows the tooltip text on one line: "\n" becomes a space and "\r" is dropped, so
        /// "a\r\nb" becomes "a b".
        /// </summary>
        private void pbInfo_Click(object a, EventArgs b)
        {
            MessageBox.Show(this, toolTip.GetToolTip(a as Control).Replace("\n", " ").Replace("\r", ""), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Also wired to the user and password TextChanged events, which empty the grid without
        /// starting a new calculation.
        /// </summary>
        private void ClearSpace(object a, EventArgs b)
        {
            lock (items)
            {
                items.Clear();
            }
            
            viewSpace.RefreshData();
            btnRefresh.Enabled = cbWorkingCopy.Checked;
        }
        
        /// <summary>
        /// Returns -1 when hdstateu throws, so the row shows "?" instead of failing the whole
        /// calculation.
        /// </summary>
        private long GetAvailableSpace(UncPath a)
        {
            long num = -1;
            try
            {
                using (hdstate b = new hdstate(hdstatnl.hdstatbvo, hdstatnl.hdstatbvn, false, null, null))
                    b.hdstateu(a, out _, out num, false, out _);                
            }
            catch
            {
                
            }

            return num;
        }

        /// <summary>
        /// Runs on a thread-pool worker. task.Backups and task.Destinations are read at the same
        /// index i, and hdstatcs gives each pair's required byte count, with a negative value
        /// meaning unknown.
        /// </summary>
        private void CalculateSpace(object a)
        {
            if (hdstatnl != null && task != null)
            {
                List<long> list = new List<long>();
                for (int i = 0; i < task.Count; i++)
                {
                    BackupInfo backupInfo = task.Backups[i];
                    HdStoreConfig hdStoreConfig = task.Destinations[i];
                    long num = hdstatnl.hdstatcs(backupInfo, hdStoreConfig.Storage.UncPath);
                    list.Add(num);
                }

                // With a single working directory, one row needs the largest single requirement.
                // Any unknown value makes the total unknown: {2, 7, 4} gives 7, {3, -1, 5} gives
                // -1, and an empty task gives -1.
                if (cbWorkingDir.Checked)
                {
                    long num2 = -1;
                    foreach (long num3 in list)
                    {
                        if (num3 < 0)
                        {
                            num2 = -1;
                            break;
                        }
                        num2 = Math.Max(num2, num3);
                    }
                    Item item = new Item
                    {
                        BytesRequired = num2,
                        Path = new UncPath(tbDir.Text, tbUser.Text, hdcad.hdcb(tbPass.Text))
                    };
                    item.BytesAvailable = GetAvailableSpace(item.Path);
                    lock (items)
                    {
                        items.Add(item);
                    }
                }
                else
                {
                    // Destinations are grouped by lower-cased directory, so "\\srv\a" and
                    // "\\SRV\A" share one row. Free space is queried once per group, and the row
                    // keeps the largest requirement in the group.
                    Dictionary<string, Item> dictionary = new Dictionary<string, Item>();
                    for (int j = 0; j < task.Count; j++)
                    {
                        HdStoreConfig hdStoreConfig2 = task.Destinations[j];
                        dictionary.TryGetValue(hdStoreConfig2.Storage.UncPath.Dir.ToLowerInvariant(), out Item item2);
                        if (item2 == null)
                        {
                            item2 = new Item
                            {
                                Path = task.Destinations[j].Storage.UncPath
                            };
                            item2.BytesAvailable = GetAvailableSpace(item2.Path);
                        }
                        item2.BytesRequired = Math.Max(item2.BytesRequired, list[j]);
                        dictionary[item2.Path.Dir.ToLowerInvariant()] = item2;
                    }
                    lock (items)
                    {
                        foreach (KeyValuePair<string, Item> keyValuePair in dictionary)
                        {
                            items.Add(keyValuePair.Value);
                        }
                    }
                }
            }
            // Called whether or not any work was done, so the calculating flag is always cleared.
            CalculationDone();
        }

        /// <summary>
        /// Clears calculating before the disposal check so the flag cannot stay set. It then
        /// re-runs itself on the UI thread to refresh the grid and restore the cursor and refresh
        /// button.
        /// </summary>
        private void CalculationDone()
        {
            calculating = false;
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(CalculationDone));
                return;
            }
            viewSpace.RefreshData();
            Cursor = Cursors.Default;
            btnRefresh.Enabled = true;
        }
        
        /// <summary>
        /// If a run is in progress, the request is postponed by turning on refreshTimer rather than
        /// queuing a second run. Otherwise the grid is emptied first and refilled only when the
        /// working copy is enabled and, in custom-directory mode, a directory is given.
        /// </summary>
        private void RefreshSpace(object a, EventArgs b)
        {
            if (loading)
                return;            

            if (calculating)
            {
                refreshTimer.Enabled = true;
                return;
            }                

            ClearSpace(a, b);

            if (!cbWorkingCopy.Checked)
                return;

            if (cbWorkingDir.Checked && String.IsNullOrEmpty(tbDir.Text))
                return;

            if (!btnRefresh.Enabled)
                return;

            btnRefresh.Enabled = false;
            // The wait cursor is shown only for a refresh the user asked for with the button, not
            // for automatic ones.
            if (a == btnRefresh)
                Cursor = Cursors.WaitCursor;

            calculating = true;
            System.Threading.ThreadPool.QueueUserWorkItem(CalculateSpace);

        }

        

        #region hdcfm Members

        public Control hdcdjb
        {
            get { return this; }
        }

        public string hdcdjc
        {
            get { return Properties.Resources.hdstatbva; }
        }

        /// <summary>
        /// Copies the control states into task.Options, raises hdca, then returns true only when
        /// the user answers Yes to the confirmation box.
        /// </summary>
        public bool hdcdio()
        {
            if (task != null && task.Options != null)
            {
                BackupRestoreOptions backupRestoreOptions = task.Options;
                backupRestoreOptions.SkipErrors = cbSkip.Checked;
                backupRestoreOptions.VerifyInput = cbVerify.Checked;
                backupRestoreOptions.WorkingCopy = cbWorkingCopy.Checked;
                backupRestoreOptions.UseWorkingCopyPath = cbWorkingDir.Checked;
                backupRestoreOptions.WorkingCopyPath = new UncPath(tbDir.Text, tbUser.Text, tbPass.Text);
            }

            if (hdca != null)
                hdca();

            return MessageBox.Show(this, Properties.Resources.hdstatblu, Properties.Resources.hdstatblt, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes;
        }

        public void hdcdip()
        {
        }


        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Designer generated code

        /// <summary>
        /// Designer layout. btnRefresh.Click goes to RefreshSpace, and user and password edits go
        /// to ClearSpace. refreshTimer has a 500 ms interval, and cbWorkingCopy starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(hdstats));
            this.gbWorkingCopy = new System.Windows.Forms.GroupBox();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.gridSpace = new DevExpress.XtraGrid.GridControl();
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
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            this.gbWorkingCopy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSpace)).BeginInit();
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
            this.gbWorkingCopy.Controls.Add(this.btnRefresh);
            this.gbWorkingCopy.Controls.Add(this.gridSpace);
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
            // btnRefresh
            // 
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.Image = global::qualelia.HD.Status.Properties.Resources.hdstatbqe;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.RefreshSpace);
            // 
            // gridSpace
            // 
            resources.ApplyResources(this.gridSpace, "gridSpace");
            this.gridSpace.MainView = this.viewSpace;
            this.gridSpace.Name = "gridSpace";
            this.gridSpace.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.textEdit});
            this.gridSpace.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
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
            this.viewSpace.GridControl = this.gridSpace;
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
            this.viewSpace.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.viewSpace_CustomDrawCell);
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
            this.pbInfoCustomWorkingCopy.Image = global::qualelia.HD.Status.Properties.Resources.hdstatbpt;
            resources.ApplyResources(this.pbInfoCustomWorkingCopy, "pbInfoCustomWorkingCopy");
            this.pbInfoCustomWorkingCopy.Name = "pbInfoCustomWorkingCopy";
            this.pbInfoCustomWorkingCopy.TabStop = false;
            this.toolTip.SetToolTip(this.pbInfoCustomWorkingCopy, resources.GetString("pbInfoCustomWorkingCopy.ToolTip"));
            this.pbInfoCustomWorkingCopy.Click += new System.EventHandler(this.pbInfo_Click);
            // 
            // pbInfoWorkingCopy
            // 
            this.pbInfoWorkingCopy.Image = global::qualelia.HD.Status.Properties.Resources.hdstatbpt;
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
            this.tbPass.UseSystemPasswordChar = true;
            this.tbPass.TextChanged += new System.EventHandler(this.ClearSpace);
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
            this.pbInfoSkip.Image = global::qualelia.HD.Status.Properties.Resources.hdstatbpt;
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
            this.pbInfoVerify.Image = global::qualelia.HD.Status.Properties.Resources.hdstatbpt;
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
            // refreshTimer
            // 
            this.refreshTimer.Interval = 500;
            this.refreshTimer.Tick += new System.EventHandler(this.refreshTimer_Tick);
            // 
            // hdstats
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbWorkingCopy);
            this.Controls.Add(this.gbInput);
            this.Name = "ControlRestoreOptions";
            this.gbWorkingCopy.ResumeLayout(false);
            this.gbWorkingCopy.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSpace)).EndInit();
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

        #endregion
    }
}
