using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using qualelia.User.Forms.Controls;

namespace qualelia.HD.Status
{
    public class hdstatu : UserControl
    {
        private bool manual;
        private readonly PasswordEdit passwordEdit;
        private string serverName;
        private int serverPort;
        private EventHandler changed;
        private IContainer components;
        private GroupBox gbDestination;
        private Button btnTest;
        private Button btnBrowse;
        private Label label5;
        private Label label2;
        private TextBox tbPass;
        private TextBox tbUser;
        private TextBox tbDir;
        private Label label1;
        private GroupBox gbRange;
        private RadioButton rbFull;
        private RadioButton rbCustom;
        private Label label3;
        private Button btnSegments;
        private Label label4;
        private DateTimePicker dtStop;
        private DateTimePicker dtStart;
        private GroupBox gbStores;
        private Panel pnlRange;
        private CheckedListBoxControl lbStoreNames;
        private Panel pnlSplit;
        private CheckBox cbSplit;
        private RadioButton rbMonthly;
        private RadioButton rbWeekly;
        private RadioButton rbDaily;
        private Label label6;
        private RadioButton rbHourly;
        private Label label7;
        private GroupBox gbSize;
        private Label label8;
        private Label label12;
        private Label label11;
        private Label lblFreespace;
        private Label lblTotalSpace;
        private TextBox tbEstimSpace;
        private TextBox tbTotalSpace;
        private TextBox tbFreeSpace;
        private Label label9;
        private GroupBox gbDataCap;
        private CheckBox cbDataCap;
        private Label lblMbps;
        private NumericUpDown udDataCap;
        private Button btnRefresh;
        private ToolTip toolTip;

        public hdstatu()
        {
            InitializeComponent();
            this.SetImages();
            passwordEdit = PasswordEdit.ReplaceControl(tbPass);
            passwordEdit.PasswordChanged += this.OnCredentialsChanged;
            passwordEdit.ReadOnly = true;

            this.pnlSplit.Parent = gbRange;
            this.pnlSplit.Location = this.pnlRange.Location;
            this.pnlRange.Bounds = this.pnlSplit.Bounds;

            string format = string.Concat(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, " ", System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern);
            this.dtStart.CustomFormat = format;
            this.dtStop.CustomFormat = format;
            this.dtStart.Value = DateTime.Now;
            this.dtStop.Value = DateTime.Now;
            this.hdstatba = 0;
            this.hdstataz = string.Empty;
            this.hdstatbb = false;
            rbFull.Checked = true;
            this.toolTip.SetToolTip(rbFull, Properties.Resources.hdstatak);
        }

        private void SetImages()
        {
            this.btnRefresh.Image = qualelia.Icons.Gui.Standard.Images.Refresh(16);
            btnBrowse.Image = qualelia.Icons.Gui.All.Images.FolderOpen(16);
            btnTest.Image = qualelia.Icons.Gui.All.Images.FolderOpenTest(16);
        }

        public string hdstataz
        {
            get
            {
                return serverName;
            }
            set
            {
                serverName = value;
            }
        }
        public int hdstatba
        {
            get
            {
                return serverPort;
            }
            set
            {
                serverPort = value;
            }
        }

        public bool hdstatbb
        {
            get
            {
                return manual;
            }
            set
            {
                manual = value;
                this.gbSize.Visible = manual;
                this.pnlSplit.Visible = rbFull.Checked;
                this.pnlRange.Visible = manual && !rbFull.Checked;
                if (manual)
                {
                    rbCustom.Text = Properties.Resources.hdstataq;
                    this.toolTip.SetToolTip(rbCustom, Properties.Resources.hdstatai);
                }
                else
                {
                    rbCustom.Text = Properties.Resources.hdstatar;
                    this.toolTip.SetToolTip(rbCustom, Properties.Resources.hdstataj);
                }
            }
        }

        public event EventHandler hdstata
        {
            add
            {
                EventHandler eventHandler = changed;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref changed, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            remove
            {
                EventHandler eventHandler = changed;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref changed, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }
        public qualelia.HD.Common.BackupTask hdstatbc
        {
            get
            {
                qualelia.HD.Common.BackupTask backupTask = new qualelia.HD.Common.BackupTask(manual);
                foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem checkedListBoxItem in this.lbStoreNames.Items)
                {
                    if (checkedListBoxItem.CheckState == CheckState.Checked)
                    {
                        backupTask.StoreNames.Add(checkedListBoxItem.Value.ToString());
                    }
                }
                if (rbFull.Checked)
                {
                    backupTask.Range = qualelia.HD.Common.TimeRangeUtc.Infinite;
                    if (this.cbSplit.Checked)
                    {
                        if (this.rbHourly.Checked)
                        {
                            backupTask.FullTrigger = new qualelia.HD.Common.BackupTriggerHourly();
                        }
                        else if (this.rbDaily.Checked)
                        {
                            backupTask.FullTrigger = new qualelia.HD.Common.BackupTriggerDaily();
                        }
                        else if (this.rbWeekly.Checked)
                        {
                            var backupTriggerWeekly = new qualelia.HD.Common.BackupTriggerWeekly();
                            backupTriggerWeekly.SetDaySelected(System.Globalization.DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek, true);
                            backupTask.FullTrigger = backupTriggerWeekly;
                        }
                        else
                        {
                            var backupTriggerMonthly = new qualelia.HD.Common.BackupTriggerMonthly();
                            backupTriggerMonthly.UseDays = true;
                            backupTriggerMonthly.SelectedMonths = 4095;
                            backupTriggerMonthly.SelectedMonthDays = 1u;
                            backupTask.FullTrigger = backupTriggerMonthly;
                        }
                    }
                }
                else
                {
                    backupTask.Range = new qualelia.HD.Common.TimeRangeUtc(this.dtStart.Value.Ticks, this.dtStop.Value.Ticks, false);
                }
                backupTask.UncPath.Dir = tbDir.Text;
                backupTask.UncPath.User = tbUser.Text;
                backupTask.UncPath.Pass = hdcbu.hdcd(passwordEdit.Password);
                if (this.cbDataCap.Checked)
                {
                    backupTask.DataCap = default(qualelia.HD.Common.Bitrate);
                    backupTask.DataCap.MBps = (float)this.udDataCap.Value;
                }
                return backupTask;
            }
            set
            {
                if (value == null)
                {
                    return;
                }
                this.hdstatbb = value.Manual;
                this.lbStoreNames.Items.Clear();
                using (HdStoreClient client = new HdStoreClient(this.hdstataz, this.hdstatba, false, null, null))
                {
                    qualelia.HD.Common.HdStoreConfig[] array = client.GetStoreConfigs();
                    if (array != null)
                    {
                        foreach (qualelia.HD.Common.HdStoreConfig hdStoreConfig in array)
                        {
                            this.lbStoreNames.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem(hdStoreConfig.Name, value.StoreNames.Contains(hdStoreConfig.Name)));
                        }
                    }
                }
                rbFull.Checked = value.Range == qualelia.HD.Common.TimeRangeUtc.Infinite;
                rbCustom.Checked = !rbFull.Checked;
                this.cbSplit.Checked = value.FullTrigger != null;
                this.rbDaily.Checked = value.FullTrigger is qualelia.HD.Common.BackupTriggerDaily;
                this.rbHourly.Checked = value.FullTrigger is qualelia.HD.Common.BackupTriggerHourly;
                this.rbWeekly.Checked = value.FullTrigger is qualelia.HD.Common.BackupTriggerWeekly;
                this.rbMonthly.Checked = value.FullTrigger is qualelia.HD.Common.BackupTriggerMonthly;
                if (rbCustom.Checked)
                {
                    this.dtStart.Value = new DateTime(Math.Min(this.dtStart.MaxDate.Ticks, Math.Max(this.dtStart.MinDate.Ticks, value.Range.StartTimeLocal.Ticks)), DateTimeKind.Local);
                    this.dtStop.Value = new DateTime(Math.Min(this.dtStop.MaxDate.Ticks, Math.Max(this.dtStop.MinDate.Ticks, value.Range.StopTimeLocal.Ticks)), DateTimeKind.Local);
                }
                tbDir.Text = value.UncPath.Dir;
                tbUser.Text = value.UncPath.User;
                passwordEdit.Password = hdcbu.hdcb(value.UncPath.Pass);
                this.udDataCap.Value = Math.Max(this.udDataCap.Minimum, Math.Min(this.udDataCap.Maximum, value.DataCap.Bps > 0f ? (decimal)value.DataCap.MBps : 1.5m));
                this.cbDataCap.Checked = value.DataCap.Bps > 0f;
                changed?.Invoke(this, EventArgs.Empty);
                this.Refresh();
                this.ClearSizes();
            }
        }

        private void OnRangeModeChanged(object sender, EventArgs e)
        {
            this.pnlSplit.Visible = rbFull.Checked;
            this.pnlRange.Visible = manual && !rbFull.Checked;
            this.ClearSizes();
        }

        private void OnBrowseClick(object sender, EventArgs e)
        {
            using (var dialog = new hdcfas())
            {
                dialog.hdcfp = tbDir.Text;
                if (dialog.hdcfb(this) == DialogResult.OK)
                {
                    tbDir.Text = hdstatcb.hdstatm(dialog.hdcfr, false);
                }
            }
        }

        private void TestDestination(object state)
        {
            bool success = false;
            string message = qualelia.HD.Status.Properties.Resources.hdstateh;
            qualelia.HD.Common.StorageConfig storageConfig = new qualelia.HD.Common.StorageConfig(true, false);
            try
            {
                this.Invoke(new Action(() =>
                {
                    storageConfig.UncPath = new qualelia.HD.Common.UncPath(tbDir.Text, tbUser.Text, hdcbu.hdcd(passwordEdit.Password));
                    storageConfig.SizeGB = 0;
                }));
                using (HdStoreClient client = new HdStoreClient(this.hdstataz, this.hdstatba, false, null, null))
                {
                    success = client.TestStoragePath(storageConfig, out message, true);
                }
            }
            catch
            {
                success = false;
                message = qualelia.HD.Status.Properties.Resources.hdstateh;
            }
            try
            {
                this.Invoke(new Action(() =>
                {
                    btnTest.Enabled = true;
                    this.Cursor = Cursors.Default;
                    MessageBox.Show(this, success ? qualelia.HD.Status.Properties.Resources.hdstatnc : message, qualelia.HD.Status.Properties.Resources.hdstatnb, MessageBoxButtons.OK, success ? MessageBoxIcon.Asterisk : MessageBoxIcon.Hand);
                }));
            }
            catch
            {
            }
        }

        private void OnTestClick(object sender, EventArgs e)
        {
            btnTest.Enabled = false;
            Cursor = Cursors.WaitCursor;
            System.Threading.ThreadPool.QueueUserWorkItem(tp => TestDestination(tp));
        }

        private void OnSegmentsClick(object sender, EventArgs e)
        {
        }
        
        private void OnStoreNamesDrawItem(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
        {
            var control = (Control)sender;
            e.Appearance.BackColor = control.BackColor;
            e.Appearance.ForeColor = control.ForeColor;
        }
     
        private void OnStoreNamesItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            this.ClearSizes();
            changed?.Invoke(this, EventArgs.Empty);
        }
      
        private void OnDirTextChanged(object sender, EventArgs e)
        {
            bool enabled = this.tbDir.Enabled && this.tbDir.Text.StartsWith("\\\\");
            this.tbUser.Enabled = enabled;
            this.passwordEdit.ReadOnly = !enabled;
            this.ClearSizes();
            changed?.Invoke(this, EventArgs.Empty);
        }

        private void OnCredentialsChanged(object sender, EventArgs e)
        {
            this.ClearSizes();
            changed?.Invoke(this, EventArgs.Empty);
        }
   
        private void OnSplitCheckedChanged(object sender, EventArgs e)
        {
            foreach (RadioButton radioButton in new RadioButton[]
            {
                this.rbHourly,
                this.rbDaily,
                this.rbWeekly,
                this.rbMonthly
            })
            {
                radioButton.Checked = false;
                radioButton.Enabled = this.cbSplit.Checked;
            }
            if (this.cbSplit.Checked)
            {
                this.rbMonthly.Checked = true;
            }
        }

        private void OnDateKeyUp(object sender, KeyEventArgs e)
        {
            this.ClearSizes();
        }
    
        private void OnDateValueChanged(object sender, EventArgs e)
        {
            this.ClearSizes();
        }
    
        private void OnSplitIntervalChanged(object sender, EventArgs e)
        {
            this.ClearSizes();
        }
  
        private void OnDataCapValueChanged(object sender, EventArgs e)
        {
            this.cbDataCap.Checked = true;
        }
  
        private void OnRefreshClick(object sender, EventArgs e)
        {
            this.RefreshSizes();
        }

        private void ShowSizes(long totalSpace, long freeSpace, long estimatedSpace)
        {
            if (this.tbFreeSpace.Enabled)
            {
                this.tbFreeSpace.Text = ((freeSpace == -1L) ? "?" : ((float)freeSpace / 1.0737418E+09f).ToString("f2"));
            }
            if (this.tbTotalSpace.Enabled)
            {
                this.tbTotalSpace.Text = ((totalSpace == -1L) ? "?" : ((float)totalSpace / 1.0737418E+09f).ToString("f2"));
            }
            if (this.tbEstimSpace.Enabled)
            {
                this.tbEstimSpace.Text = ((estimatedSpace == -1L) ? "?" : ((float)estimatedSpace / 1.0737418E+09f).ToString("f2"));
            }
            System.Drawing.Color backColor = System.Drawing.Color.Red;
            if (estimatedSpace <= 0L || freeSpace < 0L || totalSpace < 0L)
            {
                backColor = System.Drawing.SystemColors.Control;
            }
            else if (estimatedSpace < freeSpace)
            {
                backColor = System.Drawing.Color.LimeGreen;
            }
            this.tbFreeSpace.BackColor = backColor;
            this.tbTotalSpace.BackColor = backColor;
            this.tbEstimSpace.BackColor = backColor;
        }
    
        private void ClearSizes()
        {
            this.ShowSizes(-1L, -1L, -1L);
        }

        private void CalculateSizes(object state)
        {
            long totalSpace = -1L;
            long freeSpace = -1L;
            long estimatedSpace = -1L;
            
            try
            {
                qualelia.HD.Common.BackupTask backupTask = (qualelia.HD.Common.BackupTask)state;
                using (var client = new HdStoreClient(this.hdstataz, this.hdstatba, false, null, null))
                {
                    long num;
                    client.GetDiskSpace(backupTask.UncPath, out totalSpace, out freeSpace, false, out num);
                }
                using (var client2 = new HdStoreClient(this.hdstataz, this.hdstatba, false, null, null))
                {
                    estimatedSpace = client2.EstimateDiskSpace(backupTask);
                }
            }
            catch
            {
            }

            try
            {
                Invoke(new Action(() =>
                {
                    ShowSizes(totalSpace, freeSpace, estimatedSpace);
                    btnRefresh.Enabled = true;
                    Cursor = Cursors.Default;
                }));
            }
            catch
            {
            }
        }
    
        private void RefreshSizes()
        {
            ClearSizes();
            btnRefresh.Enabled = false;
            Cursor = Cursors.WaitCursor;
            System.Threading.ThreadPool.QueueUserWorkItem(CalculateSizes, this.hdstatbc);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(hdstatu));
            gbDestination = new GroupBox();
            btnTest = new Button();
            btnBrowse = new Button();
            label5 = new Label();
            label2 = new Label();
            tbPass = new TextBox();
            tbUser = new TextBox();
            tbDir = new TextBox();
            label1 = new Label();
            gbRange = new GroupBox();
            pnlRange = new Panel();
            label7 = new Label();
            label3 = new Label();
            label4 = new Label();
            dtStart = new DateTimePicker();
            dtStop = new DateTimePicker();
            btnSegments = new Button();
            rbFull = new RadioButton();
            rbCustom = new RadioButton();
            gbStores = new GroupBox();
            pnlSplit = new Panel();
            label6 = new Label();
            cbSplit = new CheckBox();
            rbHourly = new RadioButton();
            rbMonthly = new RadioButton();
            rbWeekly = new RadioButton();
            rbDaily = new RadioButton();
            lbStoreNames = new CheckedListBoxControl();
            gbSize = new GroupBox();
            btnRefresh = new Button();
            label8 = new Label();
            label12 = new Label();
            label11 = new Label();
            lblFreespace = new Label();
            lblTotalSpace = new Label();
            tbEstimSpace = new TextBox();
            tbTotalSpace = new TextBox();
            tbFreeSpace = new TextBox();
            label9 = new Label();
            gbDataCap = new GroupBox();
            lblMbps = new Label();
            udDataCap = new NumericUpDown();
            cbDataCap = new CheckBox();
            toolTip = new ToolTip(components);
            gbDestination.SuspendLayout();
            gbRange.SuspendLayout();
            pnlRange.SuspendLayout();
            gbStores.SuspendLayout();
            pnlSplit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(lbStoreNames)).BeginInit();
            gbSize.SuspendLayout();
            gbDataCap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(udDataCap)).BeginInit();
            SuspendLayout();
            gbDestination.Controls.Add(btnTest);
            gbDestination.Controls.Add(btnBrowse);
            gbDestination.Controls.Add(label5);
            gbDestination.Controls.Add(label2);
            gbDestination.Controls.Add(tbPass);
            gbDestination.Controls.Add(tbUser);
            gbDestination.Controls.Add(tbDir);
            gbDestination.Controls.Add(label1);
            resources.ApplyResources(gbDestination, "gbDestination");
            gbDestination.Name = "gbDestination";
            gbDestination.TabStop = false;
            resources.ApplyResources(btnTest, "btnTest");
            btnTest.Name = "btnTest";
            btnTest.UseVisualStyleBackColor = true;
            btnTest.Click += this.OnTestClick;
            resources.ApplyResources(btnBrowse, "btnBrowse");
            btnBrowse.Name = "btnBrowse";
            btnBrowse.UseVisualStyleBackColor = true;
            btnBrowse.Click += this.OnBrowseClick;
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            resources.ApplyResources(tbPass, "tbPass");
            tbPass.Name = "tbPass";
            resources.ApplyResources(tbUser, "tbUser");
            tbUser.Name = "tbUser";
            tbUser.TextChanged += this.OnCredentialsChanged;
            resources.ApplyResources(tbDir, "tbDir");
            tbDir.Name = "tbDir";
            tbDir.TextChanged += this.OnDirTextChanged;
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            gbRange.Controls.Add(pnlRange);
            gbRange.Controls.Add(rbFull);
            gbRange.Controls.Add(rbCustom);
            resources.ApplyResources(gbRange, "gbRange");
            gbRange.Name = "gbRange";
            gbRange.TabStop = false;
            resources.ApplyResources(pnlRange, "pnlRange");
            pnlRange.Controls.Add(label7);
            pnlRange.Controls.Add(label3);
            pnlRange.Controls.Add(label4);
            pnlRange.Controls.Add(dtStart);
            pnlRange.Controls.Add(dtStop);
            pnlRange.Controls.Add(btnSegments);
            pnlRange.Name = "pnlRange";
            label7.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            resources.ApplyResources(dtStart, "dtStart");
            dtStart.Format = DateTimePickerFormat.Custom;
            dtStart.Name = "dtStart";
            dtStart.ValueChanged += this.OnDateValueChanged;
            dtStart.KeyUp += this.OnDateKeyUp;
            resources.ApplyResources(dtStop, "dtStop");
            dtStop.Format = DateTimePickerFormat.Custom;
            dtStop.Name = "dtStop";
            dtStop.ValueChanged += this.OnDateValueChanged;
            dtStop.KeyUp += this.OnDateKeyUp;
            resources.ApplyResources(btnSegments, "btnSegments");
            btnSegments.Image = Properties.Resources.hdstatgb;
            btnSegments.Name = "btnSegments";
            btnSegments.UseVisualStyleBackColor = true;
            btnSegments.Click += this.OnSegmentsClick;
            resources.ApplyResources(rbFull, "rbFull");
            rbFull.Name = "rbFull";
            rbFull.UseVisualStyleBackColor = true;
            rbFull.CheckedChanged += this.OnRangeModeChanged;
            resources.ApplyResources(rbCustom, "rbCustom");
            rbCustom.Name = "rbCustom";
            rbCustom.UseVisualStyleBackColor = true;
            rbCustom.CheckedChanged += this.OnRangeModeChanged;
            gbStores.Controls.Add(pnlSplit);
            gbStores.Controls.Add(lbStoreNames);
            resources.ApplyResources(gbStores, "gbStores");
            gbStores.Name = "gbStores";
            gbStores.TabStop = false;
            resources.ApplyResources(pnlSplit, "pnlSplit");
            pnlSplit.Controls.Add(label6);
            pnlSplit.Controls.Add(cbSplit);
            pnlSplit.Controls.Add(rbHourly);
            pnlSplit.Controls.Add(rbMonthly);
            pnlSplit.Controls.Add(rbWeekly);
            pnlSplit.Controls.Add(rbDaily);
            pnlSplit.Name = "pnlSplit";
            label6.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            resources.ApplyResources(cbSplit, "cbSplit");
            cbSplit.Name = "cbSplit";
            cbSplit.UseVisualStyleBackColor = true;
            cbSplit.CheckedChanged += this.OnSplitCheckedChanged;
            resources.ApplyResources(rbHourly, "rbHourly");
            rbHourly.Name = "rbHourly";
            rbHourly.UseVisualStyleBackColor = true;
            rbHourly.CheckedChanged += this.OnSplitIntervalChanged;
            resources.ApplyResources(rbMonthly, "rbMonthly");
            rbMonthly.Name = "rbMonthly";
            rbMonthly.UseVisualStyleBackColor = true;
            rbMonthly.CheckedChanged += this.OnSplitIntervalChanged;
            resources.ApplyResources(rbWeekly, "rbWeekly");
            rbWeekly.Name = "rbWeekly";
            rbWeekly.UseVisualStyleBackColor = true;
            rbWeekly.CheckedChanged += this.OnSplitIntervalChanged;
            resources.ApplyResources(rbDaily, "rbDaily");
            rbDaily.Name = "rbDaily";
            rbDaily.UseVisualStyleBackColor = true;
            rbDaily.CheckedChanged += this.OnSplitIntervalChanged;
            lbStoreNames.CheckOnClick = true;
            lbStoreNames.Cursor = Cursors.Default;
            resources.ApplyResources(lbStoreNames, "lbStoreNames");
            lbStoreNames.MultiColumn = true;
            lbStoreNames.Name = "lbStoreNames";
            lbStoreNames.ItemCheck += this.OnStoreNamesItemCheck;
            lbStoreNames.DrawItem += this.OnStoreNamesDrawItem;
            gbSize.Controls.Add(btnRefresh);
            gbSize.Controls.Add(label8);
            gbSize.Controls.Add(label12);
            gbSize.Controls.Add(label11);
            gbSize.Controls.Add(lblFreespace);
            gbSize.Controls.Add(lblTotalSpace);
            gbSize.Controls.Add(tbEstimSpace);
            gbSize.Controls.Add(tbTotalSpace);
            gbSize.Controls.Add(tbFreeSpace);
            gbSize.Controls.Add(label9);
            resources.ApplyResources(gbSize, "gbSize");
            gbSize.Name = "gbSize";
            gbSize.TabStop = false;
            resources.ApplyResources(btnRefresh, "btnRefresh");
            btnRefresh.Name = "btnRefresh";
            btnRefresh.UseVisualStyleBackColor = true;
            btnRefresh.Click += this.OnRefreshClick;
            resources.ApplyResources(label8, "label8");
            label8.Name = "label8";
            resources.ApplyResources(label12, "label12");
            label12.Name = "label12";
            resources.ApplyResources(label11, "label11");
            label11.Name = "label11";
            resources.ApplyResources(lblFreespace, "lblFreespace");
            lblFreespace.Name = "lblFreespace";
            resources.ApplyResources(lblTotalSpace, "lblTotalSpace");
            lblTotalSpace.Name = "lblTotalSpace";
            resources.ApplyResources(tbEstimSpace, "tbEstimSpace");
            tbEstimSpace.Name = "tbEstimSpace";
            tbEstimSpace.ReadOnly = true;
            resources.ApplyResources(tbTotalSpace, "tbTotalSpace");
            tbTotalSpace.Name = "tbTotalSpace";
            tbTotalSpace.ReadOnly = true;
            resources.ApplyResources(tbFreeSpace, "tbFreeSpace");
            tbFreeSpace.Name = "tbFreeSpace";
            tbFreeSpace.ReadOnly = true;
            resources.ApplyResources(label9, "label9");
            label9.Name = "label9";
            gbDataCap.Controls.Add(lblMbps);
            gbDataCap.Controls.Add(udDataCap);
            gbDataCap.Controls.Add(cbDataCap);
            resources.ApplyResources(gbDataCap, "gbDataCap");
            gbDataCap.Name = "gbDataCap";
            gbDataCap.TabStop = false;
            resources.ApplyResources(lblMbps, "lblMbps");
            lblMbps.Name = "lblMbps";
            udDataCap.DecimalPlaces = 1;
            resources.ApplyResources(udDataCap, "udDataCap");
            udDataCap.Minimum = new decimal(new int[]
            {
                1, 0, 0, 65536
            });
            udDataCap.Name = "udDataCap";
            udDataCap.Value = new decimal(new int[]
            {
                1, 0, 0, 0
            });
            udDataCap.ValueChanged += this.OnDataCapValueChanged;
            resources.ApplyResources(cbDataCap, "cbDataCap");
            cbDataCap.Name = "cbDataCap";
            cbDataCap.UseVisualStyleBackColor = true;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(gbDataCap);
            Controls.Add(gbSize);
            Controls.Add(gbDestination);
            Controls.Add(gbRange);
            Controls.Add(gbStores);
            Name = "ControlBackupTask";
            gbDestination.ResumeLayout(false);
            gbDestination.PerformLayout();
            gbRange.ResumeLayout(false);
            gbRange.PerformLayout();
            pnlRange.ResumeLayout(false);
            pnlRange.PerformLayout();
            gbStores.ResumeLayout(false);
            pnlSplit.ResumeLayout(false);
            pnlSplit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(lbStoreNames)).EndInit();
            gbSize.ResumeLayout(false);
            gbSize.PerformLayout();
            gbDataCap.ResumeLayout(false);
            gbDataCap.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(udDataCap)).EndInit();
            ResumeLayout(false);
        }
    }
}
