/*
 * Edits a BackupTask. The Task getter builds a new task from the current controls, and the setter
 * loads one back, filling the store list from an hdstate query against serverName and serverPort,
 * so those should be set before Task is assigned. Most edits call ClearSpace to blank the size
 * boxes, and several also raise Changed. The Test and Refresh buttons each queue a worker on the
 * thread pool, and each worker returns to the UI thread with Invoke to show its result, re-enable
 * its button and reset the cursor. Manual decides whether a custom range shows date pickers and
 * the size group, or only a label.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using qualelia.HD.Common;
using qualelia.HD.Status.Properties;

public partial class hdstatk : UserControl
{
  /// <summary>
  /// pnlSplit is moved into gbRange onto tableRange's spot, and pnlRange takes the same bounds, so
  /// the three share one place and visibility alone picks which one shows. Manual is set before
  /// rbHot and rbFull so its setter runs first; checking those two buttons then fires their
  /// handlers to fill lblType and lblRange.
  /// </summary>
  public hdstatk()
  {
    InitializeComponent();
    pnlSplit.Parent = gbRange;
    pnlSplit.Location = tableRange.Location;
    tableRange.Width = tableType.Width;
    pnlRange.Bounds = pnlSplit.Bounds;
    // Joins the culture's short date and long time patterns so the pickers show the time as well
    // as the date.
    string format = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
    dtStop.CustomFormat = format;
    dtStart.CustomFormat = format;
    dtStop.Value = DateTime.Now;
    dtStart.Value = DateTime.Now;
    serverPort = 0;
    serverName = "";
    Manual = false;
    rbHot.Checked = true;
    rbFull.Checked = true;
  }

  public string ServerName {
    get => serverName;
    set => serverName = value;
  }

  public int ServerPort {
    get => serverPort;
    set => serverPort = value;
  }

  /// <summary>
  /// The setter shows pnlSplit for a full range, pnlRange for a manual custom range and tableRange
  /// for a non-manual custom range; OnRangeType_Changed repeats the same three rules, so the two
  /// must stay in step.
  /// </summary>
  public bool Manual {
    get => manual;
    set {
      manual = value;
      rbCustom.Text = manual ? Resources.hdstatbjs : Resources.hdstatbjt;
      gbSize.Visible = manual;
      pnlSplit.Visible = rbFull.Checked;
      pnlRange.Visible = manual && !rbFull.Checked;
      tableRange.Visible = !manual && !rbFull.Checked;
    }
  }

  /// <summary>
  /// Raised only by store checks, directory, user and password edits, and the Task setter.
  /// </summary>
  public event EventHandler Changed;

  protected override void Dispose(bool disposing)
    { if (disposing && components != null) { components.Dispose(); } base.Dispose(disposing); }

  /// <summary>
  /// Only checked store items are copied. A full range becomes TimeRangeUtc.Infinite and, when
  /// cbSplit is checked, gets a trigger from the radio buttons, with monthly taken when none of the
  /// other three is checked. A custom range uses the pickers' local ticks as they are.
  /// </summary>
  public BackupTask Task {
    get {
      BackupTask result = new BackupTask(manual) { Type = (rbHot.Checked ? BackupType.Hot : BackupType.Cold) };
      foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in lbStoreNames.Items) {
        if (item.CheckState == CheckState.Checked) {
          result.StoreNames.Add(item.Value.ToString());
        }
      }
      if (rbFull.Checked) {
        result.Range = TimeRangeUtc.Infinite;
        if (cbSplit.Checked) {
          if (rbHourly.Checked) {
            result.FullTrigger = new BackupTriggerHourly();
          } else if (rbDaily.Checked) {
            result.FullTrigger = new BackupTriggerDaily();
          } else if (rbWeekly.Checked) {
            BackupTriggerWeekly backupTriggerWeekly = new BackupTriggerWeekly();
            // Selects only the current culture's first day of the week.
            backupTriggerWeekly.SetDaySelected(DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek, true);
            result.FullTrigger = backupTriggerWeekly;
          } else {
            BackupTriggerMonthly backupTriggerMonthly = new BackupTriggerMonthly();
            backupTriggerMonthly.UseDays = true;
            backupTriggerMonthly.SelectedMonths = 4095;
            backupTriggerMonthly.SelectedMonthDays = 1u;
            result.FullTrigger = backupTriggerMonthly;
          }
        }
      } else {
        result.Range = new TimeRangeUtc(dtStart.Value.Ticks, dtStop.Value.Ticks, false);
      }
      result.UncPath.Dir = tbDir.Text;
      result.UncPath.User = tbUser.Text;
      result.UncPath.Pass = hdcad.hdcb(tbPass.Text);
      // When the box is unchecked, DataCap is left as the BackupTask constructor set it.
      if (cbDataCap.Checked) {
        result.DataCap = default(Bitrate);
        result.DataCap.MBps = (float)udDataCap.Value;
      }
      return result;
    }
    // A null value is ignored. The store list is rebuilt from the server, so a name in
    // value.StoreNames that the server does not return gets no item and drops out of the next Task
    // read; a null server answer leaves the list empty.
    set {
      if (value == null) {
        return;
      }
      Manual = value.Manual;
      rbHot.Checked = value.Type == BackupType.Hot;
      rbCold.Checked = !rbHot.Checked;
      lbStoreNames.Items.Clear();
      using (hdstate hdState = new hdstate(serverName, serverPort, false, null, null)) {
        HdStoreConfig[] array = hdState.hdstateq();
        if (array != null) {
          HdStoreConfig[] array2 = array;
          foreach (HdStoreConfig hdStoreConfig in array2) {
            lbStoreNames.Items.Add(new DevExpress.XtraEditors.Controls.CheckedListBoxItem(hdStoreConfig.Name, value.StoreNames.Contains(hdStoreConfig.Name)));
          }
        }
      }
      rbFull.Checked = value.Range == TimeRangeUtc.Infinite;
      rbCustom.Checked = !rbFull.Checked;
      // cbSplit is set first because OnSplit_CheckedChanged clears all four buttons and checks
      // monthly; the next four lines then overwrite that with the real trigger type.
      cbSplit.Checked = value.FullTrigger != null;
      rbDaily.Checked = value.FullTrigger is BackupTriggerDaily;
      rbHourly.Checked = value.FullTrigger is BackupTriggerHourly;
      rbWeekly.Checked = value.FullTrigger is BackupTriggerWeekly;
      rbMonthly.Checked = value.FullTrigger is BackupTriggerMonthly;
      if (rbCustom.Checked) {
        // Ticks are clamped into MinDate..MaxDate because DateTimePicker rejects a Value outside
        // that range.
        dtStart.Value = new DateTime(Math.Min(dtStart.MaxDate.Ticks, Math.Max(dtStart.MinDate.Ticks, value.Range.StartTime.Ticks)), DateTimeKind.Local);
        dtStop.Value = new DateTime(Math.Min(dtStop.MaxDate.Ticks, Math.Max(dtStop.MinDate.Ticks, value.Range.StopTime.Ticks)), DateTimeKind.Local);
      }
      tbDir.Text = value.UncPath.Dir;
      tbUser.Text = value.UncPath.User;
      tbPass.Text = hdcad.hdcc(value.UncPath.Pass);
      // Uses the stored MBps when Bps is above zero, otherwise 1.5, clamped to the control's
      // range. Setting Value fires OnDataCap_ValueChanged, which checks the box, so the next line
      // must run afterwards: with Bps 0 the box is first checked, then cleared.
      udDataCap.Value = Math.Max(udDataCap.Minimum, Math.Min(udDataCap.Maximum, (decimal)((value.DataCap.Bps > 0f) ? value.DataCap.MBps : 1.5f)));
      cbDataCap.Checked = value.DataCap.Bps > 0f;
      Changed?.Invoke(this, EventArgs.Empty);
      Refresh();
      ClearSpace();
    }
  }

  private void OnTypeChange_Click(object sender, EventArgs e)
  {
    lblType.Text = (rbHot.Checked ? Resources.hdstatbjm : Resources.hdstatbjj);
  }

  private void OnRangeType_Changed(object sender, EventArgs e)
  {
    pnlSplit.Visible = rbFull.Checked;
    pnlRange.Visible = manual && !rbFull.Checked;
    tableRange.Visible = !manual && !rbFull.Checked;
    lblRange.Text = (rbFull.Checked ? Resources.hdstatbjl : Resources.hdstatbjk);
    ClearSpace();
  }

  /// <summary>
  /// Opens the dialog on the local machine at the default config port; tbDir changes only on OK.
  /// </summary>
  private void OnBrowse_Click(object sender, EventArgs e)
  {
    using (hdcey hdcey = new hdcey(Environment.MachineName, new HdServerConfig().Port)) {
      hdcey.hdccty = false;
      hdcey.hdcctz = true;
      hdcey.hdccuc = false;
      hdcey.hdccub = true;
      hdcey.hdccua = true;
      hdcey.hdccti(DriveType.Fixed);
      hdcey.hdccti(DriveType.Network);
      hdcey.hdccti(DriveType.Removable);
      hdcey.hdcctx = tbDir.Text;
      hdcey.hdccud = Resources.hdstatbmq;
      if (hdcey.ShowDialog(this) == DialogResult.OK) {
        tbDir.Text = hdcey.hdcctx;
      }
    }
  }

  /// <summary>
  /// Runs on a pool thread. ApplyPath is invoked on the UI thread because it reads the text boxes.
  /// Any exception replaces the message with the generic resource text. Errors from the second
  /// Invoke, such as when the control is gone, are ignored.
  /// </summary>
  private void TestWorker(object state)
  {
    bool success = false;
    StorageConfig storage = new StorageConfig(true);
    string message = Resources.hdstatbmj;
    try {
      Invoke(new Action(ApplyPath));
      using (hdstate hdState = new hdstate(Environment.MachineName, new HdServerConfig().Port, false, null, null)) {
        success = hdState.hdstatet(storage, out message);
      }
    }
    catch {
      success = false;
      message = Resources.hdstatbmj;
    }
    try {
      Invoke(new Action(ShowResult));
    }
    catch {
    }

    void ApplyPath()
    {
      storage.UncPath = new UncPath(tbDir.Text, tbUser.Text, hdcad.hdcb(tbPass.Text));
      storage.SizeGB = 0;
    }

    void ShowResult()
    {
      btnTest.Enabled = true;
      Cursor = Cursors.Default;
      MessageBox.Show(this, success ? Resources.hdstatbux : message, Resources.hdstatbuw, MessageBoxButtons.OK, success ? MessageBoxIcon.Asterisk : MessageBoxIcon.Hand);
    }
  }

  /// <summary>
  /// The button stays disabled with a wait cursor until ShowResult undoes both.
  /// </summary>
  private void OnTest_Click(object sender, EventArgs e)
  {
    btnTest.Enabled = false;
    Cursor = Cursors.WaitCursor;
    ThreadPool.QueueUserWorkItem(TestWorker);
  }

  private void OnSegments_Click(object sender, EventArgs e)
  {
  }

  /// <summary>
  /// Gives every item the list control's own colors.
  /// </summary>
  private void lbStoreNames_DrawItem(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
  {
    Control control = (Control)sender;
    e.Appearance.BackColor = control.BackColor;
    e.Appearance.ForeColor = control.ForeColor;
  }

  private void lbStoreNames_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
  {
    ClearSpace();
    Changed?.Invoke(this, EventArgs.Empty);
  }

  /// <summary>
  /// User and password are enabled only when tbDir is enabled and its text starts with two
  /// backslashes.
  /// </summary>
  private void OnDir_TextChanged(object sender, EventArgs e)
  {
    bool enabled = tbDir.Enabled && tbDir.Text.StartsWith("\\\\");
    tbUser.Enabled = enabled;
    tbPass.Enabled = enabled;
    ClearSpace();
    Changed?.Invoke(this, EventArgs.Empty);
  }

  private void OnState_Changed(object sender, EventArgs e)
  {
    ClearSpace();
    Changed?.Invoke(this, EventArgs.Empty);
  }

  /// <summary>
  /// Clears and enables or disables all four buttons; turning the split on makes monthly the
  /// default.
  /// </summary>
  private void OnSplit_CheckedChanged(object sender, EventArgs e)
  {
    RadioButton[] array = new RadioButton[4] { rbHourly, rbDaily, rbWeekly, rbMonthly };
    foreach (RadioButton radioButton in array) {
      radioButton.Checked = false;
      radioButton.Enabled = cbSplit.Checked;
    }
    if (cbSplit.Checked) {
      rbMonthly.Checked = true;
    }
  }

  private void dt_KeyUp(object sender, KeyEventArgs e)
  {
    ClearSpace();
  }

  private void dt_ValueChanged(object sender, EventArgs e)
  {
    ClearSpace();
  }

  private void OnChanged(object sender, EventArgs e)
  {
    ClearSpace();
  }

  /// <summary>
  /// Any change to the cap value checks the cap box.
  /// </summary>
  private void OnDataCap_ValueChanged(object sender, EventArgs e)
  {
    cbDataCap.Checked = true;
  }

  private void OnRefresh_Click(object sender, EventArgs e)
  {
    RefreshSpace();
  }

  /// <summary>
  /// A value of -1 shows "?"; any other value is divided by 1.0737418E+09 and shown with two
  /// decimals, so 2147483648 shows "2.00". Text goes only to enabled boxes, but all three get the
  /// color: neutral when any value is unknown or the estimate is not positive, green when the
  /// estimate is below free space, red otherwise, including when they are equal.
  /// </summary>
  private void ShowSpace(long total, long free, long estimated)
  {
    if (tbFreeSpace.Enabled) {
      tbFreeSpace.Text = ((free != -1L) ? ((float)free / 1.0737418E+09f).ToString("f2") : "?");
    }
    if (tbTotalSpace.Enabled) {
      tbTotalSpace.Text = ((total != -1L) ? ((float)total / 1.0737418E+09f).ToString("f2") : "?");
    }
    if (tbEstimSpace.Enabled) {
      tbEstimSpace.Text = ((estimated != -1L) ? ((float)estimated / 1.0737418E+09f).ToString("f2") : "?");
    }
    System.Drawing.Color backColor = System.Drawing.Color.Red;
    if (estimated <= 0 || free < 0 || total < 0) {
      backColor = System.Drawing.SystemColors.Control;
    } else if (estimated < free) {
      backColor = System.Drawing.Color.LimeGreen;
    }
    tbFreeSpace.BackColor = (tbTotalSpace.BackColor = (tbEstimSpace.BackColor = backColor));
  }

  private void ClearSpace()
  {
    ShowSpace(-1L, -1L, -1L);
  }

  /// <summary>
  /// State is the Task snapshot taken on the UI thread. Two separate hdstate connections are used;
  /// if either fails, the values still at -1 show as "?".
  /// </summary>
  private void RefreshSpaceWorker(object state)
  {
    long estimated = -1L;
    long free = -1L;
    long total = -1L;
    try {
      BackupTask task = state as BackupTask;
      using (hdstate hdState = new hdstate(serverName, serverPort, false, null, null)) {
        hdState.hdstateu(task.UncPath, out total, out free, false, out var _);
      }
      using (hdstate hdState2 = new hdstate(serverName, serverPort, false, null, null)) {
        estimated = hdState2.hdstatev(task);
      }
    }
    catch {
    }
    try {
      Invoke(new Action(ShowSpaceResult));
    }
    catch {
    }

    void ShowSpaceResult()
    {
      ShowSpace(total, free, estimated);
      btnRefresh.Enabled = true;
      Cursor = Cursors.Default;
    }
  }

  /// <summary>
  /// Task is read here, on the UI thread, because the worker cannot touch the controls.
  /// </summary>
  private void RefreshSpace()
  {
    ClearSpace();
    btnRefresh.Enabled = false;
    Cursor = Cursors.WaitCursor;
    ThreadPool.QueueUserWorkItem(RefreshSpaceWorker, Task);
  }

  private int serverPort;
  private bool manual;
  private string serverName;
}
