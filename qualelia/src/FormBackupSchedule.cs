/*
 * Edits a backup schedule held as two parallel lists, with one trigger and one task per entry,
 * shown as a one-column grid of trigger names. Focus changes in the grid drive the data flow:
 * StoreEntry writes the editor controls back into the entry being left, and ShowEntry loads the
 * newly focused entry into them. Until a store runs, the latest edits exist only in the controls.
 * Add, copy and remove change both lists and then refresh the grid, while Open and the Schedule
 * setter replace the lists. On closing, the focused entry is stored, then OK validates the enabled
 * entries and Cancel compares against the first schedule assigned.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using qualelia.HD.Common;
using qualelia.HD.Status.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using qualelia.HD.Status;

/// <summary>
/// Edits a list of backup jobs. Each job is a trigger in triggers and a task in tasks at the same
/// index, so both lists must always be added to and removed from together.
/// </summary>
public class FormBackupSchedule : Form {

    // trigger editors
    readonly ControlTriggerHourly ctrlHourly;
    readonly ControlTriggerDaily ctrlDaily;
    readonly ControlTriggerWeekly ctrlWeekly;
    readonly ControlTriggerMonthly ctrlMonthly;

    // data
    readonly List<BackupTask> tasks;
    /// <summary>
    /// Bound to the grid as its data source, so data row i is entry i. The tasks list has no grid
    /// binding and stays paired with this one only by index.
    /// </summary>
    readonly List<BackupTrigger> triggers;
    /// <summary>
    /// The first schedule passed to Schedule. On Cancel the current entries are compared against it
    /// to decide whether to ask before discarding changes.
    /// </summary>
    BackupTaskSchedule originalSchedule;
    /// <summary>
    /// Set while rows are removed or copied, so StoreEntry does not write the editor contents into
    /// an index that now belongs to another entry.
    /// </summary>
    bool suppressStore;

    // controls
    private System.ComponentModel.IContainer components;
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
    /// <summary>
    /// StoreEntry reads only the time of day from this picker. The date comes from dtDate.
    /// </summary>
    private DateTimePicker dtTime;
    private Label label2;
    /// <summary>
    /// ShowEntry hands each task to the hdstatbc property of this control, and StoreEntry reads it
    /// back from there.
    /// </summary>
    private hdstatu ctrlTask;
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
    /// <summary>
    /// Its value becomes the Enabled flag of the focused trigger in StoreEntry. Disabled entries
    /// are drawn gray and skipped by the OK check.
    /// </summary>
    private CheckBox cbEnabled;
    private GroupBox gbCleanup;
    private CheckBox cbClean;
    private Label lblCleanFree;
    private NumericUpDown udCleanFree;
    private Label lblCleanSize;
    private NumericUpDown udCleanSize;
    private RadioButton rbCleanSize;
    private RadioButton rbCleanFree;
    /// <summary>
    /// The designer gives the days, months and years boxes a range of 0 to 10000, so ShowEntry
    /// changes only negative or larger stored values.
    /// </summary>
    private NumericUpDown udCleanTimeDays;
    private RadioButton rbCleanTime;
    private Label label5;
    private NumericUpDown udCleanTimeYears;
    private Label label4;
    private NumericUpDown udCleanTimeMonths;
    private Label label3;

    /// <summary>
    /// Called once per editor from the constructor, after InitializeComponent has created the
    /// panel.
    /// </summary>
    private void AddTriggerControl(Control control) {
        // All four trigger editors share one panel. They start hidden, and
        // rbTrigger_CheckedChanged shows only the one whose radio button is checked.
        control.Visible = false;
        control.Dock = DockStyle.Fill;
        pTriggerDetails.Controls.Add(control);
    }

    /// <summary>
    /// The readonly editors and lists must be assigned here. The editors go into pTriggerDetails
    /// only after InitializeComponent, because the panel exists only from then on.
    /// </summary>
    public FormBackupSchedule() {
        ctrlHourly = new ControlTriggerHourly();
        ctrlDaily = new ControlTriggerDaily();
        ctrlWeekly = new ControlTriggerWeekly();
        ctrlMonthly = new ControlTriggerMonthly();
        tasks = new List<BackupTask>();
        triggers = new List<BackupTrigger>();
        InitializeComponent();
        InitializeIcon();
        InitializeImages();
        AddTriggerControl(ctrlHourly);
        AddTriggerControl(ctrlDaily);
        AddTriggerControl(ctrlWeekly);
        AddTriggerControl(ctrlMonthly);

        originalSchedule = null;
        // Nothing is focused yet, so the editors stay disabled until the Schedule setter or a
        // focus change finds an entry.
        ctrlTask.Enabled = false;
        gbTrigger.Enabled = false;
        gbCleanup.Enabled = false;

        // List<T> raises no change notifications, so every later change to triggers is followed by
        // an explicit RefreshData. The grid's Name column edits BackupTrigger.Name in place.
        gridSchedule.DataSource = triggers;
        hdstatcw.hdstatc(this, "HdSv_Backup_schedule");
        viewSchedule.CustomDrawCell += viewSchedule_CustomDrawCell;
    }

    /// <summary>
    /// Changes only the text color and leaves e.Handled unset, so the grid still draws the cell
    /// itself.
    /// </summary>
    private void viewSchedule_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e) {
        int rowHandle = e.RowHandle;
        // The grid can redraw while rows are being added or removed. Handles outside the list are
        // skipped so triggers is never indexed out of range.
        if(rowHandle < 0 || rowHandle >= triggers.Count)
            return;
        GridView view = sender as GridView;
        if(view == null)
            return;

        // skip selected
        if(view.IsRowSelected(rowHandle))
            return;

        // gray out disabled triggers
        if(!triggers[rowHandle].Enabled)
            e.Appearance.ForeColor = Color.DarkGray;
    }

    private void InitializeIcon() {
        this.Icon = qualelia.Icons.Gui.All.Ico.ScheduleCalendarDate();
    }

    private void InitializeImages() {
        btnAdd.Image = qualelia.Icons.Gui.Standard.Images.Plus(16);
        btnRemove.Image = qualelia.Icons.Gui.Standard.Images.Delete(16);
        btnCalc.Image = qualelia.Icons.Gui.All.Images.SettingsGearsGray(16);
        btnCopy.Image = qualelia.Icons.Gui.Standard.Images.Copy(16);
        btnOpen.Image = qualelia.Icons.Gui.All.Images.FolderOpen(16);
        btnSave.Image = qualelia.Icons.Gui.Standard.Images.Save(16);
    }

    #region properties

    /// <summary>
    /// Gets or sets the name of the server
    /// </summary>
    public string ServerName {
        // Kept only in the task editor. btnAdd_Click reads it back to query the server for stores
        // whenever a new entry is made.
        get { return ctrlTask.hdstataz; }
        set { ctrlTask.hdstataz = value; }
    }

    /// <summary>
    /// Gets or sets the port of the server
    /// </summary>
    public int ServerPort {
        get { return ctrlTask.hdstatba; }
        set { ctrlTask.hdstatba = value; }
    }

    /// <summary>
    /// Gets or sets the BackupTaskSchedule that is defined by the user
    /// </summary>
    public BackupTaskSchedule Schedule {
        // Returns clones, so the caller can keep or change the result without touching the
        // dialog's working lists.
        get {
            // Built from both lists as they are now, so edits held only by the controls are
            // missing until StoreEntry runs. The handlers in this form store the focused entry
            // first.
            BackupTaskSchedule schedule = new BackupTaskSchedule();
            tasks.ForEach(delegate (BackupTask task) { schedule.Tasks.Add(task.Clone()); });
            triggers.ForEach(delegate (BackupTrigger trigger) { schedule.Triggers.Add(trigger.Clone()); });
            return schedule;
        }
        set {
            // Only the first assignment is kept. Loading a file later still compares against the
            // schedule the dialog was opened with.
            if(originalSchedule == null)
                originalSchedule = value;
            // With a null value, originalSchedule stays null and the dereference below is caught,
            // which leaves both lists empty and the editors disabled.
            try {
                tasks.Clear();
                triggers.Clear();
                viewSchedule.RefreshData();
                // Entries are paired by position, so value must hold its tasks and triggers in
                // matching order.
                value.Tasks.ForEach(AddTaskClone);
                value.Triggers.ForEach(AddTriggerClone);
                viewSchedule.RefreshData();
                // Focuses the first row so its entry is shown. With no rows, the editors are
                // disabled below.
                viewSchedule.FocusedRowHandle = 0;
            } catch { }

            bool hasTriggers = triggers.Count > 0;
            gbTrigger.Enabled = hasTriggers;
            ctrlTask.Enabled = hasTriggers;
            gbCleanup.Enabled = hasTriggers;
        }
    }
    #endregion

    #region ui

    /// <summary>
    /// The caller must pass an index that is valid for both lists. viewSchedule_FocusedRowChanged
    /// checks this before calling.
    /// </summary>
    private void ShowEntry(int index) {
        BackupTask task = tasks[index];

        // parse task
        ctrlTask.hdstatbc = task;
        // CleanMode is a bit set: 1 turns cleanup on, 2 means by size, 4 by free space, 8 by age.
        // For example, 9 means cleanup on, by age.
        cbClean.Checked = (task.CleanMode & 1) != 0;
        rbCleanSize.Checked = (task.CleanMode & 2) != 0;
        rbCleanFree.Checked = (task.CleanMode & 4) != 0;
        rbCleanTime.Checked = (task.CleanMode & 8) != 0;
        // Values are clamped to each control's range, because NumericUpDown throws when Value is
        // set outside Minimum..Maximum. For example, a CleanSizeGb of 0 shows as 1.
        udCleanSize.Value = Math.Min(udCleanSize.Maximum, Math.Max(udCleanSize.Minimum, task.CleanSizeGb));
        udCleanFree.Value = Math.Min(udCleanFree.Maximum, Math.Max(udCleanFree.Minimum, task.CleanFreeGb));
        udCleanTimeDays.Value = Math.Min(udCleanTimeDays.Maximum, Math.Max(udCleanTimeDays.Minimum, task.CleanTimeDays));
        udCleanTimeMonths.Value = Math.Min(udCleanTimeMonths.Maximum, Math.Max(udCleanTimeMonths.Minimum, task.CleanTimeMonths));
        udCleanTimeYears.Value = Math.Min(udCleanTimeYears.Maximum, Math.Max(udCleanTimeYears.Minimum, task.CleanTimeYears));

        // parse trigger
        BackupTrigger trigger = triggers[index];
        // Every editor is reset to a fresh trigger, so switching to a different trigger type
        // starts from defaults rather than from the previous entry.
        ctrlHourly.Trigger = new BackupTriggerHourly();
        ctrlDaily.Trigger = new BackupTriggerDaily();
        ctrlWeekly.Trigger = new BackupTriggerWeekly();
        ctrlMonthly.Trigger = new BackupTriggerMonthly();

        // Checking one radio button clears the others in the same group box and raises
        // rbTrigger_CheckedChanged, which shows the matching editor. A trigger of any other type
        // leaves the previous radio button and editor in place.
        if(trigger is BackupTriggerHourly) {
            ctrlHourly.Trigger = (BackupTriggerHourly)trigger;
            rbHourly.Checked = true;
        } else if(trigger is BackupTriggerDaily) {
            ctrlDaily.Trigger = (BackupTriggerDaily)trigger;
            rbDaily.Checked = true;
        } else if(trigger is BackupTriggerWeekly) {
            ctrlWeekly.Trigger = (BackupTriggerWeekly)trigger;
            rbWeekly.Checked = true;
        } else if(trigger is BackupTriggerMonthly) {
            ctrlMonthly.Trigger = (BackupTriggerMonthly)trigger;
            rbMonthly.Checked = true;
        }

        cbEnabled.Checked = trigger.Enabled;
        // Start is kept in UTC and edited in local time. The date and time pickers each receive
        // part of it.
        DateTime start = trigger.Start.ToLocalTime();
        // dtTime receives the full value, but only its time of day is shown and read back.
        dtDate.Value = start.Date;
        dtTime.Value = start;
    }

    /// <summary>
    /// Does the reverse of ShowEntry. Exactly one trigger radio button must be checked, which
    /// ShowEntry ensures for the four known trigger types; otherwise trigger stays null below.
    /// </summary>
    private void StoreEntry(int index) {
        // See suppressStore.
        if(suppressStore)
            return;
        BackupTask task = ctrlTask.hdstatbc;
        // Sums the same bits that ShowEntry reads. For example, cleanup off with the size button
        // checked gives 0 + 2 = 2, so the chosen mode is kept while cleanup is off.
        task.CleanMode = (cbClean.Checked ? 1 : 0);
        task.CleanMode += (rbCleanSize.Checked ? 2 : 0);
        task.CleanMode += (rbCleanFree.Checked ? 4 : 0);
        task.CleanMode += (rbCleanTime.Checked ? 8 : 0);
        // The casts cannot overflow, because no box has a Maximum above 1000000000, which is below
        // int.MaxValue.
        task.CleanSizeGb = (int)udCleanSize.Value;
        task.CleanFreeGb = (int)udCleanFree.Value;
        task.CleanTimeDays = (int)udCleanTimeDays.Value;
        task.CleanTimeMonths = (int)udCleanTimeMonths.Value;
        task.CleanTimeYears = (int)udCleanTimeYears.Value;
        // The list receives the object held by the task editor, not a copy.
        tasks[index] = task;

        BackupTrigger trigger = null;
        if(rbHourly.Checked)
            trigger = ctrlHourly.Trigger;
        else if(rbDaily.Checked)
            trigger = ctrlDaily.Trigger;
        else if(rbWeekly.Checked)
            trigger = ctrlWeekly.Trigger;
        else if(rbMonthly.Checked)
            trigger = ctrlMonthly.Trigger;
        // The editor's trigger does not carry the entry's Id and Name, so they are taken from the
        // stored entry. Otherwise the grid name and the identity would be lost.
        trigger.Id = triggers[index].Id;
        trigger.Name = triggers[index].Name;
        trigger.Enabled = cbEnabled.Checked;
        // The date comes from one picker and the time of day from the other, then both are
        // converted back to UTC. For example, date 2 plus 03:30 gives local 03:30 on the 2nd.
        trigger.Start = (dtDate.Value + dtTime.Value.TimeOfDay).ToUniversalTime();
        triggers[index] = trigger;
    }

    /// <summary>
    /// Returns the data index of the stored entry. It returns -1 and stores nothing when no row is
    /// focused or the handle maps to no data row.
    /// </summary>
    private int StoreFocusedEntry() {
        int index = viewSchedule.FocusedRowHandle;
        if(index >= 0) {
            index = viewSchedule.GetDataSourceRowIndex(index);
            if(index >= 0) {
                StoreEntry(index);
                return index;
            }
        }
        return -1;
    }

    /// <summary>
    /// btnRemove_Click, btnCopy_Click and FormBackupSchedule_FormClosing also call this directly
    /// with arguments they build themselves, in order to force a store, a reload or both.
    /// </summary>
    private void viewSchedule_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
        int index = -1;
        bool valid = false;
        // The entry being left is saved before the new one is shown, so edits carry over when
        // focus moves.
        if(e.PrevFocusedRowHandle >= 0) {
            index = viewSchedule.GetDataSourceRowIndex(e.PrevFocusedRowHandle);
            if(index >= 0)
                StoreEntry(index);
        }

        if(e.FocusedRowHandle >= 0) {
            index = viewSchedule.GetDataSourceRowIndex(e.FocusedRowHandle);
            // valid is true only when the row maps into both parallel lists.
            valid = index >= 0 && index < tasks.Count && index < triggers.Count;
        }

        // set up controls
        btnCopy.Enabled = valid;
        gbTrigger.Enabled = valid;
        ctrlTask.Enabled = valid;
        gbCleanup.Enabled = valid;

        // The editors are reloaded only when focus really moved. A call with equal handles only
        // stores and updates the enabled state.
        if(valid && e.PrevFocusedRowHandle != e.FocusedRowHandle)
            ShowEntry(index);
    }

    /// <summary>
    /// Raised both for the button that turns off and for the one that turns on. Each call sets all
    /// four editors from the current states, so the last call leaves exactly the checked editor
    /// visible.
    /// </summary>
    private void rbTrigger_CheckedChanged(object sender, EventArgs e) {
        ctrlHourly.Visible = rbHourly.Checked;
        ctrlDaily.Visible = rbDaily.Checked;
        ctrlWeekly.Visible = rbWeekly.Checked;
        ctrlMonthly.Visible = rbMonthly.Checked;
    }

    /// <summary>
    /// A new entry starts as an hourly trigger with default settings and is appended to both lists.
    /// </summary>
    private void btnAdd_Click(object sender, EventArgs e) {
        // add trigger + task
        int count = 1;
        // Names are kept unique: the base name first, then "<base> 2", "<base> 3" and so on.
        BackupTriggerHourly trigger = new BackupTriggerHourly { Name = Resources.hdstatbu };
        // For example, if the base name and "<base> 2" both exist, the base fails, count becomes 2
        // and fails again, and count 3 gives "<base> 3".
        while(triggers.Exists(delegate (BackupTrigger other) { return other.Name.Equals(trigger.Name); }))
            trigger.Name = Resources.hdstatbu + " " + (++count);

        triggers.Add(trigger);

        // create backup task
        BackupTask task = new BackupTask(false);
        // New tasks target every store the server reports as enabled. If no stores come back, the
        // list stays empty and the OK check reports it.
        using(HdStoreClient client = new HdStoreClient(ServerName, ServerPort, false, null, null)) {
            HdStoreConfig[] stores = client.GetStoreConfigs();
            if(stores != null) {
                foreach(HdStoreConfig config in stores) {
                    if(config.Enabled)
                        task.StoreNames.Add(config.Name);
                }
            }
        }
        tasks.Add(task);

        viewSchedule.RefreshData();
        // Focusing the new last row raises FocusedRowChanged, which stores the entry that had
        // focus and shows the new one.
        viewSchedule.FocusedRowHandle = viewSchedule.RowCount - 1;
    }

    /// <summary>
    /// Uses the handle from before the removal. Afterwards focus goes to the same position, or to
    /// the row above when the last row was removed. An emptied list gives a negative handle, which
    /// the handler treats as no selection.
    /// </summary>
    private void btnRemove_Click(object sender, EventArgs e) {
        int rowHandle = viewSchedule.FocusedRowHandle;
        if(rowHandle >= 0) {
            int index = viewSchedule.GetDataSourceRowIndex(rowHandle);
            if(index >= 0) {
                triggers.RemoveAt(index);
                tasks.RemoveAt(index);
            }
        }

        // The removed entry's index may now point to the next entry, so the store step is skipped.
        // The handler is called directly because the focused handle can stay the same after
        // RefreshData, and then the grid raises no event.
        suppressStore = true;
        viewSchedule.RefreshData();
        viewSchedule.FocusedRowHandle = Math.Min(rowHandle, viewSchedule.RowCount - 1);
        // Passing GridControl.InvalidRowHandle as the previous handle makes the handler skip its
        // own store and always reload, since the two handles differ.
        viewSchedule_FocusedRowChanged(this, new FocusedRowChangedEventArgs(GridControl.InvalidRowHandle, viewSchedule.FocusedRowHandle));
        suppressStore = false;
    }

    /// <summary>
    /// The copy is appended after the last entry instead of beside the original.
    /// </summary>
    private void btnCopy_Click(object sender, EventArgs e) {
        // The current edits are stored first, so the copy includes them.
        StoreFocusedEntry();
        int rowHandle = viewSchedule.FocusedRowHandle;
        if(rowHandle >= 0) {
            int index = viewSchedule.GetDataSourceRowIndex(rowHandle);
            if(index >= 0) {
                // clone
                BackupTrigger trigger = triggers[index].Clone();
                BackupTask task = tasks[index].Clone();

                // unique name
                while(triggers.Exists(delegate (BackupTrigger other) { return other.Name.Equals(trigger.Name); }))
                    trigger.Name = trigger.Name + "_copy";

                triggers.Add(trigger);
                tasks.Add(task);
            }
        }

        // Storing is skipped as in btnRemove_Click. Focus moves to the new copy at the end.
        suppressStore = true;
        // The source entry was already stored at the start of this method, so skipping the store
        // while focus moves to the copy loses nothing.
        viewSchedule.RefreshData();
        viewSchedule.FocusedRowHandle = viewSchedule.RowCount - 1;
        // The original row is passed as the previous handle. Since the handles differ, the copy is
        // loaded into the editors.
        viewSchedule_FocusedRowChanged(this, new FocusedRowChangedEventArgs(rowHandle, viewSchedule.FocusedRowHandle));
        suppressStore = false;
    }

    private void btnCalc_Click(object sender, EventArgs e) {
        // Previews the stored trigger. The current edits are stored first so the preview reflects
        // them.
        int index = StoreFocusedEntry();
        if(index < 0)
            return;

        // Calculate receives UTC times here, and each result is converted to local time only for
        // display.
        DateTime time = DateTime.UtcNow;
        StringBuilder text = new StringBuilder();
        text.AppendLine(Resources.hdstatca);
        text.AppendLine();

        if(triggers[index].IsValid()) {
            // Ten successive run times. Each one is calculated from the previous result, starting
            // from now.
            for(int i = 0; i < 10; i++) {
                time = triggers[index].Calculate(time);
                // "F" is the full date and long time pattern of the current culture.
                text.AppendLine(time.ToLocalTime().ToString("F"));
            }

            MessageBox.Show(this, text.ToString(), Resources.hdstatby,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        } else {
            MessageBox.Show(this, Resources.hdstatbz, Resources.hdstatby,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Saves every entry through the Schedule getter, not just the focused one. Failures in storing
    /// or writing are shown in the same error box.
    /// </summary>
    private void btnSave_Click(object sender, EventArgs e) {
        // get path
        string path = null;
        using(SaveFileDialog dialog = new SaveFileDialog()) {
            dialog.DefaultExt = "xml";
            dialog.AddExtension = true;
            dialog.ValidateNames = true;
            dialog.Title = btnSave.Text;
            dialog.OverwritePrompt = true;
            dialog.Filter = Resources.hdstatbf;
            if(dialog.ShowDialog(this) == DialogResult.OK)
                path = dialog.FileName;
        }

        if(path != null) {
            try {
                // Stores the focused entry so the file includes unsaved edits in the editors.
                StoreFocusedEntry();

                // Encoding.Unicode writes UTF-16. An existing file is replaced, after the prompt
                // the dialog has already shown.
                using(XmlTextWriter writer = new XmlTextWriter(path, Encoding.Unicode))
                    Schedule.SaveToXml(writer, true);
            } catch(Exception ex) {
                MessageBox.Show(this, ex.Message, Resources.hdstatej,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

    /// <summary>
    /// Replaces all entries with a schedule read from XML. If reading or parsing throws, the error
    /// is shown and the current entries stay as they are.
    /// </summary>
    private void btnOpen_Click(object sender, EventArgs e) {

        // get path
        string path = null;
        BackupTaskSchedule schedule;
        using(OpenFileDialog dialog = new OpenFileDialog()) {
            dialog.DefaultExt = "xml";
            dialog.AddExtension = true;
            dialog.ValidateNames = true;
            dialog.Title = btnOpen.Text;
            dialog.Filter = Resources.hdstatbf;

            if(dialog.ShowDialog(this) == DialogResult.OK)
                path = dialog.FileName;
        }

        if(path == null)
            return;

        try {
            // FileShare.Read lets other readers open the file while it is being loaded.
            using(Stream stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                XmlDocument document = new XmlDocument();
                // No resolver, so external entities and DTDs referenced by the file are not
                // fetched while loading.
                document.XmlResolver = null;
                document.Load(stream);
                // The Schedule element is searched anywhere in the document, not only at the root.
                schedule = BackupTaskSchedule.LoadFromXml(document.SelectSingleNode("descendant::Schedule"), false);
            }
        } catch(Exception ex) {
            schedule = null;
            MessageBox.Show(this, ex.Message, Resources.hdstatej,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        // The setter reloads both lists and the grid and focuses the first row. originalSchedule
        // keeps the schedule the dialog was opened with.
        if(schedule != null)
            Schedule = schedule;
    }

    /// <summary>
    /// For a dialog shown with ShowDialog, closing from the title bar also sets DialogResult to
    /// Cancel and so takes the comparison branch.
    /// </summary>
    private void FormBackupSchedule_FormClosing(object sender, FormClosingEventArgs e) {

        int rowHandle = viewSchedule.FocusedRowHandle;
        // Calling the handler with equal handles stores the focused entry without reloading the
        // editors. Both the OK check and the Cancel comparison then see the latest edits.
        viewSchedule_FocusedRowChanged(this, new FocusedRowChangedEventArgs(rowHandle, rowHandle));

        // btnOk's DialogResult property sets this value when it is clicked, before the close
        // begins.
        if(DialogResult == DialogResult.OK) {
            // The sets are keyed by name, so entries that share a name merge into one message
            // line.
            HashSet<string> invalid = new HashSet<string>();// all invalid
            HashSet<string> invalidTime = new HashSet<string>();// invalid time
            HashSet<string> invalidPath = new HashSet<string>();// invalid path
            HashSet<string> noStores = new HashSet<string>();// no stores

            // Only enabled triggers are checked. Each name collects its reasons in the sets below,
            // so the message lists every fault once per name.
            for(int i = 0; i < triggers.Count && i < tasks.Count; i++) {
                BackupTask task = tasks[i];
                BackupTrigger trigger = triggers[i];
                if(trigger.Enabled) {
                    if(!trigger.IsValid()) {
                        invalid.Add(trigger.Name);
                        invalidTime.Add(trigger.Name);
                    }

                    if(task.StoreNames.Count == 0) {
                        invalid.Add(trigger.Name);
                        noStores.Add(trigger.Name);
                    }

                    // The directory is trimmed first, so a path made only of spaces counts as
                    // empty.
                    if(String.IsNullOrEmpty(task.UncPath.Dir.Trim())) {
                        invalid.Add(trigger.Name);
                        invalidPath.Add(trigger.Name);
                    }
                }
            }

            if(invalid.Count > 0) {
                StringBuilder message = new StringBuilder();
                message.AppendLine(Resources.hdstatba);
                message.AppendLine();

                foreach(string name in invalid) {
                    // For example, a name with a bad time and no path builds "- Nightly:", then "
                    // T," and " P,", and the removal below leaves "- Nightly: T, P", where T and P
                    // are the resource texts.
                    message.Append("- " + name + ":");
                    if(invalidTime.Contains(name)) {
                        message.Append(" " + Resources.hdstatbe + ",");
                    }
                    if(noStores.Contains(name)) {
                        message.Append(" " + Resources.hdstatbd + ",");
                    }
                    if(invalidPath.Contains(name)) {
                        message.Append(" " + Resources.hdstatbc + ",");
                    }
                    // Removes the trailing comma after the last reason.
                    message.Remove(message.Length - 1, 1);
                    message.AppendLine();
                }
                message.AppendLine();
                message.AppendLine(Resources.hdstatbb);

                // Closing goes ahead only if the user answers Yes to keeping the invalid entries.
                e.Cancel = MessageBox.Show(this, message.ToString(), Resources.hdstataz,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes;
                return;
            }
        } else if(!Schedule.Equals(originalSchedule)) {
            e.Cancel = MessageBox.Show(this, Resources.hdstatcv, Resources.hdstatcu,
                MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes;
        }
    }

    /// <summary>
    /// Method-group helpers for the ForEach calls in the Schedule setter.
    /// </summary>
    private void AddTaskClone(BackupTask task) {
        tasks.Add(task.Clone());
    }

    private void AddTriggerClone(BackupTrigger trigger) {
        triggers.Add(trigger.Clone());
    }

    /// <summary>
    /// Runs only when Checked actually changes. The designer starts the box checked with every
    /// control enabled, which matches. The radio states are left alone, so StoreEntry still records
    /// the chosen mode bits while cleanup is off.
    /// </summary>
    private void cbClean_CheckedChanged(object sender, EventArgs e) {
        // skip the checkbox itself
        foreach(Control control in gbCleanup.Controls) {
            // The checkbox stays enabled so cleanup can be turned back on.
            if(control != cbClean)
                control.Enabled = cbClean.Checked;
        }
    }

    #endregion

    #region designer

    /// <summary>
    /// The trigger editors added to pTriggerDetails belong to the control tree and are disposed
    /// with the form by base.Dispose.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if(disposing && (components != null))
            components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the controls, wires the event handlers and applies localized text and layout from the
    /// form's resources. The grid shows only the Name column, and users cannot sort, filter or
    /// group it, so rows stay in list order.
    /// </summary>
    private void InitializeComponent() {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBackupSchedule));
        this.gbSchedule = new System.Windows.Forms.GroupBox();
        this.btnCopy = new System.Windows.Forms.Button();
        this.gridSchedule = new DevExpress.XtraGrid.GridControl();
        this.viewSchedule = new DevExpress.XtraGrid.Views.Grid.GridView();
        this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
        this.textEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
        this.checkEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
        this.btnRemove = new System.Windows.Forms.Button();
        this.btnAdd = new System.Windows.Forms.Button();
        this.gbTrigger = new System.Windows.Forms.GroupBox();
        this.cbEnabled = new System.Windows.Forms.CheckBox();
        this.rbHourly = new System.Windows.Forms.RadioButton();
        this.dtDate = new System.Windows.Forms.DateTimePicker();
        this.pTriggerDetails = new System.Windows.Forms.Panel();
        this.btnCalc = new System.Windows.Forms.Button();
        this.dtTime = new System.Windows.Forms.DateTimePicker();
        this.label1 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.rbMonthly = new System.Windows.Forms.RadioButton();
        this.rbWeekly = new System.Windows.Forms.RadioButton();
        this.rbDaily = new System.Windows.Forms.RadioButton();
        this.btnCancel = new System.Windows.Forms.Button();
        this.btnOk = new System.Windows.Forms.Button();
        this.splitter = new System.Windows.Forms.SplitContainer();
        this.gbCleanup = new System.Windows.Forms.GroupBox();
        this.label5 = new System.Windows.Forms.Label();
        this.udCleanTimeYears = new System.Windows.Forms.NumericUpDown();
        this.label4 = new System.Windows.Forms.Label();
        this.udCleanTimeMonths = new System.Windows.Forms.NumericUpDown();
        this.label3 = new System.Windows.Forms.Label();
        this.udCleanTimeDays = new System.Windows.Forms.NumericUpDown();
        this.rbCleanTime = new System.Windows.Forms.RadioButton();
        this.lblCleanFree = new System.Windows.Forms.Label();
        this.udCleanFree = new System.Windows.Forms.NumericUpDown();
        this.lblCleanSize = new System.Windows.Forms.Label();
        this.udCleanSize = new System.Windows.Forms.NumericUpDown();
        this.rbCleanSize = new System.Windows.Forms.RadioButton();
        this.rbCleanFree = new System.Windows.Forms.RadioButton();
        this.cbClean = new System.Windows.Forms.CheckBox();
        this.ctrlTask = new hdstatu();
        this.toolStrip = new System.Windows.Forms.ToolStrip();
        this.btnSave = new System.Windows.Forms.ToolStripButton();
        this.btnOpen = new System.Windows.Forms.ToolStripButton();
        this.panel1 = new System.Windows.Forms.Panel();
        this.gbSchedule.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.gridSchedule)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.viewSchedule)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.checkEdit)).BeginInit();
        this.gbTrigger.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.splitter)).BeginInit();
        this.splitter.Panel1.SuspendLayout();
        this.splitter.Panel2.SuspendLayout();
        this.splitter.SuspendLayout();
        this.gbCleanup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.udCleanTimeYears)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.udCleanTimeMonths)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.udCleanTimeDays)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.udCleanFree)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.udCleanSize)).BeginInit();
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
        this.btnCopy.Name = "btnCopy";
        this.btnCopy.UseVisualStyleBackColor = true;
        this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
        // 
        // gridSchedule
        // 
        resources.ApplyResources(this.gridSchedule, "gridSchedule");
        this.gridSchedule.MainView = this.viewSchedule;
        this.gridSchedule.Name = "gridSchedule";
        this.gridSchedule.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.textEdit,
            this.checkEdit});
        this.gridSchedule.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewSchedule});
        // 
        // viewSchedule
        // 
        this.viewSchedule.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName});
        this.viewSchedule.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
        this.viewSchedule.GridControl = this.gridSchedule;
        this.viewSchedule.Name = "viewSchedule";
        this.viewSchedule.OptionsBehavior.AutoPopulateColumns = false;
        this.viewSchedule.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.Click;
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
        this.viewSchedule.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
        this.viewSchedule.OptionsView.ShowIndicator = false;
        this.viewSchedule.OptionsView.ShowPreviewRowLines = DevExpress.Utils.DefaultBoolean.False;
        this.viewSchedule.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
        this.viewSchedule.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.viewSchedule_FocusedRowChanged);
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
        this.btnRemove.Name = "btnRemove";
        this.btnRemove.UseVisualStyleBackColor = true;
        this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
        // 
        // btnAdd
        // 
        resources.ApplyResources(this.btnAdd, "btnAdd");
        this.btnAdd.Name = "btnAdd";
        this.btnAdd.UseVisualStyleBackColor = true;
        this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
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
        this.rbHourly.CheckedChanged += new System.EventHandler(this.rbTrigger_CheckedChanged);
        // 
        // dtDate
        // 
        resources.ApplyResources(this.dtDate, "dtDate");
        this.dtDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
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
        this.btnCalc.Name = "btnCalc";
        this.btnCalc.UseVisualStyleBackColor = true;
        this.btnCalc.Click += new System.EventHandler(this.btnCalc_Click);
        // 
        // dtTime
        // 
        resources.ApplyResources(this.dtTime, "dtTime");
        this.dtTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
        this.dtTime.Name = "dtTime";
        this.dtTime.ShowUpDown = true;
        // 
        // label1
        // 
        this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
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
        this.rbMonthly.CheckedChanged += new System.EventHandler(this.rbTrigger_CheckedChanged);
        // 
        // rbWeekly
        // 
        resources.ApplyResources(this.rbWeekly, "rbWeekly");
        this.rbWeekly.Name = "rbWeekly";
        this.rbWeekly.TabStop = true;
        this.rbWeekly.UseVisualStyleBackColor = true;
        this.rbWeekly.CheckedChanged += new System.EventHandler(this.rbTrigger_CheckedChanged);
        // 
        // rbDaily
        // 
        resources.ApplyResources(this.rbDaily, "rbDaily");
        this.rbDaily.Name = "rbDaily";
        this.rbDaily.TabStop = true;
        this.rbDaily.UseVisualStyleBackColor = true;
        this.rbDaily.CheckedChanged += new System.EventHandler(this.rbTrigger_CheckedChanged);
        // 
        // btnCancel
        // 
        resources.ApplyResources(this.btnCancel, "btnCancel");
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        // 
        // btnOk
        // 
        resources.ApplyResources(this.btnOk, "btnOk");
        this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btnOk.Name = "btnOk";
        this.btnOk.UseVisualStyleBackColor = true;
        // 
        // splitter
        // 
        resources.ApplyResources(this.splitter, "splitter");
        this.splitter.Name = "splitter";
        // 
        // splitter.Panel1
        // 
        this.splitter.Panel1.Controls.Add(this.gbSchedule);
        // 
        // splitter.Panel2
        // 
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
        this.udCleanTimeYears.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
        this.udCleanTimeYears.Name = "udCleanTimeYears";
        this.udCleanTimeYears.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
        // 
        // label4
        // 
        resources.ApplyResources(this.label4, "label4");
        this.label4.Name = "label4";
        // 
        // udCleanTimeMonths
        // 
        resources.ApplyResources(this.udCleanTimeMonths, "udCleanTimeMonths");
        this.udCleanTimeMonths.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
        this.udCleanTimeMonths.Name = "udCleanTimeMonths";
        this.udCleanTimeMonths.Value = new decimal(new int[] {
            12,
            0,
            0,
            0});
        // 
        // label3
        // 
        resources.ApplyResources(this.label3, "label3");
        this.label3.Name = "label3";
        // 
        // udCleanTimeDays
        // 
        resources.ApplyResources(this.udCleanTimeDays, "udCleanTimeDays");
        this.udCleanTimeDays.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
        this.udCleanTimeDays.Name = "udCleanTimeDays";
        this.udCleanTimeDays.Value = new decimal(new int[] {
            31,
            0,
            0,
            0});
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
        this.udCleanFree.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
        this.udCleanFree.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
        this.udCleanFree.Name = "udCleanFree";
        this.udCleanFree.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
        // 
        // lblCleanSize
        // 
        resources.ApplyResources(this.lblCleanSize, "lblCleanSize");
        this.lblCleanSize.Name = "lblCleanSize";
        // 
        // udCleanSize
        // 
        resources.ApplyResources(this.udCleanSize, "udCleanSize");
        this.udCleanSize.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
        this.udCleanSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
        this.udCleanSize.Name = "udCleanSize";
        this.udCleanSize.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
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
        this.cbClean.CheckState = System.Windows.Forms.CheckState.Checked;
        this.cbClean.Name = "cbClean";
        this.cbClean.UseVisualStyleBackColor = true;
        this.cbClean.CheckedChanged += new System.EventHandler(this.cbClean_CheckedChanged);
        // 
        // ctrlTask
        // 
        resources.ApplyResources(this.ctrlTask, "ctrlTask");
        this.ctrlTask.hdstatbb = false;
        this.ctrlTask.Name = "ctrlTask";
        this.ctrlTask.hdstatba = 0;
        this.ctrlTask.hdstataz = "";
        // 
        // toolStrip
        // 
        this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSave,
            this.btnOpen});
        this.toolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
        resources.ApplyResources(this.toolStrip, "toolStrip");
        this.toolStrip.Name = "toolStrip";
        // 
        // btnSave
        // 
        this.btnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        resources.ApplyResources(this.btnSave, "btnSave");
        this.btnSave.Name = "btnSave";
        this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
        // 
        // btnOpen
        // 
        this.btnOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        resources.ApplyResources(this.btnOpen, "btnOpen");
        this.btnOpen.Name = "btnOpen";
        this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.btnCancel);
        this.panel1.Controls.Add(this.btnOk);
        resources.ApplyResources(this.panel1, "panel1");
        this.panel1.Name = "panel1";
        // 
        // $this
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.splitter);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.toolStrip);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FormBackupSchedule";
        this.ShowInTaskbar = false;
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormBackupSchedule_FormClosing);
        this.gbSchedule.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.gridSchedule)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.viewSchedule)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.textEdit)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.checkEdit)).EndInit();
        this.gbTrigger.ResumeLayout(false);
        this.gbTrigger.PerformLayout();
        this.splitter.Panel1.ResumeLayout(false);
        this.splitter.Panel2.ResumeLayout(false);
        this.splitter.Panel2.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.splitter)).EndInit();
        this.splitter.ResumeLayout(false);
        this.gbCleanup.ResumeLayout(false);
        this.gbCleanup.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.udCleanTimeYears)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.udCleanTimeMonths)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.udCleanTimeDays)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.udCleanFree)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.udCleanSize)).EndInit();
        this.toolStrip.ResumeLayout(false);
        this.toolStrip.PerformLayout();
        this.panel1.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion
}
