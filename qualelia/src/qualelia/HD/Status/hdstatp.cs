/*
 * Provides a WinForms panel that finds .dat files in a local or UNC directory, reads each file's
 * time range, and lets the user tick files and pick a time-type store for import. The Refresh
 * button clears the grid and, from a pool thread, waits for earlier workers before starting a
 * scanner thread and a reader thread. The scanner hands batches to the UI thread, which appends
 * them to scannedDats and queues their indexes in readQueue; the reader drains that queue, fills
 * in each range and drops files whose range stays invalid. readQueue also serves as the lock for
 * the list, and stopThreads ends both workers. hdstatov must run before Refresh does anything, and
 * hdcdio confirms the import and saves the directory history.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Globalization;
using Wintellect.PowerCollections;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

using qualelia.HD.Client.Files;
using qualelia.HD.Common;

namespace qualelia.HD.Status
{
    internal class hdstatp : UserControl, hdcfm
    {
        #region Variables

        /// <summary>
        /// Filled from the constructor's processId argument and passed with server to hdstate and
        /// HdStoreId.
        /// </summary>
        int port;
        string server;

        /// <summary>
        /// Static, so every instance draws the same icon in the path column.
        /// </summary>
        private static System.Drawing.Image pathImage = Properties.Resources.hdstatbpc;

        /// <summary>
        /// btnRefresh_Click does nothing until hdstatov has finished and set this.
        /// </summary>
        bool loaded = false; // becomes true when load complete
        /// <summary>
        /// Rows appended since the grid was last refreshed; AddScannedDats compares it with a tenth
        /// of the list size to limit repaints.
        /// </summary>
        int addedSinceRefresh = 0; // nr additions

        /// <summary>
        /// Bound as the grid's data source in the constructor. Workers add, read and remove items,
        /// so every change must be followed by RefreshData for the grid to show it.
        /// </summary>
        private List<DatItem> scannedDats = null; // scanned dat files

        /// <summary>
        /// Store selected last time; only a change of store type clears the scan.
        /// </summary>
        HdStoreConfig lastStore = null;
        /// <summary>
        /// Polled by ScanProc and ReadProc after each file. ClearScan and hdcdip set it, and
        /// StartThreads clears it only after both earlier workers have ended.
        /// </summary>
        bool stopThreads = false; // true if scanner must stop
        /// <summary>
        /// Set by btnRefresh_Click and cleared by StartThreads, so repeated clicks queue only one
        /// start.
        /// </summary>
        bool startPending = false; // true if scan is busy

        // threads
        Thread scanThread = null;
        /// <summary>
        /// ScanProc and ReadProc set their own field to null when they end, which is what
        /// StartThreads waits for.
        /// </summary>
        Thread readThread = null;

        /// <summary>
        /// Indexes into scannedDats that the reader has not yet processed. The object is also the
        /// lock that AddScannedDats, RemoveDats, ClearScan and ReadProc take around list and queue
        /// changes.
        /// </summary>
        Queue<int> readQueue;

        /// <summary>
        /// Merged range of all files read so far. ScanProc resets it and UpdateScannedRange widens
        /// it; timerRange_Tick copies it into the pickers.
        /// </summary>
        TimeRangeUtc scannedRange;

        /// <summary>
        /// True while timerRange_Tick sets the pickers, so dtRange_ValueChanged ignores those
        /// changes.
        /// </summary>
        bool updatingRange;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Initializes the controls only, leaving the server, list, queue and thread fields unset.
        /// </summary>
        private hdstatp()
        {
            loaded = false;
            InitializeComponent();
        }

        /// <summary>
        /// processId becomes the port. The store text is shown read-only, and both image lists of
        /// the store combo use the same image collection.
        /// </summary>
        public hdstatp(string name, int processId, string store)
        {
            port = processId;
            server = name;
            loaded = false;
            InitializeComponent();

            tbUsernameStore.Text = store;
            cbStores.Properties.SmallImages = hdcat.hdcie;
            cbStores.Properties.LargeImages = hdcat.hdcie;

            // Pickers show the culture's short date followed by its long time.
            string format = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
            dtStart.CustomFormat = format;
            dtStop.CustomFormat = format;

            // The grid keeps this same list instance, so later Add, Remove and Clear calls reach
            // it without rebinding.
            scannedDats = new List<DatItem>();
            gridScan.DataSource = scannedDats;

            lastStore = null;
            stopThreads = false;
            startPending = false;
            scanThread = null;
            readThread = null;
            readQueue = new Queue<int>();
            // Invalid until the reader merges a first range into it.
            scannedRange = TimeRangeUtc.Invalid;

            // Default filter window is the last seven days, ending now.
            DateTime now = DateTime.Now;
            dtStart.Value = now - TimeSpan.FromDays(7);
            dtStop.Value = now;

            lblScan.Text = Properties.Resources.hdstatbsq;
            lblRead.Text = Properties.Resources.hdstatbsd;
            // The dots timer runs for the control's whole life and only changes label text,
            // whether or not the labels are shown.
            timerDots.Start(); // dots
        }

        #endregion Constructors

        #region Load

        /// <summary>
        /// Loads the directory history, queries the server for store configs and keeps only enabled
        /// time-type stores, then marks the control as loaded. Import stays disabled until files
        /// are ticked.
        /// </summary>
        public void hdstatov()
        {
            // initialize gui
            SetImportEnabled(false);

            // also remember the saved entries of the mru path combobox
            try
            {
                // History is stored as one '|'-separated string; empty pieces, such as the one
                // after the trailing '|' that hdcdio writes, are skipped. Any registry error
                // leaves the list empty.
                var regHelper = new RegistryHelper(@"Software\qualelia\qualeliaHD\Status\", false, false);
                string[] mru = regHelper.ReadString("", "DatScanMRU", "").Split('|');
                foreach (string s in mru)
                {
                    if (String.IsNullOrEmpty(s))
                        continue;
                    cbDir.Items.Add(s);
                }
            }
            catch { }

            // and get all relevant HD store configs
            using (var s = new hdstate(server, port, false, null, null))
            {
                // A null result leaves the store combo empty, so hdstatwo stays null and Refresh
                // does nothing.
                var stores = s.hdstateq();
                if (stores != null)
                {
                    // After filtering, Tag keeps the array in the same order as the combo items,
                    // so hdstatwo can index it with SelectedIndex.
                    stores = Array.FindAll(stores, a => a.Type == HdStoreType.Time && a.Enabled);
                    cbStores.Tag = stores;
                    cbStores.Properties.Items.Clear();
                    foreach (var store in stores)
                        cbStores.Properties.Items.Add(new ImageComboBoxItem(
                            store.Name, hdcat.hdclo(store.Type, false, store.Enabled)));
                    // if only one config found, select it
                    if (stores.Length == 1)
                        cbStores.SelectedIndex = 0;
                }
            }

            // and we're good to go
            loaded = true;
        }

        #endregion Load

        #region Properties

        /// <summary>
        /// Builds a new list on each read, holding the rows whose IsChecked is set, including rows
        /// the filter has hidden and unchecked.
        /// </summary>
        public List<DatItem> hdstatzb // returns a list of marked dat files ready for import
        {
            get
            {
                var list = new List<DatItem>();
                foreach (var i in scannedDats)
                    if (i.IsChecked)
                        list.Add(i);
                return list;
            }
        }

        /// <summary>
        /// Returns null while nothing is selected; otherwise the Tag array entry at the selected
        /// index.
        /// </summary>
        public HdStoreConfig hdstatwo // returns the active store of the combobox
        {
            get
            {
                if (cbStores.SelectedIndex >= 0)
                {
                    var tag = cbStores.Tag as HdStoreConfig[];
                    return tag[cbStores.SelectedIndex];
                }
                return null;
            }
        }
    
        /// <summary>
        /// Creates a new UncPath on each read from the directory text, user and hdcad.hdcb applied
        /// to the password text. Workers read it through Invoke because it touches controls.
        /// </summary>
        public UncPath hdstatpr // returns the scan path as UncPath object
        {
            get { return new UncPath(cbDir.Text, tbUser.Text, hdcad.hdcb(tbPass.Text)); }
        }

        /// <summary>
        /// With the filter ticked, uses the pickers' local ticks unchanged; otherwise
        /// TimeRangeUtc.Infinite.
        /// </summary>
        public TimeRangeUtc hdstatpu
        {
            get
            {
                if (cbScanRange.Checked)
                    return new TimeRangeUtc(dtStart.Value.Ticks, dtStop.Value.Ticks, false);
                
                return TimeRangeUtc.Infinite;
            }
        }

        /// <summary>
        /// Trimmed file password; a null Text gives an empty string.
        /// </summary>
        public string hdstatwq // returns the entered file password
        {
            get { return tbFilePass.Text?.Trim() ?? string.Empty; }
        }
        
        #endregion Properties

        #region Events

        /// <summary>
        /// Raised with whether import may be enabled: true only when a store is selected and at
        /// least one row is ticked.
        /// </summary>
        public event Action<bool> hdstata;
    
        void SetImportEnabled(bool enabled)
        {
            if (hdstata != null)
                hdstata(enabled);
        }

        /// <summary>
        /// Rows whose range has not been read yet (invalid) always stay visible. Other rows show
        /// only if they intersect the picker window, converted to UTC. Any row hidden here is
        /// unticked, so hidden files are never imported.
        /// </summary>
        void viewScan_CustomRowFilter(object sender, RowFilterEventArgs e) // called when filtering rows
        {
            if (e.ListSourceRow >= 0 && e.ListSourceRow < scannedDats.Count)
            {
                var dat = scannedDats[e.ListSourceRow];
                // need to filter this row?
                var filter = TimeRangeUtc.Infinite;
                if (cbScanRange.Checked) // if filtered
                    filter = new TimeRangeUtc(dtStart.Value.ToUniversalTime().Ticks, dtStop.Value.ToUniversalTime().Ticks, true);
                e.Visible = !dat.Range.IsValid() || filter.Intersects(dat.Range); // row valid and in range
                e.Handled = true; // handled
                if (!e.Visible)
                    dat.IsChecked = false;
            }
        }

        /// <summary>
        /// Start and stop cells whose ticks equal the invalid marker show "???" instead of a date.
        /// The path cell is painted by hand: background, icon, then text.
        /// </summary>
        private void viewScan_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e) // shows unknown times and draws the path with an icon
        {
            if (e.RowHandle >= 0)
            {
                var index = viewScan.GetDataSourceRowIndex(e.RowHandle);
                if (index >= 0)
                {
                    if (e.Column == colStart)
                    {
                        if (scannedDats[index].Range.StartTicks == TimeRangeUtc.Invalid.StartTicks)
                        {
                            e.DisplayText = "???";
                            return;
                        }
                    }
                    else if (e.Column == colStop)
                    {
                        if (scannedDats[index].Range.StopTicks == TimeRangeUtc.Invalid.StopTicks)
                        {
                            e.DisplayText = "???";
                            return;
                        }
                    }
                    else if (e.Column == colPath)
                    {
                        var fmt = new StringFormat(StringFormatFlags.NoWrap);
                        fmt.Trimming = StringTrimming.EllipsisCharacter;
                        fmt.LineAlignment = StringAlignment.Center;
                        fmt.Alignment = StringAlignment.Near;

                        e.Handled = true;
                        e.Appearance.DrawBackground(e.Cache, e.Bounds);

                        Rectangle r = e.Bounds;
                        r.X += 2;
                        r.Width -= 2;
                        // Icon sits 2 px from the left edge, centred vertically: a 20 px row with
                        // a 16 px image gives a top offset of 2.
                        e.Graphics.DrawImageUnscaled(pathImage, r.X, r.Y + (r.Height - pathImage.Height) / 2);
                        // Text starts 2 px after the icon and is trimmed with an ellipsis, never
                        // wrapped.
                        r.X += pathImage.Width + 2;
                        r.Width -= pathImage.Width + 2;

                        e.Appearance.DrawString(e.Cache, e.DisplayText, r, fmt);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the resource text in grey, centred, whenever the grid has no rows.
        /// </summary>
        private void viewScan_CustomDrawEmptyForeground(object sender, CustomDrawEventArgs e) // draw info on empty panel
        {
            e.Handled = true;
            var fmt = new StringFormat();
            fmt.Alignment = StringAlignment.Center;
            fmt.LineAlignment = StringAlignment.Center;

            using (Brush brush = new SolidBrush(SystemColors.GrayText))
            {
                e.Graphics.DrawString(Properties.Resources.hdstatbse, e.Appearance.Font, brush, e.Bounds, fmt);
            }
        }

        private void cbDir_TextChanged(object sender, EventArgs e) // change in cbDir combobox
        {
            // User and password fields are enabled only for paths starting with two backslashes;
            // local paths need no credentials. Any change to the path discards the current scan.
            bool uncPath = cbDir.Enabled && cbDir.Text.StartsWith(@"\\");
            tbUser.Enabled = uncPath;
            tbPass.Enabled = uncPath;

            // clear the scanned files as well
            ClearScan(sender, e);
        }

        private void btnBrowse_Click(object sender, EventArgs e) // press browse button
        {
            using (var fbd = new FolderBrowserDialog())
            {
                fbd.ShowNewFolderButton = false;
                if (fbd.ShowDialog(this) == DialogResult.OK)
                {
                    cbDir.Text = fbd.SelectedPath;
                }
            }
        }

        /// <summary>
        /// The first selection always clears; later ones clear only when the store type differs
        /// from the previous one.
        /// </summary>
        private void cbStores_SelectedIndexChanged(object sender, EventArgs e) // change in choice of store
        {
            if (hdstatwo != null)
            {
                if (lastStore == null || lastStore.Type != hdstatwo.Type)
                    ClearScan(this, EventArgs.Empty);
                lastStore = hdstatwo;
            }
        }

        /// <summary>
        /// Runs on a pool thread. Reads the path on the UI thread, checks the directory exists
        /// between the paired hdstatbfn and hdstatbfo calls, then reports the result on the UI
        /// thread and restores the button and cursor.
        /// </summary>
        private void TestProc(object param) // tests the connection to the scan path
        {
            UncPath dir = null;
            bool connected = false;
            string message = "";

            Invoke((Action)delegate { dir = hdstatpr; });
            // When this returns false, its message is what the error box shows, and the directory
            // is not touched.
            if (hdstatbf.hdstatbic.hdstatbif.hdstatbfn(dir, out message))
            {
                try
                {
                    var scanDir = new DirectoryInfo(dir.Dir);
                    if (scanDir.Exists)
                        connected = true;
                    else
                        message = Properties.Resources.hdstatbrx;
                }
                catch (Exception ex)
                {
                    message = ex.Message;
                }
                hdstatbf.hdstatbic.hdstatbif.hdstatbfo(dir);
            }

            try
            {
                // Invoke throws if the control is already gone, which the empty catch absorbs.
                Invoke((Action)delegate
                {
                    btnTest.Enabled = true;
                    Cursor = Cursors.Default;

                    MessageBox.Show(this, connected ? Properties.Resources.hdstatbux : message,
                        Properties.Resources.hdstatbuw, MessageBoxButtons.OK, connected ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                });
            }
            catch { } // ignore errors since we're closing probably
        }

        /// <summary>
        /// Disabled until TestProc finishes, so only one test runs at a time.
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e) // press test button
        {
            btnTest.Enabled = false;
            this.Cursor = Cursors.WaitCursor;

            ThreadPool.QueueUserWorkItem(new WaitCallback(TestProc));
        }

        /// <summary>
        /// Picker state follows the checkbox, and the grid filter is re-applied straight away.
        /// </summary>
        private void cbScanRange_CheckedChanged(object sender, EventArgs e)
        {
            dtStart.Enabled = cbScanRange.Checked;
            dtStop.Enabled = cbScanRange.Checked;
            dtRange_ValueChanged(sender, e); // call this one as well
        }

        /// <summary>
        /// The check column cannot be edited (the view is not editable and checkEdit is read-only),
        /// so ticking happens here. A click sets every selected row to the opposite of the clicked
        /// row: with the clicked row ticked and three rows selected, all three become unticked.
        /// </summary>
        private void viewScan_Click(object sender, EventArgs e) // mouse click in grid
        {
            var pos = gridScan.PointToClient(Cursor.Position);
            var hi = viewScan.CalcHitInfo(pos);

            if (hi.InRow && hi.Column == colImport && // mouse click in import column
                (ModifierKeys & (Keys.Shift | Keys.Control)) == 0) // but not with modifier key, 
                                                                  // because than it is a drag & drop
            {
                var obj = viewScan.GetRow(hi.RowHandle) as DatItem; // row index of mouse click

                if (obj != null)
                {
                    var refchecked = !obj.IsChecked; // value of clicked checkbox
                    foreach (var rowHandle in viewScan.GetSelectedRows()) // for all selected rows
                    {
                        obj = viewScan.GetRow(rowHandle) as DatItem;
                        if (obj != null)
                        {
                            obj.IsChecked = refchecked;
                            viewScan.RefreshRow(rowHandle);
                        }
                    }
                }
                // Runs after every click in the check column, even when no row was found.
                SetImportEnabled(cbStores.SelectedIndex >= 0 && hdstatzb.Count > 0); // update import button
            }
        }

        /// <summary>
        /// Each 250 ms tick adds one dot, from zero to three, then starts over.
        /// </summary>
        private void timerDots_Tick(object sender, EventArgs e) // changes dots of scaninng or detecting time
        {
            var scanText = Properties.Resources.hdstatbsq;
            var readText = Properties.Resources.hdstatbsd;

            // string length of "Scanning..." varies from 10-25 greatly which would cause a lot
            // of flickering. so we fill the text with trailing dots
            var trailingDots = ((lblScan.Text.Length - scanText.Length) + 1) % 4;
            for (int i = 0; i < trailingDots; i++)
            {
                scanText += ".";
                readText += ".";
            }
            lblScan.Text = scanText;
            lblRead.Text = readText;
        }

        /// <summary>
        /// Both labels visible: the read label sits 6 px right of the scan label. Only the read
        /// label visible: it moves to the scan label's position.
        /// </summary>
        private void lblStatus_VisibleChanged(object sender, EventArgs e) // relocate scan/read labels
        {
            if (lblScan.Visible && lblRead.Visible)
                lblRead.Left = lblScan.Right + 6;
            else if (lblRead.Visible)
                lblRead.Left = lblScan.Left;
        }

        /// <summary>
        /// ReadProc uses this to keep waiting for input while the scanner still runs;
        /// AddScannedDats(null) hides the label when scanning ends.
        /// </summary>
        private bool IsScanning() // indicates if one of the status labels is visible
        {
            return lblScan.Visible;
        }


        /// <summary>
        /// Called from the scanner thread and re-posted to the UI thread with BeginInvoke. A null
        /// array signals the end of the scan. Batches that arrive after a stop request are dropped.
        /// </summary>
        private void AddScannedDats(DatItem[] dats) // scanner thread callback
        {
            if (InvokeRequired)
            {
                BeginInvoke((Action<DatItem[]>)AddScannedDats, new object[] { dats });
                return;
            }

            if (dats == null) // indicates that new scanning finished
            {
                try
                {
                    // Final refresh shows the rows added since the last partial refresh.
                    viewScan.RefreshData();
                    lblScan.Visible = false;
                    btnRefresh.Enabled = hdstatwo != null;
                    SetImportEnabled(cbStores.SelectedIndex >= 0 && hdstatzb.Count > 0);
                }
                catch { }
            }
            else if (!stopThreads)
            {
                lock (readQueue)
                {
                    foreach (var dat in dats)
                    {
                        scannedDats.Add(dat);
                        // Queued index is the position the item takes in scannedDats, which
                        // ReadProc uses to look it up.
                        readQueue.Enqueue(scannedDats.Count - 1);
                    }

                    addedSinceRefresh += dats.Length;
                    // Refreshes only once additions exceed a tenth of the list: with 1000 rows,
                    // that happens after more than 100 new rows.
                    if (addedSinceRefresh > scannedDats.Count/10) // every tenth row must be added at once, because on a large number of rows repaint of grid takes very long
                    {
                        addedSinceRefresh = 0;
                        viewScan.RefreshData();
                    }

                    lblRows.Text = scannedDats.Count + "";
                }
            }
        }

        /// <summary>
        /// Scanner thread. Reads the inputs in one Invoke, enumerates *.dat files (with subfolders
        /// if ticked) between hdstatbfn and hdstatbfo, and passes them on in batches. It ends with
        /// AddScannedDats(null) and then clears scanThread for StartThreads.
        /// </summary>
        private void ScanProc(object param) // scanner thread method
        {
            UncPath path = null;
            var storeType = HdStoreType.Time;
            HdStoreId storeId = HdStoreId.Invalid;
            SearchOption option = SearchOption.TopDirectoryOnly;
            Invoke((Action)delegate
            {
                path = hdstatpr;
                storeType = hdstatwo == null ? HdStoreType.Time : hdstatwo.Type;
                storeId = new HdStoreId(server, port, hdstatwo == null ? "" : hdstatwo.Name);
                option = cbSubDirs.Checked ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            });

            // A batch is flushed once it exceeds this size, so full batches hold 101 files.
            int batchSize = 100;
            var batch = new List<DatItem>();
            var dats = new OrderedBag<DatItem>((x, y) => x.Modified.CompareTo(y.Modified));

            // Reset here so the range that timerRange_Tick shows covers only this scan.
            scannedRange = TimeRangeUtc.Invalid;

            string msg;
            if (hdstatbf.hdstatbic.hdstatbif.hdstatbfn(path, out msg))
            {
                try
                {
                    // start scan
                    var di = new DirectoryInfo(path.Dir);
                    foreach (var fi in di.EnumerateFiles("*.dat", option))
                    {
                        try
                        {
                            // Range starts invalid; ReadProc fills it in. An exception for one
                            // file skips only that file.
                            var dat = new DatItem(fi, null, TimeRangeUtc.Invalid, null);
                            batch.Add(dat);
                            dats.Add(dat);
                            if (batch.Count > batchSize)
                            {
                                AddScannedDats(batch.ToArray());
                                batch.Clear();
                            }
                        }
                        catch
                        {
                        }
                        // Checked after every file, so a stop takes effect mid-scan; files already
                        // batched are still flushed.
                        if (stopThreads)
                            break;
                    }

                    if (batch.Count > 0)
                    {
                        AddScannedDats(batch.ToArray());
                        batch.Clear();
                    }
                }
                catch (Exception ex)
                {
                    // Errors that stop the whole enumeration are logged, and the end signal below
                    // is still sent.
                    Logging.qualeliaLogger.Log(ex);

                }
                hdstatbf.hdstatbic.hdstatbif.hdstatbfo(path);
            }

            try
            {
                // Must run even after errors, because it hides the scan label; otherwise ReadProc
                // would keep waiting for input.
                AddScannedDats(null);
            }
            catch { } // ignore errors since we're closing probably

            scanThread = null; // all finished
            Trace.WriteLine("ScanProc finished");
        }

        /// <summary>
        /// Fires one second after the first picker change, so several changes within that second
        /// cause only one refresh and filter pass.
        /// </summary>
        private void timerFilter_Tick(object sender, EventArgs e) // refreshs grid at end of scanning
        {
            viewScan.RefreshData();
            timerFilter.Stop();
        }

        /// <summary>
        /// Runs for user changes and for reader calls from a worker thread, which are moved to the
        /// UI thread. With the filter on, the refresh goes through timerFilter; with it off, the
        /// grid refreshes now to show all rows.
        /// </summary>
        private void dtRange_ValueChanged(object sender, EventArgs e)
        {
            if (updatingRange)
            {
                return;
            }
            if (InvokeRequired)
            {
                Invoke((EventHandler)dtRange_ValueChanged, sender, e);
                return;
            }
            if (cbScanRange.Checked) // check for filtering
            {
                if (!timerFilter.Enabled) // set timer only once
                {
                    timerFilter.Start();
                }
            }
            else
            {
                viewScan.RefreshData(); // or do not filter
            }
        }

        /// <summary>
        /// Runs one second after the reader last started it. When the filter is off, the pickers
        /// show the scanned range, clamped to each picker's MinDate and MaxDate so out-of-bounds
        /// values are not assigned.
        /// </summary>
        private void timerRange_Tick(object sender, EventArgs e)
        {
            if (!cbScanRange.Checked)
            {
                updatingRange = true;
                dtStart.Value = new DateTime(Math.Min(dtStart.MaxDate.Ticks, Math.Max(dtStart.MinDate.Ticks, scannedRange.StartTime.Ticks)), DateTimeKind.Local);
                dtStop.Value = new DateTime(Math.Min(dtStop.MaxDate.Ticks, Math.Max(dtStop.MinDate.Ticks, scannedRange.StopTime.Ticks)), DateTimeKind.Local);
                updatingRange = false;
            }
            timerRange.Stop();
        }

        /// <summary>
        /// Called from the reader thread. The merge happens there, while the timer is started on
        /// the UI thread, so picker updates are batched once per second.
        /// </summary>
        private void UpdateScannedRange(TimeRangeUtc range) // updates min/max times for filter
        {
            scannedRange = TimeRangeUtc.Merge(scannedRange, range);
            if (!timerRange.Enabled)
            {
                if (InvokeRequired)
                {
                    Invoke((Action)StartRangeTimer);
                    return;
                }
                else
                    timerRange.Start();
            }
        }

        /// <summary>
        /// An empty list returns at once. Otherwise the removal is re-posted to the UI thread, then
        /// the items are removed from the bound list and the grid is refreshed.
        /// </summary>
        private void RemoveDats(List<DatItem> dats) // remove unreadable dats
        {
            if (dats.Count == 0)
                return;
            lock (readQueue)
            {
                if (InvokeRequired)
                {
                    BeginInvoke((Action<List<DatItem>>)RemoveDats, dats);
                    return;
                }
                // remove dats from grid
                foreach (var dat in dats)
                    scannedDats.Remove(dat);
                viewScan.RefreshData();
            }
        }

        /// <summary>
        /// Reader thread. Polls readQueue every 5 ms while items remain or the scanner still runs,
        /// reads each file's range with hdcfj, and refreshes the grid or range. Files whose range
        /// stays invalid are collected and removed once the loop ends.
        /// </summary>
        private void ReadProc(object param) // reader thread method
        {
            UncPath path = null;
            var storeType = HdStoreType.Time;
            HdStoreId storeId = HdStoreId.Invalid;
            Invoke((Action)delegate 
            {
                path = hdstatpr;
                storeType = hdstatwo == null ? HdStoreType.Time : hdstatwo.Type;
                storeId = new HdStoreId(server, port, hdstatwo == null ? "" : hdstatwo.Name);
            });

            string msg;
            if (hdstatbf.hdstatbic.hdstatbif.hdstatbfn(path, out msg))
            {
                try
                {
                    var reader = new hdcfj(hdstatbf.hdstatbic.hdstatbig);
                    using (reader)
                    {
                        List<DatItem> faulty = new List<DatItem>(); // dats that have no valid time range
                        // iterate over all dats and add each one to the time ranges along with start and stop time
                        while (!stopThreads && (readQueue.Count > 0 || IsScanning()))
                        {
                            Thread.Sleep(5);
                            if (readQueue.Count > 0)
                            {
                                while (readQueue.Count > 0)
                                {
                                    int index;
                                    DatItem dat;
                                    lock (readQueue)
                                    {
                                        // Only the dequeue and lookup are locked; the file read
                                        // below runs outside the lock so the UI thread is not
                                        // blocked.
                                        index = readQueue.Dequeue();
                                        dat = scannedDats[index];
                                    }
                                    dat.Range = reader.hdcfgj(new UncPath(dat.File.DirectoryName), dat.File.Name);
                                    // Collected instead of removed now, because removing would
                                    // shift the indexes still waiting in the queue.
                                    if (dat.Range == TimeRangeUtc.Invalid)
                                        faulty.Add(dat);
                                    // With the filter on, the row's new range can change its
                                    // visibility, so a full filtered refresh is requested through
                                    // the debounce timer.
                                    if (cbScanRange.Checked)
                                        dtRange_ValueChanged(this, EventArgs.Empty); // refresh grid
                                    else
                                    {
                                        UpdateScannedRange(dat.Range); // min/max for time range filter
                                        // GetRowHandle maps the data-source index to the grid's
                                        // row handle, so only that row is repainted.
                                        BeginInvoke((Action)delegate { viewScan.RefreshRow(viewScan.GetRowHandle(index)); }); // only update row
                                    }
                                    if (stopThreads)
                                        break;
                                }
                            }
                        }
                        // Runs after the loop ends, including after a stop request.
                        RemoveDats(faulty);
                    }
                }
                catch (Exception ex)
                {
                    Logging.qualeliaLogger.Log(ex);
                }
                hdstatbf.hdstatbic.hdstatbif.hdstatbfo(path);
            }

            try
            {
                // Hides the read label on the UI thread; errors are ignored if the control is
                // already gone.
                BeginInvoke((Action)delegate
                {
                    lblRead.Visible = false;
                });
            }
            catch { }

            // Lets a pending StartThreads continue.
            readThread = null; // all finished
            Trace.WriteLine("ReadProc finished");
        }

        #endregion Events

        #region Methods

        /// <summary>
        /// Also wired to the subfolder checkbox and the user and password fields. Signals workers
        /// to stop, hides the status labels, and empties the list and queue under the shared lock.
        /// It does not wait for the workers.
        /// </summary>
        private void ClearScan(object sender, EventArgs e) // clears the datlist and grid
        {
            stopThreads = true;
            SetImportEnabled(false);
            lblScan.Visible = false;
            lblRead.Visible = false;
            btnRefresh.Enabled = hdstatwo != null;

            lock (readQueue)
            {
                scannedDats.Clear();
                readQueue.Clear();

                lblRows.Text = "0";
            }
            viewScan.RefreshData();
        }

        /// <summary>
        /// Runs on a pool thread. Polls every 50 ms until both earlier workers have cleared their
        /// fields, then clears stopThreads and starts new ones.
        /// </summary>
        private void StartThreads(object state) // started by the refresh button, waits for running threads before starting new ones
        {
            while (scanThread != null || readThread != null) // wait for other threads
                Thread.Sleep(50);

            stopThreads = false; // let go
            Invoke((Action)delegate
            {
                // Labels are shown before the threads start, because ReadProc stops as soon as the
                // queue is empty and lblScan is hidden.
                lblScan.Visible = true;
                lblRead.Visible = true;
            });

            scanThread = new Thread(ScanProc);
            scanThread.Name = "DatScanner";
            scanThread.Start();
            readThread = new Thread(ReadProc);
            // Reader runs below normal priority, so scanning and the UI take precedence over
            // reading file ranges.
            readThread.Priority = ThreadPriority.BelowNormal;
            readThread.Name = "DatReader";
            readThread.Start();

            startPending = false;
        }

        /// <summary>
        /// Ignored before hdstatov has run. Clears the current scan and, when a store is selected,
        /// starts a new one unless a start is already pending. The button comes back only after the
        /// scan finishes.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e) // Refresh button pressed
        {
            if (!loaded)
                return;

            ClearScan(sender, e);

            if (hdstatwo != null)
            {
                btnRefresh.Enabled = false;

                if (!startPending) // only start once
                {
                    startPending = true;
                    ThreadPool.QueueUserWorkItem(new WaitCallback(StartThreads));
                }
            }
        }

        /// <summary>
        /// Target of the Invoke in UpdateScannedRange when that is called from a worker thread.
        /// </summary>
        void StartRangeTimer()
        {
            timerRange.Start();
        }

        #endregion Methods

        #region hdcfm Members

        /// <summary>
        /// The control itself is what the host shows.
        /// </summary>
        public Control hdcdjb
        {
            get 
            {
                return this;
            }
        }
        
        public String hdcdjc
        {
            get 
            {
                return Properties.Resources.hdstatbvc; 
            }
        }

        public event Action hdca;

        /// <summary>
        /// Confirms the import of the ticked files into the selected store. Returns false when none
        /// are ticked, no store is selected, or the user cancels the warning dialog. On success it
        /// raises hdca and saves the directory history.
        /// </summary>
        public bool hdcdio()
        {
            bool result = false;

            var store = hdstatwo;
            var dats = hdstatzb;
            if (dats.Count > 0 && store != null)
            {
                // find the dats that are completely or partly older than the max storage time
                var oldDats = new List<DatItem>();
                var partlyOldDats = new List<DatItem>();
                foreach (var dat in dats)
                {
                    if (dat.Range.IsValid() == false)
                        continue;
                    // Files with an unknown range are skipped above. Example with TimeInDays 30: a
                    // file ending 40 days ago is fully old; one from 35 to 20 days ago is partly
                    // old.
                    var timeLimit = DateTime.UtcNow.Ticks - TimeSpan.FromDays(store.Storage.TimeInDays).Ticks;
                    if (dat.Range.StopTicks < timeLimit)
                        oldDats.Add(dat);
                    else if (dat.Range.StartTicks < timeLimit)
                        partlyOldDats.Add(dat);
                }

                if (oldDats.Count > 0 || partlyOldDats.Count > 0)
                {
                    // The dialog appears only when some files reach back past the storage limit,
                    // and the import goes ahead only on OK.
                    if (new hdstatak(oldDats, partlyOldDats).ShowDialog(this) == DialogResult.OK)
                    {
                        result = true;
                    }
                }
                else
                {
                    result = true;
                }
            }

            if (result)
            {
                // call that we want to import now, so that 
                // the parameter setup explorer element can be closed
                if (hdca != null)
                    hdca();

                // remember the entered directory in the registry so that
                // the next time the combobox already has an entry
                try
                {
                    // History is rebuilt with the current path first, then up to the first nine
                    // existing entries, skipping case-insensitive duplicates. With text "D:\dats"
                    // and items "d:\DATS" and "E:\x", the stored value is "D:\dats|E:\x|".
                    var regHelper = new RegistryHelper(@"Software\qualelia\qualeliaHD\Status\", false, false);
                    var mru = new System.Text.StringBuilder();
                    HashSet<string> hash = new HashSet<string>();
                    mru.Append(cbDir.Text + "|");
                    hash.Add(cbDir.Text.ToUpperInvariant());
                    for (int i = 0; i < 9 && i < cbDir.Items.Count; i++)
                    {
                        var s = (string)cbDir.Items[i];
                        if (!hash.Contains(s.ToUpperInvariant()))
                        {
                            mru.Append(s + "|");
                            hash.Add(s.ToUpperInvariant());
                        }
                    }
                    regHelper.WriteString("", "DatScanMRU", mru.ToString());
                }
                catch
                { }
            }

            return result;
        }
        
        /// <summary>
        /// Only sets the stop flag; the workers see it at their next check.
        /// </summary>
        public void hdcdip()
        {
            stopThreads = true;
        }

        #endregion

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private GroupBox gbScan;
        private Button btnRefresh;
        private DevExpress.XtraGrid.GridControl gridScan;
        private GridView viewScan;
        private GridColumn colPath;
        private RepositoryItemTextEdit textEdit;
        private GridColumn colStart;
        private RepositoryItemTextEdit timeEdit;
        private GridColumn colImport;
        private RepositoryItemCheckEdit checkEdit;
        private GroupBox gbFilter;
        private CheckBox cbScanRange;
        private Label label2;
        private DateTimePicker dtStop;
        private DateTimePicker dtStart;
        private GroupBox gbDestination;
        private DevExpress.XtraEditors.ImageComboBoxEdit cbStores;
        private GroupBox gbInput;
        private Button btnTest;
        private Button btnBrowse;
        private Label label5;
        private Label label3;
        private TextBox tbPass;
        private TextBox tbUser;
        private Label label4;
        private Label lblScan;
        private System.Windows.Forms.Timer timerDots;
        private Label label1;
        private GridColumn colStop;
        private ComboBox cbDir;
        private GridColumn colModified;
        private System.Windows.Forms.Timer timerFilter;
        private CheckBox cbSubDirs;
        private System.Windows.Forms.Timer timerRange;
        private Label lblRead;
        private Label lblRows;
        private Label label6;
        private TextBox tbUsernameStore;
        private TextBox tbFilePass;
        private Label label8;
        private Label lblWarningMultipleSources;
        private Label imgWarning;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and wires the controls. The grid is sorted by Modified ascending. The subfolder
        /// checkbox and the user and password fields call ClearScan directly. timerDots ticks every
        /// 250 ms; timerFilter and timerRange tick every second.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(hdstatp));
            gbScan = new GroupBox();
            imgWarning = new Label();
            lblWarningMultipleSources = new Label();
            lblRows = new Label();
            lblRead = new Label();
            lblScan = new Label();
            btnRefresh = new Button();
            gridScan = new DevExpress.XtraGrid.GridControl();
            viewScan = new GridView();
            colPath = new GridColumn();
            textEdit = new RepositoryItemTextEdit();
            colModified = new GridColumn();
            timeEdit = new RepositoryItemTextEdit();
            colStart = new GridColumn();
            colStop = new GridColumn();
            colImport = new GridColumn();
            checkEdit = new RepositoryItemCheckEdit();
            gbFilter = new GroupBox();
            cbScanRange = new CheckBox();
            label2 = new Label();
            dtStop = new DateTimePicker();
            dtStart = new DateTimePicker();
            gbDestination = new GroupBox();
            tbUsernameStore = new TextBox();
            label6 = new Label();
            label1 = new Label();
            cbStores = new DevExpress.XtraEditors.ImageComboBoxEdit();
            gbInput = new GroupBox();
            tbFilePass = new TextBox();
            label8 = new Label();
            cbSubDirs = new CheckBox();
            cbDir = new ComboBox();
            btnTest = new Button();
            btnBrowse = new Button();
            label5 = new Label();
            label3 = new Label();
            tbPass = new TextBox();
            tbUser = new TextBox();
            label4 = new Label();
            timerDots = new System.Windows.Forms.Timer();
            timerFilter = new System.Windows.Forms.Timer();
            timerRange = new System.Windows.Forms.Timer();
            gbScan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gridScan).BeginInit();
            ((System.ComponentModel.ISupportInitialize)viewScan).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEdit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)timeEdit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)checkEdit).BeginInit();
            gbFilter.SuspendLayout();
            gbDestination.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)cbStores.Properties).BeginInit();
            gbInput.SuspendLayout();
            SuspendLayout();
            // 
            // gbScan
            // 
            gbScan.Controls.Add(imgWarning);
            gbScan.Controls.Add(lblWarningMultipleSources);
            gbScan.Controls.Add(lblRows);
            gbScan.Controls.Add(lblRead);
            gbScan.Controls.Add(lblScan);
            gbScan.Controls.Add(btnRefresh);
            gbScan.Controls.Add(gridScan);
            resources.ApplyResources(gbScan, "gbScan");
            gbScan.Name = "gbScan";
            gbScan.TabStop = false;
            // 
            // imgWarning
            // 
            imgWarning.Image = Properties.Resources.hdstatbqw;
            resources.ApplyResources(imgWarning, "imgWarning");
            imgWarning.Name = "imgWarning";
            // 
            // lblWarningMultipleSources
            // 
            resources.ApplyResources(lblWarningMultipleSources, "WarningMultipleSources");
            lblWarningMultipleSources.Name = "WarningMultipleSources";
            // 
            // lblRows
            // 
            resources.ApplyResources(lblRows, "lblRows");
            lblRows.Image = Properties.Resources.hdstatbqg;
            lblRows.Name = "lblRows";
            // 
            // lblRead
            // 
            resources.ApplyResources(lblRead, "lblRead");
            lblRead.BackColor = SystemColors.Window;
            lblRead.BorderStyle = BorderStyle.FixedSingle;
            lblRead.ForeColor = SystemColors.WindowFrame;
            lblRead.Name = "lblRead";
            lblRead.VisibleChanged += new EventHandler(lblStatus_VisibleChanged);
            // 
            // lblScan
            // 
            resources.ApplyResources(lblScan, "lblScan");
            lblScan.BackColor = SystemColors.Window;
            lblScan.BorderStyle = BorderStyle.FixedSingle;
            lblScan.ForeColor = SystemColors.WindowFrame;
            lblScan.Name = "lblScan";
            lblScan.VisibleChanged += new EventHandler(lblStatus_VisibleChanged);
            // 
            // btnRefresh
            // 
            resources.ApplyResources(btnRefresh, "btnRefresh");
            btnRefresh.Image = Properties.Resources.hdstatbqe;
            btnRefresh.Name = "btnRefresh";
            btnRefresh.UseVisualStyleBackColor = true;
            btnRefresh.Click += new EventHandler(btnRefresh_Click);
            // 
            // gridScan
            // 
            resources.ApplyResources(gridScan, "gridScan");
            gridScan.MainView = viewScan;
            gridScan.Name = "gridScan";
            gridScan.RepositoryItems.AddRange(new RepositoryItem[] { checkEdit, textEdit, timeEdit });
            gridScan.ViewCollection.AddRange(new BaseView[] { viewScan });
            // 
            // viewScan
            // 
            viewScan.Columns.AddRange(new GridColumn[] { colPath, colModified, colStart, colStop, colImport });
            viewScan.FocusRectStyle = DrawFocusRectStyle.None;
            viewScan.GridControl = gridScan;
            viewScan.Name = "viewScan";
            viewScan.OptionsBehavior.Editable = false;
            viewScan.OptionsCustomization.AllowFilter = false;
            viewScan.OptionsCustomization.AllowGroup = false;
            viewScan.OptionsFilter.AllowColumnMRUFilterList = false;
            viewScan.OptionsFilter.AllowFilterEditor = false;
            viewScan.OptionsFilter.AllowMRUFilterList = false;
            viewScan.OptionsMenu.EnableColumnMenu = false;
            viewScan.OptionsMenu.EnableFooterMenu = false;
            viewScan.OptionsMenu.EnableGroupPanelMenu = false;
            viewScan.OptionsNavigation.AutoMoveRowFocus = false;
            viewScan.OptionsNavigation.UseTabKey = false;
            viewScan.OptionsSelection.EnableAppearanceFocusedCell = false;
            viewScan.OptionsSelection.EnableAppearanceHideSelection = false;
            viewScan.OptionsSelection.MultiSelect = true;
            viewScan.OptionsSelection.UseIndicatorForSelection = false;
            viewScan.OptionsView.ShowDetailButtons = false;
            viewScan.OptionsView.ShowGroupPanel = false;
            viewScan.OptionsView.ShowIndicator = false;
            viewScan.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(colModified, DevExpress.Data.ColumnSortOrder.Ascending) });
            viewScan.CustomDrawCell += new RowCellCustomDrawEventHandler(viewScan_CustomDrawCell);
            viewScan.CustomDrawEmptyForeground += new CustomDrawEventHandler(viewScan_CustomDrawEmptyForeground);
            viewScan.CustomRowFilter += new RowFilterEventHandler(viewScan_CustomRowFilter);
            viewScan.Click += new EventHandler(viewScan_Click);
            // 
            // colPath
            // 
            resources.ApplyResources(colPath, "colPath");
            colPath.ColumnEdit = textEdit;
            colPath.FieldName = "Path";
            colPath.Name = "colPath";
            colPath.OptionsColumn.AllowFocus = false;
            // 
            // textEdit
            // 
            resources.ApplyResources(textEdit, "textEdit");
            textEdit.Name = "textEdit";
            // 
            // colModified
            // 
            resources.ApplyResources(colModified, "colModified");
            colModified.ColumnEdit = timeEdit;
            colModified.FieldName = "Modified";
            colModified.Name = "colModified";
            // 
            // timeEdit
            // 
            resources.ApplyResources(timeEdit, "timeEdit");
            timeEdit.DisplayFormat.FormatString = "G";
            timeEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            timeEdit.Name = "timeEdit";
            // 
            // colStart
            // 
            resources.ApplyResources(colStart, "colStart");
            colStart.ColumnEdit = timeEdit;
            colStart.FieldName = "Start";
            colStart.Name = "colStart";
            colStart.OptionsColumn.AllowFocus = false;
            // 
            // colStop
            // 
            resources.ApplyResources(colStop, "colStop");
            colStop.ColumnEdit = timeEdit;
            colStop.FieldName = "Stop";
            colStop.Name = "colStop";
            colStop.OptionsColumn.AllowFocus = false;
            // 
            // colImport
            // 
            resources.ApplyResources(colImport, "colImport");
            colImport.ColumnEdit = checkEdit;
            colImport.FieldName = "IsChecked";
            colImport.Name = "colImport";
            colImport.OptionsColumn.AllowFocus = false;
            // 
            // checkEdit
            // 
            checkEdit.Name = "checkEdit";
            checkEdit.ReadOnly = true;
            // 
            // gbFilter
            // 
            gbFilter.Controls.Add(cbScanRange);
            gbFilter.Controls.Add(label2);
            gbFilter.Controls.Add(dtStop);
            gbFilter.Controls.Add(dtStart);
            resources.ApplyResources(gbFilter, "gbFilter");
            gbFilter.Name = "gbFilter";
            gbFilter.TabStop = false;
            // 
            // cbScanRange
            // 
            resources.ApplyResources(cbScanRange, "cbScanRange");
            cbScanRange.Name = "cbScanRange";
            cbScanRange.UseVisualStyleBackColor = true;
            cbScanRange.CheckedChanged += new EventHandler(cbScanRange_CheckedChanged);
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // dtStop
            // 
            resources.ApplyResources(dtStop, "dtStop");
            dtStop.Format = DateTimePickerFormat.Custom;
            dtStop.Name = "dtStop";
            dtStop.ValueChanged += new EventHandler(dtRange_ValueChanged);
            // 
            // dtStart
            // 
            resources.ApplyResources(dtStart, "dtStart");
            dtStart.Format = DateTimePickerFormat.Custom;
            dtStart.Name = "dtStart";
            dtStart.ValueChanged += new EventHandler(dtRange_ValueChanged);
            // 
            // gbDestination
            // 
            gbDestination.Controls.Add(tbUsernameStore);
            gbDestination.Controls.Add(label6);
            gbDestination.Controls.Add(label1);
            gbDestination.Controls.Add(cbStores);
            resources.ApplyResources(gbDestination, "gbDestination");
            gbDestination.Name = "gbDestination";
            gbDestination.TabStop = false;
            // 
            // tbUsernameStore
            // 
            resources.ApplyResources(tbUsernameStore, "tbUsernameStore");
            tbUsernameStore.Name = "tbUsernameStore";
            tbUsernameStore.ReadOnly = true;
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // cbStores
            // 
            resources.ApplyResources(cbStores, "cbStores");
            cbStores.Name = "cbStores";
            cbStores.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines)resources.GetObject("cbStores.Properties.Buttons")) });
            cbStores.SelectedIndexChanged += new EventHandler(cbStores_SelectedIndexChanged);
            // 
            // gbInput
            // 
            gbInput.Controls.Add(tbFilePass);
            gbInput.Controls.Add(label8);
            gbInput.Controls.Add(cbSubDirs);
            gbInput.Controls.Add(cbDir);
            gbInput.Controls.Add(btnTest);
            gbInput.Controls.Add(btnBrowse);
            gbInput.Controls.Add(label5);
            gbInput.Controls.Add(label3);
            gbInput.Controls.Add(tbPass);
            gbInput.Controls.Add(tbUser);
            gbInput.Controls.Add(label4);
            resources.ApplyResources(gbInput, "gbInput");
            gbInput.Name = "gbInput";
            gbInput.TabStop = false;
            // 
            // tbFilePass
            // 
            resources.ApplyResources(tbFilePass, "tbFilePass");
            tbFilePass.Name = "tbFilePass";
            tbFilePass.UseSystemPasswordChar = true;
            // 
            // label8
            // 
            resources.ApplyResources(label8, "label8");
            label8.Name = "label8";
            // 
            // cbSubDirs
            // 
            resources.ApplyResources(cbSubDirs, "cbSubDirs");
            cbSubDirs.Name = "cbSubDirs";
            cbSubDirs.UseVisualStyleBackColor = true;
            cbSubDirs.CheckedChanged += new EventHandler(ClearScan);
            // 
            // cbDir
            // 
            resources.ApplyResources(cbDir, "cbDir");
            cbDir.AutoCompleteMode = AutoCompleteMode.Suggest;
            cbDir.AutoCompleteSource = AutoCompleteSource.ListItems;
            cbDir.Name = "cbDir";
            cbDir.TextChanged += new EventHandler(cbDir_TextChanged);
            // 
            // btnTest
            // 
            resources.ApplyResources(btnTest, "btnTest");
            btnTest.Image = Properties.Resources.hdstatbpp;
            btnTest.Name = "btnTest";
            btnTest.UseVisualStyleBackColor = true;
            btnTest.Click += new EventHandler(btnTest_Click);
            // 
            // btnBrowse
            // 
            resources.ApplyResources(btnBrowse, "btnBrowse");
            btnBrowse.Image = Properties.Resources.hdstatbpl;
            btnBrowse.Name = "btnBrowse";
            btnBrowse.UseVisualStyleBackColor = true;
            btnBrowse.Click += new EventHandler(btnBrowse_Click);
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // tbPass
            // 
            resources.ApplyResources(tbPass, "tbPass");
            tbPass.Name = "tbPass";
            tbPass.UseSystemPasswordChar = true;
            tbPass.TextChanged += new EventHandler(ClearScan);
            // 
            // tbUser
            // 
            resources.ApplyResources(tbUser, "tbUser");
            tbUser.Name = "tbUser";
            tbUser.TextChanged += new EventHandler(ClearScan);
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // timerDots
            // 
            timerDots.Interval = 250;
            timerDots.Tick += new EventHandler(timerDots_Tick);
            // 
            // timerFilter
            // 
            timerFilter.Interval = 1000;
            timerFilter.Tick += new EventHandler(timerFilter_Tick);
            // 
            // timerRange
            // 
            timerRange.Interval = 1000;
            timerRange.Tick += new EventHandler(timerRange_Tick);
            // 
            // hdstatp
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(gbScan);
            Controls.Add(gbFilter);
            Controls.Add(gbDestination);
            Controls.Add(gbInput);
            Name = "ControlDatScan";
            gbScan.ResumeLayout(false);
            gbScan.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)gridScan).EndInit();
            ((System.ComponentModel.ISupportInitialize)viewScan).EndInit();
            ((System.ComponentModel.ISupportInitialize)textEdit).EndInit();
            ((System.ComponentModel.ISupportInitialize)timeEdit).EndInit();
            ((System.ComponentModel.ISupportInitialize)checkEdit).EndInit();
            gbFilter.ResumeLayout(false);
            gbFilter.PerformLayout();
            gbDestination.ResumeLayout(false);
            gbDestination.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)cbStores.Properties).EndInit();
            gbInput.ResumeLayout(false);
            gbInput.PerformLayout();
            ResumeLayout(false);
        }

        #endregion Designer
    }
}
