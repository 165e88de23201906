partial class hdstatk
{
  private System.ComponentModel.IContainer components = null;

  #region Component Designer generated code

  private void InitializeComponent()
  {
    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(hdstatk));
    this.gbDestination = new System.Windows.Forms.GroupBox();
    this.btnTest = new System.Windows.Forms.Button();
    this.btnBrowse = new System.Windows.Forms.Button();
    this.label5 = new System.Windows.Forms.Label();
    this.label2 = new System.Windows.Forms.Label();
    this.tbPass = new System.Windows.Forms.TextBox();
    this.tbUser = new System.Windows.Forms.TextBox();
    this.tbDir = new System.Windows.Forms.TextBox();
    this.label1 = new System.Windows.Forms.Label();
    this.gbRange = new System.Windows.Forms.GroupBox();
    this.tableRange = new System.Windows.Forms.TableLayoutPanel();
    this.pbRange = new System.Windows.Forms.PictureBox();
    this.lblRange = new System.Windows.Forms.Label();
    this.pnlRange = new System.Windows.Forms.Panel();
    this.label7 = new System.Windows.Forms.Label();
    this.label3 = new System.Windows.Forms.Label();
    this.label4 = new System.Windows.Forms.Label();
    this.dtStart = new System.Windows.Forms.DateTimePicker();
    this.dtStop = new System.Windows.Forms.DateTimePicker();
    this.btnSegments = new System.Windows.Forms.Button();
    this.rbFull = new System.Windows.Forms.RadioButton();
    this.rbCustom = new System.Windows.Forms.RadioButton();
    this.gbStores = new System.Windows.Forms.GroupBox();
    this.pnlSplit = new System.Windows.Forms.Panel();
    this.label6 = new System.Windows.Forms.Label();
    this.cbSplit = new System.Windows.Forms.CheckBox();
    this.rbHourly = new System.Windows.Forms.RadioButton();
    this.rbMonthly = new System.Windows.Forms.RadioButton();
    this.rbWeekly = new System.Windows.Forms.RadioButton();
    this.rbDaily = new System.Windows.Forms.RadioButton();
    this.lbStoreNames = new DevExpress.XtraEditors.CheckedListBoxControl();
    this.gbType = new System.Windows.Forms.GroupBox();
    this.tableType = new System.Windows.Forms.TableLayoutPanel();
    this.pbType = new System.Windows.Forms.PictureBox();
    this.lblType = new System.Windows.Forms.Label();
    this.rbCold = new System.Windows.Forms.RadioButton();
    this.rbHot = new System.Windows.Forms.RadioButton();
    this.gbSize = new System.Windows.Forms.GroupBox();
    this.btnRefresh = new System.Windows.Forms.Button();
    this.label8 = new System.Windows.Forms.Label();
    this.label12 = new System.Windows.Forms.Label();
    this.label11 = new System.Windows.Forms.Label();
    this.lblFreespace = new System.Windows.Forms.Label();
    this.lblTotalSpace = new System.Windows.Forms.Label();
    this.tbEstimSpace = new System.Windows.Forms.TextBox();
    this.tbTotalSpace = new System.Windows.Forms.TextBox();
    this.tbFreeSpace = new System.Windows.Forms.TextBox();
    this.label9 = new System.Windows.Forms.Label();
    this.gbDataCap = new System.Windows.Forms.GroupBox();
    this.lblMbps = new System.Windows.Forms.Label();
    this.udDataCap = new System.Windows.Forms.NumericUpDown();
    this.cbDataCap = new System.Windows.Forms.CheckBox();
    this.gbDestination.SuspendLayout();
    this.gbRange.SuspendLayout();
    this.tableRange.SuspendLayout();
    ((System.ComponentModel.ISupportInitialize)(this.pbRange)).BeginInit();
    this.pnlRange.SuspendLayout();
    this.gbStores.SuspendLayout();
    this.pnlSplit.SuspendLayout();
    ((System.ComponentModel.ISupportInitialize)(this.lbStoreNames)).BeginInit();
    this.gbType.SuspendLayout();
    this.tableType.SuspendLayout();
    ((System.ComponentModel.ISupportInitialize)(this.pbType)).BeginInit();
    this.gbSize.SuspendLayout();
    this.gbDataCap.SuspendLayout();
    ((System.ComponentModel.ISupportInitialize)(this.udDataCap)).BeginInit();
    this.SuspendLayout();
    // 
    // gbDestination
    // 
    this.gbDestination.Controls.Add(this.btnTest);
    this.gbDestination.Controls.Add(this.btnBrowse);
    this.gbDestination.Controls.Add(this.label5);
    this.gbDestination.Controls.Add(this.label2);
    this.gbDestination.Controls.Add(this.tbPass);
    this.gbDestination.Controls.Add(this.tbUser);
    this.gbDestination.Controls.Add(this.tbDir);
    this.gbDestination.Controls.Add(this.label1);
    resources.ApplyResources(this.gbDestination, "gbDestination");
    this.gbDestination.Name = "gbDestination";
    this.gbDestination.TabStop = false;
    // 
    // btnTest
    // 
    resources.ApplyResources(this.btnTest, "btnTest");
    this.btnTest.Image = global::qualelia.HD.Status.Properties.Resources.hdstatbpp;
    this.btnTest.Name = "btnTest";
    this.btnTest.UseVisualStyleBackColor = true;
    this.btnTest.Click += new System.EventHandler(this.OnTest_Click);
    // 
    // btnBrowse
    // 
    resources.ApplyResources(this.btnBrowse, "btnBrowse");
    this.btnBrowse.Image = global::qualelia.HD.Status.Properties.Resources.hdstatbpl;
    this.btnBrowse.Name = "btnBrowse";
    this.btnBrowse.UseVisualStyleBackColor = true;
    this.btnBrowse.Click += new System.EventHandler(this.OnBrowse_Click);
    // 
    // label5
    // 
    resources.ApplyResources(this.label5, "label5");
    this.label5.Name = "label5";
    // 
    // label2
    // 
    resources.ApplyResources(this.label2, "label2");
    this.label2.Name = "label2";
    // 
    // tbPass
    // 
    resources.ApplyResources(this.tbPass, "tbPass");
    this.tbPass.Name = "tbPass";
    this.tbPass.UseSystemPasswordChar = true;
    this.tbPass.TextChanged += new System.EventHandler(this.OnState_Changed);
    // 
    // tbUser
    // 
    resources.ApplyResources(this.tbUser, "tbUser");
    this.tbUser.Name = "tbUser";
    this.tbUser.TextChanged += new System.EventHandler(this.OnState_Changed);
    // 
    // tbDir
    // 
    resources.ApplyResources(this.tbDir, "tbDir");
    this.tbDir.Name = "tbDir";
    this.tbDir.TextChanged += new System.EventHandler(this.OnDir_TextChanged);
    // 
    // label1
    // 
    resources.ApplyResources(this.label1, "label1");
    this.label1.Name = "label1";
    // 
    // gbRange
    // 
    this.gbRange.Controls.Add(this.tableRange);
    this.gbRange.Controls.Add(this.pnlRange);
    this.gbRange.Controls.Add(this.rbFull);
    this.gbRange.Controls.Add(this.rbCustom);
    resources.ApplyResources(this.gbRange, "gbRange");
    this.gbRange.Name = "gbRange";
    this.gbRange.TabStop = false;
    // 
    // tableRange
    // 
    resources.ApplyResources(this.tableRange, "tableRange");
    this.tableRange.Controls.Add(this.pbRange, 0, 0);
    this.tableRange.Controls.Add(this.lblRange, 1, 0);
    this.tableRange.Name = "tableRange";
    // 
    // pbRange
    // 
    resources.ApplyResources(this.pbRange, "pbRange");
    this.pbRange.Image = global::qualelia.HD.Status.Properties.Resources.hdstatbpt;
    this.pbRange.Name = "pbRange";
    this.pbRange.TabStop = false;
    // 
    // lblRange
    // 
    resources.ApplyResources(this.lblRange, "lblRange");
    this.lblRange.Name = "lblRange";
    // 
    // pnlRange
    // 
    resources.ApplyResources(this.pnlRange, "pnlRange");
    this.pnlRange.Controls.Add(this.label7);
    this.pnlRange.Controls.Add(this.label3);
    this.pnlRange.Controls.Add(this.label4);
    this.pnlRange.Controls.Add(this.dtStart);
    this.pnlRange.Controls.Add(this.dtStop);
    this.pnlRange.Controls.Add(this.btnSegments);
    this.pnlRange.Name = "pnlRange";
    // 
    // label7
    // 
    this.label7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
    resources.ApplyResources(this.label7, "label7");
    this.label7.Name = "label7";
    // 
    // label3
    // 
    resources.ApplyResources(this.label3, "label3");
    this.label3.Name = "label3";
    // 
    // label4
    // 
    resources.ApplyResources(this.label4, "label4");
    this.label4.Name = "label4";
    // 
    // dtStart
    // 
    resources.ApplyResources(this.dtStart, "dtStart");
    this.dtStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
    this.dtStart.Name = "dtStart";
    this.dtStart.ValueChanged += new System.EventHandler(this.dt_ValueChanged);
    this.dtStart.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dt_KeyUp);
    // 
    // dtStop
    // 
    resources.ApplyResources(this.dtStop, "dtStop");
    this.dtStop.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
    this.dtStop.Name = "dtStop";
    this.dtStop.ValueChanged += new System.EventHandler(this.dt_ValueChanged);
    this.dtStop.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dt_KeyUp);
    // 
    // btnSegments
    // 
    resources.ApplyResources(this.btnSegments, "btnSegments");
    this.btnSegments.Image = global::qualelia.HD.Status.Properties.Resources.hdstatbqu;
    this.btnSegments.Name = "btnSegments";
    this.btnSegments.UseVisualStyleBackColor = true;
    this.btnSegments.Click += new System.EventHandler(this.OnSegments_Click);
    // 
    // rbFull
    // 
    resources.ApplyResources(this.rbFull, "rbFull");
    this.rbFull.Name = "rbFull";
    this.rbFull.UseVisualStyleBackColor = true;
    this.rbFull.CheckedChanged += new System.EventHandler(this.OnRangeType_Changed);
    // 
    // rbCustom
    // 
    resources.ApplyResources(this.rbCustom, "rbCustom");
    this.rbCustom.Name = "rbCustom";
    this.rbCustom.UseVisualStyleBackColor = true;
    this.rbCustom.CheckedChanged += new System.EventHandler(this.OnRangeType_Changed);
    // 
    // gbStores
    // 
    this.gbStores.Controls.Add(this.pnlSplit);
    this.gbStores.Controls.Add(this.lbStoreNames);
    resources.ApplyResources(this.gbStores, "gbStores");
    this.gbStores.Name = "gbStores";
    this.gbStores.TabStop = false;
    // 
    // pnlSplit
    // 
    resources.ApplyResources(this.pnlSplit, "pnlSplit");
    this.pnlSplit.Controls.Add(this.label6);
    this.pnlSplit.Controls.Add(this.cbSplit);
    this.pnlSplit.Controls.Add(this.rbHourly);
    this.pnlSplit.Controls.Add(this.rbMonthly);
    this.pnlSplit.Controls.Add(this.rbWeekly);
    this.pnlSplit.Controls.Add(this.rbDaily);
    this.pnlSplit.Name = "pnlSplit";
    // 
    // label6
    // 
    this.label6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
    resources.ApplyResources(this.label6, "label6");
    this.label6.Name = "label6";
    // 
    // cbSplit
    // 
    resources.ApplyResources(this.cbSplit, "cbSplit");
    this.cbSplit.Name = "cbSplit";
    this.cbSplit.UseVisualStyleBackColor = true;
    this.cbSplit.CheckedChanged += new System.EventHandler(this.OnSplit_CheckedChanged);
    // 
    // rbHourly
    // 
    resources.ApplyResources(this.rbHourly, "rbHourly");
    this.rbHourly.Name = "rbHourly";
    this.rbHourly.UseVisualStyleBackColor = true;
    this.rbHourly.CheckedChanged += new System.EventHandler(this.OnChanged);
    // 
    // rbMonthly
    // 
    resources.ApplyResources(this.rbMonthly, "rbMonthly");
    this.rbMonthly.Name = "rbMonthly";
    this.rbMonthly.UseVisualStyleBackColor = true;
    this.rbMonthly.CheckedChanged += new System.EventHandler(this.OnChanged);
    // 
    // rbWeekly
    // 
    resources.ApplyResources(this.rbWeekly, "rbWeekly");
    this.rbWeekly.Name = "rbWeekly";
    this.rbWeekly.UseVisualStyleBackColor = true;
    this.rbWeekly.CheckedChanged += new System.EventHandler(this.OnChanged);
    // 
    // rbDaily
    // 
    resources.ApplyResources(this.rbDaily, "rbDaily");
    this.rbDaily.Name = "rbDaily";
    this.rbDaily.UseVisualStyleBackColor = true;
    this.rbDaily.CheckedChanged += new System.EventHandler(this.OnChanged);
    // 
    // lbStoreNames
    // 
    this.lbStoreNames.CheckOnClick = true;
    this.lbStoreNames.Cursor = System.Windows.Forms.Cursors.Default;
    resources.ApplyResources(this.lbStoreNames, "lbStoreNames");
    this.lbStoreNames.MultiColumn = true;
    this.lbStoreNames.Name = "lbStoreNames";
    this.lbStoreNames.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.lbStoreNames_ItemCheck);
    this.lbStoreNames.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.lbStoreNames_DrawItem);
    // 
    // gbType
    // 
    this.gbType.Controls.Add(this.tableType);
    this.gbType.Controls.Add(this.rbCold);
    this.gbType.Controls.Add(this.rbHot);
    resources.ApplyResources(this.gbType, "gbType");
    this.gbType.Name = "gbType";
    this.gbType.TabStop = false;
    // 
    // tableType
    // 
    resources.ApplyResources(this.tableType, "tableType");
    this.tableType.Controls.Add(this.pbType, 0, 0);
    this.tableType.Controls.Add(this.lblType, 1, 0);
    this.tableType.Name = "tableType";
    // 
    // pbType
    // 
    resources.ApplyResources(this.pbType, "pbType");
    this.pbType.Image = global::qualelia.HD.Status.Properties.Resources.hdstatbpt;
    this.pbType.Name = "pbType";
    this.pbType.TabStop = false;
    // 
    // lblType
    // 
    resources.ApplyResources(this.lblType, "lblType");
    this.lblType.Name = "lblType";
    // 
    // rbCold
    // 
    resources.ApplyResources(this.rbCold, "rbCold");
    this.rbCold.Name = "rbCold";
    this.rbCold.UseVisualStyleBackColor = true;
    this.rbCold.CheckedChanged += new System.EventHandler(this.OnTypeChange_Click);
    // 
    // rbHot
    // 
    resources.ApplyResources(this.rbHot, "rbHot");
    this.rbHot.Name = "rbHot";
    this.rbHot.UseVisualStyleBackColor = true;
    this.rbHot.CheckedChanged += new System.EventHandler(this.OnTypeChange_Click);
    // 
    // gbSize
    // 
    this.gbSize.Controls.Add(this.btnRefresh);
    this.gbSize.Controls.Add(this.label8);
    this.gbSize.Controls.Add(this.label12);
    this.gbSize.Controls.Add(this.label11);
    this.gbSize.Controls.Add(this.lblFreespace);
    this.gbSize.Controls.Add(this.lblTotalSpace);
    this.gbSize.Controls.Add(this.tbEstimSpace);
    this.gbSize.Controls.Add(this.tbTotalSpace);
    this.gbSize.Controls.Add(this.tbFreeSpace);
    this.gbSize.Controls.Add(this.label9);
    resources.ApplyResources(this.gbSize, "gbSize");
    this.gbSize.Name = "gbSize";
    this.gbSize.TabStop = false;
    // 
    // btnRefresh
    // 
    resources.ApplyResources(this.btnRefresh, "btnRefresh");
    this.btnRefresh.Image = global::qualelia.HD.Status.Properties.Resources.hdstatbqe;
    this.btnRefresh.Name = "btnRefresh";
    this.btnRefresh.UseVisualStyleBackColor = true;
    this.btnRefresh.Click += new System.EventHandler(this.OnRefresh_Click);
    // 
    // label8
    // 
    resources.ApplyResources(this.label8, "label8");
    this.label8.Name = "label8";
    // 
    // label12
    // 
    resources.ApplyResources(this.label12, "label12");
    this.label12.Name = "label12";
    // 
    // label11
    // 
    resources.ApplyResources(this.label11, "label11");
    this.label11.Name = "label11";
    // 
    // lblFreespace
    // 
    resources.ApplyResources(this.lblFreespace, "lblFreespace");
    this.lblFreespace.Name = "lblFreespace";
    // 
    // lblTotalSpace
    // 
    resources.ApplyResources(this.lblTotalSpace, "lblTotalSpace");
    this.lblTotalSpace.Name = "lblTotalSpace";
    // 
    // tbEstimSpace
    // 
    resources.ApplyResources(this.tbEstimSpace, "tbEstimSpace");
    this.tbEstimSpace.Name = "tbEstimSpace";
    this.tbEstimSpace.ReadOnly = true;
    // 
    // tbTotalSpace
    // 
    resources.ApplyResources(this.tbTotalSpace, "tbTotalSpace");
    this.tbTotalSpace.Name = "tbTotalSpace";
    this.tbTotalSpace.ReadOnly = true;
    // 
    // tbFreeSpace
    // 
    resources.ApplyResources(this.tbFreeSpace, "tbFreeSpace");
    this.tbFreeSpace.Name = "tbFreeSpace";
    this.tbFreeSpace.ReadOnly = true;
    // 
    // label9
    // 
    resources.ApplyResources(this.label9, "label9");
    this.label9.Name = "label9";
    // 
    // gbDataCap
    // 
    this.gbDataCap.Controls.Add(this.lblMbps);
    this.gbDataCap.Controls.Add(this.udDataCap);
    this.gbDataCap.Controls.Add(this.cbDataCap);
    resources.ApplyResources(this.gbDataCap, "gbDataCap");
    this.gbDataCap.Name = "gbDataCap";
    this.gbDataCap.TabStop = false;
    // 
    // lblMbps
    // 
    resources.ApplyResources(this.lblMbps, "lblMbps");
    this.lblMbps.Name = "lblMbps";
    // 
    // udDataCap
    // 
    this.udDataCap.DecimalPlaces = 1;
    resources.ApplyResources(this.udDataCap, "udDataCap");
    this.udDataCap.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
    this.udDataCap.Name = "udDataCap";
    this.udDataCap.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
    this.udDataCap.ValueChanged += new System.EventHandler(this.OnDataCap_ValueChanged);
    // 
    // cbDataCap
    // 
    resources.ApplyResources(this.cbDataCap, "cbDataCap");
    this.cbDataCap.Name = "cbDataCap";
    this.cbDataCap.UseVisualStyleBackColor = true;
    // 
    // hdstatk
    // 
    resources.ApplyResources(this, "$this");
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.Controls.Add(this.gbDataCap);
    this.Controls.Add(this.gbSize);
    this.Controls.Add(this.gbDestination);
    this.Controls.Add(this.gbRange);
    this.Controls.Add(this.gbStores);
    this.Controls.Add(this.gbType);
    this.Name = "ControlBackupTask";
    this.gbDestination.ResumeLayout(false);
    this.gbDestination.PerformLayout();
    this.gbRange.ResumeLayout(false);
    this.gbRange.PerformLayout();
    this.tableRange.ResumeLayout(false);
    ((System.ComponentModel.ISupportInitialize)(this.pbRange)).EndInit();
    this.pnlRange.ResumeLayout(false);
    this.pnlRange.PerformLayout();
    this.gbStores.ResumeLayout(false);
    this.pnlSplit.ResumeLayout(false);
    this.pnlSplit.PerformLayout();
    ((System.ComponentModel.ISupportInitialize)(this.lbStoreNames)).EndInit();
    this.gbType.ResumeLayout(false);
    this.gbType.PerformLayout();
    this.tableType.ResumeLayout(false);
    ((System.ComponentModel.ISupportInitialize)(this.pbType)).EndInit();
    this.gbSize.ResumeLayout(false);
    this.gbSize.PerformLayout();
    this.gbDataCap.ResumeLayout(false);
    this.gbDataCap.PerformLayout();
    ((System.ComponentModel.ISupportInitialize)(this.udDataCap)).EndInit();
    this.ResumeLayout(false);

  }

  #endregion

  private System.Windows.Forms.GroupBox gbDestination;
  private System.Windows.Forms.Button btnTest;
  private System.Windows.Forms.Button btnBrowse;
  private System.Windows.Forms.Label label5;
  private System.Windows.Forms.Label label2;
  private System.Windows.Forms.TextBox tbPass;
  private System.Windows.Forms.TextBox tbUser;
  private System.Windows.Forms.TextBox tbDir;
  private System.Windows.Forms.Label label1;
  private System.Windows.Forms.GroupBox gbRange;
  private System.Windows.Forms.RadioButton rbFull;
  private System.Windows.Forms.RadioButton rbCustom;
  private System.Windows.Forms.Label label3;
  private System.Windows.Forms.Button btnSegments;
  private System.Windows.Forms.Label label4;
  private System.Windows.Forms.DateTimePicker dtStart;
  private System.Windows.Forms.DateTimePicker dtStop;
  private System.Windows.Forms.GroupBox gbStores;
  private System.Windows.Forms.GroupBox gbType;
  private System.Windows.Forms.TableLayoutPanel tableType;
  private System.Windows.Forms.PictureBox pbType;
  private System.Windows.Forms.Label lblType;
  private System.Windows.Forms.RadioButton rbCold;
  private System.Windows.Forms.RadioButton rbHot;
  private System.Windows.Forms.TableLayoutPanel tableRange;
  private System.Windows.Forms.PictureBox pbRange;
  private System.Windows.Forms.Label lblRange;
  private System.Windows.Forms.Panel pnlRange;
  private System.Windows.Forms.Panel pnlSplit;
  private System.Windows.Forms.Label label6;
  private System.Windows.Forms.CheckBox cbSplit;
  private System.Windows.Forms.RadioButton rbHourly;
  private System.Windows.Forms.RadioButton rbMonthly;
  private System.Windows.Forms.RadioButton rbWeekly;
  private System.Windows.Forms.RadioButton rbDaily;
  private DevExpress.XtraEditors.CheckedListBoxControl lbStoreNames;
  private System.Windows.Forms.GroupBox gbSize;
  private System.Windows.Forms.Button btnRefresh;
  private System.Windows.Forms.Label label8;
  private System.Windows.Forms.Label label12;
  private System.Windows.Forms.Label label11;
  private System.Windows.Forms.Label lblFreespace;
  private System.Windows.Forms.Label lblTotalSpace;
  private System.Windows.Forms.TextBox tbEstimSpace;
  private System.Windows.Forms.TextBox tbTotalSpace;
  private System.Windows.Forms.TextBox tbFreeSpace;
  private System.Windows.Forms.Label label9;
  private System.Windows.Forms.GroupBox gbDataCap;
  private System.Windows.Forms.Label lblMbps;
  private System.Windows.Forms.NumericUpDown udDataCap;
  private System.Windows.Forms.CheckBox cbDataCap;
  private System.Windows.Forms.Label label7;
}
