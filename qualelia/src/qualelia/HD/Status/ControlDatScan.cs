/*
 * Lists the .dat files found in a chosen local or UNC folder, reads each file's time range, and
 * lets the user tick files for import into a Time-type store chosen from a combo box. A refresh
 * click clears the list and queues browseProc, which waits for earlier worker threads to end and
 * then starts a scanner thread and a reader thread. The scanner enumerates files in batches and
 * appends them on the UI thread through ShowCollectedDatFiles, pushing each new list index onto
 * m_scanQueue. The reader dequeues those indices and fills in each item's Range. Both share
 * m_itemList and the queue under a lock on the queue, and stop when m_fStopScan is set. hdcfp
 * checks the ticked files against the store's retention days and saves the folder history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using qualelia.HD.Client.Files;
using qualelia.HD.Common;
using qualelia.HD.Status.Properties;
using qualelia.Logging;
using qualelia.User.Forms.Controls;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using qualelia.HD.Client.File_Dialogs;

namespace qualelia.HD.Status
{
    internal partial class ControlDatScan : UserControl, hdcfdd, hdcfcm
    {
        /// <summary>
        /// Icon drawn before every path in the Path column by colUnknownTime_CustomDrawCell; being
        /// static, one image serves all instances.
        /// </summary>
        private static readonly Image imgFile = qualelia.Icons.Gui.All.Images.FileDat(16);

        private readonly int m_iPort;
        private readonly string m_strServerName;
        /// <summary>
        /// Set only at the end of LoadSettings; btnRefreshClick ignores clicks until then.
        /// </summary>
        private bool m_bIsLoaded;

        /// <summary>
        /// Rows appended since the last grid refresh in ShowCollectedDatFiles; reset to zero once
        /// it passes a tenth of the list size.
        /// </summary>
        private int m_iRowsAdded;
        /// <summary>
        /// The grid's data source. The reader looks items up by the indices queued in m_scanQueue,
        /// so positions matter; entries are appended in ShowCollectedDatFiles, removed in
        /// RemoveItemAtIndices and cleared in settingsChanged.
        /// </summary>
        private readonly List<DatItem> m_itemList;
        /// <summary>
        /// Store seen at the last cbStoresSelChanged, compared with the new selection to detect a
        /// change of store type.
        /// </summary>
        private HdStoreConfig m_CurrStore;

        /// <summary>
        /// Cancel flag polled by both worker threads and by ShowCollectedDatFiles; set by
        /// settingsChanged and hdcfq, cleared by browseProc before new threads start.
        /// </summary>
        private bool m_fStopScan;
        /// <summary>
        /// Stops btnRefreshClick from queuing a second browseProc; browseProc clears it once both
        /// threads are started.
        /// </summary>
        private bool m_bScanning;

        private Thread m_thScanning;
        private Thread m_thReading;
        /// <summary>
        /// Indices into m_itemList waiting for the reader thread; the same object is the lock for
        /// changes to m_itemList.
        /// </summary>
        private readonly Queue<int> m_scanQueue;

        /// <summary>
        /// Merge of every range read so far, reset to Invalid when a scan starts; ScanRangeRefresh
        /// copies it into the date pickers while range filtering is off.
        /// </summary>
        private TimeRangeUtc m_scanRange;
        /// <summary>
        /// One-second timer that refreshes the grid and then stops itself in ScanTimeRefresh, so a
        /// burst of filter changes or new ranges collapses into one refresh per second.
        /// </summary>
        private System.Timers.Timer m_tmScanned;

        /// <summary>
        /// True while ScanRangeRefresh writes the pickers, so their ValueChanged handler
        /// SetFilterChanged returns without refreshing.
        /// </summary>
        private bool m_bUpdatingRange;

        /// <summary>
        /// Password editors that take the place of tbFilePass and tbPass; m_pwStore feeds Folder,
        /// m_pwDir feeds WinPassword.
        /// </summary>
        private readonly PasswordEdit m_pwDir,
                                      m_pwStore;

        /// <summary>
        /// Shared through this() by the public constructor; InitializeComponent must run first
        /// because ReplaceControl needs the designer text boxes.
        /// </summary>
        private ControlDatScan()
        {
            m_bIsLoaded = false;
            
            InitializeComponent();
            InitializeOwnComponents();

            // replace the text boxes by password editors
            m_pwDir = PasswordEdit.ReplaceControl(tbFilePass);
            m_pwStore = PasswordEdit.ReplaceControl(tbPass);
            // Editing this password counts as a settings change and clears the list. It starts
            // disabled; cbDirTextChanged enables it only for paths beginning with two backslashes.
            m_pwStore.PasswordChanged += settingsChanged;
            m_pwStore.Enabled = false;

            // Grid date cells display and edit with the current culture's "G" pattern (short date
            // plus long time).
            dateTimeEdit.DisplayFormat.FormatString = "G";
            dateTimeEdit.DisplayFormat.FormatType = FormatType.DateTime;
            dateTimeEdit.EditFormat.FormatType = FormatType.DateTime;
            dateTimeEdit.EditFormat.FormatString = "G";
            dateTimeEdit.Mask.EditMask = "G";
        }

        void InitializeOwnComponents()
        {
            imgWarning.Image = Icons.Gui.Standard.Images.Warning(16);
            btnRefresh.Image = Icons.Gui.Standard.Images.Refresh(16);
            btnBrowse.Image = Icons.Gui.All.Images.FolderOpen(16);
            btnTest.Image = Icons.Gui.All.Images.FolderOpenTest(16);
            lblRows.Image = Icons.Gui.All.Images.Table(16);
        }

        /// <summary>
        /// Keeps the server name and port that LoadSettings uses to reach the store service, shows
        /// the user name read-only and creates the list, queue and timers; LoadSettings must
        /// follow.
        /// </summary>
        public ControlDatScan(string strName, int iPort, string strUserName) : this()
        {
            // remember control name
            m_iPort = iPort;
            m_strServerName = strName;

            tbUsernameStore.Text = strUserName;

            cbStores.Properties.SmallImages = hdcfcp.hdcfa;
            cbStores.Properties.LargeImages = hdcfcp.hdcfa;

            // Picker format is the culture's short date plus long time, e.g. "M/d/yyyy h:mm:ss tt"
            // under en-US.
            var fmt = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat;
            var strDateTimeFinnish = fmt.ShortDatePattern
                                   + " "
                                   + fmt.LongTimePattern;

            dtStop.CustomFormat = strDateTimeFinnish;
            dtStart.CustomFormat = strDateTimeFinnish;

            m_itemList = new List<DatItem>();
            // The grid binds to the very list the workers fill, so new rows appear once
            // RefreshData is called.
            gridScan.DataSource = m_itemList;

            m_CurrStore = null;
            m_fStopScan = false;
            m_bScanning = false;

            m_thScanning = null;
            m_thReading = null;
            m_scanQueue = new Queue<int>();

            m_scanRange = TimeRangeUtc.Invalid;
            var now = DateTime.Now;
            // Default filter window: the last seven days up to now.
            dtStart.Value = now - TimeSpan.FromDays(7);
            dtStop.Value = now;

            lblScan.Text = Resources.hdstatjs;
            lblRead.Text = Resources.hdstativ;
            
            // Runs for the control's whole life, cycling the dots on the progress labels every 250
            // ms whether or not they are visible.
            tmLabel.Start();

            // Elapsed fires on a pool thread, which is why ScanTimeRefresh invokes onto the grid.
            m_tmScanned = new System.Timers.Timer(1000);
            m_tmScanned.Elapsed += ScanTimeRefresh;
        }


        /// <summary>
        /// Fills the folder history and the store list; hdcfe is reset first so the host sees
        /// nothing is ready yet.
        /// </summary>
        public void LoadSettings()
        {
            SetScannedFlag(false);

            try
            {
                var helper = new RegistryHelper("Software\\qualelia\\qualeliaHD\\Status\\", false, false);
                string content = helper.ReadString(string.Empty, "DatScanMRU", string.Empty);
                // History is one '|'-separated string; empty pieces, such as the one after the
                // trailing '|' written by hdcfp, are skipped. A read failure leaves the combo
                // empty.
                var lines = content.Split('|');
                foreach (string line in lines)
                {
                    if(!string.IsNullOrEmpty(line))
                        cbDir.Items.Add(line);
                }
            }
            catch
            { }

            using (var ci = new HdStoreClient(m_strServerName, m_iPort, false, null, null))   // get all settings .. stores
            {
                HdStoreConfig[] hdcs = ci.GetStoreConfigs();     // read store configs
                if (hdcs != null)
                {
                    // Only enabled Time stores are offered. The filtered array goes into
                    // cbStores.Tag so FileStore can map SelectedIndex back to a config; combo
                    // items are added in the same order as the array.
                    hdcs = Array.FindAll(hdcs,
                                         c => (c.Type == HdStoreType.Time) && c.Enabled);
                    cbStores.Tag = hdcs;   // store qualeliaHD stores - restore the image index

                    // fill store combobox
                    cbStores.Properties.Items.Clear();
                    foreach (HdStoreConfig cfg in hdcs)
                        cbStores.Properties.Items.Add(
                            new ImageComboBoxItem(cfg.Name,
                                                  hdcfcp.hdcff(cfg.Type, false, cfg.Enabled)));
                    // A single store is preselected, which fires cbStoresSelChanged.
                    if (hdcs.Length == 1)
                        cbStores.SelectedIndex = 0;
                }
            }

            m_bIsLoaded = true;
        }

        protected override void Dispose(bool disposing)
        {
            // m_tmScanned is not in components, so it is stopped and disposed here whatever the
            // value of disposing.
            m_tmScanned?.Stop();
            m_tmScanned?.Dispose();
            m_tmScanned = null;

            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a new list of ticked items on each call. Rows hidden by the filter are unticked
        /// in viewScan_CustomRowFilter, so they drop out of it.
        /// </summary>
        public List<DatItem> SelectedItems
        {
            get
            {
                var selected = new List<DatItem>();
                foreach (DatItem item in m_itemList)
                {
                    if (item.IsChecked)
                        selected.Add(item);
                }
                return selected;
            }
        }

        public HdStoreConfig FileStore
        {
            get
            {
                // Index into the array stored in Tag by LoadSettings; null when nothing is
                // selected.
                if (cbStores.SelectedIndex >= 0)
                    return (cbStores.Tag as HdStoreConfig[])[cbStores.SelectedIndex];

                return null;
            }
        }

        public UncPath Folder
        {
            // Built fresh from the controls on each call; the worker threads read it through
            // Invoke because it touches controls.
            get { return new UncPath(cbDir.Text, tbUser.Text, hdcbu.hdcd(m_pwStore.Password)); }
        }

        public TimeRangeUtc TimeRange
        {
            get
            {
                // With range filtering off this is Infinite, so every valid range intersects it.
                return cbScanRange.Checked ?
                       new TimeRangeUtc(dtStart.Value.Ticks, dtStop.Value.Ticks, false) :
                       TimeRangeUtc.Infinite;
            }
        }

        public string WinPassword
        {
            // Trimmed, and empty rather than null when no password is set.
            get { return m_pwDir.Password?.Trim() ?? string.Empty; }
        }

        public event Action<bool> ScanningStarted;

        /// <summary>
        /// hdcfe and ScanningStarted always change together. Callers pass true only when a store is
        /// selected and at least one file is ticked.
        /// </summary>
        private void SetScannedFlag(bool bValue)
        {
            hdcfe = bValue;
            ScanningStarted?.Invoke(bValue);
        }

        // preset the popup date from the grid
        private void cbDatePopup(object sender, EventArgs e)
        {
            var editor = sender as DateEdit;
            if (editor != null)
            {
                // Only an empty editor is preset: it takes the date part of the focused column's
                // value in the top visible row, or today when that cell holds no DateTime.
                if (editor.EditValue == null)
                {
                    int viewRowHandle = viewScan.GetVisibleRowHandle(viewScan.TopRowIndex);
                    object value = viewScan.GetRowCellValue(viewRowHandle, viewScan.FocusedColumn);
                    
                    if (value is DateTime)
                    {
                        var dt = (DateTime)value;
                        editor.EditValue = dt.Date;
                    }
                    else
                        editor.EditValue = DateTime.Today;
                }
            }
        }

        // commit the edited value
        private void cbButtonClick(object sender, EventArgs e)
        {
            // PostEditor writes the editor value into the row at once instead of waiting for the
            // cell to lose focus.
            viewScan.PostEditor();
        }

        private void CustomDisplayTime(object sender, CustomDisplayTextEventArgs e)
        {
            // Null values, and DateTime values whose UTC ticks are 0 or 1 such as
            // default(DateTime), display as empty; other values keep the constructor's "G" format.
            if (e.Value == null)
            {
                e.DisplayText = string.Empty;
            }
            else
            {
                object value = e.Value;
                if (value is DateTime)
                {
                    var dt = (DateTime) value;
                    if (dt.ToUniversalTime().Ticks <= 1)
                        e.DisplayText = string.Empty;
                }
            }
        }

        private void colUnknownTime_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Negative handles are not data rows and are left to default drawing.
            if (e.RowHandle < 0)
                return;

            // The row handle is a view position after sorting and filtering; m_itemList needs the
            // data source index.
            int idx = viewScan.GetDataSourceRowIndex(e.RowHandle);
            if(idx < 0)
                return;

            // Start or Stop ticks equal to those of TimeRangeUtc.Invalid mean the range is not
            // known and show "???".
            if (ReferenceEquals(e.Column, colStart))
            {
                long start = m_itemList[idx].Range.StartTicks;
                if (start == TimeRangeUtc.Invalid.StartTicks)
                    e.DisplayText = "???";
            }
            else if (ReferenceEquals(e.Column, colStop))
            {
                long stop = m_itemList[idx].Range.StopTicks;
                if (stop == TimeRangeUtc.Invalid.StopTicks)
                    e.DisplayText = "???";
            }
            else if (ReferenceEquals(e.Column, colPath))
            {
                // draw standard path name + icon

                var sf = new StringFormat(StringFormatFlags.NoWrap);
                sf.Trimming = StringTrimming.EllipsisCharacter;
                sf.LineAlignment = StringAlignment.Center;
                sf.Alignment = StringAlignment.Near;

                // Handled suppresses default drawing, so background, icon and text all come from
                // this branch.
                e.Handled = true;
                e.Appearance.DrawBackground(e.Cache, e.Bounds);

                // Layout: 2 px margin, icon centred vertically, 2 px gap, then the text trimmed
                // with an ellipsis. A 20 px cell with a 16 px icon draws it at Y + (20 − 16) / 2 =
                // Y + 2.
                var rect = e.Bounds;
                rect.X += 2;
                rect.Width -= 2;
                e.Graphics.DrawImage(imgFile, rect.X, rect.Y + (rect.Height - imgFile.Height) / 2, imgFile.Width, imgFile.Height);

                rect.X += imgFile.Width + 2;
                rect.Width -= imgFile.Width + 2;
                e.Appearance.DrawString(e.Cache, e.DisplayText, rect, sf);
            }
        }
        
        private void CustomDrawEmptyForeground(object sender, CustomDrawEventArgs e)
        {
            // With no rows, the resource text is drawn centred in the grey text colour.
            e.Handled = true;

            var sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            using (Brush br = new SolidBrush(SystemColors.GrayText))
                e.Graphics.DrawString(Resources.hdstatjt, e.Appearance.Font, br, e.Bounds, sf);
        }

        // determine rows matching the time range criterion
        private void viewScan_CustomRowFilter(object sender, RowFilterEventArgs e)
        {
            // Items without a valid range stay visible; others show only when they intersect
            // TimeRange. The &= keeps any earlier hide decision, and a hidden row loses its tick
            // so SelectedItems leaves out files the user can no longer see.
            if (e.ListSourceRow < 0 ||
                e.ListSourceRow >= m_itemList.Count)
                return;

            DatItem di = m_itemList[e.ListSourceRow];
            e.Visible &= !di.Range.IsValid() || 
                         TimeRange.Intersects(di.Range);
            e.Handled = true;
            if (!e.Visible)
            {
                di.IsChecked = false;
            }
        }

        private void cbDirTextChanged(object sender, EventArgs e)
        {
            // Credentials are enabled only for UNC paths: "\\host\share" enables them, "C:\data"
            // disables them. Any edit then clears the list through settingsChanged.
            bool network = cbDir.Enabled && cbDir.Text.StartsWith(@"\\");
            tbUser.Enabled = network;
            m_pwStore.Enabled = network;

            settingsChanged(sender, e);
        }

        private void btnSearchClick(object sender, EventArgs e)
        {
            using (var dlg = new hdcfas())
            {
                // Setting cbDir.Text fires cbDirTextChanged, which updates the credential fields
                // and clears the list.
                if (dlg.hdcfb(this) == DialogResult.OK)
                    cbDir.Text = hdstatcb.hdstatm(dlg.hdcfr, false);
            }
        }

        // remember last chosen store config 
        private void cbStoresSelChanged(object sender, EventArgs e)
        {
            // The first real selection always counts as a change because m_CurrStore starts null;
            // later ones clear the list only when the store type differs.
            HdStoreConfig selStore = FileStore;
            if (selStore == null)
                return;

            if ((m_CurrStore == null) || (m_CurrStore.Type != selStore.Type))
                settingsChanged(this, EventArgs.Empty);

            m_CurrStore = FileStore;
        }

        /// <summary>
        /// Runs on a pool thread queued by btnTestClick. Folder is read on the UI thread. If
        /// impersonation fails, fAccessible stays false and the text returned through path becomes
        /// the error message; success requires the directory to exist.
        /// </summary>
        private void testDirectory(object state)
        {
            var p = new UncPath(string.Empty);
            bool fAccessible = false;
            string path = "";
            
            this.Invoke(new Action(() => p = Folder));
            
            if (DissociatedProcessManager.PerformWithImpersonation(p, out path)) // Networkconnection is activated
            {
                try
                {
                    var di = new DirectoryInfo(p.Dir);
                    if(di.Exists)
                        fAccessible = true;
                    else
                        path = Resources.hdstatio;
                }
                catch(Exception err)
                {
                    path = err.Message;
                }
                
                // Reached only after a successful PerformWithImpersonation, including when
                // DirectoryInfo threw.
                DissociatedProcessManager.EndImpersonation(p);
            }

            try
            {
                // Back on the UI thread: re-enables the button disabled in btnTestClick, restores
                // the cursor and reports the result. A failing Invoke is swallowed.
                this.Invoke(new Action(() => {
                        btnTest.Enabled = true;
                        Cursor = Cursors.Default;
                        MessageBox.Show(this,
                                        fAccessible ? Resources.hdstatnc : path,
                                        Resources.hdstatnb,
                                        MessageBoxButtons.OK,
                                        fAccessible ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                    }));
            }
            catch
            { }
        }

        // test button on dir
        private void btnTestClick(object sender, EventArgs e)
        {
            // The button stays disabled until testDirectory reports, so tests cannot overlap.
            btnTest.Enabled = false;
            Cursor = Cursors.WaitCursor;

            ThreadPool.QueueUserWorkItem(testDirectory);
        }

        private void cbScanRangeCheckedChanged(object sender, EventArgs e)
        {
            // The pickers are editable only while range filtering is on; the filter is then
            // reapplied.
            dtStart.Enabled = cbScanRange.Checked;
            dtStop.Enabled =  cbScanRange.Checked;
            SetFilterChanged(sender, e);
        }

        // selecting or deselecting rows by the click on the check column
        private void viewCheckCellValueChanged(object sender, EventArgs e)
        {
            // Only a plain click (no Shift or Ctrl) on the Import column of a data row toggles
            // ticks.
            System.Drawing.Point pt = gridScan.PointToClient(Cursor.Position);
            GridHitInfo hi = viewScan.CalcHitInfo(pt);
            if (!hi.InRow || !ReferenceEquals(hi.Column, colImport) ||
                ((Control.ModifierKeys & (Keys.Shift | Keys.Control)) != 0))
                return;

            var datItem = viewScan.GetRow(hi.RowHandle) as DatItem;
            if (datItem != null)
            {
                // The new value is the inverse of the clicked row and goes to every selected row:
                // clicking an unticked row while three rows are selected ticks all three.
                bool check = !datItem.IsChecked;
                int[] selRows = viewScan.GetSelectedRows();
                foreach (int iRow in selRows)
                {
                    datItem = viewScan.GetRow(iRow) as DatItem;
                    if (datItem != null)
                    {
                        datItem.IsChecked = check;
                        viewScan.RefreshRow(iRow);
                    }
                }
            }
            // Recomputed after every click, including clicks that changed nothing.
            SetScannedFlag(cbStores.SelectedIndex >= 0 && SelectedItems.Count > 0); // able to proceed
        }

        // update labels: ellipsis varying count
        private void ShowLabelProgress(object sender, EventArgs e)
        {
            string strScan = Resources.hdstatjs;
            string strRead = Resources.hdstativ;

            // Current dots are label length minus base length; adding one modulo 4 cycles
            // 0→1→2→3→0. A base of 8 characters and a 10-character label give (10 − 8 + 1) % 4 = 3
            // dots next. Both labels follow lblScan's count.
            for (int i = (lblScan.Text.Length - strScan.Length + 1) % 4; i > 0; i--)
            { // add dots 1..3
                strScan += ".";
                strRead += ".";
            }

            lblScan.Text = strScan;
            lblRead.Text = strRead;
        }

        // hide or show labels and set position
        private void ResizeLabel(object sender, EventArgs e)
        {
            // lblRead sits 6 px to the right of lblScan when both show, or takes lblScan's place
            // when it is alone.
            if(lblScan.Visible && lblRead.Visible)
                lblRead.Left = lblScan.Right + 6;
            else if (lblRead.Visible)
                lblRead.Left = lblScan.Left;
        }

        // read thread waiting on the scan queue
        private bool isScanning()
        {
            // ShowCollectedDatFiles(null) hides lblScan when the scanner ends, so the reader keeps
            // polling while this label is visible.
            return lblScan.Visible;
        }

        // scanning and reading up
        // dat files from the server into the data list
        private void ShowCollectedDatFiles(DatItem[] arr)
        {
            // Called from the scanner thread; it reposts itself with BeginInvoke, so the scanner
            // does not wait for the UI.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<DatItem[]>(ShowCollectedDatFiles), new object[] {arr});
                return;
            }

            // A null array marks the end of the scan: final refresh, scan label hidden, refresh
            // button back when a store is set, and hdcfe recomputed.
            if (arr == null)
            {
                // end of collection
                try
                {
                    viewScan.RefreshData();
                    lblScan.Visible = false;

                    btnRefresh.Enabled = (FileStore != null);
                    SetScannedFlag(cbStores.SelectedIndex >= 0 && SelectedItems.Count > 0); // able to proceed
                }
                catch
                { }

                return;
            }

            // Batches that arrive after cancellation are dropped.
            if(m_fStopScan)
                return;

            // Each item is appended and its index queued under the same lock, so an index is only
            // queued once its item is in the list.
            lock (m_scanQueue)
            {
                foreach (DatItem i in arr)
                {
                    m_itemList.Add(i);
                    m_scanQueue.Enqueue(m_itemList.Count - 1);
                }
                m_iRowsAdded += arr.Length;

                // Refreshes are throttled to about each 10% of growth: with 1000 items, another
                // refresh needs more than 100 new rows; the first batch of 101 rows refreshes at
                // once.
                if (m_iRowsAdded > (m_itemList.Count / 10))
                {
                    // calculate every 10% change in item count to save performance
                    m_iRowsAdded = 0;
                    viewScan.RefreshData();
                }

                lblRows.Text = (m_itemList.Count).ToString();
            }
        }

        // the scanning procedure
        private void ScanProc(object state)
        {
            // Runs on the DatScanner thread. Folder and the subfolder option are read through
            // Invoke; files are then enumerated lazily and sent to the UI in batches.
            var itemsThisShot = new List<DatItem>();
            UncPath impPath = new UncPath(string.Empty);
            SearchOption scanMode = SearchOption.TopDirectoryOnly;

            this.Invoke(new Action(() =>
            {   // to get control subitems
                impPath = Folder;
                scanMode = cbSubDirs.Checked ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            }));

            // Cleared for each scan so the merged range reflects only this folder.
            m_scanRange = TimeRangeUtc.Invalid;
            string path;
            if (DissociatedProcessManager.PerformWithImpersonation(impPath, out path))// Networkconnection is activated
            { //// here we go - Search the directory for items
                try
                {
                    var dirInfo = new DirectoryInfo(impPath.Dir);
                    foreach (FileInfo fi in dirInfo.EnumerateFiles("*.dat", scanMode))
                    {
                        try
                        {
                            var item = new DatItem(fi, null, TimeRangeUtc.Invalid, null);
                            itemsThisShot.Add(item);
                            // A batch is sent when it reaches 101 files. ToArray copies it because
                            // ShowCollectedDatFiles runs later through BeginInvoke while this list
                            // is cleared and reused.
                            if (itemsThisShot.Count > 100)
                            {
                                ShowCollectedDatFiles(itemsThisShot.ToArray());
                                itemsThisShot.Clear();
                            }
                        }
                        catch
                        {
                            // doesn't matter what, we will just continue with other files
                        }

                        // Cancellation is checked after every file, so a large folder stops
                        // promptly.
                        if (m_fStopScan)
                            break;
                    }

                    if (itemsThisShot.Count > 0)
                    {
                        ShowCollectedDatFiles(itemsThisShot.ToArray());
                        itemsThisShot.Clear();
                    }
                }
                catch (Exception err)
                {
                    // An enumeration error ends the scan early; the error is logged and what was
                    // collected stays.
                    qualeliaLogger.Log(err);
                }

                DissociatedProcessManager.EndImpersonation(impPath); 
            }

            try
            {
                // Sent even when impersonation failed, so the UI always leaves the scanning state
                // and the reader can stop.
                ShowCollectedDatFiles(null); // mark end of scanning
            }
            catch
            { }

            // browseProc polls this field to learn that the thread has ended.
            m_thScanning = null;
            System.Diagnostics.Trace.WriteLine("ScanProc finished");
        }

        private void ScanTimeRefresh(object sender, EventArgs e)
        {
            // Runs on a pool thread: refreshes the grid synchronously on the UI thread, then stops
            // the timer so the next change can start it again.
            gridScan.Invoke(new Action(RefreshGrid));
            m_tmScanned?.Stop();
        }

        private void SetFilterChanged(object sender, EventArgs e)
        {
            // Changes made by ScanRangeRefresh are ignored, so moving the pickers there does not
            // trigger a refresh.
            if (m_bUpdatingRange)
                return;

            // The reader thread calls this too, so it marshals to the UI thread with a synchronous
            // Invoke.
            if (InvokeRequired)
            {
                Invoke(new EventHandler(SetFilterChanged), new object[] {sender, e});
                return;
            }

            // With filtering on, the refresh is deferred through m_tmScanned so rapid changes cost
            // one refresh per second; with it off, the grid refreshes at once.
            if (cbScanRange.Checked)
            {
                // redetermine rows matching the time range criterion, refresh grid if required
                if (m_tmScanned?.Enabled == false)
                    m_tmScanned?.Start();
            }
            else
                viewScan.RefreshData();
        }

        /// <summary>
        /// tmTimeChecker tick. With filtering off, the pickers show the merged range of all files
        /// read so far, letting the user see the full span before turning filtering on; the timer
        /// then stops itself.
        /// </summary>
        private void ScanRangeRefresh(object sender, EventArgs e)
        {
            // if time checker deselected
            if (!cbScanRange.Checked)
            {
                m_bUpdatingRange = true;
                // Each value is clamped into the picker's MinDate..MaxDate, because setting an
                // out-of-range Value would throw.
                dtStart.Value = new DateTime(
                    Math.Min(dtStart.MaxDate.Ticks, Math.Max(dtStart.MinDate.Ticks, m_scanRange.StartTimeLocal.Ticks)),
                    DateTimeKind.Local);
                dtStop.Value = new DateTime(
                    Math.Min(dtStop.MaxDate.Ticks, Math.Max(dtStop.MinDate.Ticks, m_scanRange.StopTimeLocal.Ticks)),
                    DateTimeKind.Local);
                m_bUpdatingRange = false;
            }

            tmTimeChecker.Stop();
        }

        private void ExpandScanRange(TimeRangeUtc range)
        {
            // Called by the reader for each item; the merge grows m_scanRange, and the picker
            // update is left to tmTimeChecker.
            m_scanRange = TimeRangeUtc.Merge(m_scanRange, range);
            if (tmTimeChecker.Enabled)
                return;

            // The Windows Forms timer is started on the UI thread, through Invoke when called from
            // the reader.
            if (InvokeRequired)
            {
                Invoke(new Action(StartTimeChecker));
                return;
            }

            tmTimeChecker.Start();
        }

        private void RemoveItemAtIndices(List<DatItem> itemsThisShot)
        {
            // Receives the items whose range came back Invalid; removal is by reference, not by
            // index.
            if (itemsThisShot.Count == 0)
                return;

            lock (m_scanQueue)
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action<List<DatItem>>(RemoveItemAtIndices), new object[] {itemsThisShot});
                    return;
                }
                foreach (DatItem item in itemsThisShot)
                    m_itemList.Remove(item);

                viewScan.RefreshData();
            }
        }

        // Additional reading thread - reading chosen dat files from the
        // server, fetching the start and end dates
        private void ReadProc(object state)
        {
            // Runs on the DatReader thread at below-normal priority. Polls every 5 ms while not
            // cancelled and either the queue holds indices or the scanner is still running.
            int index;
            UncPath impPath = null;
            string path;
            var itemsThisShot = new List<DatItem>();
            this.Invoke(new Action(() =>
            {   // to get control subitems
                impPath = Folder;
            }));

            if (DissociatedProcessManager.PerformWithImpersonation(impPath, out path))// Networkconnection is activated
            {
                try
                {
                    var om = new HdObjectModelClient(DissociatedProcessManager.OmType);
                    try
                    {
                        while (!m_fStopScan && ((m_scanQueue.Count > 0) || (isScanning())))
                        { // wait until new data is available or the scanner is finished
                            Thread.Sleep(5);
                            if (m_scanQueue.Count <= 0)
                                continue;

                            while (m_scanQueue.Count > 0)
                            {
                                // take an item index over to work
                                DatItem item;
                                lock (m_scanQueue)
                                {
                                    index = m_scanQueue.Dequeue();
                                    item = m_itemList[index];
                                }

                                // The range set here drives the Start and Stop columns, the filter
                                // and the retention check in hdcfp.
                                item.Range = HdObjectModelClient.GetTimeRange(new UncPath(item.File.DirectoryName), item.File.Name);
                                if(item.Range == TimeRangeUtc.Invalid)
                                    itemsThisShot.Add(item);

                                // With filtering on, each read re-filters the grid; otherwise the
                                // merged range grows and a deferred refresh is scheduled.
                                if (cbScanRange.Checked)
                                {
                                    // if scan range check enabled: all rows for range criterion
                                    SetFilterChanged(this, EventArgs.Empty);
                                }
                                else
                                {
                                    // otherwise check range criterion and redetermine if necessary
                                    ExpandScanRange(item.Range);
                                    if (m_tmScanned?.Enabled == false)
                                        m_tmScanned?.Start();
                                }

                                if (m_fStopScan)
                                    break;
                            }
                        }

                        // Removal waits until the loop ends so the indices still in the queue keep
                        // pointing at the same items.
                        RemoveItemAtIndices(itemsThisShot);
                    }
                    finally
                    {
                        om?.Dispose();
                    }
                }
                catch (Exception err)
                {
                    qualeliaLogger.Log(err);
                }

                DissociatedProcessManager.EndImpersonation(impPath); 
            }

            try
            {
                // Hides lblRead on the UI thread; failure is ignored.
                BeginInvoke(new Action(EndReading));
            }
            catch
            { }
            
             // browseProc polls this field to learn that the thread has ended.
             m_thReading = null;
            System.Diagnostics.Trace.WriteLine("ReadProc finished");
        }

        // the user changed the settings - refill the store structures and browse again
        // this method does a soft restart of the scan/read process
        private void settingsChanged(object sender, EventArgs e)
        {
            // Soft stop: the workers see the flag and end on their own, while the list, queue and
            // row count are cleared under the queue lock. Fired by edits to the folder, subfolder
            // option, user, password and store type, and by refresh.
            m_fStopScan = true;
            SetScannedFlag(false);
            lblScan.Visible = false;
            lblRead.Visible = false;
            btnRefresh.Enabled = (FileStore != null);

            lock (m_scanQueue)
            {
                m_itemList.Clear();
                m_scanQueue.Clear();
                lblRows.Text = "0";
            }
            viewScan.RefreshData();
        }

        // restart the scan/read process
        private void browseProc(object state)
        {
            // wait for the work threads to cancel
            while ((m_thScanning != null) || (m_thReading != null)) 
                Thread.Sleep(50);

            m_fStopScan = false;

            // start the threads..
            Invoke(new Action(StartProgressIndication));
            m_thScanning = new Thread(ScanProc);
            m_thScanning.Name = "DatScanner";
            m_thScanning.Start();

            m_thReading = new Thread(ReadProc);
            m_thReading.Priority = ThreadPriority.BelowNormal;
            m_thReading.Name = "DatReader";
            m_thReading.Start();

            // Allows the next refresh click to queue another browse.
            m_bScanning = false;
        }

        // the user has clicked on the refresh button
        private void btnRefreshClick(object sender, EventArgs e)
        {
            // Ignored before LoadSettings completes. The list is always cleared, but a scan starts
            // only with a store selected; the button stays disabled until the scan's end marker
            // re-enables it.
            if (!m_bIsLoaded)
                return;

            settingsChanged(sender, e);

            if (FileStore == null)
                return;

            btnRefresh.Enabled = false;

            if (!m_bScanning)
            {
                m_bScanning = true;
                ThreadPool.QueueUserWorkItem(browseProc);
            }
        }

        private void RefreshGrid()
        {
            viewScan.RefreshData();
        }

        private void StartTimeChecker()
        {
            tmTimeChecker.Start();
        }

        private void StartProgressIndication()
        {
            lblScan.Visible = true;
            lblRead.Visible = true;
        }

        private void EndReading()
        {
            lblRead.Visible = false;
        }

        #region IControlCmd Members

        public Control hdcfb
        {
            // Returns the control itself.
            get { return this; }
        }

        string hdcfdd.hdcfd
        {
            get { return Resources.hdstatnk; }
        }

        /// <summary>
        /// Changed only through SetScannedFlag, which also raises ScanningStarted.
        /// </summary>
        public bool hdcfe { get; private set; }

        public event Action hdcfa;

        /// <summary>
        /// Returns true when the import may go ahead. Items without a valid range are not checked.
        /// </summary>
        public bool hdcfp()
        {
            bool retval = false;

            // save it
            HdStoreConfig store = FileStore;
            List<DatItem> itemsToImport = SelectedItems;
            if ((itemsToImport.Count > 0) && (store != null))
            {
                var toDelete = new List<DatItem>();
                var toCut = new List<DatItem>();
                foreach (DatItem item in itemsToImport)
                {
                    if (!item.Range.IsValid())
                        continue;

                    // Cutoff is now minus the store's retention days. With 30 days, a file
                    // spanning 40 to 35 days ago ends before the cutoff and goes to toDelete; one
                    // spanning 40 to 20 days ago only starts before it and goes to toCut.
                    long dtMustBeOlderThanTicks = DateTime.UtcNow.Ticks - TimeSpan.FromDays(store.Storage.TimeInDays).Ticks;
                    if (item.Range.StopTicks < dtMustBeOlderThanTicks)
                        toDelete.Add(item);
                    else if (item.Range.StartTicks < dtMustBeOlderThanTicks)
                        toCut.Add(item);
                }

                // If any file is outdated, FormDataOutdated decides; OK lets the import proceed.
                // Nothing ticked or no store yields false.
                if ((toDelete.Count > 0) || (toCut.Count > 0))
                {   // storage is full
                    var form = new FormDataOutdated(toDelete, toCut);
                    if (form.ShowDialog(this) == DialogResult.OK)
                        retval = true;
                }
                else
                    retval = true;
            }

            if (retval)
            {
                // command will be executed
                hdcfa?.Invoke();

                // remember last locations
                try
                {
                    // History: the current folder first, then up to nine of the first combo items,
                    // skipping case-insensitive duplicates, each followed by '|'. Current "D:\a"
                    // with items "d:\A" and "E:\b" gives "D:\a|E:\b|". Write errors are ignored.
                    StringBuilder msg = new StringBuilder();
                    HashSet<string> locations = new HashSet<string>();

                    msg.Append(cbDir.Text + "|");
                    locations.Add(cbDir.Text.ToUpperInvariant());
                    for (int i = 0; (i < 9) && (i < cbDir.Items.Count); i++)
                    {
                        string line = (string)cbDir.Items[i];
                        if (!locations.Contains(line.ToUpperInvariant()))
                        {
                            msg.Append(line+ "|");
                            locations.Add(line.ToUpperInvariant());
                        }
                    }

                    var helper = new RegistryHelper("Software\\qualelia\\qualeliaHD\\Status\\", false, false);
                    helper.WriteString(string.Empty, "DatScanMRU", msg.ToString());
                }
                catch
                { }
            }
            return retval;
        }

        public void hdcfq()
        {
            // Only sets the cancel flag; workers stop at their next check, and the list keeps its
            // rows.
            m_fStopScan = true;  
        }

        public event EventHandler<hdcfcl> hdcfac;

        public string hdcfab
        {
            get { return "HdSv_Import_SourceTarget"; }
        }

        private void OnExportRequested()
        {
            // Raises hdcfac with hdcfab as its argument.
            hdcfac?.Invoke(this, new hdcfcl(hdcfab));
        }

        #endregion
    }
}
