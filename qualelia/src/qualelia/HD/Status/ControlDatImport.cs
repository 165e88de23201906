/*
 * Runs an import of recorded data files into a chosen store and shows its progress in this
 * control. Import runs a three-page wizard that fills a shared ParameterBlock, then starts Run on
 * a worker thread. Run reads each file's time range, drops files outside the requested times,
 * optionally erases overlapping store ranges, and writes the files one by one through an
 * HdWriterProxy. Worker-side updates reach the labels, grids and progress bars through Invoke or
 * BeginInvoke in the MultiValidation, MultiValidationStatus and Validation methods. The fields
 * abort, operationFinished and thr are shared between the UI thread and the worker, and the
 * toolbar buttons are enabled from them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using qualelia.HD.Client;
using qualelia.HD.Client.Files;
using qualelia.HD.Common;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Status.Properties;
using qualelia.Logging;


namespace qualelia.HD.Status
{
    partial class ControlDatImport : UserControl
    {
        /// <summary>
        /// Icon drawn in front of every file path in the files grid.
        /// </summary>
        static Image imageBlueproc = Resources.hdstatbpc;
        /// <summary>
        /// Icons for log messages, indexed by the integer value of the message type, so types must
        /// map to 0 to 3.
        /// </summary>
        static Image[] imagesState = { Resources.hdstatbpe, Resources.hdstatbpt, Resources.hdstatbqw, Resources.hdstatbpg };

        /// <summary>
        /// Filled by the wizard in Import on the UI thread, then read by Run on the worker thread
        /// and by InitProgress.
        /// </summary>
        private ParameterBlock parameters;
        /// <summary>
        /// Set by the abort button; Run and EraseInterferingRangeFromImport poll it. Run clears it
        /// at both its start and its end.
        /// </summary>
        private bool abort;
        /// <summary>
        /// Set by Validation when the service reports the finished marker; Run uses it to check
        /// that a pending erase completed before writing.
        /// </summary>
        private bool operationFinished;
        /// <summary>
        /// Non-null only while an import runs; Validation ignores messages and the toolbar state is
        /// derived from it.
        /// </summary>
        private Thread thr;
        /// <summary>
        /// Latest info text from MultiValidation; Run's write loop shows it in lblStatus when no
        /// interfering data source is reported.
        /// </summary>
        private string progressText;
        private GenericProgressBar progressBarGeneric;
        /// <summary>
        /// Bound to gridMsg, so adding a message here adds a row to the log grid.
        /// </summary>
        private BindingList<HdValidationMessage> msgs;

        public ControlDatImport()
        {
            InitializeComponent();
            parameters   = null;
            abort        = false;
            progressText = "";
            thr          = null;
            operationFinished = false;
            msgs         = new BindingList<HdValidationMessage>();
            gridMsg.DataSource = msgs;

            // The overall progress bar is built here, not in the designer, and is docked to fill
            // pnlProgress.
            progressBarGeneric = new GenericProgressBar();
            progressBarGeneric.ValueViews = 2;
            progressBarGeneric.Minimum = 0;
            progressBarGeneric.Maximum = 100;
            progressBarGeneric.Dock = System.Windows.Forms.DockStyle.Fill;
            progressBarGeneric.BackColor = this.BackColor;
            progressBarGeneric.Positions = SystemColors.Highlight;
            pnlProgress.Controls.Add( progressBarGeneric );

            // Starts from the same blank state that Run restores when an import ends.
            Reset();
        }

		private MainFormStatus mainForm { get { return Program.Context.MainForm; } }

		/// <summary>
		/// Abort is enabled only while a worker thread exists and no abort is pending; Import only
		/// when no thread runs and the service is up. Exceptions are swallowed.
		/// </summary>
		public void UpdateToolbarControls()
        {
            try
            {
                if (InvokeRequired) { Invoke(new Action(UpdateToolbarControls)); return; }
                btnAbort.Enabled               = thr != null && !abort;
                btnImport.Enabled              = thr == null && mainForm.IsHdServiceRunning();
            }
            catch
            {
            }
        }

        #region thread handling, button handling
        /// <summary>
        /// Stops the service first if it is busy, for example during an erase, then sets the flag
        /// that Run polls between steps and during writing.
        /// </summary>
        public void btnAbort_Click(object sender, EventArgs e)
        {
            if (mainForm.IsHdServiceBusy())
                mainForm.StopHdService();
            abort = true;
            UpdateToolbarControls();
        }

        /// <summary>
        /// Marshals itself to the UI thread, because Run calls it from the worker. It also replaces
        /// the files grid source with an empty list, so the file list is cleared after each import.
        /// </summary>
        private void Reset()
        {
            try
            {
                if (InvokeRequired) { Invoke(new Action(Reset)); return; }

                lblStatus.Text = "";
                lblBuffer.Text = "";
                lblThroughput.Text = "";
                pbStore.Image = null;
                lblStore.Text = "";
                progressFile.Value = 0;
                progressFile.Enabled = false;
                progressBarGeneric.EditValue = 0;
                progressBarGeneric.Enabled = false;

                gridFiles.DataSource = new List<DatItem>();
                viewFiles.RefreshData();
            }
            catch
            {
            }
        }

        #region DrawGroup with icon
        /// <summary>
        /// Paints the background, draws the icon 2 pixels from the left and vertically centred,
        /// then draws the text 6 pixels past the icon. For a cell 20 high and an icon 16 high, the
        /// icon sits 2 pixels down. Setting Handled suppresses the grid's default drawing.
        /// </summary>
        private void DrawGroup(RowCellCustomDrawEventArgs e, Image image, string text)
        {
            e.Appearance.DrawBackground(e.Cache, e.Bounds);
            Rectangle r = e.Bounds;
            r.Offset(2, (e.Bounds.Height - image.Height) / 2);
            e.Graphics.DrawImageUnscaled(image, r);
            r = e.Bounds;
            r.X += (6 + image.Width);
            r.Width -= (6 + image.Width);
            e.Appearance.DrawString(e.Cache, text, r);
            e.Handled = true;
        }

        private void viewFiles_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Only real data rows in the path column are drawn with the icon; negative handles are
            // group or special rows.
            if (e.RowHandle >= 0 && e.Column == colFile && viewFiles.GetRow(e.RowHandle) is DatItem)
            {
                DrawGroup(e, imageBlueproc, e.DisplayText);
            }
        }

        private void viewMsg_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.RowHandle >= 0 && e.Column == colMessage)
            {
                HdValidationMessage msg = (sender as GridView).GetRow(e.RowHandle) as HdValidationMessage;
                if (msg != null)
                {
                    // The message type picks the icon, so a type value outside 0 to 3 would index
                    // past the array.
                    DrawGroup(e, imagesState[(int)msg.Type], e.DisplayText);
                }
            }
        }
        #endregion

        /// <summary>
        /// Uses synchronous Invoke, so the worker waits until the message is in the bound list
        /// before going on.
        /// </summary>
        private void MultiValidation(HdValidationMessage msg)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<HdValidationMessage>(MultiValidation), msg);
                return;
            }

            // Besides logging, this message becomes the text that the write loop shows in
            // lblStatus.
            progressText = msg.Text;
            msgs.Add(msg);
        }

        /// <summary>
        /// The parameter hides the field, so the field is reached as this.msgs. The array must hold
        /// at least one message, because its last text becomes progressText.
        /// </summary>
        private void MultiValidation(HdValidationMessage[] msgs)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<HdValidationMessage[]>(MultiValidation), msgs);
                return;
            }

            progressText = msgs[msgs.Length - 1].Text;
            foreach (HdValidationMessage msg in msgs)
            {
                this.msgs.Add(msg);
            }
        }

		/// <summary>
		/// Shows only the last message's text in lblStatus and logs none of them. Run passes it to
		/// the writer as the status callback. Errors, including an empty array, are swallowed.
		/// </summary>
		private void MultiValidationStatus(HdValidationMessage[] msgs)
		{
			try
			{
				if (InvokeRequired)
				{
					Invoke(new Action<HdValidationMessage[]>(MultiValidationStatus), msgs);
					return;
				}

				lblStatus.Text = msgs[msgs.Length - 1].Text;
			}
			catch
			{
			}
		}

        /// <summary>
        /// Runs on the UI thread through BeginInvoke, so the caller does not wait. Messages are
        /// dropped when empty, when no import runs, or after an abort.
        /// </summary>
        public void Validation(HdValidationMessage msg)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<HdValidationMessage>(Validation), msg);
                return;
            }

            if (msg == null || String.IsNullOrEmpty(msg.Text) || thr == null || abort)
                return;

            // This marker only sets the flag that EraseInterferingRangeFromImport waits for, and
            // it is never shown.
            if (msg.Type == HdValidationType.Debug && msg.Text == "$OPERATION_FINISHED")
            {
                operationFinished = true;
                return;
            }

            // Text of the form "percent|text" carries file progress: "42.7|Copying" sets the file
            // bar to 42 and leaves "Copying" as the text. Without a parsable prefix, the text is
            // used unchanged.
            int c = msg.Text.IndexOf('|');
            float progressPercent;
            if (c >= 0 && float.TryParse(msg.Text.Substring(0, c), NumberStyles.Number, CultureInfo.InvariantCulture, out progressPercent))
            {
                if (Single.IsNaN(progressPercent) || Single.IsInfinity(progressPercent))
                    progressPercent = 0;

                msg.Text = msg.Text.Substring(c + 1);
                progressFile.Value = (int)progressPercent;
            }

            lblStatus.Text = msg.Text;

            // Only messages with the maximum indention value that do not overwrite are added to
            // the log; all others just update the status label.
            if (msg.Indention == Int16.MaxValue && !msg.Overwrite)
                msgs.Add(msg);
        }

        /// <summary>
        /// Asks the service to erase a range from the target store, then routes the service's
        /// messages into Validation until the erase is done. The subscription is removed at the
        /// end, even after an exception.
        /// </summary>
        private void EraseInterferingRangeFromImport(TimeRangeUtc cleanRange)
        {
            qualeliaLogger.DebugFormat("erasing " + cleanRange.ToString());
            MultiValidation(new HdValidationMessage(HdValidationType.Info,
                string.Format(Resources.hdstatbmg, cleanRange)));

            // Cleared here so that only a finished marker arriving during this erase can set it
            // again. Run checks it afterwards.
            operationFinished = false;
            mainForm.Validation += Validation;
            try
            {
                string message;
                if (mainForm.EraseRange(parameters.StoreProps.Name, cleanRange, out message))
                {
                    // Polls every 250 ms until the service is idle, then waits up to 10 x 250 ms =
                    // 2.5 s for the finished marker. An abort ends both waits.
                    while (!abort && mainForm.IsHdServiceBusy())
                        Thread.Sleep(250);

                    for (int i = 0; i < 10; ++i)
                    {
                        Thread.Sleep(250);
                        if (abort || operationFinished)
                            break;
                    }
                }
                else
                {
                    Validation(new HdValidationMessage(HdValidationType.Error, message));
                }
            }
            catch (Exception e)
            {
                Validation(new HdValidationMessage(HdValidationType.Error, e.Message));
            }
            mainForm.Validation -= Validation;
        }
        #endregion

        /// <summary>
        /// Settings gathered by the wizard for one import: source path and files, requested time
        /// range, target store, credentials, host name and writer processing options.
        /// </summary>
        private class ParameterBlock
        {
            public UncPath Path;
            public List<DatItem> Items;
            public TimeRangeUtc ReadTimes;
            public HdStoreConfig StoreProps;
            public string Username;
            public string Password;
            public string HostName;
			public HdWriterProcessingState HdWriterIni;
		}

		/// <summary>
		/// Worker thread body. It connects to the source share, scans and filters the files, builds
		/// erase ranges, writes each file, and finally disconnects and resets the UI. The argument
		/// is unused; settings come from the parameters field.
		/// </summary>
		private void Run(object parameterBlock)
        {
            abort = false;
            string e = null;
            try
            {
                UpdateToolbarControls();
                if (Program.Context.UncConnections.Connect(parameters.Path, out e))
                {
                    ParameterBlock pb  = parameters;
                    long writtenBytes  = 0;
                    long totalBytes    = 0;
                    UncPath unc        = new UncPath(pb.Path);
                    HdStoreId id       = new HdStoreId(mainForm.StoreManager, mainForm.Store, pb.StoreProps.Name);
                    // The progress widgets are touched on the UI thread; InitProgress needs
                    // parameters to be filled already.
                    this.Invoke(new Action(InitProgress));
                    float currentFileBytes = 0;
                    HdWriterProxy w    = new HdWriterProxy(Program.Context.HostName);
                    try
                    {
                        // calculate number of bytes and read time range (if not set before) for all dat items
                        int progress             = 0;
                        int previousProgress     = -1;
                        MultiValidation(new HdValidationMessage(HdValidationType.Info, Resources.hdstatbrf));
                        MultiValidationStatus(new HdValidationMessage[] { new HdValidationMessage(HdValidationType.Info, String.Format(Resources.hdstatbre, 0)) });

                        // Scan pass: reads the time range of files that lack a valid one, and
                        // reports percent done as i*100/(Count-1). With 5 files, i=2 gives 50. A
                        // single file gives 100.
                        for (int i = 0; i < pb.Items.Count; ++i)
                        {
                            DatItem item = pb.Items[i];
                            if (!item.Range.IsValid())
                            {
                                item.Range = w.ReadTimesUtcFromDat(new UncPath(item.File.DirectoryName), item.File.Name);
                                progress = pb.Items.Count > 1 ? (i * 100) / (pb.Items.Count - 1) : 100;
                                if (progress != previousProgress)
                                {
                                    MultiValidationStatus(new HdValidationMessage[] { new HdValidationMessage(HdValidationType.Info, String.Format(Resources.hdstatbre, progress)) });
                                }
                            }

                            // Files whose valid range misses the requested times are removed on
                            // the UI thread. Invoke is synchronous, so the i-- inside the lambda
                            // takes effect before the loop advances and the next file is not
                            // skipped. Files still without a valid range are kept and counted.
                            if (item.Range.IsValid() && !item.Range.Intersects(pb.ReadTimes))
                                this.Invoke(new Action(() => { pb.Items.RemoveAt(i--); viewFiles.RefreshData(); }));
                            else
                                totalBytes += item.Bytes;

                            previousProgress = progress;
                            if (abort)
                                break;
                        }

                        // sort the items
                        pb.Items.Sort((o1, o2) => o1.Start.CompareTo(o2.Start));

                        // create list of ranges to delete
                        MultiValidation(new HdValidationMessage(HdValidationType.Info, Resources.hdstatbrg));
                        List<TimeRangeUtc> eraseTimes = new List<TimeRangeUtc>();
                        // In append mode, ranges of sorted files are merged while the next range
                        // meets the current range widened by 30 minutes. Files at 10:00-10:20 and
                        // 10:40-11:00 merge into one range, while a file at 12:00 starts a new
                        // one. Each merged range becomes one erase.
                        if (pb.HdWriterIni.Append && (pb.Items.Count > 0))
                        {
                            TimeRangeUtc cleanRange = pb.Items[0].Range;
                            for (int i = 1; i < pb.Items.Count; ++i)
                            {
                                TimeRangeUtc curRange = pb.Items[i].Range;
                                if (TimeRangeUtc.Inflate(cleanRange, TimeSpan.FromMinutes(30)).Intersects(curRange))
                                    cleanRange = TimeRangeUtc.Merge(cleanRange, curRange);
                                else
                                {
                                    eraseTimes.Add(cleanRange);
                                    cleanRange = curRange;
                                }
                            }
                            eraseTimes.Add(cleanRange);
                        }


                        // write each dat file into the hd store
                        for (int i = 0; i < pb.Items.Count; ++i)
                        {
                            // Set true so that a file needing no erase passes the check below;
                            // EraseInterferingRangeFromImport clears it, and only the finished
                            // marker sets it again.
                            operationFinished = true;
                            DatItem cur = pb.Items[i];

                            // Each erase range runs once, just before the first file it overlaps,
                            // and is then removed; j-- keeps the index on the next range.
                            for (int j = 0; j < eraseTimes.Count; ++j)
                            {
                                TimeRangeUtc cleanRange = eraseTimes[j];
                                if (cleanRange.Intersects(pb.Items[i].Range))
                                {
                                    EraseInterferingRangeFromImport(eraseTimes[j]);
                                    eraseTimes.RemoveAt(j--);
                                }
                            }

                            if (!operationFinished)
                            {
                                MultiValidation(new HdValidationMessage(HdValidationType.Error, Resources.hdstatbmf));
                                break;
                            }

                            // A missing writer configuration is generated from the file itself,
                            // taken from the writer and then cleared from it.
                            if (pb.Items[i].Config == null)
                            {
                                w.GenerateConfig(new UncPath(pb.Items[i].File.DirectoryName),
                                    pb.Items[i].File.Name,
                                    pb.HostName,
                                    id,
                                    pb.StoreProps.Type,
                                    false);
                                pb.Items[i].Config = w.GetConfig(null);
                                w.ClearConfig();
                            }

                            this.Invoke(new Action(() =>
                            {
                                cur.StateIndex = 0;
                                viewFiles.FocusedRowHandle = i;
                                viewFiles.RefreshRow(viewFiles.GetRowHandle(i));
                            }));

                            qualeliaLogger.DebugFormat("importing " + cur.Path);
                            MultiValidation(new HdValidationMessage(HdValidationType.Info, String.Format(Resources.hdstatbrh, cur.Path)));

                            string Filename = Path.GetFileName(cur.Path);
                            unc.Dir = Path.GetDirectoryName(cur.Path);


                            // Post-processing is skipped when the next file starts within 5
                            // seconds of this file's stop and both files have equal
                            // configurations. For example, a stop at 10:00:00 and a next start at
                            // 10:00:03 qualify. lastItem tells the writer this is the final file.
                            bool skipPostProcessing = false;
                            bool lastItem = (i == pb.Items.Count - 1);
                            if (i < pb.Items.Count - 1)
                            {
                                DatItem next = pb.Items[i + 1];
                                if (cur.Range.IsValid() && next.Range.IsValid())
                                {
                                    TimeRangeUtc stopRange = new TimeRangeUtc(cur.Range.StopTicks, cur.Range.StopTicks, true);
                                    stopRange = TimeRangeUtc.Inflate(stopRange, TimeSpan.FromSeconds(5));
                                    if (stopRange.Contains(next.Range.StartTicks))
                                    {
                                        if (next.Config == null)
                                        {
                                            w.GenerateConfig(new UncPath(next.File.DirectoryName),
                                                next.File.Name,
                                                pb.HostName,
                                                id,
                                                pb.StoreProps.Type,
                                                false);
                                            next.Config = w.GetConfig(null);
                                            w.ClearConfig();
                                        }

                                        if (pb.Items[i].Config != null && next.Config != null && pb.Items[i].Config.Equals(next.Config))
                                        {
                                            skipPostProcessing = true;
                                        }
                                    }
                                }
                            }


                            // The cached configuration is cleared before Generate; the next file's
                            // configuration may already have been built above for the comparison.
                            pb.Items[i].Config = null;
                            HdWriterReport report = w.Generate(
                                unc,
                                Filename,
                                pb.HostName,
                                id,
                                pb.Username, pb.Password,
                                pb.HdWriterIni,
                                skipPostProcessing,
                                lastItem, false,
                                MultiValidationStatus);

                            MultiValidationStatus(new HdValidationMessage[] { new HdValidationMessage(HdValidationType.Info, String.Format(Resources.hdstatbrd, pb.Items[i].Path)) });
                            // Storage runs only when the report says the file can be activated and
                            // the file has bytes. An activatable empty file is marked successful
                            // without writing.
                            if (report.Activatable)
                            {
                                Exception exception = null;
                                if (pb.Items[i].Bytes > 0)
                                {
                                    try
                                    {
                                        w.StartStorage();
                                        // Polls every 250 ms until the writer stops. After an
                                        // abort it keeps polling until StopStorage has taken
                                        // effect.
                                        while (w.IsWriterRunning())
                                        {
                                            if (abort)
                                            {
                                                try { w.StopStorage(); } catch { }
                                            }
                                            Thread.Sleep(250);
                                            currentFileBytes = w.WrittenBytes;

                                            this.Invoke(new Action(() =>
                                            {
                                                lblThroughput.Text = w.Throughput.ToString();
                                                // Buffer fill is doubled and clamped to 0 to 100, so
                                                // 30 shows as 60% and 70 as 100%. Both progress
                                                // values are float ratios of bytes written, clamped
                                                // to 0 to 100.
                                                lblBuffer.Text = Math.Max(0, Math.Min(100, w.BufferFilledPercent * 2)) + "%";
                                                progressFile.Value = (int)Math.Max(0, Math.Min(100, currentFileBytes / cur.Bytes * 100));
                                                progressBarGeneric.EditValue = Math.Max(0, Math.Min(100, (writtenBytes + currentFileBytes) / totalBytes * 100));
                                                if (w.HasInterferingDatasource())
                                                    lblStatus.Text = String.Format(Resources.hdstatbrc, lblBuffer.Text);
                                                else
                                                    lblStatus.Text = progressText;
                                            }));
                                        }
                                        exception = w.WriterError;
                                    }
                                    catch (Exception writerException)
                                    {
                                        exception = writerException;
                                    }
                                }
                                if (exception == null)
                                {
                                    // StateIndex is 0 while a file is being written, 1 after
                                    // success and 2 after failure.
                                    pb.Items[i].StateIndex = 1;
                                    qualeliaLogger.DebugFormat(" -> success");
                                    MultiValidation(new HdValidationMessage(HdValidationType.Info, String.Format(Resources.hdstatbri, pb.Items[i].Path)));
                                }
                                else
                                {
                                    pb.Items[i].StateIndex = 2;
                                    qualeliaLogger.DebugFormat(" -> failure: " + exception);
                                    MultiValidation(new HdValidationMessage(HdValidationType.Error, String.Format(Resources.hdstatbrb, pb.Items[i].Path, exception.Message)));
                                }



                                this.Invoke(new Action(() => viewFiles.RefreshRow(viewFiles.GetRowHandle(i))));
                            }
                            else
                            {
                                pb.Items[i].StateIndex = 2;
                                MultiValidation(report.Errors);
                                MultiValidation(new HdValidationMessage(HdValidationType.Error, String.Format(Resources.hdstatbra, pb.Items[i].Path)));

                            }

                            if (abort)
                            {
                                qualeliaLogger.DebugFormat("user aborted");
                                MultiValidation(new HdValidationMessage(HdValidationType.Error, Resources.hdstatbqy));
                                break;
                            }

                            // The finished file's full size is added to the overall count,
                            // whatever the writer reported.
                            currentFileBytes = 0;
                            writtenBytes += pb.Items[i].Bytes;
                        }
                    }
                    finally
                    {
                        if (w != null) w.Dispose();
                    }
                }
                else
                {
                    qualeliaLogger.DebugFormat("UNC error");
                    MultiValidation(new HdValidationMessage(HdValidationType.Error, e));
                }
            }
            catch (Exception e2)
            {
                qualeliaLogger.DebugFormat("UNEXPECTED ERROR: " + e2);
                MultiValidation(new HdValidationMessage(HdValidationType.Error, e2.Message));
            }

            // Cleanup runs on every path, including the UNC connection failure. Clearing thr
            // re-enables Import and makes Validation ignore further messages.
            Program.Context.UncConnections.Disconnect(parameters.Path);

            abort    = false;
            thr      = null;

            Reset();

            UpdateToolbarControls();

            qualeliaLogger.DebugFormat("terminated");
        }

        /// <summary>
        /// Called through Invoke from Run; it shows the target store's name and image and enables
        /// both progress bars at zero.
        /// </summary>
        private void InitProgress()
        {
            lblStatus.Text = "";
            lblStore.Text = parameters.StoreProps.Name;
            pbStore.Image = StoreImages.GetImage(parameters.StoreProps.Type, false, parameters.StoreProps.Enabled);
            progressBarGeneric.EditValue = 0;
            progressBarGeneric.Enabled = true;
            progressFile.Value = 0;
            progressFile.Enabled = true;
        }

        /// <summary>
        /// Builds the wizard pages as source, store and settings. Committing the source page copies
        /// its choices into a new ParameterBlock and sets up the store page. Committing the store
        /// page loads the writer settings page. Only an OK result starts the worker.
        /// </summary>
        private void Import(object sender, EventArgs e)
        {
            try
            {
                IHdReader reader = Program.Context.ConnectReader(this, null, false, false);
                if (reader == null)
                    return;

                string username = reader.UserLoginInfo.UserName;
                string password = reader.UserLoginInfo.Password;
                using (WizardDialog wizard = new WizardDialog())
                using (WriterSettingsPage settingsPage = new WriterSettingsPage(true))
                using (DatImportStorePage storePage = new DatImportStorePage(mainForm))
                using (DatImportSourcePage sourcePage = new DatImportSourcePage(mainForm.StoreManager, mainForm.Store, username))
                {
                    // The Next button follows the source page's validity.
                    sourcePage.ValidityChanged += valid => wizard.SetNextEnabled(valid);
                    sourcePage.Initialize();
                    parameters = new ParameterBlock();
                    parameters.HdWriterIni = new HdWriterProcessingState();
                    sourcePage.Committed += () =>
                    {
                        Cursor old = Cursor;
                        Cursor = Cursors.WaitCursor;
                        parameters.Path = sourcePage.Path;
                        parameters.ReadTimes = sourcePage.ReadTimes;
                        parameters.Items = sourcePage.Items;
                        parameters.StoreProps = sourcePage.Store;
                        parameters.Username = username;
                        parameters.Password = password;
                        parameters.HostName = sourcePage.HostName;
                        storePage.Setup(parameters.Items, parameters.HostName, parameters.StoreProps);
                        Cursor = old;
                    };
                    storePage.Committed += () =>
                    {
                        Cursor old = Cursor;
                        Cursor = Cursors.WaitCursor;
                        settingsPage.Load(parameters.HdWriterIni, storePage.GetSettings());
                        Cursor = old;
                    };
                    wizard.Text = Resources.hdstatbqz;
                    wizard.Icon = Resources.hdstatbnw;
                    wizard.Pages = new List<IWizardPage>() { sourcePage, storePage, settingsPage };
                    if (wizard.ShowDialog() == DialogResult.OK)
                    {
                        msgs.Clear();
                        viewMsg.RefreshData();
                        // The grid is bound to the same list that Run edits, so removals and state
                        // changes show after a refresh.
                        gridFiles.DataSource = parameters.Items;
                        viewFiles.RefreshData();
                        thr = new Thread(new ParameterizedThreadStart(Run));
                        thr.Name = "DatImport";
                        thr.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                qualeliaLogger.Log(ex);
            }
        }
	}
}
