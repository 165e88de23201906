/*
 * Shows and controls the local Windows service "qualeliaHdService", renders the license held in
 * hdstatbs, lists stores and offers toolbar actions for configuration, projects, support and help.
 * The owner pushes state in through the public methods. hdstatd enables the toolbar from the
 * connection state, hdstate reloads the store list, and hdstatf queries the service and then runs
 * hdstatj for the auto-start box. hdstatg draws the license into the text boxes, list view and
 * progress bar. hdstatg reads the store grid through TotalSignalCount, so running hdstate first
 * gives it a current signal sum. The flags updatingAutoStart and updatingLanguage mute the change
 * handlers while code sets those controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using qualelia.HD.Client;
using qualelia.HD.Common;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common.Status.Utils;
using hdStat.Build.Package;
using hdstat;

namespace qualelia.HD.Status;

public class ControlGeneral : UserControl
{
    /// <summary>
    /// Event data for hdstata; SavePort builds it with an hdstatm for "localhost" and the port it
    /// has just saved.
    /// </summary>
    internal class HdConnectionChangedEventArgs : EventArgs
    {
        private readonly hdstatm endpoint;

        public hdstatm hdstatb
        {
            get
            {
                return endpoint;
            }
        }

        public HdConnectionChangedEventArgs(hdstatm endpoint)
        {
            this.endpoint = endpoint;
        }
    }

    /// <summary>
    /// Takes the place of the designer panel pnlProgress in the constructor; hdstatg sets its
    /// hdcfi, hdcfh and hdcfj values.
    /// </summary>
    private readonly hdcfbp progressBar;

    private LicenseInformation? licenseInformation;

    /// <summary>
    /// Together with lastLicenseHash, holds the license whose options were last put into
    /// lvLicOptions, so hdstatg rebuilds that list only when IsLicenseChanged reports a difference.
    /// </summary>
    private hdstatc? lastLicense;

    private int lastLicenseHash;

    /// <summary>
    /// True only while hdstatj assigns checkAutoStart, so checkAutoStart_CheckStateChanged does not
    /// send that programmatic change back through hdstatv.
    /// </summary>
    private bool updatingAutoStart;

    /// <summary>
    /// True while SelectLanguage sets cbLang, so cbLang_SelectedIndexChanged ignores selections
    /// made by code.
    /// </summary>
    private bool updatingLanguage;

    private IContainer? components;
    private ToolStrip toolStrip1;
    private ToolStripSeparator toolStripSeparator4;
    private ToolStripButton btnConfig;
    private ToolStripSeparator toolStripSeparator5;
    private ToolStripButton btnSaveProject;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripButton btnLoadProject;
    private ToolStripSeparator toolStripSeparator6;
    private ToolStripButton btnSupport;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripButton btnTest;
    private GroupBox groupService;
    private Label label10;
    private ImageComboBox cbLang;
    private TextBox tbPort;
    private Button btnChangePort;
    private Button btnRestart;
    private Button btnStop;
    private Button btnStart;
    private Label lblServiceStatus;
    private Label label2;
    private CheckBox checkAutoStart;
    private Label label1;
    private GroupBox gbLicense;
    private TextBox tbTpUltraStores;
    private Label label14;
    private TextBox tbContainerHost;
    private Label label9;
    private TextBox tbTpStores;
    private Label label4;
    private ListView lvLicOptions;
    private ColumnHeader columnHeader1;
    private TextBox tbContainerType;
    private TextBox tbContainerId;
    private Label label12;
    private Label label13;
    private TextBox tbBuildDate;
    private Label lblEupVersion;
    private TextBox tbEupDate;
    private Label lblEupPeriod;
    private TextBox tbStores;
    private TextBox tbReaders;
    private TextBox tbReadersFree;
    private TextBox tbLicenseTime;
    private TextBox tbCustomer;
    private Label label3;
    private Panel pnlProgress;
    private Label label11;
    private Label label6;
    private Label label8;
    private Label label7;
    private Label lblLicenseTimeText;
    private Label label5;
    private GroupBox groupStore;
    private ToolStripButton btnHelp;
    private ToolStripSeparator toolStripSeparator3;
    private ControlStoreList storeList;

    public ControlGeneral()
    {
        // progressBar is readonly, so it must be created here; InitializeComponent has to run
        // before the bounds copy below, because pnlProgress only exists after it.
        progressBar = new hdcfbp();
        this.InitializeComponent();
        this.LoadImages();
        // The progress bar takes over the panel's bounds, anchor and tab order, then replaces it
        // in gbLicense. The panel is disposed and must not be touched after this.
        progressBar.Bounds = this.pnlProgress.Bounds;
        progressBar.Anchor = this.pnlProgress.Anchor;
        progressBar.TabIndex = this.pnlProgress.TabIndex;
        this.gbLicense.Controls.Remove(this.pnlProgress);
        this.gbLicense.Controls.Add(progressBar);
        this.pnlProgress.Dispose();
        // With no license information, hdstatg takes its empty branch and clears the fields until
        // the owner assigns hdstatbs.
        this.hdstatbs = null;
        this.storeList.hdstata += new EventHandler<hdstatbo>(this.OnStoreListEvent);
        // The test button is shown only when a debugger is attached at construction time.
        btnTest.Visible = Debugger.IsAttached;
        // Items are filled here, but a selection is made only in OnLoad, once the current language
        // can be read.
        this.FillLanguages();
    }

    private void LoadImages()
    {
        btnConfig.Image = qualelia.Icons.Gui.Standard.Images.HdDataStoreConfiguration(16);
        btnSupport.Image = qualelia.Icons.SystemTray.Images.QualeliaLogoInstallerBorder1px(16);
        btnLoadProject.Image = qualelia.Icons.Gui.All.Images.FolderOpen(16);
        btnSaveProject.Image = qualelia.Icons.Gui.Standard.Images.Save(16);
        btnHelp.Image = qualelia.Icons.Gui.All.Images.CircleQuestionFilledBlue(16);
    }

    protected override void OnLoad(EventArgs a)
    {
        // The port box is read-only, so apart from this load only btnChangePort_Click writes it.
        this.tbPort.Text = new HdServerConfig().Port.ToString();
        base.OnLoad(a);
        // Sizes the single list column once before any resize event has fired.
        this.lvLicOptions_SizeChanged(this, EventArgs.Empty);
        // When hdstatcf.hdstatag is null, cbLang keeps no selection.
        if (hdstatcf.hdstatag != null)
        {
            this.SelectLanguage(hdstatcf.hdstatag.hdstatan.Language);
        }
    }

    internal event EventHandler<HdConnectionChangedEventArgs>? hdstata;

    /// <summary>
    /// Writes the port shown in tbPort to a fresh HdServerConfig and announces the new endpoint.
    /// Text that does not parse stores 0, because int.TryParse sets its out value to zero on
    /// failure.
    /// </summary>
    private void SavePort()
    {
        HdServerConfig hdServerConfig = new HdServerConfig();
        int.TryParse(this.tbPort.Text, out hdServerConfig.Port);
        hdServerConfig.SaveToXml();
        this.hdstata?.Invoke(this, new HdConnectionChangedEventArgs(new hdstatm("localhost",
            hdServerConfig.Port)));
    }

    /// <summary>
    /// Draws red "(DEMO)" text right-aligned and vertically centred in the given box, 5 pixels in
    /// from the right edge; licenseCount_Paint uses it.
    /// </summary>
    private static void DrawDemo(Graphics a, Rectangle b, Font c)
    {
        StringFormat stringFormat = new StringFormat();
        stringFormat.Alignment = StringAlignment.Far;
        stringFormat.LineAlignment = StringAlignment.Center;
        a.DrawString("(DEMO)", c, Brushes.Red,
            new Rectangle(b.X, b.Y, b.Width - 5, b.Height), stringFormat);
    }

    /// <summary>
    /// Maps hdstatcf.hdstatah to a check state: hdstatbl.hdstatc gives Checked and hdstatbl.hdstatd
    /// gives Unchecked. Any other value, or any exception while reading it, gives Indeterminate.
    /// </summary>
    private static CheckState AutoStartState
    {
        get
        {
            CheckState result = CheckState.Indeterminate;
            try
            {
                switch (hdstatcf.hdstatah)
                {
                    case hdstatbl.hdstatc:
                        result = CheckState.Checked;
                        break;
                    case hdstatbl.hdstatd:
                        result = CheckState.Unchecked;
                        break;
                }
            }
            catch
            {
            }

            return result;
        }
    }

    /// <summary>
    /// Read through hdstatcf.hdstatag on each access, with no caching and no null check.
    /// </summary>
    private static hdstatm ServerConnection
    {
        get { return hdstatcf.hdstatag.hdstatai; }
    }

    /// <summary>
    /// Source for hdstatg and licenseCount_Paint. Setting it does not refresh the display; the
    /// owner must call hdstatg.
    /// </summary>
    public LicenseInformation? hdstatbs
    {
        get { return this.licenseInformation; }
        set { this.licenseInformation = value; }
    }

    /// <summary>
    /// Enables the configuration, support, load and save buttons only when the connection's
    /// hdstatd() is true and its status is Online. Help and test buttons are left as they are.
    /// </summary>
    public void hdstatd()
    {
        bool flag = ((hdstatn)ServerConnection).hdstatd() &&
                    ServerConnection.hdstatb() == HdConnectionStatus.Online;
        this.btnConfig.Enabled = flag;
        this.btnSupport.Enabled = flag;
        this.btnLoadProject.Enabled = flag;
        this.btnSaveProject.Enabled = flag;
    }

    public void hdstate()
    {
        // Passes null when there is no connection or hdstatd() is false. A connected server whose
        // hdstatf returns null yields an empty list instead.
        List<HdStoreInfo>? list = ServerConnection is { } connection && ((hdstatn)connection).hdstatd()
            ? connection.hdstatf(true, false, false) ??
              new List<HdStoreInfo>()
            : null;
        this.storeList.SetStores(list);
    }

    public void hdstatf()
    {
        // All three buttons start disabled, so a failure in the try block leaves none of them
        // usable.
        this.btnStop.Enabled = false;
        this.btnStart.Enabled = false;
        this.btnRestart.Enabled = false;
        try
        {
            ServiceController serviceController = new ServiceController("qualeliaHdService");
            // Stopped and StopPending count as stopped and allow only Start; every other status
            // (running, start pending, paused and so on) shows green and allows Stop and Restart.
            if (serviceController.Status == ServiceControllerStatus.Stopped ||
                serviceController.Status == ServiceControllerStatus.StopPending)
            {
                this.lblServiceStatus.Text = Properties.Resources.hdstatkn;
                this.lblServiceStatus.BackColor = Color.Red;
                this.btnStart.Enabled = true;
            }
            else
            {
                this.lblServiceStatus.Text = Properties.Resources.hdstatjf;
                this.lblServiceStatus.BackColor = Color.LimeGreen;
                this.btnRestart.Enabled = true;
                this.btnStop.Enabled = true;
            }

            this.btnStop.Image = null;
            this.btnStart.Image = null;
            this.btnRestart.Image = null;
            // The shield image goes on all three buttons when hdstatt() returns false; otherwise
            // the lines above leave them without an image.
            if (!hdstatcf.hdstatt())
            {
                this.btnStop.Image = qualelia.Icons.Gui.All.Images.ShieldTrust(16);
                this.btnStart.Image = qualelia.Icons.Gui.All.Images.ShieldTrust(16);
                this.btnRestart.Image = qualelia.Icons.Gui.All.Images.ShieldTrust(16);
            }
            // The auto-start box is refreshed as part of each service status update.
            this.hdstatj();
            serviceController.Close();
        }
        catch
        {
            // Any exception, for example a service that cannot be opened, shows the stopped text
            // in red; the buttons stay disabled and hdstatj is not run.
            this.lblServiceStatus.Text = Properties.Resources.hdstatkn;
            this.lblServiceStatus.BackColor = Color.Red;
        }
    }

    /// <summary>
    /// Parses hdstatbs.LicenseContents and fills the license group. With no parsed license, every
    /// field is cleared. A license whose hdstatp is false shows only build date, the ep container
    /// id and the counts. Otherwise it shows the customer, remaining time, container data, EUP date
    /// and the option list. Finally, it sets the progress bar from the value for key 17010 and the
    /// signal total of enabled stores.
    /// </summary>
    public void hdstatg()
    {
        hdstatc? license =
            hdstatc.hdstatq(this.hdstatbs?.LicenseContents);
        // Stays 0 when no license parses; the checks at the end of this method depend on that
        // default.
        int maxModuleRevision = license?.hdstats(17010) ?? 0;
        if (license != null)
        {
            this.tbBuildDate.Text =
                license.hdstatw.ToString("d");
            // In this branch most fields are blanked. lastLicense is replaced, but lastLicenseHash
            // keeps its old value.
            if (!license.hdstatp)
            {
                this.tbCustomer.Text = string.Empty;
                this.tbLicenseTime.Text = string.Empty;
                this.tbLicenseTime.BackColor = SystemColors.Control;
                if (!string.IsNullOrEmpty(license.ep))
                {
                    this.tbContainerId.Text = license.ep;
                    this.tbContainerId.BackColor = Color.Red;
                }
                else
                {
                    this.tbContainerId.Text = string.Empty;
                    this.tbContainerId.BackColor = SystemColors.Control;
                }

                this.tbContainerType.Text = string.Empty;
                this.tbContainerHost.Text = string.Empty;
                this.tbEupDate.Text = string.Empty;
                this.lvLicOptions.Items.Clear();
                this.lastLicense = license;
            }
            else
            {
                this.tbCustomer.Text = license.eo;
                int es = license.es;
                // Time display priority: a non-zero et wins, then a non-zero es date, then the
                // earliest dated option. Positive et shows the formatted count in yellow; negative
                // et shows hdstatlh in red.
                if (license.et != 0)
                {
                    if (license.et > 0)
                    {
                        this.tbLicenseTime.Text = string.Format(Properties.Resources.hdstatll,
                            license.et);
                        this.tbLicenseTime.BackColor = Color.Yellow;
                    }
                    else
                    {
                        this.tbLicenseTime.Text = Properties.Resources.hdstatlh;
                        this.tbLicenseTime.BackColor = Color.Red;
                    }
                }
                else if (es != 0)
                {
                    DateTime dateTime = global::hdstatd.hdstatb(es);
                    // Whole days from today's UTC date. The int cast truncates toward zero, so 1.5
                    // days gives 1, and -0.5 days gives 0 and is still shown as not expired.
                    int num =
                        (int)(dateTime - DateTime.UtcNow.Date).TotalDays;
                    if (num < 0)
                    {
                        this.tbLicenseTime.Text = Properties.Resources.hdstatlh;
                        this.tbLicenseTime.BackColor = Color.Red;
                    }
                    else
                    {
                        // hdstatn chooses between showing the end date and showing the day count;
                        // both appear in yellow.
                        if (license.hdstatn)
                        {
                            this.tbLicenseTime.Text = string.Format(
                                Properties.Resources.hdstatlj,
                                dateTime.ToShortDateString());
                        }
                        else
                        {
                            this.tbLicenseTime.Text = string.Format(
                                Properties.Resources.hdstatli, num.ToString());
                        }

                        this.tbLicenseTime.BackColor = Color.Yellow;
                    }
                }
                else
                {
                    // Takes the smallest hdstatc among options whose hdstatb and hdstatc are both
                    // positive; all other options count as int.MaxValue. For example, options with
                    // hdstatc 0, 500 and 300 (all with positive hdstatb) give 300. An empty list
                    // also gives int.MaxValue.
                    int num2 = license.ew.Count > 0
                        ? license.ew.Min((global::hdstata option) =>
                            option.hdstatb <= 0 ||
                            option.hdstatc <= 0
                                ? int.MaxValue
                                : option.hdstatc)
                        : int.MaxValue;
                    // int.MaxValue means no option carries a date, so the neutral hdstatlm text is
                    // shown.
                    if (num2 == int.MaxValue)
                    {
                        this.tbLicenseTime.Text = Properties.Resources.hdstatlm;
                        this.tbLicenseTime.BackColor = SystemColors.Control;
                    }
                    else
                    {
                        DateTime dateTime2 = global::hdstatd.hdstatb(num2);
                        int num3 =
                            (int)(dateTime2 - DateTime.UtcNow.Date)
                                .TotalDays;
                        if (num3 < 0)
                        {
                            this.tbLicenseTime.Text = Properties.Resources.hdstatle;
                            this.tbLicenseTime.BackColor = Color.Red;
                        }
                        else
                        {
                            if (license.hdstatn)
                            {
                                this.tbLicenseTime.Text = string.Format(
                                    Properties.Resources.hdstatlg,
                                    dateTime2.ToShortDateString());
                            }
                            else
                            {
                                this.tbLicenseTime.Text = string.Format(
                                    Properties.Resources.hdstatlf,
                                    num3.ToString());
                            }

                            this.tbLicenseTime.BackColor = Color.Yellow;
                        }
                    }
                }

                this.tbContainerId.Text = license.hdstatb();
                this.tbContainerId.BackColor = SystemColors.Control;
                this.tbContainerType.Text = license.ex();
                this.tbContainerHost.Text = license.hdstatd();
                // The EUP date is shown only when eq is positive and hdstatu is false. The red
                // background depends on hdstatr alone, whichever text is shown.
                if (license.eq > 0 && !license.hdstatu)
                {
                    this.tbEupDate.Text =
                        license.hdstatv.ToString("d");
                }
                else
                {
                    this.tbEupDate.Text = Properties.Resources.hdstatlk;
                }

                this.tbEupDate.BackColor = license.hdstatr
                    ? SystemColors.Control
                    : Color.Red;
                // The list is rebuilt only when the license differs from the cached one;
                // BeginUpdate/EndUpdate batch the redraw of the new items.
                if (this.IsLicenseChanged(license))
                {
                    this.lastLicense = license;
                    this.lastLicenseHash = license.hdstatg();
                    this.lvLicOptions.BeginUpdate();
                    this.lvLicOptions.Items.Clear();
                    foreach (global::hdstata option in license.ew)
                    {
                        Color foreColor = SystemColors.WindowText;
                        string text = global::hdstatd.hdstata(option.ek,
                            option.hdstatb);
                        // Options with a non-zero hdstatc get " (DEMO)" appended and red text; the
                        // same field sets their date in the minimum above.
                        if (option.hdstatc != 0)
                        {
                            text += " (DEMO)";
                            foreColor = Color.Red;
                        }

                        this.lvLicOptions.Items.Add(new ListViewItem(new[]
                        {
                            text
                        }, 0, foreColor, SystemColors.Control,
                            this.lvLicOptions.Font));
                    }

                    this.lvLicOptions.EndUpdate();
                }
            }
            // Limits come from keys 17011 to 17014, the same keys licenseCount_Paint checks for
            // its overlay. This runs for every parsed license, including one whose hdstatp is
            // false.
            int num4 = license.hdstats(17011);
            int num5 = license.hdstats(17012);
            int num6 = license.hdstats(17013);
            int num7 = license.hdstats(17014);
            this.tbReadersFree.Text = this.hdstatbs.OfflineClients.ToString();
            // Shown as "used/limit": 3 licensed clients with a limit of 10 gives "3/10".
            this.tbReaders.Text = string.Concat(this.hdstatbs.LicensedClients.ToString(),
                "/", num5.ToString());
            this.tbStores.Text = string.Concat(this.hdstatbs.EnabledHdStores.ToString(), "/",
                num4.ToString());
            this.tbTpStores.Text = string.Concat(this.hdstatbs.EnabledTpStores.ToString(), "/",
                num6.ToString());
            this.tbTpUltraStores.Text = string.Concat(this.hdstatbs.EnabledUltraTpStores.ToString(), "/",
                num7.ToString());
        }
        else
        {
            // No license parsed: fields are cleared and the cache is reset, so the next license
            // always counts as changed.
            this.tbBuildDate.Text = string.Empty;
            this.tbCustomer.Text = string.Empty;
            this.tbLicenseTime.Text = string.Empty;
            this.tbLicenseTime.BackColor = SystemColors.Control;
            this.tbContainerId.Text = string.Empty;
            this.tbContainerId.BackColor = SystemColors.Control;
            this.tbContainerType.Text = string.Empty;
            this.tbContainerHost.Text = string.Empty;
            if (this.lvLicOptions.Items.Count > 0)
            {
                this.lvLicOptions.Items.Clear();
            }

            this.tbReadersFree.Text = string.Empty;
            this.tbReaders.Text = string.Empty;
            this.tbStores.Text = string.Empty;
            this.tbTpStores.Text = string.Empty;
            this.tbTpUltraStores.Text = string.Empty;
            this.lastLicense = null;
            this.lastLicenseHash = 0;
        }

        // A license with hdstatp false that gives 0 for key 17010 falls back to 1024.
        if (maxModuleRevision == 0 && license != null && !license.hdstatp)
        {
            maxModuleRevision = 1024;
        }

        // int.MaxValue from key 17010 switches the bar into its hdcfi mode, and hdcfh keeps its
        // previous value. For example, a value of 500 sets hdcfh to 500 and clears hdcfi.
        bool noLicense = maxModuleRevision == int.MaxValue;
        progressBar.hdcfi = noLicense;
        if (!noLicense)
        {
            progressBar.hdcfh = maxModuleRevision;
        }
        progressBar.hdcfj = this.TotalSignalCount;
        this.Invalidate();
    }

    /// <summary>
    /// Returns true when either side is null or the hashes differ. Only when the hashes are equal
    /// does it fall back to the full hdstatm comparison against the cached license.
    /// </summary>
    private bool IsLicenseChanged(hdstatc? a)
    {
        if (this.lastLicense == null || a == null)
        {
            return true;
        }
        if (this.lastLicenseHash != a.hdstatg())
        {
            return true;
        }
        return !this.lastLicense.hdstatm(a);
    }

    /// <summary>
    /// Sums SignalCount over enabled grid stores only. Enabled 40, disabled 25 and enabled 10 give
    /// 50; an empty grid gives 0.
    /// </summary>
    private int TotalSignalCount
    {
        get
        {
            int sum = 0;
            this.storeList.GridStores.ForEach(delegate(HdStoreInfo a)
            {
                sum += a.Enabled ? a.SignalCount : 0;
            });
            return sum;
        }
    }

    /// <summary>
    /// Passes the store list's hdstata events on unchanged, keeping the original sender.
    /// </summary>
    internal event EventHandler<hdstatbo>? hdstatb;

    private void OnStoreListEvent(object? a, hdstatbo b)
    {
        this.hdstatb?.Invoke(a, b);
    }

    /// <summary>
    /// May be called from any thread. Off the UI thread it queues itself with BeginInvoke and
    /// returns at once, so the update happens later.
    /// </summary>
    public void hdstatj()
    {
        if (InvokeRequired)
        {
            BeginInvoke(new Action(hdstatj));
            return;
        }
        updatingAutoStart = true;
        this.checkAutoStart.CheckState = AutoStartState;
        updatingAutoStart = false;
    }

    /// <summary>
    /// Ignores changes made by hdstatj. A user click calls hdstatv with hdstatcd.hdstatb, and the
    /// new check state itself is not passed. On failure the message is shown and the box keeps the
    /// clicked state.
    /// </summary>
    private void checkAutoStart_CheckStateChanged(object? a, EventArgs b)
    {
        if (updatingAutoStart)
        {
            return;
        }
        try
        {
            hdstatcf.hdstatag.hdstatv(hdstatcd.hdstatb, false, null);
        }
        catch (Exception ex)
        {
            MessageBox.Show(this, ex.Message, string.Empty, MessageBoxButtons.OK,
                MessageBoxIcon.Hand);
        }
    }

    private void btnStart_Click(object? a, EventArgs b)
    {
        // Saves the port first, so the configuration file holds the shown port and hdstata has
        // fired before hdstatw runs. Start, stop, restart and the port prompt differ only in the
        // four flags passed to hdstatw.
        this.SavePort();
        hdstatcf.hdstatag.hdstatw(false, true, true, false);
    }

    private void btnStop_Click(object? a, EventArgs b)
    {
        hdstatcf.hdstatag.hdstatw(true, false, true, false);
    }

    private void btnRestart_Click(object? a, EventArgs b)
    {
        this.SavePort();
        hdstatcf.hdstatag.hdstatw(true, true, true, false);
    }

    private void btnChangePort_Click(object? a, EventArgs b)
    {
        // Requires the ServiceControl right; the user context it returns is not used here.
        if (!hdstatcf.hdstatag.hdstatab(this, PdaClientUser.ServerFlags.ServiceControl,
                out hdcfck _))
        {
            return;
        }
        using (hdstatax portDialog = new hdstatax())
        {
            // An unparsable current port counts as 0, so any non-zero port from the dialog counts
            // as a change.
            int.TryParse(tbPort.Text, out int oldPort);
            portDialog.hdstatf = oldPort;
            if (portDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            int newPort = portDialog.hdstatf;
            // A result of 0 or the unchanged port returns without saving or prompting.
            if (newPort == 0 || newPort == oldPort)
            {
                return;
            }
            tbPort.Text = newPort.ToString();
            this.SavePort();
        }

        // Only Yes calls hdstatw. No and Cancel both keep the port already saved above without
        // that call.
        if (MessageBox.Show(this, Properties.Resources.hdstathq, Properties.Resources.hdstatfq,
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation) == DialogResult.Yes)
        {
            hdstatcf.hdstatag.hdstatw(true, true, false, false);
        }
    }

    /// <summary>
    /// Shared Paint handler for the four count boxes. It parses the license again on every paint
    /// and draws the demo overlay when hdstats reports the flag for that box's key. The keys match
    /// hdstatg: readers 17012, stores 17011, Tp stores 17013, Tp ultra stores 17014.
    /// </summary>
    private void licenseCount_Paint(object? a, PaintEventArgs b)
    {
        hdstatc license =
            hdstatc.hdstatq(this.hdstatbs?.LicenseContents ?? string.Empty);
        if (license == null)
        {
            return;
        }
        if (a == this.tbReaders)
        {
            license.hdstats(17012, out bool flag);
            if (flag)
            {
                DrawDemo(b.Graphics, this.tbReaders.ClientRectangle,
                    this.tbReaders.Font);
            }
        }
        else if (a == this.tbStores)
        {
            license.hdstats(17011, out bool flag2);
            if (flag2)
            {
                DrawDemo(b.Graphics, this.tbStores.ClientRectangle,
                    this.tbStores.Font);
            }
        }
        else if (a == this.tbTpStores)
        {
            license.hdstats(17013, out bool flag3);
            if (flag3)
            {
                DrawDemo(b.Graphics, this.tbTpStores.ClientRectangle,
                    this.tbTpStores.Font);
            }
        }
        else if (a == this.tbTpUltraStores)
        {
            license.hdstats(17014, out bool flag4);
            if (flag4)
            {
                DrawDemo(b.Graphics, this.tbTpUltraStores.ClientRectangle,
                    this.tbTpUltraStores.Font);
            }
        }
    }

    /// <summary>
    /// Leaves room for a vertical scroll bar so that the single column needs no horizontal
    /// scrolling whether or not the bar appears.
    /// </summary>
    private void lvLicOptions_SizeChanged(object? a, EventArgs b)
    {
        this.columnHeader1.Width = this.lvLicOptions.ClientSize.Width -
                              SystemInformation.VerticalScrollBarWidth;
    }

    private void btnConfig_Click(object? a, EventArgs b)
    {
        try
        {
            // Requires the ChangeSettings right. The returned context is cast to IHdReader to pass
            // its login info to the dialog, and any exception, including from the rights check, is
            // shown with the hdstateh caption.
            if (!hdstatcf.hdstatag.hdstatab(this, PdaClientUser.ServerFlags.ChangeSettings,
                    out hdcfck userContext))
            {
                return;
            }
            using hdstatbn configDialog =
                new hdstatbn(((hdstatn)ServerConnection).hdstatd,
                    ((hdstatn)ServerConnection).hdstatc, null, true,
                    ((IHdReader)userContext).UserLoginInfo);
            configDialog.hdcfb(this);
        }
        catch (Exception ex)
        {
            MessageBox.Show(this, ex.Message, Properties.Resources.hdstateh,
                MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    private void btnLoadProject_Click(object? a, EventArgs b)
    {
        bool flag = false;
        bool flag2 = false;

        // A null reader from hdstatz aborts before any dialog is built.
        IHdReader? hdReader =
            hdstatcf.hdstatag.hdstatz(this, null, true, false);
        if (hdReader == null)
        {
            return;
        }

        PdaClientUser pdaClientUser =
            hdstatcf.hdstatag.hdstatak;
        // Without a current user both rights stay false, and the dialog is still opened with them.
        if (pdaClientUser != null)
        {
            flag2 = pdaClientUser.HasRight(PdaClientUser.ServerFlags.ConfigAdmin);
            flag = pdaClientUser.HasRight(PdaClientUser.ServerFlags.ChangeSettings);
        }
        using hdstatbg projectDialog = new hdstatbg(ServerConnection, flag2, flag,
            hdReader.UserLoginInfo);
        // The dialog is shown only when its hdstatd() returns true; afterwards the parent form is
        // activated again.
        if (!projectDialog.hdstatd())
        {
            return;
        }
        projectDialog.ShowDialog(this);
        Form? parentForm = ParentForm;
        parentForm?.Activate();
    }

    private void btnSaveProject_Click(object? a, EventArgs b)
    {
        using hdstatbg projectDialog = new hdstatbg(ServerConnection, true, true, null);
        if (!projectDialog.hdstatg())
        {
            return;
        }
        projectDialog.ShowDialog(this);
    }

    private void btnSupport_Click(object? a, EventArgs b)
    {
        hdstatcf.hdstatag.hdstatj(this, b);
    }

    private void btnTest_Click(object? a, EventArgs b)
    {
        using FormTest testDialog = new FormTest();
        testDialog.ShowDialog();
    }

    private void btnHelp_Click(object? a, EventArgs b)
    {
        hdstatcf.hdstatag.hdstatao.hdstatb(this, null);
    }

    /// <summary>
    /// Item 0 is always the globe entry with the hdstatlv text and no culture; SelectLanguage picks
    /// it for an empty language. The other items follow in the order cultures are found next to the
    /// executable, with "ja" removed.
    /// </summary>
    private void FillLanguages()
    {
        List<CultureInfo> availableCultures =
            LanguageHelper.GetAvailableCultures(Path.GetDirectoryName(Application.ExecutablePath));
        availableCultures.Remove(CultureInfo.GetCultureInfo("ja"));
        ImageList imageList = new ImageList();
        imageList.ImageSize = new Size(16, 16);
        imageList.ColorDepth = ColorDepth.Depth32Bit;
        List<object> list = new List<object>(1 + availableCultures.Count);
        imageList.Images.Add(qualelia.Icons.Gui.All.Images.WorldGlobe(16));
        list.Add(new hdstatcm(Properties.Resources.hdstatlv,
            imageList.Images.Count - 1));
        foreach (CultureInfo item in availableCultures)
        {
            int width = imageList.ImageSize.Width;
            Image languageFlag = qualelia.Icons.Utility.GetLanguageFlag(item, width);
            if (languageFlag != null)
            {
                imageList.Images.Add(languageFlag);
            }
            hdstatcm languageItem = new hdstatcm(item.NativeName,
                languageFlag != null ? imageList.Images.Count - 1 : -1);
            languageItem.hdstati = item;
            list.Add(languageItem);
        }
        cbLang.hdstatd = imageList;
        cbLang.Items.AddRange(list.ToArray());
    }

    /// <summary>
    /// Selects by culture name, ignoring case: an empty name selects the globe item, and a name
    /// with no match clears the selection. The finally block resets the flag on every return.
    /// </summary>
    private void SelectLanguage(string? a)
    {
        this.updatingLanguage = true;
        try
        {
            if (string.IsNullOrEmpty(a))
            {
                cbLang.SelectedIndex = 0;
                return;
            }
            foreach (hdstatcm languageItem in cbLang.Items)
            {
                if (languageItem.hdstati is CultureInfo cultureInfo &&
                    cultureInfo.Name.ToLower().Equals(a.ToLower()))
                {
                    cbLang.SelectedItem = languageItem;
                    return;
                }
            }
            cbLang.SelectedIndex = -1;
        }
        finally
        {
            this.updatingLanguage = false;
        }
    }

    private void cbLang_SelectedIndexChanged(object? a, EventArgs b)
    {
        if (this.updatingLanguage)
        {
            return;
        }
        hdstatcm? languageItem = cbLang.SelectedItem as hdstatcm;
        if (languageItem == null)
        {
            return;
        }
        // The globe item yields an empty name, which is compared to the stored language like any
        // other.
        string text =
            (languageItem.hdstati as CultureInfo)?.Name ?? string.Empty;
        if (text == hdstatcf.hdstatag.hdstatan.Language)
        {
            return;
        }
        DialogResult dialogResult = DialogResult.No;
        ServiceController serviceController = new ServiceController("qualeliaHdService");
        bool serviceRunning;
        try
        {
            serviceRunning = serviceController.Status != ServiceControllerStatus.Stopped &&
                             serviceController.Status != ServiceControllerStatus.StopPending;
        }
        catch (Exception ex) when (ex is InvalidOperationException || ex is Win32Exception)
        {
            // A service that is missing or cannot be queried is treated as stopped.
            serviceRunning = false;
        }
        // The prompt appears only while the service is not stopped. Without it dialogResult stays
        // No, so hdstatv gets hdstatcd.hdstatc.
        if (serviceRunning)
        {
            dialogResult = MessageBox.Show(this, Properties.Resources.hdstatgp, this.Text,
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation,
                MessageBoxDefaultButton.Button1);
            if (dialogResult == DialogResult.Cancel)
            {
                // Cancel restores the stored language in the box and changes nothing else.
                this.SelectLanguage(hdstatcf.hdstatag.hdstatan.Language);
                return;
            }
        }
        try
        {
            // Yes sends hdstatcd.hdstatd and any other outcome sends hdstatcd.hdstatc, along with
            // the new culture name.
            hdstatcf.hdstatag.hdstatv(
                dialogResult == DialogResult.Yes
                    ? hdstatcd.hdstatd
                    : hdstatcd.hdstatc, false, text);
        }
        catch (Exception ex)
        {
            string text2 = ex.Message;
            if (ex.InnerException != null)
            {
                // The inner exception's message is added on a second line of the error box.
                text2 = text2 + "\r\n" + ex.InnerException.Message;
            }
            MessageBox.Show(this, text2, string.Empty, MessageBoxButtons.OK,
                MessageBoxIcon.Hand);
        }
        // Runs after success or failure, selecting the chosen name again with change events muted.
        this.SelectLanguage(text);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. ApplyResources loads localized sizes and texts from the ControlGeneral
    /// resources, the click, paint and change handlers are wired here, and licenseCount_Paint is
    /// attached to the four count boxes.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(ControlGeneral));
        this.toolStrip1 = new ToolStrip();
        this.toolStripSeparator4 = new ToolStripSeparator();
        this.btnConfig = new ToolStripButton();
        this.toolStripSeparator5 = new ToolStripSeparator();
        this.btnSaveProject = new ToolStripButton();
        this.toolStripSeparator1 = new ToolStripSeparator();
        this.btnLoadProject = new ToolStripButton();
        this.toolStripSeparator6 = new ToolStripSeparator();
        this.btnSupport = new ToolStripButton();
        this.toolStripSeparator2 = new ToolStripSeparator();
        this.btnHelp = new ToolStripButton();
        this.toolStripSeparator3 = new ToolStripSeparator();
        this.btnTest = new ToolStripButton();
        this.groupService = new GroupBox();
        this.label10 = new Label();
        this.cbLang = new ImageComboBox();
        this.tbPort = new TextBox();
        this.btnChangePort = new Button();
        this.btnRestart = new Button();
        this.btnStop = new Button();
        this.btnStart = new Button();
        this.lblServiceStatus = new Label();
        this.label2 = new Label();
        this.checkAutoStart = new CheckBox();
        this.label1 = new Label();
        this.gbLicense = new GroupBox();
        this.tbTpUltraStores = new TextBox();
        this.label14 = new Label();
        this.tbContainerHost = new TextBox();
        this.label9 = new Label();
        this.tbTpStores = new TextBox();
        this.label4 = new Label();
        this.lvLicOptions = new ListView();
        this.columnHeader1 = new ColumnHeader();
        this.tbContainerType = new TextBox();
        this.tbContainerId = new TextBox();
        this.label12 = new Label();
        this.label13 = new Label();
        this.tbBuildDate = new TextBox();
        this.lblEupVersion = new Label();
        this.tbEupDate = new TextBox();
        this.lblEupPeriod = new Label();
        this.tbStores = new TextBox();
        this.tbReaders = new TextBox();
        this.tbReadersFree = new TextBox();
        this.tbLicenseTime = new TextBox();
        this.tbCustomer = new TextBox();
        this.label3 = new Label();
        this.pnlProgress = new Panel();
        this.label11 = new Label();
        this.label6 = new Label();
        this.label8 = new Label();
        this.label7 = new Label();
        this.lblLicenseTimeText = new Label();
        this.label5 = new Label();
        this.groupStore = new GroupBox();
        this.storeList = new ControlStoreList();
        this.toolStrip1.SuspendLayout();
        this.groupService.SuspendLayout();
        this.gbLicense.SuspendLayout();
        this.groupStore.SuspendLayout();
        this.SuspendLayout();
        //
        // toolStrip1
        //
        resources.ApplyResources(this.toolStrip1, "toolStrip1");
        this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
        this.toolStrip1.Items.AddRange(new ToolStripItem[]
        {
            this.toolStripSeparator4, this.btnConfig, this.toolStripSeparator5, this.btnSaveProject,
            this.toolStripSeparator1, this.btnLoadProject, this.toolStripSeparator6, this.btnSupport,
            this.toolStripSeparator2, this.btnHelp, this.toolStripSeparator3, this.btnTest
        });
        this.toolStrip1.Name = "toolStrip1";
        //
        // toolStripSeparator4
        //
        this.toolStripSeparator4.Margin = new Padding(0, 0, 5, 0);
        this.toolStripSeparator4.Name = "toolStripSeparator4";
        resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
        //
        // btnConfig
        //
        resources.ApplyResources(this.btnConfig, "btnConfig");
        this.btnConfig.Name = "btnConfig";
        this.btnConfig.Click += new EventHandler(this.btnConfig_Click);
        //
        // toolStripSeparator5
        //
        this.toolStripSeparator5.Margin = new Padding(5, 0, 5, 0);
        this.toolStripSeparator5.Name = "toolStripSeparator5";
        resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
        //
        // btnSaveProject
        //
        resources.ApplyResources(this.btnSaveProject, "btnSaveProject");
        this.btnSaveProject.Name = "btnSaveProject";
        this.btnSaveProject.Click += new EventHandler(this.btnSaveProject_Click);
        //
        // toolStripSeparator1
        //
        this.toolStripSeparator1.Margin = new Padding(5, 0, 5, 0);
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
        //
        // btnLoadProject
        //
        resources.ApplyResources(this.btnLoadProject, "btnLoadProject");
        this.btnLoadProject.Name = "btnLoadProject";
        this.btnLoadProject.Click += new EventHandler(this.btnLoadProject_Click);
        //
        // toolStripSeparator6
        //
        this.toolStripSeparator6.Margin = new Padding(5, 0, 5, 0);
        this.toolStripSeparator6.Name = "toolStripSeparator6";
        resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
        //
        // btnSupport
        //
        resources.ApplyResources(this.btnSupport, "btnSupport");
        this.btnSupport.Name = "btnSupport";
        this.btnSupport.Click += new EventHandler(this.btnSupport_Click);
        //
        // toolStripSeparator2
        //
        this.toolStripSeparator2.Margin = new Padding(5, 0, 5, 0);
        this.toolStripSeparator2.Name = "toolStripSeparator2";
        resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
        //
        // btnHelp
        //
        resources.ApplyResources(this.btnHelp, "btnHelp");
        this.btnHelp.Name = "btnHelp";
        this.btnHelp.Click += new EventHandler(this.btnHelp_Click);
        //
        // toolStripSeparator3
        //
        this.toolStripSeparator3.Margin = new Padding(5, 0, 5, 0);
        this.toolStripSeparator3.Name = "toolStripSeparator3";
        resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
        //
        // btnTest
        //
        resources.ApplyResources(this.btnTest, "btnTest");
        this.btnTest.Name = "btnTest";
        this.btnTest.Click += new EventHandler(this.btnTest_Click);
        //
        // groupService
        //
        this.groupService.Controls.Add(this.label10);
        this.groupService.Controls.Add(this.cbLang);
        this.groupService.Controls.Add(this.tbPort);
        this.groupService.Controls.Add(this.btnChangePort);
        this.groupService.Controls.Add(this.btnRestart);
        this.groupService.Controls.Add(this.btnStop);
        this.groupService.Controls.Add(this.btnStart);
        this.groupService.Controls.Add(this.lblServiceStatus);
        this.groupService.Controls.Add(this.label2);
        this.groupService.Controls.Add(this.checkAutoStart);
        this.groupService.Controls.Add(this.label1);
        resources.ApplyResources(this.groupService, "groupService");
        this.groupService.Name = "groupService";
        this.groupService.TabStop = false;
        //
        // label10
        //
        resources.ApplyResources(this.label10, "label10");
        this.label10.Name = "label10";
        //
        // cbLang
        //
        this.cbLang.DrawMode = DrawMode.OwnerDrawFixed;
        this.cbLang.DropDownStyle = ComboBoxStyle.DropDownList;
        resources.ApplyResources(this.cbLang, "cbLang");
        this.cbLang.Name = "cbLang";
        this.cbLang.SelectedIndexChanged += new EventHandler(this.cbLang_SelectedIndexChanged);
        //
        // tbPort
        //
        resources.ApplyResources(this.tbPort, "tbPort");
        this.tbPort.Name = "tbPort";
        this.tbPort.ReadOnly = true;
        this.tbPort.TabStop = false;
        //
        // btnChangePort
        //
        resources.ApplyResources(this.btnChangePort, "btnChangePort");
        this.btnChangePort.Name = "btnChangePort";
        this.btnChangePort.UseVisualStyleBackColor = true;
        this.btnChangePort.Click += new EventHandler(this.btnChangePort_Click);
        //
        // btnRestart
        //
        resources.ApplyResources(this.btnRestart, "btnRestart");
        this.btnRestart.Name = "btnRestart";
        this.btnRestart.UseVisualStyleBackColor = true;
        this.btnRestart.Click += new EventHandler(this.btnRestart_Click);
        //
        // btnStop
        //
        resources.ApplyResources(this.btnStop, "btnStop");
        this.btnStop.Name = "btnStop";
        this.btnStop.UseVisualStyleBackColor = true;
        this.btnStop.Click += new EventHandler(this.btnStop_Click);
        //
        // btnStart
        //
        resources.ApplyResources(this.btnStart, "btnStart");
        this.btnStart.Name = "btnStart";
        this.btnStart.UseVisualStyleBackColor = true;
        this.btnStart.Click += new EventHandler(this.btnStart_Click);
        //
        // lblServiceStatus
        //
        this.lblServiceStatus.BackColor = Color.Red;
        this.lblServiceStatus.BorderStyle = BorderStyle.FixedSingle;
        resources.ApplyResources(this.lblServiceStatus, "lblServiceStatus");
        this.lblServiceStatus.Name = "lblServiceStatus";
        //
        // label2
        //
        resources.ApplyResources(this.label2, "label2");
        this.label2.Name = "label2";
        //
        // checkAutoStart
        //
        resources.ApplyResources(this.checkAutoStart, "checkAutoStart");
        this.checkAutoStart.Name = "checkAutoStart";
        this.checkAutoStart.UseVisualStyleBackColor = true;
        this.checkAutoStart.CheckStateChanged += new EventHandler(this.checkAutoStart_CheckStateChanged);
        //
        // label1
        //
        resources.ApplyResources(this.label1, "label1");
        this.label1.Name = "label1";
        //
        // gbLicense
        //
        this.gbLicense.Controls.Add(this.tbTpUltraStores);
        this.gbLicense.Controls.Add(this.label14);
        this.gbLicense.Controls.Add(this.tbContainerHost);
        this.gbLicense.Controls.Add(this.label9);
        this.gbLicense.Controls.Add(this.tbTpStores);
        this.gbLicense.Controls.Add(this.label4);
        this.gbLicense.Controls.Add(this.lvLicOptions);
        this.gbLicense.Controls.Add(this.tbContainerType);
        this.gbLicense.Controls.Add(this.tbContainerId);
        this.gbLicense.Controls.Add(this.label12);
        this.gbLicense.Controls.Add(this.label13);
        this.gbLicense.Controls.Add(this.tbBuildDate);
        this.gbLicense.Controls.Add(this.lblEupVersion);
        this.gbLicense.Controls.Add(this.tbEupDate);
        this.gbLicense.Controls.Add(this.lblEupPeriod);
        this.gbLicense.Controls.Add(this.tbStores);
        this.gbLicense.Controls.Add(this.tbReaders);
        this.gbLicense.Controls.Add(this.tbReadersFree);
        this.gbLicense.Controls.Add(this.tbLicenseTime);
        this.gbLicense.Controls.Add(this.tbCustomer);
        this.gbLicense.Controls.Add(this.label3);
        this.gbLicense.Controls.Add(this.pnlProgress);
        this.gbLicense.Controls.Add(this.label11);
        this.gbLicense.Controls.Add(this.label6);
        this.gbLicense.Controls.Add(this.label8);
        this.gbLicense.Controls.Add(this.label7);
        this.gbLicense.Controls.Add(this.lblLicenseTimeText);
        this.gbLicense.Controls.Add(this.label5);
        resources.ApplyResources(this.gbLicense, "gbLicense");
        this.gbLicense.Name = "gbLicense";
        this.gbLicense.TabStop = false;
        //
        // tbTpUltraStores
        //
        resources.ApplyResources(this.tbTpUltraStores, "tbTpUltraStores");
        this.tbTpUltraStores.Name = "tbTpUltraStores";
        this.tbTpUltraStores.ReadOnly = true;
        this.tbTpUltraStores.TabStop = false;
        this.tbTpUltraStores.Paint += new PaintEventHandler(this.licenseCount_Paint);
        //
        // label14
        //
        resources.ApplyResources(this.label14, "label14");
        this.label14.Name = "label14";
        //
        // tbContainerHost
        //
        resources.ApplyResources(this.tbContainerHost, "tbContainerHost");
        this.tbContainerHost.Name = "tbContainerHost";
        this.tbContainerHost.ReadOnly = true;
        this.tbContainerHost.TabStop = false;
        //
        // label9
        //
        resources.ApplyResources(this.label9, "label9");
        this.label9.Name = "label9";
        //
        // tbTpStores
        //
        resources.ApplyResources(this.tbTpStores, "tbTpStores");
        this.tbTpStores.Name = "tbTpStores";
        this.tbTpStores.ReadOnly = true;
        this.tbTpStores.TabStop = false;
        this.tbTpStores.Paint += new PaintEventHandler(this.licenseCount_Paint);
        //
        // label4
        //
        resources.ApplyResources(this.label4, "label4");
        this.label4.Name = "label4";
        //
        // lvLicOptions
        //
        resources.ApplyResources(this.lvLicOptions, "lvLicOptions");
        this.lvLicOptions.BackColor = SystemColors.Control;
        this.lvLicOptions.BorderStyle = BorderStyle.FixedSingle;
        this.lvLicOptions.Columns.AddRange(new ColumnHeader[] { this.columnHeader1 });
        this.lvLicOptions.HeaderStyle = ColumnHeaderStyle.None;
        this.lvLicOptions.HideSelection = false;
        this.lvLicOptions.Name = "lvLicOptions";
        this.lvLicOptions.UseCompatibleStateImageBehavior = false;
        this.lvLicOptions.View = View.Details;
        this.lvLicOptions.SizeChanged += new EventHandler(this.lvLicOptions_SizeChanged);
        //
        // tbContainerType
        //
        resources.ApplyResources(this.tbContainerType, "tbContainerType");
        this.tbContainerType.Name = "tbContainerType";
        this.tbContainerType.ReadOnly = true;
        this.tbContainerType.TabStop = false;
        //
        // tbContainerId
        //
        resources.ApplyResources(this.tbContainerId, "tbContainerId");
        this.tbContainerId.Name = "tbContainerId";
        this.tbContainerId.ReadOnly = true;
        this.tbContainerId.TabStop = false;
        //
        // label12
        //
        resources.ApplyResources(this.label12, "label12");
        this.label12.Name = "label12";
        //
        // label13
        //
        resources.ApplyResources(this.label13, "label13");
        this.label13.Name = "label13";
        //
        // tbBuildDate
        //
        resources.ApplyResources(this.tbBuildDate, "tbBuildDate");
        this.tbBuildDate.Name = "tbBuildDate";
        this.tbBuildDate.ReadOnly = true;
        this.tbBuildDate.TabStop = false;
        //
        // lblEupVersion
        //
        resources.ApplyResources(this.lblEupVersion, "lblEupVersion");
        this.lblEupVersion.Name = "lblEupVersion";
        //
        // tbEupDate
        //
        resources.ApplyResources(this.tbEupDate, "tbEupDate");
        this.tbEupDate.Name = "tbEupDate";
        this.tbEupDate.ReadOnly = true;
        this.tbEupDate.TabStop = false;
        //
        // lblEupPeriod
        //
        resources.ApplyResources(this.lblEupPeriod, "lblEupPeriod");
        this.lblEupPeriod.Name = "lblEupPeriod";
        //
        // tbStores
        //
        resources.ApplyResources(this.tbStores, "tbStores");
        this.tbStores.Name = "tbStores";
        this.tbStores.ReadOnly = true;
        this.tbStores.TabStop = false;
        this.tbStores.Paint += new PaintEventHandler(this.licenseCount_Paint);
        //
        // tbReaders
        //
        resources.ApplyResources(this.tbReaders, "tbReaders");
        this.tbReaders.Name = "tbReaders";
        this.tbReaders.ReadOnly = true;
        this.tbReaders.TabStop = false;
        this.tbReaders.Paint += new PaintEventHandler(this.licenseCount_Paint);
        //
        // tbReadersFree
        //
        resources.ApplyResources(this.tbReadersFree, "tbReadersFree");
        this.tbReadersFree.Name = "tbReadersFree";
        this.tbReadersFree.ReadOnly = true;
        this.tbReadersFree.TabStop = false;
        //
        // tbLicenseTime
        //
        resources.ApplyResources(this.tbLicenseTime, "tbLicenseTime");
        this.tbLicenseTime.Name = "tbLicenseTime";
        this.tbLicenseTime.ReadOnly = true;
        this.tbLicenseTime.TabStop = false;
        //
        // tbCustomer
        //
        resources.ApplyResources(this.tbCustomer, "tbCustomer");
        this.tbCustomer.Name = "tbCustomer";
        this.tbCustomer.ReadOnly = true;
        this.tbCustomer.TabStop = false;
        //
        // label3
        //
        resources.ApplyResources(this.label3, "label3");
        this.label3.Name = "label3";
        //
        // pnlProgress
        //
        resources.ApplyResources(this.pnlProgress, "pnlProgress");
        this.pnlProgress.Name = "pnlProgress";
        //
        // label11
        //
        resources.ApplyResources(this.label11, "label11");
        this.label11.Name = "label11";
        //
        // label6
        //
        resources.ApplyResources(this.label6, "label6");
        this.label6.Name = "label6";
        //
        // label8
        //
        resources.ApplyResources(this.label8, "label8");
        this.label8.Name = "label8";
        //
        // label7
        //
        resources.ApplyResources(this.label7, "label7");
        this.label7.Name = "label7";
        //
        // lblLicenseTimeText
        //
        resources.ApplyResources(this.lblLicenseTimeText, "lblLicenseTimeText");
        this.lblLicenseTimeText.Name = "lblLicenseTimeText";
        //
        // label5
        //
        resources.ApplyResources(this.label5, "label5");
        this.label5.Name = "label5";
        //
        // groupStore
        //
        this.groupStore.Controls.Add(this.storeList);
        resources.ApplyResources(this.groupStore, "groupStore");
        this.groupStore.Name = "groupStore";
        this.groupStore.TabStop = false;
        //
        // storeList
        //
        resources.ApplyResources(this.storeList, "storeList");
        this.storeList.Name = "storeList";
        this.storeList.ColChecked = false;
        //
        // ControlGeneral
        //
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.groupStore);
        this.Controls.Add(this.gbLicense);
        this.Controls.Add(this.groupService);
        this.Controls.Add(this.toolStrip1);
        this.Name = "ControlGeneral";
        this.toolStrip1.ResumeLayout(false);
        this.toolStrip1.PerformLayout();
        this.groupService.ResumeLayout(false);
        this.groupService.PerformLayout();
        this.gbLicense.ResumeLayout(false);
        this.gbLicense.PerformLayout();
        this.groupStore.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
