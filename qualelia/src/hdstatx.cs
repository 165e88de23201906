/*
 * Runs two long operations against the shared core object and shows their progress: importing
 * selected DAT files into a store, and migrating stores from another server. For an import,
 * btnImport_Click runs a three-page wizard that fills a DatJob and then starts ImportJob on a
 * worker thread. ImportJob works out each file's time range, drops files outside the erase range,
 * sorts by start, erases merged ranges, and then imports the files one at a time while polling the
 * importer. For a migration, btnStoreMigration_Click collects the connection, store pairs and
 * options and hands them to the core, which reports back through the three events subscribed in
 * the constructor. The job fields m_job, m_jobThread, m_terminateRequested and m_bOk are shared
 * between the UI thread and the worker, and hdstatb recomputes the toolbar buttons from them.
 * Every handler that touches controls first marshals itself to the UI thread.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using qualelia.HD.Client.Files;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.HD.Common.General;
using qualelia.HD.Status.Properties;
using qualelia.Icons.Gui.All;
using qualelia.Icons.Gui.Standard;
using qualelia.Logging;
using qualelia.SqlDialect.Configuration;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using qualelia.HD.Status;
using taldeVik;

/// <summary>
/// Imports DAT files into a store and migrates stores from another server.
/// </summary>
internal partial class hdstatx : UserControl
{
    #region data

    /// <summary>
    /// Indexed by the integer value of HdValidationType when message cells are drawn. The static
    /// constructor fills four slots, so each message type's value must lie between 0 and 3.
    /// </summary>
    private static readonly Image[] msgImages;

    /// <summary>
    /// Holds the current job, either a DatJob or a StoreJob. The button handlers set it; the worker
    /// and the event handlers return early when it is not the type they expect.
    /// </summary>
    private Job m_job;
    /// <summary>
    /// Set by the abort handler and polled by the import loops and the erase wait. It is reset when
    /// a job starts and when ImportJob ends. While it is true, abort stays disabled and import
    /// status messages are ignored.
    /// </summary>
    private bool m_terminateRequested;
    /// <summary>
    /// Text of the most recently logged message. It is shown in lblStatus during import polling and
    /// after each migration progress message.
    /// </summary>
    private string m_sStatusMessage;
    /// <summary>
    /// Not null only while ImportJob runs: set in btnImport_Click and cleared at the end of
    /// ImportJob. It gates the buttons and whether OnHdValidationMessageStatus does anything.
    /// </summary>
    private Thread m_jobThread;
    /// <summary>
    /// Completion flag for an erase. EraseTimeRange clears it, the $OPERATION_FINISHED status
    /// marker sets it, and the import loop treats false after erasing as a failure.
    /// </summary>
    private bool m_bOk;
    /// <summary>
    /// Bound to the message grid, so additions are made on the UI thread, which is why every
    /// logging handler marshals first.
    /// </summary>
    private readonly BindingList<HdValidationMessage> m_messages;

    /// <summary>
    /// Overall progress display. During import it receives the share of all kept bytes written;
    /// during a migration it receives the overall progress the core reports.
    /// </summary>
    private readonly hdcfao m_bufferQuota;

    /// <summary>
    /// Row icons in the file column: DAT import rows get the first, store migration rows the
    /// second.
    /// </summary>
    private static readonly Image imgDatFile = qualelia.Icons.Gui.All.Images.FileDat(16);
    private static readonly Image imgStoreFolder = qualelia.Icons.Gui.All.Images.FileDocumentOutlineEmpty(16);

    #endregion

    /// <summary>
    /// Fills msgImages once. UNKNOWN uses an image from this assembly's resources, and the other
    /// three use standard icons.
    /// </summary>
    static hdstatx()
    {
        msgImages = new Image[4];
        msgImages[(int)HdValidationType.UNKNOWN] = Resources.hdstatfv;
        msgImages[(int)HdValidationType.INFO] = qualelia.Icons.Gui.Standard.Images.Info(16);
        msgImages[(int)HdValidationType.WARNING] = qualelia.Icons.Gui.Standard.Images.Warning(16);
        msgImages[(int)HdValidationType.ERROR] = qualelia.Icons.Gui.Standard.Images.Error(16);
    }

    public hdstatx()
    {
        // Runs first because every following line uses designer-created controls such as gridMsg
        // and pnlProgress.
        InitializeComponent();

        InitializeImportButtons();

        m_job = null;
        m_terminateRequested = false;
        m_sStatusMessage = string.Empty;
        m_jobThread = null;
        m_bOk = false;
        m_messages = new BindingList<HdValidationMessage>();
        // A BindingList lets the grid pick up each Add without rebinding.
        gridMsg.DataSource = m_messages;

        // Created in code and docked to fill pnlProgress. During import, ImportJob clamps the
        // values it writes here to 0–100.
        m_bufferQuota = new hdcfao {hdcfd = 2, hdcfb = 0f, hdcfc = 100f, Dock = DockStyle.Fill};
        m_bufferQuota.BackColor = this.BackColor;
        m_bufferQuota.hdcfe = SystemColors.Highlight;
        pnlProgress.Controls.Add(m_bufferQuota);

        // Core is null when hdstatcf.hdstatag is null; in that case no migration events are
        // subscribed.
        if (Core != null)
        {
            Core.hdstatx += OnCoreReaderUpdate;
            Core.StoreMigrationProgressEvent += OnStoreMigrationProgressMessage;
            Core.StoreMigrationCompletedEvent += OnStoreMigrationProcessFinished;
        }
        // Starts with empty labels, disabled progress displays and an empty file grid.
        ResetStatusEntries();
    }

    private void InitializeImportButtons()
    {
        btnImport.Image = qualelia.Icons.Gui.Standard.Images.Import(16);
        btnStoreMigration.Image = qualelia.Icons.Gui.All.Images.DatastoreOutlineOrangeArrowOut(16);
        btnAbort.Image = qualelia.Icons.Gui.Standard.Images.Delete(16);
    }

    #region business logic

    /// <summary>
    /// Evaluated on each access through a null-conditional chain. The rest of the class casts it to
    /// hdstatn and calls it without a null check.
    /// </summary>
    private static hdstatm Core => hdstatcf.hdstatag?.hdstatai;

    /// <summary>
    /// Recomputes the enabled state of the three toolbar buttons from the core and the job fields.
    /// It can be called from any thread. Abort needs hdstatd() to be true, no pending termination,
    /// and either a running import thread or hdstatbn() to be true. Import and migration need
    /// hdstatd() to be true with neither an import thread running nor hdstatbn() true. Any
    /// exception is swallowed and leaves the buttons as they were.
    /// </summary>
    public void hdstatb()
    {
        try
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks the worker until the UI thread has run the update, so the buttons
                // are current when the call returns.
                this.Invoke(new Action(hdstatb));
                return;
            }

            btnAbort.Enabled = ((hdstatn)Core).hdstatd() && !m_terminateRequested &&
                (m_jobThread != null || Core.hdstatbn());
            btnImport.Enabled = ((hdstatn)Core).hdstatd() && m_jobThread == null && !Core.hdstatbn();
            btnStoreMigration.Enabled =
                ((hdstatn)Core).hdstatd() && m_jobThread == null && !Core.hdstatbn();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Abort handler, wired to btnAbort. While an import thread runs, it calls hdstatbf only when
    /// hdstatbe() is true, which is the busy condition EraseTimeRange waits on. Otherwise, if
    /// hdstatbn() is true, it calls hdstatbp.
    /// </summary>
    public void hdstatc(object sender, EventArgs e)
    {
        if (m_jobThread != null)
        {
            if (Core.hdstatbe())
                Core.hdstatbf();
        }
        else if (((hdstatn)Core).hdstatd() && Core.hdstatbn())
            Core.hdstatbp();

        // Set even when neither branch called the core. The import loops poll it, and it disables
        // abort until the next job start resets it.
        m_terminateRequested = true;

        hdstatb();
    }

    /// <summary>
    /// Returns the progress area to its idle state after a job, marshalling to the UI thread and
    /// swallowing exceptions.
    /// </summary>
    private void ResetStatusEntries()
    {
        try
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(ResetStatusEntries));
                return;
            }

            lblStore.Text = string.Empty;
            lblBuffer.Text = string.Empty;
            lblStatus.Text = string.Empty;
            pbStore.Image = null;
            lblThroughput.Text = string.Empty;
            progressFile.Value = 0;
            progressFile.Enabled = false;
            m_bufferQuota.EditValue = 0;
            m_bufferQuota.Enabled = false;
            // A fresh empty list detaches the grid from the previous job's item list.
            gridFiles.DataSource = new List<ImportItem>();
            viewFiles.RefreshData();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Draws an icon followed by text in one cell. The icon is moved 2 px right and centred
    /// vertically; for example, a 20 px cell with a 16 px image gives an offset of (20 − 16) / 2 =
    /// 2 px. The text starts 6 px after the image.
    /// </summary>
    private static void DrawStateCell(RowCellCustomDrawEventArgs e, Image image, string text)
    {
        e.Appearance.DrawBackground(e.Cache, e.Bounds);
        Rectangle bounds = e.Bounds;
        bounds.Offset(2, (e.Bounds.Height - image.Height) / 2);
        e.Graphics.DrawImage(image, bounds.X, bounds.Y, image.Width, image.Height);
        bounds = e.Bounds;
        bounds.X += 6 + image.Width;
        bounds.Width -= 6 + image.Width;
        e.Appearance.DrawString(e.Cache, text, bounds);
        // Handled stops the grid from drawing the cell again over this output.
        e.Handled = true;
    }

    private void viewFiles_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
    {
        // Only data rows (handle 0 or above) in the file column are custom drawn; group and header
        // rows keep default drawing.
        if (e.RowHandle < 0 || e.Column != colFile)
            return;

        var tag = viewFiles.GetRow(e.RowHandle);
        if (tag is DatImportItem)
            DrawStateCell(e, imgDatFile, e.DisplayText);
        else if (tag is StoreImportItem)
            DrawStateCell(e, imgStoreFolder, e.DisplayText);
    }

    /// <summary>
    /// colFileState is unbound, so the grid asks for its value here and gets the image from the
    /// row's StateImage.
    /// </summary>
    private void viewFiles_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
    {
        if (e.Column != colFileState)
            return;

        if (!(e.Row is ImportItem importItem))
            return;

        e.Value = importItem.StateImage;
    }

    private void viewMessages_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
    {
        if (e.RowHandle < 0 || e.Column != colMessage)
            return;

        if (!(sender is GridView view))
            return;

        if (!(view.GetRow(e.RowHandle) is HdValidationMessage message))
            return;

        // The icon is chosen by message type via msgImages.
        DrawStateCell(e, msgImages[(int)message.Type], e.DisplayText);
    }

    /// <summary>
    /// Adds a message to the message list.
    /// </summary>
    private void OnHdValidationMessage(HdValidationMessage message)
    {
        if (this.InvokeRequired)
        {
            this.Invoke(new Action<HdValidationMessage>(OnHdValidationMessage), message);
            return;
        }

        // Newlines become spaces so the message fits one grid row and the single-line status
        // label.
        message.Text = message.Text.Replace('\n', ' ');
        m_sStatusMessage = message.Text;
        m_messages.Add(message);
    }
    
    /// <summary>
    /// Logs a batch of messages and makes the last one the status text. The array must not be
    /// empty. Unlike the single-message version, newlines are left in place.
    /// </summary>
    private void OnHdValidationMessageMulti(HdValidationMessage[] messages)
    {
        if (this.InvokeRequired)
        {
            this.Invoke(new Action<HdValidationMessage[]>(OnHdValidationMessageMulti), new object[] { messages });
            return;
        }
        m_sStatusMessage = messages[messages.Length - 1].Text;
        foreach (var message in messages)
            m_messages.Add(message);
    }

    /// <summary>
    /// Only shows the last message of a batch in the status label and logs nothing. It is passed to
    /// the importer as its progress callback. An empty array throws inside the try and is ignored.
    /// </summary>
    private void OnHdValidationMessageStatusMulti(HdValidationMessage[] messages)
    {
        try
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<HdValidationMessage[]>(OnHdValidationMessageStatusMulti),
                    new object[] {messages});
                return;
            }
            lblStatus.Text = messages[messages.Length - 1].Text;
        }
        catch
        {
        }
    }

    /// <summary>
    /// Handles core status messages during an import. BeginInvoke queues the call without waiting,
    /// so the calling thread, such as the erase wait loop, keeps polling.
    /// </summary>
    public void OnHdValidationMessageStatus(HdValidationMessage message)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action<HdValidationMessage>(OnHdValidationMessageStatus), message);
            return;
        }
        // Because it requires m_jobThread, the finish marker is recognised only while an import
        // runs, and nothing is recognised after an abort.
        if (message == null || string.IsNullOrEmpty(message.Text) || m_jobThread == null || m_terminateRequested)
            return;

        // The finish marker only sets m_bOk, which ends the grace wait in EraseTimeRange; it is
        // neither shown nor logged.
        if (message.Type == HdValidationType.UNKNOWN && message.Text == @"$OPERATION_FINISHED")
        {
            m_bOk = true;
            return;
        }

        // Text of the form "progress|message" drives the file progress bar. For example,
        // "42.5|Erasing" sets the bar to 42 and the label to "Erasing". Text without '|' or with
        // an unparsable prefix is shown whole.
        int pos = message.Text.IndexOf('|');
        // InvariantCulture makes '.' the decimal separator whatever the UI culture is.
        if (pos >= 0 && float.TryParse(message.Text.Substring(0, pos), NumberStyles.Number,
            CultureInfo.InvariantCulture, out var progress))
        {
            // NaN and infinity are turned into 0 before the int cast.
            if (float.IsNaN(progress) || float.IsInfinity(progress))
                progress = 0f;
            message.Text = message.Text.Substring(pos + 1);
            progressFile.Value = (int) progress;
        }

        lblStatus.Text = message.Text;
        // Only messages with Indention equal to short.MaxValue that are not marked Overwrite are
        // added to the log; the rest only update the label.
        if (message.Indention == short.MaxValue && !message.Overwrite)
            m_messages.Add(message);
    }

    #endregion

    #region dat import

    /// <summary>
    /// Runs on the import worker thread and erases one time range from the job's store through the
    /// core. It subscribes to the core's status event so that the finish marker can set m_bOk. It
    /// then waits, in 250 ms steps, while hdstatbe() is true, followed by up to ten more steps (2.5
    /// s) for the marker. The caller reads the outcome from m_bOk.
    /// </summary>
    private void EraseTimeRange(TimeRangeUtc range)
    {
        if (!(m_job is DatJob jobDat))
            return;

        qualeliaLogger.DebugFormat("erasing " + range);
        OnHdValidationMessage(new HdValidationMessage(HdValidationType.INFO, string.Format(Resources.hdstated, range)));
        // Cleared before subscribing so that only a marker arriving during this erase counts as
        // success.
        m_bOk = false;
        Core.hdstats += OnHdValidationMessageStatus;
        try
        {
            if (Core.hdstatbd(jobDat.Store.Name, range, out string error))
            {
                while (!m_terminateRequested && Core.hdstatbe())
                    Thread.Sleep(250);

                // Grace period after the busy state ends, allowing the queued finish marker to be
                // handled on the UI thread.
                for (int i = 0; i < 10; i++)
                {
                    Thread.Sleep(250);
                    if (m_terminateRequested || m_bOk)
                        break;
                }
            }
            else
            {
                // On refusal nothing was started, so m_bOk stays false and the caller stops the
                // import.
                OnHdValidationMessageStatus(new HdValidationMessage(HdValidationType.ERROR, error));
            }
        }
        catch (Exception ex)
        {
            OnHdValidationMessageStatus(new HdValidationMessage(HdValidationType.ERROR, ex.Message));
        }
        // Reached both after the wait and after a caught exception, so the handler never stays
        // subscribed past this call.
        Core.hdstats -= OnHdValidationMessageStatus;
    }

    /// <summary>
    /// Worker-thread entry point for a DAT import. A first pass fills in missing time ranges, drops
    /// files whose range does not meet the erase range, and totals the bytes of the kept files. The
    /// items are then sorted, erase ranges are built, and a second pass erases and imports each
    /// file in order. Cleanup at the end runs on every path.
    /// </summary>
    private void ImportJob(object parameter)
    {
        if (!(m_job is DatJob jobDat))
            return;

        m_terminateRequested = false;
        try
        {
            hdstatb();
            // The hdstatal call with the DAT path gates the whole import; on failure, its error
            // text is logged and nothing is imported.
            if (hdstatcf.hdstatag.hdstatal.hdstata(jobDat.DatPath, out string error))
            {
                long bytesDone = 0;
                long bytesTotal = 0;
                var datPath = new UncPath(jobDat.DatPath);
                // Target store identity: the core's hdstatd and hdstatc plus the chosen store's
                // name.
                var storeId = new HdStoreId(((hdstatn)Core).hdstatd, ((hdstatn)Core).hdstatc, jobDat.Store.Name);

                // Control setup is marshalled because this method runs off the UI thread.
                Invoke(new Action(() =>
                {
                    lblStatus.Text = string.Empty;
                    lblStore.Text = jobDat.Store.Name;
                    pbStore.Image = hdcfcp.hdcfi(jobDat.Store.Type, false, jobDat.Store.Enabled);
                    m_bufferQuota.EditValue = 0;
                    m_bufferQuota.Enabled = true;
                    progressFile.Value = 0;
                    progressFile.Enabled = true;
                }));

                // The importer is disposed when this block exits, including after a break for
                // abort or failure.
                using (var importer = new hdcfj(hdstatcf.hdstatag.hdstatam))
                {
                    int percent = 0;
                    int lastPercent = -1;
                    OnHdValidationMessage(new HdValidationMessage(HdValidationType.INFO, Resources.hdstatgj));
                    OnHdValidationMessageStatusMulti(new[]
                    {
                        new HdValidationMessage(HdValidationType.INFO, string.Format(Resources.hdstatgi, 0))
                    });

                    for (int index = 0; index < jobDat.Items.Count; index++)
                    {
                        if (!(jobDat.Items[index] is DatImportItem importItem))
                            continue;

                        DatItem datItem = importItem.DatItem;
                        if (!datItem.Range.IsValid())
                        {
                            datItem.Range = hdcfj.hdcfq(new UncPath(datItem.File.DirectoryName), datItem.File.Name);
                            // Scan progress by item index. For example, with five items, index 2
                            // gives 2*100/4 = 50; a single item gives 100. It is recomputed only
                            // for items whose range had to be read, and lastPercent suppresses
                            // repeated values.
                            percent = jobDat.Items.Count > 1 ? index * 100 / (jobDat.Items.Count - 1) : 100;
                            if (percent != lastPercent)
                                OnHdValidationMessageStatusMulti(new[]
                                {
                                    new HdValidationMessage(HdValidationType.INFO, string.Format(Resources.hdstatgi, percent))
                                });
                        }

                        // Items whose range is still invalid after reading are kept. The removal
                        // runs on the UI thread, and the index-- inside the lambda changes the
                        // captured loop variable. Because Invoke is synchronous, the decrement is
                        // in place before the loop increments, so the item that moved into this
                        // slot is examined next.
                        if (datItem.Range.IsValid() && !datItem.Range.Intersects(jobDat.EraseRange))
                        {
                            Invoke(new Action(() =>
                            {
                                jobDat.Items.RemoveAt(index--);
                                viewFiles.RefreshData();
                            }));
                        }
                        else
                        {
                            bytesTotal += datItem.Bytes;
                        }

                        lastPercent = percent;
                        // An abort here skips the remaining scan but still sorts and proceeds to
                        // the import pass, where abort is checked again after the first file.
                        if (m_terminateRequested)
                            break;
                    }

                    // Chronological order is needed for merging erase ranges and for detecting
                    // that one file continues the previous one.
                    jobDat.Items.Sort((a, b) => a.Start.CompareTo(b.Start));
                    OnHdValidationMessage(new HdValidationMessage(HdValidationType.INFO, Resources.hdstatgk));

                    var eraseRanges = new List<TimeRangeUtc>();
                    // When State.hdcfc is set, the ranges of consecutive items are merged into
                    // erase ranges. A next range is joined if it intersects the current range
                    // inflated by 30 minutes. For example, 10:00–11:00 and 11:20–12:00 merge into
                    // 10:00–12:00, while a following 13:00 start opens a new range. This cast,
                    // unlike the loops, assumes every item is a DatImportItem.
                    if (jobDat.State.hdcfc && jobDat.Items.Count > 0)
                    {
                        TimeRangeUtc range = ((DatImportItem)jobDat.Items[0]).DatItem.Range;
                        for (int i = 1; i < jobDat.Items.Count; i++)
                        {
                            TimeRangeUtc next = ((DatImportItem)jobDat.Items[i]).DatItem.Range;
                            if (TimeRangeUtc.Inflate(range, TimeSpan.FromMinutes(30)).Intersects(next))
                            {
                                range = TimeRangeUtc.Merge(range, next);
                            }
                            else
                            {
                                eraseRanges.Add(range);
                                range = next;
                            }
                        }
                        eraseRanges.Add(range);
                    }

                    for (int index = 0; index < jobDat.Items.Count; index++)
                    {
                        // Preset to true so that a file with no pending erase range passes the
                        // check below; EraseTimeRange clears it before each erase.
                        m_bOk = true;
                        if (!(jobDat.Items[index] is DatImportItem importItem))
                            continue;

                        DatItem datItem = importItem.DatItem;
                        // Each erase range is erased once, just before the first file that
                        // overlaps it, and is then dropped; r-- keeps the loop on the element that
                        // shifts into the removed slot.
                        for (int r = 0; r < eraseRanges.Count; r++)
                        {
                            if (eraseRanges[r].Intersects(datItem.Range))
                            {
                                EraseTimeRange(eraseRanges[r]);
                                eraseRanges.RemoveAt(r--);
                            }
                        }

                        // A failed or unconfirmed erase stops the whole import rather than writing
                        // over data that was not erased.
                        if (!m_bOk)
                        {
                            OnHdValidationMessage(new HdValidationMessage(HdValidationType.ERROR, Resources.hdstatea));
                            break;
                        }

                        Invoke(new Action(() =>
                        {
                            // StateIndex is 0 once a file starts, 1 after success, and 2 after any
                            // failure.
                            datItem.StateIndex = 0;
                            viewFiles.FocusedRowHandle = index;
                            viewFiles.RefreshRow(viewFiles.GetRowHandle(index));
                        }));

                        qualeliaLogger.DebugFormat("importing " + datItem.Path);
                        OnHdValidationMessage(new HdValidationMessage(HdValidationType.INFO,
                            string.Format(Resources.hdstatgl, datItem.Path)));

                        string fileName = System.IO.Path.GetFileName(datItem.Path);
                        datPath.Dir = System.IO.Path.GetDirectoryName(datItem.Path);

                        // A file is "continued" when the next file starts within 5 seconds of this
                        // one's stop. For example, a stop at 12:00:00 and a next start at 12:00:03
                        // give continued = true and finish = false. The last file, or one followed
                        // by a gap, gets finish = true.
                        bool continued = false;
                        bool finish = index == jobDat.Items.Count - 1;
                        if (index < jobDat.Items.Count - 1)
                        {
                            DatItem nextItem = ((DatImportItem)jobDat.Items[index + 1]).DatItem;
                            if (datItem.Range.IsValid() && nextItem.Range.IsValid())
                            {
                                long stopTicks = datItem.Range.StopTicks;
                                var gap = new TimeRangeUtc(stopTicks, stopTicks, true);
                                gap = TimeRangeUtc.Inflate(gap, TimeSpan.FromSeconds(5));
                                if (gap.Contains(nextItem.Range.StartTicks))
                                    continued = true;
                            }
                        }
                        finish |= !continued;

                        datItem.Config = null;
                        // Prepares the write for one file. The returned report's Activatable
                        // decides whether data is written, and its Errors are logged otherwise.
                        HdWriterReport report = importer.hdcfv(datPath, fileName, jobDat.FilePassword, storeId,
                            jobDat.UserName, jobDat.Password, jobDat.State, continued, finish, false,
                            new HdValidatorMulti(OnHdValidationMessageStatusMulti));
                        OnHdValidationMessageStatusMulti(new[]
                        {
                            new HdValidationMessage(HdValidationType.INFO, string.Format(Resources.hdstatgh, datItem.Path))
                        });

                        if (report.Activatable)
                        {
                            Exception failure = null;
                            // A file with zero bytes is marked successful without writing
                            // anything.
                            if (datItem.Bytes > 0)
                            {
                                try
                                {
                                    importer.hdcfz();
                                    // Polls every 250 ms while hdcfw() is true. After an abort,
                                    // hdcfaa is called on every pass until the loop ends, and its
                                    // exceptions are ignored.
                                    while (importer.hdcfw())
                                    {
                                        if (m_terminateRequested)
                                        {
                                            try
                                            {
                                                importer.hdcfaa();
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        Thread.Sleep(250);
                                        float bytesWritten = importer.hdcfaw;
                                        Invoke(new Action(() =>
                                        {
                                            lblThroughput.Text = importer.hdcfay.ToString();
                                            // The buffer value is doubled and clamped to 0–100;
                                            // for example, hdcfax 30 shows "60%".
                                            lblBuffer.Text = Math.Max(0, Math.Min(100, importer.hdcfax * 2)).ToString() + "%";
                                            progressFile.Value = (int)Math.Max(0f, Math.Min(100f, bytesWritten / datItem.Bytes * 100f));
                                            // Overall progress counts finished files plus the
                                            // current file's written bytes. For example, 200 MB
                                            // done plus 50 MB written out of 500 MB kept gives 50.
                                            m_bufferQuota.EditValue = Math.Max(0f, Math.Min(100f, (bytesDone + bytesWritten) / bytesTotal * 100f));
                                            if (importer.hdcfx())
                                                lblStatus.Text = string.Format(Resources.hdstatgg, lblBuffer.Text);
                                            else
                                                lblStatus.Text = m_sStatusMessage;
                                        }));
                                    }
                                    // After polling, hdcfaz holds the importer's failure; null
                                    // means the file succeeded.
                                    failure = importer.hdcfaz;
                                }
                                catch (Exception ex)
                                {
                                    failure = ex;
                                }
                            }

                            if (failure == null)
                            {
                                datItem.StateIndex = 1;
                                qualeliaLogger.DebugFormat(" -> success");
                                OnHdValidationMessage(new HdValidationMessage(HdValidationType.INFO,
                                    string.Format(Resources.hdstatgm, datItem.Path)));
                            }
                            else
                            {
                                datItem.StateIndex = 2;
                                qualeliaLogger.DebugFormat(" -> failure: " + failure);
                                OnHdValidationMessage(new HdValidationMessage(HdValidationType.ERROR,
                                    string.Format(Resources.hdstatgf, datItem.Path, failure.Message)));
                            }

                            Invoke(new Action(() => viewFiles.RefreshRow(viewFiles.GetRowHandle(index))));
                        }
                        else
                        {
                            // Not activatable: the report's errors are logged, the file is marked
                            // failed, and the loop moves on to the next file.
                            datItem.StateIndex = 2;
                            OnHdValidationMessageMulti(report.Errors.ToArray());
                            OnHdValidationMessage(new HdValidationMessage(HdValidationType.ERROR,
                                string.Format(Resources.hdstatge, datItem.Path)));
                        }

                        // Abort is checked after each file has been processed, so the current file
                        // is always finished or cancelled before the loop stops.
                        if (m_terminateRequested)
                        {
                            qualeliaLogger.DebugFormat("user aborted");
                            OnHdValidationMessage(new HdValidationMessage(HdValidationType.ERROR, Resources.hdstatgc));
                            break;
                        }

                        // Failed files also count as done, so overall progress keeps advancing.
                        bytesDone += datItem.Bytes;
                    }
                }
            }
            else
            {
                qualeliaLogger.DebugFormat("UNC error");
                OnHdValidationMessage(new HdValidationMessage(HdValidationType.ERROR, error));
            }
        }
        catch (Exception ex)
        {
            qualeliaLogger.DebugFormat("UNEXPECTED ERROR: " + ex);
            OnHdValidationMessage(new HdValidationMessage(HdValidationType.ERROR, ex.Message));
        }

        // Reached after the normal end, a break, or a caught exception. Clearing m_jobThread
        // re-enables the start buttons and makes later status messages be ignored.
        hdstatcf.hdstatag.hdstatal.hdstatb(jobDat.DatPath);
        m_terminateRequested = false;
        m_jobThread = null;
        ResetStatusEntries();
        hdstatb();
        qualeliaLogger.DebugFormat("terminated");
    }

    /// <summary>
    /// Starts a DAT import. After hdstatz returns a reader, it supplies the user name and password,
    /// and a null result cancels. The wizard pages run in the order options, filter, target, and
    /// each page's hdcfa callback passes its results to the next page. The worker thread starts
    /// only when the dialog returns OK.
    /// </summary>
    private void btnImport_Click(object sender, EventArgs e)
    {
        try
        {
            IHdReader prevClient = hdstatcf.hdstatag.hdstatz(this, null, false, false);
            if (prevClient == null)
                return;

            string username = prevClient.UserLoginInfo.UserName;
            string password = prevClient.UserLoginInfo.Password;

            using (var formSelect = new hdcfda())
            {
                using (var pageTarget = new hdcfa(true))
                using (var pageFilter = new hdstatao(Core, global::hdstatt.an.hdstatd))
                using (var pageOptions = new ControlDatScan(((hdstatn)Core).hdstatd, ((hdstatn)Core).hdstatc, username))
                {
                    // The options page toggles the wizard through hdcfh while it is scanning.
                    pageOptions.ScanningStarted += enabled => formSelect.hdcfh(enabled);
                    pageOptions.LoadSettings();
                    pageFilter.hdstatag = true;

                    // The job is created before the dialog so the page callbacks can fill it;
                    // m_job keeps this instance even if the dialog is cancelled.
                    m_job = new DatJob();
                    var jobDat = (DatJob) m_job;
                    jobDat.State = new hdcfi();

                    // Copies the options page's choices into the job and feeds the selected files
                    // to the filter page, with a wait cursor while this runs.
                    pageOptions.hdcfa += () =>
                    {
                        var cursor = Cursor;
                        Cursor = Cursors.WaitCursor;
                        jobDat.DatPath = pageOptions.Folder;
                        jobDat.EraseRange = pageOptions.TimeRange;
                        // Each selected file is wrapped as a DatImportItem. ImportJob edits this
                        // same list, and the file grid displays it.
                        jobDat.Items = pageOptions.SelectedItems.Select(file => (ImportItem) new DatImportItem(file)).ToList();
                        jobDat.Store = pageOptions.FileStore;
                        jobDat.UserName = username;
                        jobDat.Password = password;
                        jobDat.FilePassword = pageOptions.WinPassword;
                        pageFilter.hdstatd(pageOptions.SelectedItems, jobDat.FilePassword, jobDat.Store);
                        Cursor = cursor;
                    };

                    pageFilter.hdcfa += () =>
                    {
                        var cursor = Cursor;
                        Cursor = Cursors.WaitCursor;
                        // The target page receives the job state together with the filter page's
                        // hdstatr result.
                        pageTarget.hdcfb(jobDat.State, pageFilter.hdstatr());
                        Cursor = cursor;
                    };

                    formSelect.hdcfac +=
                        delegate(object o, hdcfcl e1)
                        {
                            if (o is Control form1 && e1 != null)
                                hdstatcw.hdstatc(form1, e1.hdcfb);
                        };

                    formSelect.Text = Resources.hdstatgd;
                    formSelect.Icon = qualelia.Icons.Gui.Standard.Ico.Import();

                    formSelect.hdcfz = new List<hdcfdd>
                    {
                        pageOptions,
                        pageFilter,
                        pageTarget
                    };

                    if (formSelect.ShowDialog() != DialogResult.OK)
                        return;

                    // Clears the previous job's log. The start and stop columns are shown for DAT
                    // files, while migration hides them.
                    m_messages.Clear();
                    viewMsg.RefreshData();
                    colFileStart.Visible = true;
                    colFileStop.Visible = true;

                    gridFiles.DataSource = jobDat.Items;
                    viewFiles.RefreshData();

                    // m_jobThread is assigned before Start, so the hdstatb call inside ImportJob
                    // already sees an import running.
                    m_jobThread = new Thread(ImportJob) {Name = "DatImport"};
                    m_jobThread.Start();
                }
            }                
        }
        catch (Exception ex)
        {
            qualeliaLogger.Log(ex);
        }
    }

    #endregion

    #region store migration

    /// <summary>
    /// Starts a store migration. It requires the AllowChangeSettings permission from hdstatab and
    /// refuses while hdstatbn() reports a migration is running. The wizard pages run in the order
    /// connection, stores, options, and their callbacks store results in the captured locals used
    /// after OK.
    /// </summary>
    private void btnStoreMigration_Click(object sender, EventArgs e)
    {
        // Reset here because only the migration-finished handler and ImportJob clear it otherwise.
        m_terminateRequested = false;

        try
        {
            if (!hdstatcf.hdstatag.hdstatab(this, PdaClientUser.ServerFlags.AllowChangeSettings, out hdcfck _))
                return;

            if (Core.hdstatbn())
            {
                MessageBox.Show(Resources.hdstatku, Resources.hdstatkt, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // get migration settings from user
            using (var formSelect = new hdcfda())
            {
                using (var pageOptions = new hdstatco())
                using (var pageStores = new hdstatcn())
                using (var pageConnection = new hdstatcp())
                {
                    m_job = new StoreJob();

                    IHdReader sourceReader = null;
                    List<string> usersSrc = null;
                    string hostsrc = null;
                    HdStoreConfig[] allStoresSourceAdd = null;
                    List<HdStoreConfig> allStoresSourceAll = null;
                    SqlConfigurationCollection settingsAdd = null;
                    StoreMigrationOptions options = null;

                    pageConnection.ReadyChanged += enabled => formSelect.hdcfh(enabled);
                    pageConnection.hdstata();

                    pageConnection.hdcfa += () =>
                    {
                        var cursor = Cursor;
                        Cursor = Cursors.WaitCursor;

                        hdcfck reader = pageConnection.hdstatl;
                        List<string> credentials = pageConnection.hdstatm;

                        // Stores are reloaded only when the host, port or credential set changed,
                        // so moving back and forth through the wizard keeps the previous
                        // selection.
                        if (ConnectionChanged(sourceReader, reader, usersSrc, credentials))
                        {
                            usersSrc = credentials;
                            sourceReader = reader;

                            // The store page is reset with hdstata and then filled twice: first
                            // with the local core under its upper-cased name, then with the source
                            // server under hostsrc with the source credentials.
                            pageStores.hdstata();

                            hdstatm core = hdstatcf.hdstatag.hdstatai;
                            pageStores.hdstatb(((hdstatn)core).hdstatd.ToUpper(),
                                ((hdstatn)core).hdstatd,
                                ((hdstatn)core).hdstatc,
                                null, false, true, null);

                            hostsrc = string.Format(Resources.hdstatla, sourceReader.ServerHost.ToUpper());
                            pageStores.hdstatb(hostsrc, sourceReader.ServerHost, sourceReader.ServerPort,
                                sourceReader.UserLoginInfo, true, false, usersSrc);
                            allStoresSourceAdd = pageStores.hdstatc(hostsrc);
                        }

                        Cursor = cursor;
                    };

                    pageStores.LocalChanged += enabled => formSelect.hdcfh(enabled);
                    pageStores.hdcfa += () =>
                    {
                        var cursor = Cursor;
                        Cursor = Cursors.WaitCursor;
                        // Both results are looked up by the same hostsrc key that was used when
                        // the source was added.
                        allStoresSourceAll = pageStores.hdstatd(hostsrc);
                        settingsAdd = pageStores.hdstate(hostsrc);
                        Cursor = cursor;
                    };

                    pageOptions.hdcfa += () => { options = pageOptions.hdstatg; };

                    formSelect.hdcfac +=
                        delegate(object o, hdcfcl e1)
                        {
                            if (o is Control form1 && e1 != null)
                                hdstatcw.hdstatc(form1, e1.hdcfb);
                        };

                    formSelect.Text = Resources.hdstatks;
                    formSelect.Icon = qualelia.Icons.Gui.All.Ico.DatastoreOutlineOrangeArrowOut();
                    formSelect.hdcfz = new List<hdcfdd> {pageConnection, pageStores, pageOptions};
                    formSelect.Size = new Size(900, 900);

                    if (formSelect.ShowDialog() != DialogResult.OK)
                        return;

                    string host = sourceReader.ServerHost;
                    int port = sourceReader.ServerPort;
                    // User name and password are passed through hdcbu.hdcd before they are sent to
                    // the core.
                    string user = hdcbu.hdcd(sourceReader.UserLoginInfo.UserName);
                    string password = hdcbu.hdcd(sourceReader.UserLoginInfo.Password);

                    // Pairs are built by index, so allStoresSourceAll must have at least as many
                    // entries as allStoresSourceAdd.
                    var storePairs = new (HdStoreConfig, HdStoreConfig)[allStoresSourceAdd.Length];
                    for (int i = 0; i < storePairs.Length; i++)
                        storePairs[i] = (allStoresSourceAdd[i], allStoresSourceAll[i]);

                    // The core runs the migration itself; this method returns after the message
                    // box, and progress arrives through the events subscribed in the constructor.
                    Core.hdstatbo(host, port, user, password, storePairs, settingsAdd, options);
                    m_messages.Clear();
                    viewMsg.RefreshData();
                    MessageBox.Show(Resources.hdstatlb, Resources.hdstatks, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
            }
        }
        catch (Exception ex)
        {
            qualeliaLogger.Log(ex);
        }
    }

    /// <summary>
    /// Decides whether the store page must be reloaded. It returns true when there is no previous
    /// reader, when the host differs (ordinal, case-sensitive Equals), when the port differs, or
    /// when a previous credential is missing from the current list. Duplicates are not counted:
    /// ["a","a"] against ["a","b"] gives false.
    /// </summary>
    private static bool ConnectionChanged(IHdReader previous, IHdReader current,
        List<string> previousCredentials, List<string> currentCredentials)
    {
        if (previous == null)
            return true;

        if (!previous.ServerHost.Equals(current.ServerHost))
            return true;

        if (previous.ServerPort != current.ServerPort)
            return true;

        if (previousCredentials.Count != currentCredentials.Count)
            return true;

        foreach (string credential in previousCredentials)
        {
            if (!currentCredentials.Contains(credential))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Called whenever the store migration moves on to another pair of stores.
    /// </summary>
    private void OnCoreReaderUpdate(string sourceHost, HdStoreConfig sourceStore, string targetHost, HdStoreConfig targetStore)
    {
        if (InvokeRequired)
        {
            // BeginInvoke queues the update without blocking the core's calling thread.
            BeginInvoke(new Action<string, HdStoreConfig, string, HdStoreConfig>(OnCoreReaderUpdate),
                sourceHost, sourceStore, targetHost, targetStore);
            return;
        }

        if (!(m_job is StoreJob jobStore))
            return;

        // Start and BytesSent are reset for each store pair, so the Throughput shown from jobStore
        // refers to the current pair only.
        jobStore.Start = DateTime.UtcNow;
        jobStore.BytesSent = 0;

        lblStore.Text = string.Format(Resources.hdstatlc, sourceHost + "/" + sourceStore.Name, targetHost + "/" + targetStore.Name);
        pbStore.Image = hdcfcp.hdcfi(targetStore.Type, false, targetStore.Enabled);
        lblThroughput.Text = jobStore.Throughput.ToString();
        colFileStart.Visible = false;
        colFileStop.Visible = false;
        // The grid stays empty until the core sends the list of files for this pair.
        gridFiles.DataSource = new List<StoreImportItem>();
        viewFiles.RefreshData();
        hdstatb();
    }

    /// <summary>
    /// Called whenever the currently running store migration process has made some progress.
    /// </summary>
    /// <param name="message"></param>
    private void OnStoreMigrationProgressMessage(StoreMigrationProgressMessage message)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action<StoreMigrationProgressMessage>(OnStoreMigrationProgressMessage), message);
            return;
        }

        if (!(m_job is StoreJob jobStore))
            return;

        if (message is StoreMigrationFileProgressMessage messageFile)
        {
            // NaN progress values are skipped, so the bars keep their previous values.
            if (!float.IsNaN(messageFile.TaskProgress))
                progressFile.Value = (int) messageFile.TaskProgress;
            if (!float.IsNaN(messageFile.OverallProgress))
                m_bufferQuota.EditValue = messageFile.OverallProgress;

            // Items are matched by Path. When a file reaches FINISHED, its UnformattedSize is
            // added to BytesSent under a lock on the job before throughput is shown.
            var data = m_job.Items.Find(i => i.Path.Equals(messageFile.Path)) as StoreImportItem;
            if (data != null)
            {
                data.State = messageFile.State;
                viewFiles.RefreshData();
                if (data.State == StoreMigrationFileProgressMessage.FileTransferState.FINISHED)
                {
                    lock (jobStore)
                    {
                        jobStore.BytesSent += data.UnformattedSize;
                        lblThroughput.Text = jobStore.Throughput.ToString();
                    }
                }
            }
        }
        else if (message is StoreMigrationFilesToMigrateMessage messageFiles)
        {
            // Replaces the job's items with the files the core will migrate, wrapped as
            // StoreImportItem, and rebinds the grid.
            m_job.Items =
                messageFiles.FilesToMigrate.Select(i => (ImportItem) new StoreImportItem(i.Item1, i.Item2)).ToList();
            colFileStart.Visible = false;
            colFileStop.Visible = false;
            gridFiles.DataSource = m_job.Items;
            viewFiles.RefreshData();
        }
        
        // Every progress message is also logged, and the status label shows its flattened text.
        OnHdValidationMessage(new HdValidationMessage(message.Type, message.Message));
        lblStatus.Text = m_sStatusMessage;
    }

    /// <summary>
    /// Called when a store migration process has finished (successfully or not).
    /// </summary>
    /// <param name="success">True if the migration succeeded.</param>
    /// <param name="reason">Text describing the finish status.</param>
    /// <param name="quiet">True if the migration job is over; the status display is reset and the reason is shown in a message box.
    /// Otherwise the reason is only added to the message list.</param>
    private void OnStoreMigrationProcessFinished(bool success, string reason, bool quiet)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action<bool, string, bool>(OnStoreMigrationProcessFinished),
                success, reason, quiet);
            return;
        }

        // Quiet means the job is over: m_job is cleared, so later progress messages are ignored,
        // the display is reset, and the reason is shown to the user. Otherwise the reason is only
        // logged.
        if (quiet)
        {
            m_terminateRequested = false;
            m_job = null;
            ResetStatusEntries();
            hdstatb();
            var form = ParentForm;
            var icon = success
                ? MessageBoxIcon.Information
                : MessageBoxIcon.Error;
            MessageBox.Show(form, reason, Resources.hdstatks, MessageBoxButtons.OK, icon);
        }
        else
        {
            var type = success
                ? HdValidationType.INFO
                : HdValidationType.ERROR;
            OnHdValidationMessage(new HdValidationMessage(type, reason));
        }
    }
    
    #endregion
}
