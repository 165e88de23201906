/*
 * Edits a backup schedule as a list of jobs, each job being a task paired with a trigger, and
 * shows the trigger names in a grid with editor panels for the focused row. The Schedule setter
 * fills the two lists with clones. Focusing a row loads its job into the editors through LoadRow,
 * and leaving a row writes the editors back through SaveRow. The getter returns fresh clones of
 * the lists. Add, Copy and Remove change both lists and then refocus the grid, with suppressUpdate
 * blocking stale saves, while Open and Save move the whole schedule through XML files. On closing,
 * OK checks the enabled jobs, and any other result asks before dropping changes made since the
 * first assigned schedule.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using qualelia.HD.Common;
using qualelia.HD.Status.Properties;

namespace qualelia.HD.Status
{
    /// <summary>
    /// Edits a backup schedule as two parallel lists: tasks[i] and triggers[i] describe the same
    /// job, so every add, copy and remove must change both lists at the same index.
    /// </summary>
    public class FormBackupSchedule : Form
    {
        /// <summary>
        /// All four trigger editors share pTriggerDetails and are docked to fill it. Only the one
        /// matching the checked type radio button is visible, and each keeps its own trigger object
        /// between row loads.
        /// </summary>
        private HourlyTriggerControl hourlyControl;
        private DailyTriggerControl dailyControl;
        private WeeklyTriggerControl weeklyControl;
        private MonthlyTriggerControl monthlyControl;
        /// <summary>
        /// triggers is also the grid's data source, so the grid has one row per trigger. Grid row
        /// handles are turned into list indexes with GetDataSourceRowIndex before either list is
        /// indexed.
        /// </summary>
        private List<BackupTask> tasks;
        private List<BackupTrigger> triggers;
        /// <summary>
        /// Holds the very object passed in the first Schedule assignment; it stays null if Schedule
        /// is never set. The lists only ever hold clones, so editing never changes this baseline.
        /// </summary>
        private BackupTaskSchedule originalSchedule;
        /// <summary>
        /// Set to true only inside btnRemove_Click and btnCopy_Click, and reset before they return.
        /// </summary>
        private bool suppressUpdate;

        private IContainer components;
        private GroupBox gbSchedule;
        private GroupBox gbTrigger;
        private Button btnCancel;
        private Button btnOk;
        private Button btnRemove;
        private Button btnAdd;
        private SplitContainer splitter;
        private RadioButton rbMonthly;
        private RadioButton rbWeekly;
        private RadioButton rbDaily;
        private Panel pTriggerDetails;
        private Label label1;
        private DateTimePicker dtTime;
        private Label label2;
        private BackupTaskControl ctrlTask;
        private GridControl gridSchedule;
        private GridView viewSchedule;
        private GridColumn colName;
        private RepositoryItemTextEdit textEdit;
        private Button btnCalc;
        private DateTimePicker dtDate;
        private ToolStrip toolStrip;
        private ToolStripButton btnSave;
        private ToolStripButton btnOpen;
        private Panel panel1;
        private RadioButton rbHourly;
        private Button btnCopy;
        private RepositoryItemCheckEdit checkEdit;
        private CheckBox cbEnabled;
        private GroupBox gbCleanup;
        private CheckBox cbClean;
        private Label lblCleanFree;
        private NumericUpDown udCleanFree;
        private Label lblCleanSize;
        private NumericUpDown udCleanSize;
        private RadioButton rbCleanSize;
        private RadioButton rbCleanFree;
        private NumericUpDown udCleanTimeDays;
        private RadioButton rbCleanTime;
        private Label label5;
        private NumericUpDown udCleanTimeYears;
        private Label label4;
        private NumericUpDown udCleanTimeMonths;
        private Label label3;

        /// <summary>
        /// Controls start hidden and are shown only by rbTrigger_CheckedChanged. Docking each to
        /// fill stacks all four in the same area.
        /// </summary>
        private void AddTriggerControl(Control control)
        {
            control.Visible = false;
            control.Dock = DockStyle.Fill;
            pTriggerDetails.Controls.Add(control);
        }

        /// <summary>
        /// The editor groups start disabled because no row is focused yet. The Schedule setter or
        /// FocusedRowChanged enables them once a job exists.
        /// </summary>
        public FormBackupSchedule()
        {
            InitializeComponent();
            hourlyControl = new HourlyTriggerControl();
            dailyControl = new DailyTriggerControl();
            weeklyControl = new WeeklyTriggerControl();
            monthlyControl = new MonthlyTriggerControl();
            AddTriggerControl(hourlyControl);
            AddTriggerControl(dailyControl);
            AddTriggerControl(weeklyControl);
            AddTriggerControl(monthlyControl);
            originalSchedule = null;
            tasks = new List<BackupTask>();
            triggers = new List<BackupTrigger>();
            ctrlTask.Enabled = false;
            gbTrigger.Enabled = false;
            gbCleanup.Enabled = false;
            // A plain List raises no change notifications to the grid, which is why every path
            // that changes the lists calls viewSchedule.RefreshData afterwards.
            gridSchedule.DataSource = triggers;
        }

        /// <summary>
        /// Server and Port pass straight through to ctrlTask. btnAdd_Click reads them to open its
        /// server connection, so they need to be set before Add is used.
        /// </summary>
        public string Server
        {
            get { return ctrlTask.Server; }
            set { ctrlTask.Server = value; }
        }

        public int Port
        {
            get { return ctrlTask.Port; }
            set { ctrlTask.Port = value; }
        }

        /// <summary>
        /// The getter reads only the two lists, so edits still sitting in the editors are missing
        /// unless the focused row was saved first, as btnSave_Click and FormClosing do. Returning
        /// clones keeps callers from changing the form's lists.
        /// </summary>
        public BackupTaskSchedule Schedule
        {
            get
            {
                BackupTaskSchedule schedule = new BackupTaskSchedule();
                tasks.ForEach(task => schedule.Tasks.Add(task.Clone()));
                triggers.ForEach(trigger => schedule.Triggers.Add(trigger.Clone()));
                return schedule;
            }
            set
            {
                // Only the first assignment is recorded as the baseline that FormClosing compares
                // against on Cancel.
                if (originalSchedule == null)
                    originalSchedule = value;
                try
                {
                    tasks.Clear();
                    triggers.Clear();
                    // Refreshing between clear and refill lets the grid drop the old rows before
                    // new ones arrive. Any failure while copying is swallowed, leaving whatever
                    // was loaded so far.
                    viewSchedule.RefreshData();
                    // Cloning here keeps the assigned schedule, which is originalSchedule on the
                    // first call, unchanged while the user edits.
                    value.Tasks.ForEach(task => tasks.Add(task.Clone()));
                    value.Triggers.ForEach(trigger => triggers.Add(trigger.Clone()));
                    viewSchedule.RefreshData();
                    viewSchedule.FocusedRowHandle = 0;
                }
                catch
                {
                }
                // With no jobs, all editors stay disabled because there is no row for them to
                // write to.
                bool hasTriggers = triggers.Count > 0;
                gbTrigger.Enabled = hasTriggers;
                ctrlTask.Enabled = hasTriggers;
                gbCleanup.Enabled = hasTriggers;
            }
        }

        /// <summary>
        /// Fills every editor from tasks[index] and triggers[index], so index has to be valid for
        /// both lists; FocusedRowChanged checks this before calling. ctrlTask receives the stored
        /// task object, and SaveRow later reads ctrlTask.Task back.
        /// </summary>
        private void LoadRow(int index)
        {
            BackupTask task = tasks[index];
            ctrlTask.Task = task;
            // CleanMode is a bit set: 1 turns cleanup on, and 2, 4 and 8 pick size, free space or
            // age. For example, 1 + 8 = 9 means cleanup is on and based on age.
            cbClean.Checked = (task.CleanMode & 1) != 0;
            rbCleanSize.Checked = (task.CleanMode & 2) != 0;
            rbCleanFree.Checked = (task.CleanMode & 4) != 0;
            rbCleanTime.Checked = (task.CleanMode & 8) != 0;
            // Clamping keeps out-of-range stored values from throwing, since NumericUpDown.Value
            // rejects anything outside Minimum..Maximum. A stored CleanSizeGb of 0 shows as 1
            // here, and saving the row then writes back 1.
            udCleanSize.Value = Math.Min(udCleanSize.Maximum, Math.Max(udCleanSize.Minimum, task.CleanSizeGb));
            udCleanFree.Value = Math.Min(udCleanFree.Maximum, Math.Max(udCleanFree.Minimum, task.CleanFreeGb));
            udCleanTimeDays.Value = Math.Min(udCleanTimeDays.Maximum, Math.Max(udCleanTimeDays.Minimum, task.CleanTimeDays));
            udCleanTimeMonths.Value = Math.Min(udCleanTimeMonths.Maximum, Math.Max(udCleanTimeMonths.Minimum, task.CleanTimeMonths));
            udCleanTimeYears.Value = Math.Min(udCleanTimeYears.Maximum, Math.Max(udCleanTimeYears.Minimum, task.CleanTimeYears));

            BackupTrigger trigger = triggers[index];
            // Every trigger control first gets a fresh trigger, so switching the type radio button
            // on this row starts from defaults instead of showing values left over from a
            // previously focused row.
            hourlyControl.Trigger = new BackupTriggerHourly();
            dailyControl.Trigger = new BackupTriggerDaily();
            weeklyControl.Trigger = new BackupTriggerWeekly();
            monthlyControl.Trigger = new BackupTriggerMonthly();
            // The stored trigger object itself replaces the fresh default in the matching control.
            // A trigger of none of the four types leaves the radio buttons as they were.
            if (trigger is BackupTriggerHourly)
            {
                hourlyControl.Trigger = trigger;
                rbHourly.Checked = true;
            }
            else if (trigger is BackupTriggerDaily)
            {
                dailyControl.Trigger = trigger;
                rbDaily.Checked = true;
            }
            else if (trigger is BackupTriggerWeekly)
            {
                weeklyControl.Trigger = trigger;
                rbWeekly.Checked = true;
            }
            else if (trigger is BackupTriggerMonthly)
            {
                monthlyControl.Trigger = trigger;
                rbMonthly.Checked = true;
            }
            cbEnabled.Checked = trigger.Enabled;
            // Triggers keep Start in UTC, and the pickers work in local time. The date picker gets
            // midnight of the local day, and the time picker supplies only the time of day;
            // SaveRow adds the two back together.
            DateTime start = trigger.Start.ToLocalTime();
            // For a local start of 14:30, dtDate gets 00:00 of that day and dtTime gets 14:30 of
            // the same day.
            dtDate.Value = start - start.TimeOfDay;
            dtTime.Value = start;
        }

        /// <summary>
        /// Writes the editors back into tasks[index] and triggers[index]. While suppressUpdate is
        /// set, this does nothing, so a row that was just removed or shifted is not overwritten
        /// with stale editor contents.
        /// </summary>
        private void SaveRow(int index)
        {
            if (suppressUpdate)
                return;

            // The cleanup fields are written onto the task object that ctrlTask holds, which is
            // then stored at index. Because each option adds a different bit, the sum equals a
            // bitwise OR; for example, cleanup on with free space checked gives 1 + 4 = 5.
            BackupTask task = ctrlTask.Task;
            task.CleanMode = cbClean.Checked ? 1 : 0;
            task.CleanMode += rbCleanSize.Checked ? 2 : 0;
            task.CleanMode += rbCleanFree.Checked ? 4 : 0;
            task.CleanMode += rbCleanTime.Checked ? 8 : 0;
            task.CleanSizeGb = (int)udCleanSize.Value;
            task.CleanFreeGb = (int)udCleanFree.Value;
            task.CleanTimeDays = (int)udCleanTimeDays.Value;
            task.CleanTimeMonths = (int)udCleanTimeMonths.Value;
            task.CleanTimeYears = (int)udCleanTimeYears.Value;
            tasks[index] = task;

            // The trigger comes from whichever control matches the checked radio button. This
            // replaces the stored object, so changing the type replaces the whole trigger and
            // keeps only its name.
            BackupTrigger trigger = null;
            if (rbHourly.Checked)
                trigger = hourlyControl.Trigger;
            else if (rbDaily.Checked)
                trigger = dailyControl.Trigger;
            else if (rbWeekly.Checked)
                trigger = weeklyControl.Trigger;
            else if (rbMonthly.Checked)
                trigger = monthlyControl.Trigger;
            // The name is edited in the grid cell, not in the trigger controls, so it has to be
            // carried over from the current list entry.
            trigger.Name = triggers[index].Name;
            trigger.Enabled = cbEnabled.Checked;
            // For example, dtDate at 00:00 of a day plus a time of 14:30 gives 14:30 local time on
            // that day, which is then converted to UTC for storage.
            DateTime start = dtDate.Value + dtTime.Value.TimeOfDay;
            trigger.Start = start.ToUniversalTime();
            triggers[index] = trigger;
        }

        /// <summary>
        /// Returns the data-source index of the saved row, or -1 when no row is focused. Callers
        /// use -1 to skip anything that needs a row.
        /// </summary>
        private int SaveFocusedRow()
        {
            // Negative handles mean no focused data row, and then nothing is saved.
            int index = viewSchedule.FocusedRowHandle;
            if (index >= 0)
            {
                index = viewSchedule.GetDataSourceRowIndex(index);
                if (index >= 0)
                {
                    SaveRow(index);
                    return index;
                }
            }
            return -1;
        }

        /// <summary>
        /// Saves the row that is losing focus before loading the new one, so edits are not lost
        /// when the user switches rows. Equal previous and new handles, as sent from FormClosing,
        /// only save and refresh the enabled state.
        /// </summary>
        private void viewSchedule_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            int index = -1;
            bool valid = false;
            // The row losing focus is saved even when the new row turns out to be invalid, so
            // leaving a row never drops its edits.
            if (e.PrevFocusedRowHandle >= 0)
            {
                index = viewSchedule.GetDataSourceRowIndex(e.PrevFocusedRowHandle);
                if (index >= 0)
                    SaveRow(index);
            }
            if (e.FocusedRowHandle >= 0)
            {
                index = viewSchedule.GetDataSourceRowIndex(e.FocusedRowHandle);
                // A row is usable only if it has both a task and a trigger.
                valid = index >= 0 && index < tasks.Count && index < triggers.Count;
            }
            // Copy and the editor groups follow row validity, so with no usable row the editors
            // cannot be changed.
            btnCopy.Enabled = valid;
            gbTrigger.Enabled = valid;
            ctrlTask.Enabled = valid;
            gbCleanup.Enabled = valid;
            // When the previous and new handles are equal, LoadRow is skipped; the editors were
            // just saved and already match the stored row.
            if (valid && e.PrevFocusedRowHandle != e.FocusedRowHandle)
                LoadRow(index);
        }

        /// <summary>
        /// All four type buttons share this handler, which can fire for both the button being
        /// cleared and the one being checked. Recomputing all four visibilities each time leaves
        /// only the checked type's control shown.
        /// </summary>
        private void rbTrigger_CheckedChanged(object sender, EventArgs e)
        {
            hourlyControl.Visible = rbHourly.Checked;
            dailyControl.Visible = rbDaily.Checked;
            weeklyControl.Visible = rbWeekly.Checked;
            monthlyControl.Visible = rbMonthly.Checked;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Numbering starts at 2, giving names like "X", "X 2", "X 3", so a new name never
            // duplicates an existing one.
            int number = 1;
            // A new job starts as an hourly trigger with default values.
            BackupTrigger trigger = new BackupTriggerHourly();
            trigger.Name = Resources.hdstatbkw;
            while (triggers.Exists(t => t.Name.Equals(trigger.Name)))
            {
                number = number + 1;
                trigger.Name = Resources.hdstatbkw + " " + number.ToString();
            }

            BackupTask task = new BackupTask(false);
            // A new job targets every store that is currently enabled on the server. This opens a
            // server connection each time Add is pressed.
            using (ServerConfigConnection connection = new ServerConfigConnection(Server, Port, false, null, null))
            {
                HdStoreConfig[] stores = connection.GetStoreConfigs();
                // A null store list leaves StoreNames empty, and FormClosing then reports that job
                // as having no stores when OK is pressed.
                if (stores != null)
                {
                    foreach (HdStoreConfig store in stores)
                    {
                        if (store.Enabled)
                            task.StoreNames.Add(store.Name);
                    }
                }
            }
            // Both lists are appended together so the new trigger and task share an index.
            triggers.Add(trigger);
            tasks.Add(task);
            viewSchedule.RefreshData();
            // Focusing the last row fires FocusedRowChanged, which saves the previous row and
            // loads the new one.
            viewSchedule.FocusedRowHandle = viewSchedule.RowCount - 1;
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // For example, removing the last of three rows (handle 2) leaves a RowCount of 2, so
            // focus moves to handle 1. When no row was focused, nothing is removed, but the
            // refresh and refocus below still run.
            int rowHandle = viewSchedule.FocusedRowHandle;
            if (rowHandle >= 0)
            {
                int index = viewSchedule.GetDataSourceRowIndex(rowHandle);
                if (index >= 0)
                {
                    // Both entries are removed at the same index to keep the lists paired.
                    triggers.RemoveAt(index);
                    tasks.RemoveAt(index);
                }
            }
            // After RemoveAt, the old focused handle may point at a different job. Suppressing
            // saves keeps the editors, which still hold the removed job, from being written over
            // its neighbour. The handler is called by hand because the focused handle may not
            // change, and then the grid raises no event.
            suppressUpdate = true;
            viewSchedule.RefreshData();
            // Math.Min keeps focus on the previous position, or moves it to the new last row. When
            // the list becomes empty this is -1, and the editors are disabled.
            viewSchedule.FocusedRowHandle = Math.Min(rowHandle, viewSchedule.RowCount - 1);
            // Passing InvalidRowHandle as the previous handle means the handler tries no save at
            // all. Because that handle differs from the current one, it also reloads the editors
            // from whichever job now has focus.
            viewSchedule_FocusedRowChanged(this, new FocusedRowChangedEventArgs(GridControl.InvalidRowHandle, viewSchedule.FocusedRowHandle));
            suppressUpdate = false;
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            // Saves first so the copy includes edits not yet written back.
            SaveFocusedRow();
            // The copy is always appended at the end, whatever the position of its source.
            int rowHandle = viewSchedule.FocusedRowHandle;
            if (rowHandle >= 0)
            {
                int index = viewSchedule.GetDataSourceRowIndex(rowHandle);
                if (index >= 0)
                {
                    // Cloning gives the copy its own trigger and task objects, so editing it does
                    // not reach back to the source row through a shared object.
                    BackupTrigger trigger = triggers[index].Clone();
                    BackupTask task = tasks[index].Clone();
                    // Appends "_copy" until the name is unique, for example "A" becomes "A_copy",
                    // then "A_copy_copy".
                    while (triggers.Exists(t => t.Name.Equals(trigger.Name)))
                        trigger.Name = trigger.Name + "_copy";
                    triggers.Add(trigger);
                    tasks.Add(task);
                }
            }
            // Suppression is needed because the editors still hold the source row. The handler
            // then loads the new copy into them.
            suppressUpdate = true;
            viewSchedule.RefreshData();
            viewSchedule.FocusedRowHandle = viewSchedule.RowCount - 1;
            // Passing the source handle as previous lets suppressUpdate block a second save of the
            // source row, which was already saved above. Because the new handle differs, the
            // handler then loads the copy.
            viewSchedule_FocusedRowChanged(this, new FocusedRowChangedEventArgs(rowHandle, viewSchedule.FocusedRowHandle));
            suppressUpdate = false;
        }

        private void btnCalc_Click(object sender, EventArgs e)
        {
            // Saves first so the preview reflects the editors, not the last stored state.
            int index = SaveFocusedRow();
            if (index >= 0)
            {
                // The preview starts from the current UTC time, and each of the ten steps feeds
                // its result into the next call.
                DateTime time = DateTime.UtcNow;
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(Resources.hdstatblb);
                sb.AppendLine();
                // An invalid trigger gets an error message box instead of the list of times.
                if (triggers[index].IsValid())
                {
                    // Shows the next 10 run times. Each call starts from the previous result, and
                    // the times are computed in UTC and displayed in local time.
                    for (int i = 0; i < 10; i++)
                    {
                        time = triggers[index].Calculate(time);
                        sb.AppendLine(time.ToLocalTime().ToString("F"));
                    }
                    MessageBox.Show(this, sb.ToString(), Resources.hdstatbkz, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                MessageBox.Show(this, Resources.hdstatbla, Resources.hdstatbkz, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string fileName = null;
            // A null fileName afterwards means the dialog was not confirmed, and then nothing is
            // written.
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.DefaultExt = "xml";
                dialog.AddExtension = true;
                dialog.ValidateNames = true;
                dialog.Title = btnSave.Text;
                dialog.OverwritePrompt = true;
                dialog.Filter = Resources.hdstatbkh;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    fileName = dialog.FileName;
            }
            if (fileName != null)
            {
                try
                {
                    // Saves first so the exported file includes edits to the focused row.
                    SaveFocusedRow();
                    // Encoding.Unicode writes the file as UTF-16. Any exception from saving or
                    // writing is shown in a message box and not rethrown.
                    using (XmlTextWriter writer = new XmlTextWriter(fileName, Encoding.Unicode))
                    {
                        Schedule.SaveToXml(writer, true);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, Resources.hdstatbml, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            string fileName = null;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.DefaultExt = "xml";
                dialog.AddExtension = true;
                dialog.ValidateNames = true;
                dialog.Title = btnOpen.Text;
                dialog.Filter = Resources.hdstatbkh;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    fileName = dialog.FileName;
            }
            if (fileName != null)
            {
                BackupTaskSchedule schedule = null;
                try
                {
                    // FileShare.Read lets other programs keep reading the file while it is loaded.
                    // Any load or parse failure is shown to the user and leaves the current
                    // schedule in place.
                    using (Stream stream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        XmlDocument doc = new XmlDocument();
                        // No resolver, so loading never fetches external DTDs or entities
                        // referenced by the file.
                        doc.XmlResolver = null;
                        doc.Load(stream);
                        // The Schedule element is searched at any depth, not only as the root.
                        schedule = BackupTaskSchedule.LoadFromXml(doc.SelectSingleNode("descendant::Schedule"), false);
                    }
                }
                catch (Exception ex)
                {
                    schedule = null;
                    MessageBox.Show(this, ex.Message, Resources.hdstatbml, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                // Assigning through Schedule replaces every job. Because originalSchedule was
                // already set, a later Cancel compares against the first schedule and asks before
                // dropping the loaded one.
                if (schedule != null)
                    Schedule = schedule;
            }
        }

        private void FormBackupSchedule_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close goes through here, and any DialogResult other than OK takes the
            // comparison branch at the end.
            int rowHandle = viewSchedule.FocusedRowHandle;
            // Passing the same handle as previous and current saves the focused row without
            // reloading it, so the checks below see the latest edits.
            viewSchedule_FocusedRowChanged(this, new FocusedRowChangedEventArgs(rowHandle, rowHandle));
            if (DialogResult == DialogResult.OK)
            {
                BackupTask task;
                BackupTrigger trigger;
                HashSet<string> faulty = new HashSet<string>();
                HashSet<string> invalidTriggers = new HashSet<string>();
                HashSet<string> missingPaths = new HashSet<string>();
                HashSet<string> missingStores = new HashSet<string>();
                // Only enabled jobs are checked. One job can be listed with several problems, and
                // the name sets keep each job listed once.
                for (int i = 0; i < triggers.Count && i < tasks.Count; i++)
                {
                    task = tasks[i];
                    trigger = triggers[i];
                    if (trigger.Enabled)
                    {
                        if (!trigger.IsValid())
                        {
                            faulty.Add(trigger.Name);
                            invalidTriggers.Add(trigger.Name);
                        }
                        if (task.StoreNames.Count == 0)
                        {
                            faulty.Add(trigger.Name);
                            missingStores.Add(trigger.Name);
                        }
                        // A path made only of whitespace counts as missing, because it is trimmed
                        // before the empty check.
                        if (string.IsNullOrEmpty(task.UncPath.Dir.Trim()))
                        {
                            faulty.Add(trigger.Name);
                            missingPaths.Add(trigger.Name);
                        }
                    }
                }
                // For example, a job "A" with an invalid trigger and no stores gives one line that
                // starts with "- A:" and then lists both problem texts separated by a comma. Jobs
                // come out in HashSet enumeration order, which is not guaranteed to match the grid
                // order.
                if (faulty.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(Resources.hdstatbkc);
                    sb.AppendLine();
                    foreach (string name in faulty)
                    {
                        sb.Append("- " + name + ":");
                        if (invalidTriggers.Contains(name))
                            sb.Append(" " + Resources.hdstatbkg + ",");
                        if (missingStores.Contains(name))
                            sb.Append(" " + Resources.hdstatbkf + ",");
                        if (missingPaths.Contains(name))
                            sb.Append(" " + Resources.hdstatbke + ",");
                        // Removes the trailing comma after the last problem. At least one problem
                        // is always appended, because a name is only in faulty when it is in one
                        // of the other sets.
                        sb.Remove(sb.Length - 1, 1);
                        sb.AppendLine();
                    }
                    sb.AppendLine();
                    sb.AppendLine(Resources.hdstatbkd);
                    // The warning is a Yes/No question: anything other than Yes keeps the dialog
                    // open.
                    e.Cancel = MessageBox.Show(this, sb.ToString(), Resources.hdstatbkb, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes;
                    // Answering Yes closes the form with the listed jobs unchanged; they are not
                    // fixed or removed.
                    return;
                }
            }
            else if (!Schedule.Equals(originalSchedule))
            {
                // The focused row was saved at the top of this handler, so the comparison includes
                // unsaved editor changes. Any answer other than Yes keeps the form open.
                e.Cancel = MessageBox.Show(this, Resources.hdstatbls, Resources.hdstatblr, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes;
            }
        }

        /// <summary>
        /// Every cleanup control except the checkbox itself follows the checkbox state.
        /// </summary>
        private void cbClean_CheckedChanged(object sender, EventArgs e)
        {
            // The designer sets cbClean to checked before wiring this handler, so the cleanup
            // controls start enabled. The handler first runs when a loaded task clears the box.
            foreach (Control control in gbCleanup.Controls)
            {
                if (control != cbClean)
                    control.Enabled = cbClean.Checked;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and applies localized resources. The size and free-space spinners
        /// allow 1 to 1,000,000,000, and the age spinners keep the default minimum of 0 with a
        /// maximum of 10000; these are the ranges that LoadRow clamps stored values into.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormBackupSchedule));
            this.gbSchedule = new GroupBox();
            this.btnCopy = new Button();
            this.gridSchedule = new GridControl();
            this.viewSchedule = new GridView();
            this.colName = new GridColumn();
            this.textEdit = new RepositoryItemTextEdit();
            this.checkEdit = new RepositoryItemCheckEdit();
            this.btnRemove = new Button();
            this.btnAdd = new Button();
            this.gbTrigger = new GroupBox();
            this.cbEnabled = new CheckBox();
            this.rbHourly = new RadioButton();
            this.dtDate = new DateTimePicker();
            this.pTriggerDetails = new Panel();
            this.btnCalc = new Button();
            this.dtTime = new DateTimePicker();
            this.label1 = new Label();
            this.label2 = new Label();
            this.rbMonthly = new RadioButton();
            this.rbWeekly = new RadioButton();
            this.rbDaily = new RadioButton();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.splitter = new SplitContainer();
            this.gbCleanup = new GroupBox();
            this.label5 = new Label();
            this.udCleanTimeYears = new NumericUpDown();
            this.label4 = new Label();
            this.udCleanTimeMonths = new NumericUpDown();
            this.label3 = new Label();
            this.udCleanTimeDays = new NumericUpDown();
            this.rbCleanTime = new RadioButton();
            this.lblCleanFree = new Label();
            this.udCleanFree = new NumericUpDown();
            this.lblCleanSize = new Label();
            this.udCleanSize = new NumericUpDown();
            this.rbCleanSize = new RadioButton();
            this.rbCleanFree = new RadioButton();
            this.cbClean = new CheckBox();
            this.ctrlTask = new BackupTaskControl();
            this.toolStrip = new ToolStrip();
            this.btnSave = new ToolStripButton();
            this.btnOpen = new ToolStripButton();
            this.panel1 = new Panel();
            this.gbSchedule.SuspendLayout();
            ((ISupportInitialize)this.gridSchedule).BeginInit();
            ((ISupportInitialize)this.viewSchedule).BeginInit();
            ((ISupportInitialize)this.textEdit).BeginInit();
            ((ISupportInitialize)this.checkEdit).BeginInit();
            this.gbTrigger.SuspendLayout();
            ((ISupportInitialize)this.splitter).BeginInit();
            this.splitter.Panel1.SuspendLayout();
            this.splitter.Panel2.SuspendLayout();
            this.splitter.SuspendLayout();
            this.gbCleanup.SuspendLayout();
            ((ISupportInitialize)this.udCleanTimeYears).BeginInit();
            ((ISupportInitialize)this.udCleanTimeMonths).BeginInit();
            ((ISupportInitialize)this.udCleanTimeDays).BeginInit();
            ((ISupportInitialize)this.udCleanFree).BeginInit();
            ((ISupportInitialize)this.udCleanSize).BeginInit();
            this.toolStrip.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSchedule
            // 
            this.gbSchedule.Controls.Add(this.btnCopy);
            this.gbSchedule.Controls.Add(this.gridSchedule);
            this.gbSchedule.Controls.Add(this.btnRemove);
            this.gbSchedule.Controls.Add(this.btnAdd);
            resources.ApplyResources(this.gbSchedule, "gbSchedule");
            this.gbSchedule.Name = "gbSchedule";
            this.gbSchedule.TabStop = false;
            // 
            // btnCopy
            // 
            resources.ApplyResources(this.btnCopy, "btnCopy");
            this.btnCopy.Image = Resources.hdstatbpa;
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new EventHandler(this.btnCopy_Click);
            // 
            // gridSchedule
            // 
            resources.ApplyResources(this.gridSchedule, "gridSchedule");
            this.gridSchedule.MainView = this.viewSchedule;
            this.gridSchedule.Name = "gridSchedule";
            this.gridSchedule.RepositoryItems.AddRange(new RepositoryItem[] { this.textEdit, this.checkEdit });
            this.gridSchedule.ViewCollection.AddRange(new BaseView[] { this.viewSchedule });
            // 
            // viewSchedule
            // 
            this.viewSchedule.Columns.AddRange(new GridColumn[] { this.colName });
            this.viewSchedule.FocusRectStyle = DrawFocusRectStyle.None;
            this.viewSchedule.GridControl = this.gridSchedule;
            this.viewSchedule.Name = "viewSchedule";
            this.viewSchedule.OptionsBehavior.AutoPopulateColumns = false;
            this.viewSchedule.OptionsBehavior.EditorShowMode = EditorShowMode.Click;
            this.viewSchedule.OptionsCustomization.AllowColumnMoving = false;
            this.viewSchedule.OptionsCustomization.AllowColumnResizing = false;
            this.viewSchedule.OptionsCustomization.AllowFilter = false;
            this.viewSchedule.OptionsCustomization.AllowGroup = false;
            this.viewSchedule.OptionsCustomization.AllowSort = false;
            this.viewSchedule.OptionsFilter.AllowColumnMRUFilterList = false;
            this.viewSchedule.OptionsFilter.AllowFilterEditor = false;
            this.viewSchedule.OptionsFilter.AllowMRUFilterList = false;
            this.viewSchedule.OptionsHint.ShowCellHints = false;
            this.viewSchedule.OptionsHint.ShowColumnHeaderHints = false;
            this.viewSchedule.OptionsMenu.EnableColumnMenu = false;
            this.viewSchedule.OptionsMenu.EnableFooterMenu = false;
            this.viewSchedule.OptionsMenu.EnableGroupPanelMenu = false;
            this.viewSchedule.OptionsNavigation.AutoFocusNewRow = true;
            this.viewSchedule.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.viewSchedule.OptionsSelection.EnableAppearanceHideSelection = false;
            this.viewSchedule.OptionsSelection.UseIndicatorForSelection = false;
            this.viewSchedule.OptionsView.ShowColumnHeaders = false;
            this.viewSchedule.OptionsView.ShowDetailButtons = false;
            this.viewSchedule.OptionsView.ShowGroupPanel = false;
            this.viewSchedule.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            this.viewSchedule.OptionsView.ShowIndicator = false;
            this.viewSchedule.OptionsView.ShowPreviewRowLines = DefaultBoolean.False;
            this.viewSchedule.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            this.viewSchedule.FocusedRowChanged += new FocusedRowChangedEventHandler(this.viewSchedule_FocusedRowChanged);
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            this.colName.ColumnEdit = this.textEdit;
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            // 
            // textEdit
            // 
            this.textEdit.Name = "textEdit";
            // 
            // checkEdit
            // 
            this.checkEdit.AllowFocused = false;
            this.checkEdit.Name = "checkEdit";
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Image = Resources.hdstatbpf;
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Image = Resources.hdstatbqb;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // gbTrigger
            // 
            this.gbTrigger.Controls.Add(this.cbEnabled);
            this.gbTrigger.Controls.Add(this.rbHourly);
            this.gbTrigger.Controls.Add(this.dtDate);
            this.gbTrigger.Controls.Add(this.pTriggerDetails);
            this.gbTrigger.Controls.Add(this.btnCalc);
            this.gbTrigger.Controls.Add(this.dtTime);
            this.gbTrigger.Controls.Add(this.label1);
            this.gbTrigger.Controls.Add(this.label2);
            this.gbTrigger.Controls.Add(this.rbMonthly);
            this.gbTrigger.Controls.Add(this.rbWeekly);
            this.gbTrigger.Controls.Add(this.rbDaily);
            resources.ApplyResources(this.gbTrigger, "gbTrigger");
            this.gbTrigger.Name = "gbTrigger";
            this.gbTrigger.TabStop = false;
            // 
            // cbEnabled
            // 
            resources.ApplyResources(this.cbEnabled, "cbEnabled");
            this.cbEnabled.Name = "cbEnabled";
            this.cbEnabled.UseVisualStyleBackColor = true;
            // 
            // rbHourly
            // 
            resources.ApplyResources(this.rbHourly, "rbHourly");
            this.rbHourly.Name = "rbHourly";
            this.rbHourly.TabStop = true;
            this.rbHourly.UseVisualStyleBackColor = true;
            this.rbHourly.CheckedChanged += new EventHandler(this.rbTrigger_CheckedChanged);
            // 
            // dtDate
            // 
            resources.ApplyResources(this.dtDate, "dtDate");
            this.dtDate.Format = DateTimePickerFormat.Short;
            this.dtDate.Name = "dtDate";
            // 
            // pTriggerDetails
            // 
            resources.ApplyResources(this.pTriggerDetails, "pTriggerDetails");
            this.pTriggerDetails.Name = "pTriggerDetails";
            // 
            // btnCalc
            // 
            resources.ApplyResources(this.btnCalc, "btnCalc");
            this.btnCalc.Image = Resources.hdstatboz;
            this.btnCalc.Name = "btnCalc";
            this.btnCalc.UseVisualStyleBackColor = true;
            this.btnCalc.Click += new EventHandler(this.btnCalc_Click);
            // 
            // dtTime
            // 
            resources.ApplyResources(this.dtTime, "dtTime");
            this.dtTime.Format = DateTimePickerFormat.Time;
            this.dtTime.Name = "dtTime";
            this.dtTime.ShowUpDown = true;
            // 
            // label1
            // 
            this.label1.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // rbMonthly
            // 
            resources.ApplyResources(this.rbMonthly, "rbMonthly");
            this.rbMonthly.Name = "rbMonthly";
            this.rbMonthly.TabStop = true;
            this.rbMonthly.UseVisualStyleBackColor = true;
            this.rbMonthly.CheckedChanged += new EventHandler(this.rbTrigger_CheckedChanged);
            // 
            // rbWeekly
            // 
            resources.ApplyResources(this.rbWeekly, "rbWeekly");
            this.rbWeekly.Name = "rbWeekly";
            this.rbWeekly.TabStop = true;
            this.rbWeekly.UseVisualStyleBackColor = true;
            this.rbWeekly.CheckedChanged += new EventHandler(this.rbTrigger_CheckedChanged);
            // 
            // rbDaily
            // 
            resources.ApplyResources(this.rbDaily, "rbDaily");
            this.rbDaily.Name = "rbDaily";
            this.rbDaily.TabStop = true;
            this.rbDaily.UseVisualStyleBackColor = true;
            this.rbDaily.CheckedChanged += new EventHandler(this.rbTrigger_CheckedChanged);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // splitter
            // 
            resources.ApplyResources(this.splitter, "splitter");
            this.splitter.Name = "splitter";
            this.splitter.Panel1.Controls.Add(this.gbSchedule);
            this.splitter.Panel2.Controls.Add(this.gbCleanup);
            this.splitter.Panel2.Controls.Add(this.ctrlTask);
            this.splitter.Panel2.Controls.Add(this.gbTrigger);
            // 
            // gbCleanup
            // 
            this.gbCleanup.Controls.Add(this.label5);
            this.gbCleanup.Controls.Add(this.udCleanTimeYears);
            this.gbCleanup.Controls.Add(this.label4);
            this.gbCleanup.Controls.Add(this.udCleanTimeMonths);
            this.gbCleanup.Controls.Add(this.label3);
            this.gbCleanup.Controls.Add(this.udCleanTimeDays);
            this.gbCleanup.Controls.Add(this.rbCleanTime);
            this.gbCleanup.Controls.Add(this.lblCleanFree);
            this.gbCleanup.Controls.Add(this.udCleanFree);
            this.gbCleanup.Controls.Add(this.lblCleanSize);
            this.gbCleanup.Controls.Add(this.udCleanSize);
            this.gbCleanup.Controls.Add(this.rbCleanSize);
            this.gbCleanup.Controls.Add(this.rbCleanFree);
            this.gbCleanup.Controls.Add(this.cbClean);
            resources.ApplyResources(this.gbCleanup, "gbCleanup");
            this.gbCleanup.Name = "gbCleanup";
            this.gbCleanup.TabStop = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // udCleanTimeYears
            // 
            resources.ApplyResources(this.udCleanTimeYears, "udCleanTimeYears");
            this.udCleanTimeYears.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.udCleanTimeYears.Name = "udCleanTimeYears";
            this.udCleanTimeYears.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // udCleanTimeMonths
            // 
            resources.ApplyResources(this.udCleanTimeMonths, "udCleanTimeMonths");
            this.udCleanTimeMonths.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.udCleanTimeMonths.Name = "udCleanTimeMonths";
            this.udCleanTimeMonths.Value = new decimal(new int[] { 12, 0, 0, 0 });
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // udCleanTimeDays
            // 
            resources.ApplyResources(this.udCleanTimeDays, "udCleanTimeDays");
            this.udCleanTimeDays.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.udCleanTimeDays.Name = "udCleanTimeDays";
            this.udCleanTimeDays.Value = new decimal(new int[] { 31, 0, 0, 0 });
            // 
            // rbCleanTime
            // 
            resources.ApplyResources(this.rbCleanTime, "rbCleanTime");
            this.rbCleanTime.Name = "rbCleanTime";
            this.rbCleanTime.TabStop = true;
            this.rbCleanTime.UseVisualStyleBackColor = true;
            // 
            // lblCleanFree
            // 
            resources.ApplyResources(this.lblCleanFree, "lblCleanFree");
            this.lblCleanFree.Name = "lblCleanFree";
            // 
            // udCleanFree
            // 
            resources.ApplyResources(this.udCleanFree, "udCleanFree");
            this.udCleanFree.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.udCleanFree.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.udCleanFree.Name = "udCleanFree";
            this.udCleanFree.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // lblCleanSize
            // 
            resources.ApplyResources(this.lblCleanSize, "lblCleanSize");
            this.lblCleanSize.Name = "lblCleanSize";
            // 
            // udCleanSize
            // 
            resources.ApplyResources(this.udCleanSize, "udCleanSize");
            this.udCleanSize.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            this.udCleanSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.udCleanSize.Name = "udCleanSize";
            this.udCleanSize.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // rbCleanSize
            // 
            resources.ApplyResources(this.rbCleanSize, "rbCleanSize");
            this.rbCleanSize.Name = "rbCleanSize";
            this.rbCleanSize.TabStop = true;
            this.rbCleanSize.UseVisualStyleBackColor = true;
            // 
            // rbCleanFree
            // 
            resources.ApplyResources(this.rbCleanFree, "rbCleanFree");
            this.rbCleanFree.Name = "rbCleanFree";
            this.rbCleanFree.TabStop = true;
            this.rbCleanFree.UseVisualStyleBackColor = true;
            // 
            // cbClean
            // 
            resources.ApplyResources(this.cbClean, "cbClean");
            this.cbClean.Checked = true;
            this.cbClean.CheckState = CheckState.Checked;
            this.cbClean.Name = "cbClean";
            this.cbClean.UseVisualStyleBackColor = true;
            this.cbClean.CheckedChanged += new EventHandler(this.cbClean_CheckedChanged);
            // 
            // ctrlTask
            // 
            resources.ApplyResources(this.ctrlTask, "ctrlTask");
            this.ctrlTask.ReadOnlyMode = false;
            this.ctrlTask.Name = "ctrlTask";
            this.ctrlTask.Port = 0;
            this.ctrlTask.Server = "";
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new ToolStripItem[] { this.btnSave, this.btnOpen });
            this.toolStrip.LayoutStyle = ToolStripLayoutStyle.Flow;
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            // 
            // btnSave
            // 
            this.btnSave.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnSave.Image = Resources.hdstatbqh;
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnOpen.Image = Resources.hdstatbpo;
            resources.ApplyResources(this.btnOpen, "btnOpen");
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Click += new EventHandler(this.btnOpen_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOk);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // FormBackupSchedule
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormBackupSchedule";
            this.ShowInTaskbar = false;
            this.FormClosing += new FormClosingEventHandler(this.FormBackupSchedule_FormClosing);
            this.gbSchedule.ResumeLayout(false);
            ((ISupportInitialize)this.gridSchedule).EndInit();
            ((ISupportInitialize)this.viewSchedule).EndInit();
            ((ISupportInitialize)this.textEdit).EndInit();
            ((ISupportInitialize)this.checkEdit).EndInit();
            this.gbTrigger.ResumeLayout(false);
            this.gbTrigger.PerformLayout();
            this.splitter.Panel1.ResumeLayout(false);
            this.splitter.Panel2.ResumeLayout(false);
            this.splitter.Panel2.PerformLayout();
            ((ISupportInitialize)this.splitter).EndInit();
            this.splitter.ResumeLayout(false);
            this.gbCleanup.ResumeLayout(false);
            this.gbCleanup.PerformLayout();
            ((ISupportInitialize)this.udCleanTimeYears).EndInit();
            ((ISupportInitialize)this.udCleanTimeMonths).EndInit();
            ((ISupportInitialize)this.udCleanTimeDays).EndInit();
            ((ISupportInitialize)this.udCleanFree).EndInit();
            ((ISupportInitialize)this.udCleanSize).EndInit();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
