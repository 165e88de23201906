/*
 * Runs a tray-resident application context that shows the state of a local server connection and
 * lets the user open a status window, start, stop or restart a Windows service, build a support
 * zip and log on to the server. The static entry hdstatbhc creates the single instance and assigns
 * it a client for localhost on the configured port. It then either creates a hidden window and
 * schedules an immediate service stop followed by exit, or starts a one-second reconnect timer and
 * acts on the show, stop, start and elevated-action flags. Client events update the tray icon and
 * show balloon warnings. Without administrator rights, service control and elevated actions
 * relaunch the executable with arguments and end this instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.ServiceProcess;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using Microsoft.Win32;
using qualelia.HD.Client;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.HD.Status.Properties;
using qualelia.Logging;

namespace qualelia.HD.Status
{
    /// <summary>
    /// Single tray context; hdstatbgf holds the instance built by hdstatbhc, and hdstatbic exposes
    /// it to other code.
    /// </summary>
    class hdstatbf : ApplicationContext
    {
        internal static Icon hdstatbgg = Resources.hdstatbnz;
        internal static Icon hdstatbgh = Resources.hdstatboa;
        /// <summary>
        /// Alias of hdstatbgg, so both names share one icon object.
        /// </summary>
        internal static Icon hdstatbgi = hdstatbgg;
        internal static Icon hdstatbgj = Resources.hdstatbny;

        /// <summary>
        /// Small-size copies used as tray icons: hdstatbgk for Online and NoReadWrite, hdstatbgl at
        /// start and for non-error offline states, hdstatbgn for Error.
        /// </summary>
        private static Icon hdstatbgk = new Icon(hdstatbgg, SystemInformation.SmallIconSize);
        private static Icon hdstatbgl = new Icon(hdstatbgh, SystemInformation.SmallIconSize);
        /// <summary>
        /// Alias of hdstatbgk.
        /// </summary>
        private static Icon hdstatbgm = hdstatbgk;
        private static Icon hdstatbgn = new Icon(hdstatbgj, SystemInformation.SmallIconSize);

        private static hdstatbf hdstatbgf;

        /// <summary>
        /// Returns true unless the context already exited during these calls; hdstatbgo is set only
        /// at the end of ExitThreadCore. For example, a non-administrator passing stop=true gets a
        /// relaunch from hdstatbhv, which calls ExitThread, so the result is false; if the
        /// credentials dialog is cancelled instead, nothing exits and the result is true.
        /// </summary>
        public static bool hdstatbhc(bool hdinitnormal, bool show, bool stop, bool start, hdstatbd hdinitclientaction)
        {
            hdstatbgf = new hdstatbf();
            // Assigning through the hdstatmh setter subscribes the status and notification
            // handlers and calls hdstatdv when hdstatdu reports false.
            hdstatbgf.hdstatmh = new hdstatc("localhost", new HdServerConfig().Port);

            if (hdinitnormal)
            {
                // Normal mode: the hidden window must exist first, because hdstatbhv uses it as
                // dialog parent when no status form exists; the 250 ms timer then stops the
                // service without asking and exits the application.
                hdstatbgf.hdstatbhd();
                hdstatbgf.hdstatbhf();
            }
            else
            {
                // The reconnect timer keeps calling hdstatdv every second while hdstatdu reports
                // false, because the connection may only be possible after a delay.
                hdstatbgf.hdstatbhe();
                hdstatbgf.hdstatbhd();

                if (show)
                    hdstatbgf.hdstatbhg();
                // Stop and start both pass forceExternalProcess=true, so if this instance still
                // lacks rights, a credentials dialog is used instead of another elevation prompt.
                if (stop)
                    hdstatbgf.hdstatbhv(true, false, false, true);
                if (start)
                    hdstatbgf.hdstatbhv(false, true, false, true);

                // hdstatbhu returns at once when the action equals hdstatbfs.
                hdstatbgf.hdstatbhu(hdinitclientaction, true);
            }

            // hdstatbgo becomes true only in ExitThreadCore, so the negation tells the caller
            // whether the context is still alive.
            return !hdstatbgf.hdstatbgo;
        }

        public static hdstatbf hdstatbic { get { return hdstatbgf; } }

        public hdstatbf()
        {
            // Logs the OS version and the product version before any UI is created.
            qualeliaLogger.Log(Level.Debug, Environment.OSVersion.ToString());
            qualeliaLogger.Log("taldeVik v" + hdcau.hdcos());

            // hdstatbgq (status form) and hdstatbgs (progress dialog) start empty; hdstatbhi
            // treats a non-null hdstatbgs as an operation in progress.
            hdstatbgq = null;
            hdstatbgs = null;
            hdstatbgo = false;

            // Initialize Tray Icon
            hdstatfa = new Container();
            // The NotifyIcon belongs to the hdstatfa container, so disposing the container in
            // Dispose also removes the icon and the timers created later.
            hdstatbgp = new NotifyIcon(hdstatfa);
            hdstatbgp.Text = Resources.hdstatbsv;
            // Starts with the offline icon; hdstatayc replaces text and icon once the client
            // reports a state.
            hdstatbgp.Icon = hdstatbgl;

            var menu = new ContextMenuStrip();
            // The three service items share hdstatbhk, which tells them apart by reference:
            // hdstatbgt starts, hdstatbgu stops, and hdstatbgv stops and then starts.
            hdstatbgt = new ToolStripMenuItem(Resources.hdstatbtc, null, hdstatbhk);
            hdstatbgu = new ToolStripMenuItem(Resources.hdstatbtf, null, hdstatbhk);
            hdstatbgv = new ToolStripMenuItem(Resources.hdstatbsl, null, hdstatbhk);
            // hdstatbgw builds the support zip; its Enabled state is refreshed in hdstatbhi from
            // hdstatdu each time the menu opens.
            hdstatbgw = new ToolStripMenuItem(Resources.hdstatbtm, null, hdstatbhl);

            var support = new ToolStripMenuItem(Resources.hdstatbnq);
            support.DropDownItems.Add(new ToolStripMenuItem(Resources.hdstatbtl, null, hdstatbhn));
            support.DropDownItems.Add(hdstatbgw);
            support.DropDownItems.Add(new ToolStripMenuItem(Resources.hdstatbuz, null, hdstatbho));
            support.DropDownItems.Add(new ToolStripSeparator());
            support.DropDownItems.Add(new ToolStripMenuItem(Resources.hdstatbiq, null, hdstatbhp));


            menu.Items.Add(new ToolStripMenuItem(Resources.hdstatdv, null, hdstatbhj));
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add(hdstatbgt);
            menu.Items.Add(hdstatbgu);
            menu.Items.Add(hdstatbgv);
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add(support);
            menu.Items.Add(new ToolStripMenuItem(Resources.hdstatbmr, null, hdstatbhq));
            // Enabled states are recomputed on every Opening, so they reflect the service status
            // at the moment of the right-click.
            menu.Opening += hdstatbhi;
            hdstatbgp.ContextMenuStrip = menu;

            hdstatbgp.DoubleClick += hdstatbhr;

            // The icon only appears once Visible is true; ExitThreadCore sets it back to false so
            // no stale icon remains after exit.
            hdstatbgp.Visible = true;

            DefaultLookAndFeel lnf = new DefaultLookAndFeel(); // needed to set LookAndFeel of DevExpress
            lnf.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            lnf.LookAndFeel.UseWindowsXPTheme = true;

            hdstatbgy = new hdstatbc();
            // A new Guid per instance, so every run of this program writes with its own origin
            // identifier.
            hdstatbgz = new HdWriterOrigin(Guid.NewGuid(), "qualeliaHD manager");
        }

        // Create an invisible wnd to be notified by the HdServer(service)-thread(s)
        private void hdstatbhd()
        {
            // The window is created but never shown; default CreateParams give a handle that can
            // receive messages, and ExitThreadCore destroys it.
            hdstatbgr = new hdstatbe(this);
            hdstatbgr.CreateHandle(new CreateParams());
        }

        // Create a timer for when no HdServer(service)-Thread is available
        public void hdstatbhe()
        {
            // Added to the hdstatfa container and never stopped, so it ticks every second until
            // the container is disposed.
            Timer timerStop = new Timer(hdstatfa);
            timerStop.Tick += hdstatbib;
            timerStop.Interval = 1000; // Test every second
            timerStop.Start();
        }

        public void hdstatbhf()
        {
            // init with waiting time
            Timer timerStop = new Timer(hdstatfa);
            // The timer stops itself first so the handler runs only once; it then stops the
            // service without a confirmation prompt and exits the whole application.
            timerStop.Tick += (sender, e) =>
            {
                timerStop.Stop();
                hdstatbhv(true, false, false, false);
                Application.Exit();
            };
            // Fires 250 ms after start, giving the message loop time to start before the stop
            // runs.
            timerStop.Interval = 250;
            timerStop.Start();
        }

        protected override void Dispose(bool disposing)
        {
            // Only on an explicit dispose is the container released, which also disposes the
            // NotifyIcon and the timers.
            if (disposing)
            {
                if (hdstatfa != null)
                    hdstatfa.Dispose();
                hdstatfa = null;
            }
            // The reader is disposed whether or not disposing is true.
            if (hdstataan != null) ((IDisposable)hdstataan).Dispose();
            // Going through the setter detaches the event handlers and disposes the client.
            hdstatmh = null;
        }

        protected override void ExitThreadCore()
        {
            if (hdstatbgq != null)
            {
                // The handler must be removed before Close, because hdstatbhh cancels every close
                // and would only hide the form.
                hdstatbgq.FormClosing -= hdstatbhh; // Event ueberschreiben
                hdstatbgq.Close();
                hdstatbgq = null;
            }
            if (hdstatbgr != null)
            {
                hdstatbgr.DestroyHandle();
                hdstatbgr = null;
            }
            hdstatbgp.Visible = false;
            base.ExitThreadCore();
            // Set after the base call so hdstatbhc can report that the context has ended.
            hdstatbgo = true;
        }

        /// <summary>
        /// Creates the status form on first use and keeps it afterwards; closing only hides it, so
        /// later calls reuse the same form.
        /// </summary>
        public void hdstatbhg()
        {
            // Create Status form when not existing
            if (hdstatbgq == null)
            {
                hdstatbgq = new hdstatas();
                // Routing FormClosing here turns the close button into a hide.
                hdstatbgq.FormClosing += hdstatbhh;
            }

            hdstatbgq.WindowState = FormWindowState.Normal;
            hdstatbgq.ShowInTaskbar = true;
            hdstatbgq.Visible = true;
            hdstatbgq.Activate();
            // Runs on every show, including when the form was already visible.
            hdstatbgq.hdstataxy();
        }

        // When Status Window is closed only hide (NOT EXIT APP)
        private void hdstatbhh(object sender, FormClosingEventArgs e)
        {
            // Hides the form instead of closing it, then disconnects the reader through hdstatbhy,
            // so the next show needs a new logon.
            hdstatbgq.hdstataxz();
            hdstatbgq.WindowState = FormWindowState.Minimized;
            hdstatbgq.ShowInTaskbar = false;
            hdstatbgq.Visible = false;
            // Cancelling keeps the form object alive for hdstatbhg to reuse.
            e.Cancel = true;
            hdstatbhy();
        }

        // When Context Menu opens enable/disable Menu items depending on service state
        private void hdstatbhi(object sender, EventArgs e)
        {
            // Disable all by default for qualeliaService not installed
            hdstatbgt.Enabled = false;
            hdstatbgu.Enabled = false;
            hdstatbgv.Enabled = false;

            // While hdstatbgs is non-null a start or stop dialog is running, so all three service
            // items stay disabled.
            if (hdstatbgs == null)  // busy state in progress?
            {
                ServiceController svc;
                // check qualeliaService running
                try
                {
                    // A failure here, or reading Status below (for example when the service is not
                    // installed), leaves all three items disabled.
                    svc = new ServiceController("qualeliaHdService");
                }
                catch
                {
                    svc = null;
                }
                if (svc != null)
                    try
                    {
                        // Enable buttons regarding "Stopped" State
                        if (svc.Status == ServiceControllerStatus.Stopped)
                        {
                            hdstatbgt.Enabled = true;
                        }
                        else
                        {
                            hdstatbgu.Enabled = true;
                            hdstatbgv.Enabled = true;
                        }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        // Runs on success and on failure, releasing the controller handle on each
                        // menu opening.
                        svc.Close();
                    }
            }
            // Support zip creation is only offered while hdstatdu reports true.
            hdstatbgw.Enabled = hdstatnl.hdstatdu();
        }

        // Show menu item clicked
        private void hdstatbhj(object sender, EventArgs e)
        {
            hdstatbhg();
        }


        // ContextMenu ClickHandle
        private void hdstatbhk(object sender, EventArgs e)
        {
            // hdstatbgt gives stop=false, start=true; hdstatbgu gives stop=true, start=false;
            // hdstatbgv gives both. With askIfStop left at true, any stop asks for confirmation
            // first.
            bool stop = (sender == hdstatbgu || sender == hdstatbgv);
            bool start = (sender == hdstatbgt || sender == hdstatbgv);
            hdstatbhv(stop, start);
        }

        /// <summary>
        /// Builds a support zip. The steps run in order: options dialog, save dialog, a list of
        /// server-side download requests, an optional event-log folder, diagnostic segments, then a
        /// download task streamed into the chosen file behind a progress dialog. Any exception ends
        /// the process with a logged message and an error box.
        /// </summary>
        public void hdstatbhl(object sender, EventArgs e)
        {
            try
            {
                bool keepGoing = true;
                string zipFileName = "";
                HdSupportOptions hdOptions;
                using (hdstatau options = new hdstatau())
                {
                    // show the options dialog
                    keepGoing = (options.ShowDialog() == DialogResult.OK);
                    // The options are read while the dialog is still inside its using block,
                    // before it is disposed.
                    hdOptions = options.hdstatwr;
                }

                if (!keepGoing)
                    return;

                // show the save file zip dialog
                using (var saveFileDialog = new SaveFileDialog())
                {
                    // If the helper cannot be created it stays null; the later write then throws
                    // inside its empty catch, so the folder is simply not remembered.
                    RegistryHelper regHelper = null;
                    try
                    {
                        regHelper = new RegistryHelper(@"Software\qualelia\qualeliaHD\Status\", false, false);
                        // read last used support dir
                        string supportDir = regHelper.ReadString("", "SupportDir", "");
                        saveFileDialog.InitialDirectory = supportDir;
                    }
                    catch { }

                    // With AddExtension and DefaultExt set, a name typed without an extension gets
                    // .zip added.
                    saveFileDialog.DefaultExt = "zip";
                    saveFileDialog.AddExtension = true;
                    saveFileDialog.Filter = "(*.zip)|*.zip";
                    DateTime now = DateTime.Now;
                    // Default name, e.g. at 2021-03-04 05:06:07 it is
                    // qualeliaHDSupport_20210304_050607. The .zip extension is added by AddExtension.
                    saveFileDialog.FileName =
                        String.Format("qualeliaHDSupport_{0}{1:D2}{2:D2}_{3:D2}{4:D2}{5:D2}",
                        now.Year, now.Month, now.Day,
                        now.Hour, now.Minute, now.Second);
                    keepGoing = (saveFileDialog.ShowDialog() == DialogResult.OK);
                    zipFileName = saveFileDialog.FileName;

                    try
                    {
                        string newDir = Path.GetDirectoryName(saveFileDialog.FileName);
                        // Runs whether or not the dialog was confirmed, storing the folder of
                        // whatever FileName the dialog holds.
                        regHelper.WriteString("", "SupportDir", newDir);
                    }
                    catch { }
                }
                if (!keepGoing)
                    return;

                // Each request pairs a source path with a target inside the zip; a target ending
                // in a backslash is a folder, anything else a file name.
                var requests1 = new ZipDownloadRequest();
                requests1.Add(new FileDownloadRequest(@"\Log\"), @"\Log\");
                requests1.Add(new FileDownloadRequest(@"\Users\"), @"\Users\");
                requests1.Add(new FileDownloadRequest(@"\hdApi.cfg"), @"\");
                requests1.Add(new FileDownloadRequest(@"\hdSystemInfo.txt"), @"\");
                requests1.Add(new FileDownloadRequest(@"\hdStores.cfg"), @"\");
                requests1.Add(new FileDownloadRequest(@"\hdGeneral.cfg"), @"\");
                requests1.Add(new FileDownloadRequest(@"\hdEventQueries.cfg"), @"\");
                requests1.Add(new FileDownloadRequest(@"\hdBackupLog.xml"), @"\");
                requests1.Add(new FileDownloadRequest(@"\hdBackupAttachs.cfg"), @"\");
                requests1.Add(new FileDownloadRequest(@"\hdBackupMounts.cfg"), @"\");
                requests1.Add(new FileDownloadRequest(@"\hdBackupSchedule.cfg"), @"\");
                requests1.Add(new FileDownloadRequest(@"{PROGFILES}\qualelia\InstallHistory.txt"), @"\");
                // Given its own target name so it does not clash with the InstallHistory.txt added
                // to the zip root on the line before.
                requests1.Add(new FileDownloadRequest(@"{PROGFILES_x86}\qualelia\InstallHistory.txt"), @"\InstallHistory_x86.txt");

                // An empty folder or a false hdstatdu triggers one recovery round: reconnect,
                // then, if Windows logs were requested and the folder is empty, a retry without
                // them. If the folder is still empty or still unconnected, it throws; otherwise it
                // continues without event logs. Example: WindowsLogs=true, the first call returns
                // an empty string and the second a folder, so the zip is built without the .evt
                // files.
                var evtFolder = hdstatnl.hdstatbc(hdOptions);
                if (String.IsNullOrEmpty(evtFolder) || !hdstatnl.hdstatdu())
                {
                    if (!hdstatnl.hdstatdu())
                        hdstatnl.hdstatdv();

                    if (String.IsNullOrEmpty(evtFolder) && hdOptions.WindowsLogs)
                    {
                        hdOptions.WindowsLogs = false;
                        evtFolder = hdstatnl.hdstatbc(hdOptions);
                    }

                    if (String.IsNullOrEmpty(evtFolder) || !hdstatnl.hdstatdu())
                    {
                        throw new Exception(Resources.hdstatbto);
                    }
                    else
                    {
                        qualeliaLogger.Log(Level.Debug, "Timeout while generating support files, skipping Windows Event logs.");
                    }
                }

                if (hdOptions.DiagnosticData)
                {
                    // Only runs when diagnostic data was selected; each returned store adds a base
                    // file and every segment file listed for the chosen range.
                    var diagnosticStores = hdstatnl.hdstatax(false, true, false);
                    foreach (var store in diagnosticStores)
                    {
                        HashSet<string> swappedSegments = new HashSet<string>();

                        // Drops the first characters, as many as "<DIAGNOSTIC>" has, whether or
                        // not they match; a store named "<DIAGNOSTIC>Foo" goes to
                        // \DIAGNOSTIC_DATA\Foo. A shorter name makes Remove throw, which ends in
                        // the error box.
                        var targetPath = @"\DIAGNOSTIC_DATA\" + store.Name.Remove(0, "<DIAGNOSTIC>".Length);

                        // Segment names go into the HashSet so a file listed more than once is
                        // requested only once.
                        var hdExSrvSegments = hdstatnl.hdstatbk(new TimeSegmentRequest(store.UncPath, "*", -1, hdOptions.DiagnosticRange));
                        foreach (var seg in hdExSrvSegments)
                        {
                            swappedSegments.Add(seg.FileName);
                        }

                        // The segment named "0" is always requested, apart from the listed ones.
                        requests1.Add(new FileDownloadRequest(store.Name, "0"), targetPath);
                        foreach (var swappedSegment in swappedSegments)
                        {
                            requests1.Add(new FileDownloadRequest(store.Name, swappedSegment), targetPath);
                        }
                    }
                }

                if (hdOptions.WindowsLogs)
                {
                    // Both the .evt and .evtx names are requested for the System and Application
                    // logs.
                    requests1.Add(new FileDownloadRequest(Path.Combine(evtFolder, "System.evt")), @"\WinLog\");
                    requests1.Add(new FileDownloadRequest(Path.Combine(evtFolder, "System.evtx")), @"\WinLog\");
                    requests1.Add(new FileDownloadRequest(Path.Combine(evtFolder, "Application.evt")), @"\WinLog\");
                    requests1.Add(new FileDownloadRequest(Path.Combine(evtFolder, "Application.evtx")), @"\WinLog\");
                }

                // Software-InfoDatei
                requests1.Add(new FileDownloadRequest(Path.Combine(evtFolder, "software_info.txt")), @"\");

                int taskId;
                DialogResult dialogResult;
                using (hdcet downloadForm = new hdcet(false, false))
                {
                    // A negative task id means the download could not be started.
                    taskId = hdstatnl.hdstatbo(requests1, downloadForm);
                    if (taskId < 0)
                    {
                        throw new Exception(Resources.hdstatbtu);
                    }
                    else
                    {
                        // FileMode.Create truncates an existing zip, and FileShare.None locks it
                        // while the dialog runs. The stream must stay open across ShowDialog
                        // because the download form writes into it; it is closed when the using
                        // block ends.
                        using (FileStream fs = new FileStream(zipFileName, FileMode.Create, FileAccess.Write, FileShare.None))
                        {
                            downloadForm.hdccqg(taskId, fs);

                            // Checked after hdccqg has bound the stream and before the dialog
                            // opens; false ends the process through the catch below.
                            if (!hdstatnl.hdstatbp(taskId))
                                throw new Exception(Resources.hdstatbtv);

                            dialogResult = ((Form)downloadForm).ShowDialog();
                        }
                    }
                }

                // stop temp dir creation
                hdstatnl.hdstatbc(null);

                // Any result other than OK, cancel included, removes the partial zip and calls
                // hdstatbq for the task.
                if (dialogResult != DialogResult.OK)
                {
                    // delete file that was not downloaded
                    File.Delete(zipFileName);
                    // and cleanup dir on temp to save space
                    hdstatnl.hdstatbq(taskId);
                }
            }
            catch (Exception ex)
            {
                // The same prefixed message goes to the log and to an error box, so cancelled or
                // failed downloads are recorded.
                qualeliaLogger.Log(Level.Exception, Resources.hdstatbtn + ": " + ex.Message);
                MessageBox.Show(Resources.hdstatbtn + ": " + ex.Message, Resources.hdstatbml, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void hdstatbhm(string htmlFile)
        {
            try
            {
                // The page is resolved next to the entry assembly, so the help files must be
                // installed beside the executable; any failure is swallowed and the click has no
                // effect.
                Process.Start(new ProcessStartInfo(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), htmlFile)));
            }
            catch { }
        }

        private void hdstatbhn(object sender, EventArgs e)
        {
            hdstatbhm("support.htm");
        }

        private void hdstatbho(object sender, EventArgs e)
        {
            hdstatbhm("versions_hds.htm");
        }

        private void hdstatbhp(object sender, EventArgs e)
        {
            // The check dialog gets the current client and is disposed once it closes.
            using (hdstatac networkCheck = new hdstatac(hdstatnl))
            {
                networkCheck.ShowDialog();
            }
        }

        private void hdstatbhq(object sender, EventArgs e)
        {
            // ExitThread runs ExitThreadCore, which closes the status form, destroys the hidden
            // window and hides the tray icon.
            ExitThread();
        }

        private void hdstatbhr(object sender, EventArgs e)
        {
            hdstatbhg();
        }

        public static bool hdstatbhs()
        {
            // Example: a version reported as 5.1 gives false, one reported as 6.1 gives true.
            return (Environment.OSVersion.Version.Major >= 6); // Windows Vista and greater = 6
        }

        // Check Administrator Rights
        public static bool hdstatbht()
        {
            if (hdstatbhs()) // check only supported in vista and greater
            {
                // On these systems the role check applies to the current token, so an
                // administrator running without elevation gets false and the callers relaunch
                // elevated.
                return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            }
            else
            {
                // test write access to hd service key
                RegistryHelper reg = new RegistryHelper(@"Software\qualelia\qualeliaHD\", true, true);
                // Older systems: writes a fresh GUID and reads it back; only a successful write
                // makes both strings equal. If the write throws, the exception reaches the caller.
                string guidInput = Guid.NewGuid().ToString();
                reg.WriteString("", "TestAccess", guidInput);
                string guidOutput = reg.ReadString("", "TestAccess", "");
                return (guidInput == guidOutput);
            }
        }


        // MileNex enum read/write
        public hdstatar hdstatbid
        {
            get
            {
                // Returns hdstatatp when the service key does not exist.
                hdstatar result = hdstatar.hdstatatp;
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\qualeliaHdService");
                if (key != null)
                {
                    // The stored number is cast straight to the enum, so values outside its named
                    // members are passed through as they are.
                    result = (hdstatar)key.GetValue("Start"); // On/Off
                    key.Close();
                    key = null;
                }
                return result;
            }
            set
            {
                // Opening for write needs administrator rights on HKLM; a missing key leaves the
                // setter silent.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\qualeliaHdService", true);
                if (key != null)
                {
                    key.SetValue("Start", (int)value);  // On/Off
                    key.Close();
                    key = null;
                }
            }
        }

        // Restart program with Administrator rights
        public void hdstatbhu(hdstatbd hdAction, bool forceExternalProcess = false)
        {
            // hdstatbfs means no action, and nothing else is checked in that case.
            if (hdAction == hdstatbd.hdstatbfs)
            {
                return;
            }

            if (hdstatbht())
            {
                // hdAction is tested as a bit flag, so other bits may be set at the same time.
                if ((hdAction & hdstatbd.hdstatbft) != 0)
                {
                    // Sets the stored value to 3 when it currently equals hdstatatp and to 2
                    // otherwise, then lets an open status form react through hdstatazb.
                    hdstatbid = (hdstatar)(hdstatbid == hdstatar.hdstatatp ? 3 : 2);
                    // restart client in medias res
                    if (hdstatbgq != null)
                    {
                        hdstatbgq.hdstatazb();
                    }
                }
            }
            else
            {
                try
                {
                    ProcessStartInfo info = new ProcessStartInfo();
                    info.WorkingDirectory = Path.GetDirectoryName(Application.ExecutablePath);
                    info.FileName = Path.GetFileName(Application.ExecutablePath);
                    info.ErrorDialog = true;
                    info.Arguments = "";
                    // Passes the visible state of the window on, along with the action as an
                    // integer. Example: a visible form and an action whose value is 2 give the
                    // arguments " show opadmin=2".
                    if (hdstatbgq != null && hdstatbgq.Visible)
                    {
                        info.Arguments += " show";
                    }
                    info.Arguments += " opadmin=" + ((int)hdAction).ToString();

                    // Credentials can only be passed to Process.Start with UseShellExecute=false;
                    // the shell "runas" verb is used on newer systems, where it raises the
                    // elevation prompt.
                    if (!hdstatbhs() || forceExternalProcess)
                    {
                        // provide credential to start external process
                        hdstatab admin = new hdstatab();
                        admin.hdstataji = Status.Properties.Resources.hdstatbiw;
                        admin.hdstatajh = Status.Properties.Resources.hdstatbix;
                        // Cancelling the credentials dialog returns without starting anything, and
                        // this instance keeps running.
                        if (admin.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }
                        info.UseShellExecute = false;
                        info.LoadUserProfile = true;
                        info.UserName = admin.hdstataje;
                        info.Password = admin.hdstatef;
                    }
                    else
                    {
                        info.UseShellExecute = true;
                        info.Verb = "runas";
                    }
                    Process.Start(info);
                    // This instance ends only after Process.Start succeeded; if it throws, for
                    // example when the elevation prompt is declined, the catch shows the error and
                    // the tray stays alive.
                    ExitThread();
                }
                catch (Exception ex)
                {
                    // Uses the status form as owner when it exists, otherwise the hidden window.
                    var parent = hdstatbgq != null ? (IWin32Window)hdstatbgq : hdstatbgr;
                    MessageBox.Show(parent, ex.Message, Resources.hdstatbml, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        public void hdstatbhv(bool stopping, bool starting, bool askIfStop = true, bool forceExternalProcess = false)
        {
            var parent = hdstatbgq != null ? (IWin32Window)hdstatbgq : hdstatbgr;
            // When askIfStop is true and the user answers No, neither the stop nor a following
            // start runs.
            if (stopping && askIfStop &&
                MessageBox.Show(Resources.hdstatbth,
                                Resources.hdstatbtg,
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Exclamation)
                == DialogResult.No)
            {
                return;
            }

            // With rights the service is controlled here; without them the program relaunches
            // itself with the requested operations as arguments.
            if (hdstatbht()) // check administrator rights
            {
                // start/stop service by itself
                if (stopping)
                {
                    // hdstatbgs is set while the dialog runs so hdstatbhi disables the service
                    // items, and it is cleared after the dialog is disposed. For a restart the
                    // stop dialog runs first, then the start dialog.
                    using (hdstatap frm = hdstatbgs = new hdstatap(false))
                    {
                        hdstatbgs.ShowDialog(parent);
                    }
                    hdstatbgs = null;
                }
                if (starting)
                {
                    using (hdstatap frm = hdstatbgs = new hdstatap(true))
                    {
                        hdstatbgs.ShowDialog(parent);
                    }
                    hdstatbgs = null;
                    // After a start, hdstatdv is called if hdstatdu still reports false.
                    if (!hdstatnl.hdstatdu())
                    {
                        hdstatnl.hdstatdv();
                    }
                }
            }
            else // no administrator rights
            {
                // restart program with right to control the service
                try
                {
                    ProcessStartInfo info = new ProcessStartInfo();
                    info.WorkingDirectory = Path.GetDirectoryName(Application.ExecutablePath);
                    info.FileName = Path.GetFileName(Application.ExecutablePath);
                    info.ErrorDialog = true;
                    // Words are appended with a leading space. Example: restart chosen while the
                    // status form is visible gives " show stop start".
                    info.Arguments = "";
                    if (hdstatbgq != null && hdstatbgq.Visible)
                    {
                        info.Arguments += " show";
                    }
                    if (stopping)
                    {
                        info.Arguments += " stop";
                    }
                    if (starting)
                    {
                        info.Arguments += " start";
                    }

                    if (!hdstatbhs() || forceExternalProcess)
                    {
                        // provide credential
                        hdstatab admin = new hdstatab();
                        admin.hdstataji = Status.Properties.Resources.hdstatbiw;
                        admin.hdstatajh = Status.Properties.Resources.hdstatbix;
                        if (admin.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }
                        info.UseShellExecute = false;
                        info.LoadUserProfile = true;
                        info.UserName = admin.hdstataje;
                        info.Password = admin.hdstatef;
                    }
                    else
                    {
                        info.UseShellExecute = true;
                        info.Verb = "runas";
                    }
                    Process.Start(info);
                    // This instance ends only after the new process has been started; a failure
                    // leaves it running and shows the message.
                    ExitThread();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(parent, ex.Message, Resources.hdstatbml, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        public hdstatc hdstatmh
        {
            // The old client's handlers are detached before it is disposed, so its events cannot
            // reach this context any more; assigning null only releases the current client.
            set
            {
                if (hdstatnl != null)
                {
                    ((hdstatd)hdstatnl).hdstata -= hdstatayc;
                    hdstatnl.hdstath -= hdstatbhw;

                    hdstatnl.Dispose();
                    hdstatnl = null;
                }

                if (value != null)
                {
                    hdstatnl = value;
                    ((hdstatd)hdstatnl).hdstata += hdstatayc;
                    hdstatnl.hdstath += hdstatbhw;
                    // A new client is asked to connect right away through hdstatdv when hdstatdu
                    // reports false.
                    if (!hdstatnl.hdstatdu())
                        hdstatnl.hdstatdv();
                }
            }

            get
            {
                return hdstatnl;
            }
        }

        private void hdstatayc()
        {
            // Error is the default, so a missing client, or one for which hdstatdu reports false,
            // shows the error icon.
            var state = HdConnectionStatus.Error;

            if (hdstatnl != null && hdstatnl.hdstatdu())
                state = hdstatnl.hdstatat();

            if (state == HdConnectionStatus.Online)
            {
                hdstatbgp.Text = Resources.hdstatbsw;
                // Online and NoReadWrite share the connected icon and differ only in tooltip text.
                hdstatbgp.Icon = hdstatbgk;
            }
            else if (state == HdConnectionStatus.NoReadWrite)
            {
                hdstatbgp.Text = Resources.hdstatbsu;
                hdstatbgp.Icon = hdstatbgk;
            }
            else
            {
                hdstatbgp.Text = Resources.hdstatbsv;
                // Example: state Error gives hdstatbgn; any other state not matched above gives
                // the offline icon hdstatbgl.
                hdstatbgp.Icon = state == HdConnectionStatus.Error ? hdstatbgn : hdstatbgl;
            }
        }

        private void hdstatbhw(HdNotification notification)
        {
            // Only intermediate overflow notifications with at least one string raise a balloon;
            // the first string fills both title and text.
            if (notification.NotificationType == HdNotificationType.IntermediateOverflow && notification.Strings != null && notification.Strings.Count >= 1)
            {
                string text = String.Format(Resources.hdstatbrj, notification.Strings[0]);
                // The 60000 ms value is the requested display time in milliseconds.
                hdstatbgp.ShowBalloonTip(60000, String.Format(Resources.hdstatbti, notification.Strings[0]), text, ToolTipIcon.Warning);
            }
        }

        public PdaClientUser hdstatbie { get { return hdstatbgx; } }

        /// <summary>
        /// Returns a connected reader or null. The reader is created once and reused; later calls
        /// only reconnect it. If it is already connected, it is returned at once and parent,
        /// username and forceConnection are ignored.
        /// </summary>
        public IHdReader hdstatbhx(IWin32Window parent, string username = null, bool allowCurrentUser = true, bool forceConnection = false)
        {
            if (hdstataan == null)
            {
                hdstataan = hdcap.hdcgk(HdUserType.PdaClient);
                // Three steps in fixed order: Authenticate(null) yields an object, hdcabm
                // transforms it, and Authenticate receives the transformed object; each step uses
                // the previous result.
                object userInfo = hdstataan.Authenticate(null); // get the user info object
                userInfo = hdccb.hdcabm(userInfo); // pass user info to transposition wrapper
                userInfo = hdstataan.Authenticate(userInfo); // unwrap
                // "admin" is set as the default logon name only on creation; a username argument
                // overrides it on later calls.
                hdstataan.UserLoginInfo.UserName = "admin";
                hdstataan.DisableAutoReconnect = true;
                // Later connection changes reach hdstataaw, which ignores them while hdstatbhb is
                // true.
                hdstataan.ConnectionChanged += hdstataaw;
            }

            if (hdstataan.IsConnected())
                return hdstataan;

            using (new hdstatbg())
            {
                hdstataan.UserLoginInfo.AllowSavePassword = false;
                hdstataan.UserLoginInfo.Parent = parent;
                hdstataan.UserLoginInfo.AllowCurrentWindowsUser = allowCurrentUser;
                if (username != null)
                    hdstataan.UserLoginInfo.UserName = username;

                hdstataan.ShowConnectionError = true;
                // forceConnection adds a password field to the logon prompt; hdstatbhz always
                // passes true.
                hdstataan.UserLoginOptions = forceConnection
                    ? HdUserLoginOptions.UserName_Server_Password
                    : HdUserLoginOptions.UserName_Server;

                // hdstatbhb is true for the duration of ConnectEx, so hdstataaw ignores events
                // raised during the attempt and subscribers are notified only once, below.
                hdstatbhb = true;
                // Server and port come from the client assigned through hdstatmh.
                var res = hdstataan.ConnectEx(this.hdstatmh.hdstatbvo, this.hdstatmh.hdstatbvn);
                hdstatbhb = false;

                if (res == HdConnectResult.Success)
                {
                    // hdstatbgx becomes null if the current user is not a PdaClientUser.
                    hdstatbgx = hdstataan.UserManager.GetCurrentUser() as PdaClientUser;
                    if (hdstatbha != null)
                        hdstatbha();
                    return hdstataan;
                }

                // Any result other than Success clears the user, notifies subscribers and returns
                // null.
                hdstatbgx = null;
                if (hdstatbha != null)
                    hdstatbha();
                return null;
            }
        }

        public void hdstatbhy()
        {
            if (hdstataan == null)
                return;

            // The flag keeps hdstataaw from reacting to this disconnect, since this method clears
            // the user and notifies subscribers itself.
            hdstatbhb = true;
            hdstataan.Disconnect();
            hdstatbhb = false;

            hdstatbgx = null;
            if (hdstatbha != null)
                hdstatbha();
        }

        /// <summary>
        /// Loops until the logged-on user holds the requested rights. A failed logon returns false
        /// with info null. A user without the rights is asked whether to try again: No returns
        /// false with info still set to the connected reader, Yes disconnects and shows the logon
        /// prompt again.
        /// </summary>
        public bool hdstatbhz(IWin32Window parent, PdaClientUser.ServerFlags flags, out IHdReader info)
        {
            while (true)
            {
                info = hdstatbhx(parent, forceConnection: true);
                if (info == null)
                    return false;

                var user = hdstatbie;
                if (user != null && user.HasRight(flags))
                    break;

                if (MessageBox.Show(parent, Resources.hdstatbuf, Resources.hdstatbnp,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.No)
                    return false;

                hdstatbhy();
            }

            return true;
        }

        // Get Current user info (e.g. username changed)
        public void hdstatbia()
        {
            if (hdstataan == null)
                return;

            // Re-reads the user after changes such as a new user name; when not connected the user
            // is cleared. Subscribers are notified either way.
            if (hdstataan.IsConnected())
                hdstatbgx = hdstataan.UserManager.GetCurrentUser() as PdaClientUser;
            else
                hdstatbgx = null;
            if (hdstatbha != null)
                hdstatbha();
        }

        // Check whether user management is active
        public bool hdstatabg()
        {
            // Returns false until hdstatbhx has created the reader.
            if (hdstataan == null)
                return false;
            return hdstataan.UserManager.IsActive();
        }

        // Report change in connection state (e.g. username changed)
        private Action hdstatbha;
        /// <summary>
        /// Each add or remove builds a new combined delegate and stores it only if the field still
        /// holds the value it started from; otherwise it retries, so handlers added from several
        /// threads at once are not lost.
        /// </summary>
        public event Action hdstata
        {
            add { var d = hdstatbha; Action f; do { f = d; d = System.Threading.Interlocked.CompareExchange(ref hdstatbha, (Action)System.Delegate.Combine(f, value), f); } while (d != f); }
            remove { var d = hdstatbha; Action f; do { f = d; d = System.Threading.Interlocked.CompareExchange(ref hdstatbha, (Action)System.Delegate.Remove(f, value), f); } while (d != f); }
        }

        /// <summary>
        /// Handles ConnectionChanged outside this class's own connect and disconnect. On loss of
        /// connection hdstatbhy already notifies subscribers, so they are notified twice in that
        /// case.
        /// </summary>
        private void hdstataaw()
        {
            if (hdstatbhb || hdstataan == null)
                return;

            if (hdstataan.IsConnected())
                hdstatbgx = hdstataan.UserManager.GetCurrentUser() as PdaClientUser;
            else
                hdstatbhy();
            if (hdstatbha != null)
                hdstatbha();
        }


        /// <summary>
        /// The object created in the constructor, exposed unchanged for the lifetime of the
        /// context.
        /// </summary>
        public hdstatbc hdstatbif { get { return hdstatbgy; } }


        // for the write access from another source than qualeliaPDA
        private HdWriterOrigin hdstatbgz;

        public HdWriterOrigin hdstatbig { get { return hdstatbgz; } }


        private Container hdstatfa;
        /// <summary>
        /// Becomes true at the end of ExitThreadCore and is read by hdstatbhc.
        /// </summary>
        private bool hdstatbgo;
        private NotifyIcon hdstatbgp;
        /// <summary>
        /// Status form, created on first show and only hidden afterwards.
        /// </summary>
        private hdstatas hdstatbgq;
        /// <summary>
        /// Hidden window from hdstatbhd, also used as dialog owner when no status form exists.
        /// </summary>
        private hdstatbe hdstatbgr;
        private hdstatc hdstatnl;
        /// <summary>
        /// Non-null only while a start or stop progress dialog is open.
        /// </summary>
        private hdstatap hdstatbgs;

        private ToolStripItem hdstatbgt;
        private ToolStripItem hdstatbgu;
        private ToolStripItem hdstatbgv;
        private ToolStripItem hdstatbgw;

        private IHdReader hdstataan;
        private PdaClientUser hdstatbgx;

        private hdstatbc hdstatbgy;

        /// <summary>
        /// True during ConnectEx and Disconnect so hdstataaw skips the events those calls raise.
        /// </summary>
        private bool hdstatbhb;

        /// <summary>
        /// Tick handler of the one-second timer from hdstatbhe; each tick retries the connection
        /// while hdstatdu reports false.
        /// </summary>
        private void hdstatbib(object sender, EventArgs e)
        {
            // evtl. Verbindung erst mit Verzoegerung aufbauen -> hier wiederholen
            if (!hdstatnl.hdstatdu())
                hdstatnl.hdstatdv();
        }
    }
}
