/*
 * Shows a server's backup state in a user control with four tab pages: scheduled, running and
 * finished backups, mounted backups, attached backups and the running restore. Notifications call
 * the public Changed, Received and Message methods. Each of these re-posts itself to the UI
 * thread, pulls fresh data through the parent property, refills the list bound to a grid and
 * refreshes that grid's view. Toolbar and grid buttons open dialogs and send requests back through
 * parent. Attach, mount and removal requests share the restoreWnd field: a click handler sets it
 * to a progress window and hands that window an Ask callback. The callback starts the request and
 * polls restoreWnd until AttachMessage or MountMessage clears it on the end marker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using qualelia.HD.Common;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Status.Properties;

#nullable enable

/* Element names
    create 
        pageCreate
        gridBackupSchedule
        gridBackupActive
        gridBackupHistory
        btnBackupNew
        btnBackupSchedule

    restore
        pageRestore
        gridRestoreTask
        gridRestoreMsg
        btnRestore
        btnRestoreAbort

    mount
        pageMount
        gridMount
        btnMountAdd
        btnMountRemoveAll

    attach:
        pageAttach
        gridAttach
        btnAttachAdd
        btnAttachRemoveAll
*/

partial class hdstatg : UserControl
{

    /// <summary>
    /// Local copy of the server's task schedule. BackupTasksReceived refills this same instance
    /// rather than replacing it, and BackupTimerCreate expands it into livelist.
    /// btnBackupSchedule_Click hands the instance itself to the schedule dialog.
    /// </summary>
    private BackupTaskSchedule scheduler;
    /// <summary>
    /// Upcoming occurrences computed from scheduler and bound to the schedule grid. Its current
    /// length sets how many occurrences the next rebuild computes, so rows added through the "more"
    /// row survive a refresh.
    /// </summary>
    private List<BackupItem> livelist;
    /// <summary>
    /// Running backups, rebuilt from the server whenever BackupActiveChanged is called with
    /// refreshActive. BackupTasksMessage finds entries here by TaskId and updates them in place.
    /// </summary>
    private List<BackupItemEx> activelist;
    /// <summary>
    /// Finished backups in fetch order, with the newest appended last. The last entry is the anchor
    /// for the next incremental fetch. The list is trimmed back to 100 once it passes 110, and its
    /// tasks are also passed as conflicts to the restore, attach and mount dialogs.
    /// </summary>
    private List<BackupItemEx> history;
    /// <summary>
    /// One row per backup in the server's current restore task, rebuilt by RestoreActiveChanged.
    /// </summary>
    private List<RestoreItem> restorelist;
    /// <summary>
    /// Progress bar for the running restore. Its Enabled flag doubles as the "restore running"
    /// state that RestoreMessage checks before it accepts a message.
    /// </summary>
    private hdcdx prgBar;
    /// <summary>
    /// Unlike the other plain List sources, this is a BindingList, so entries added by
    /// RestoreMessage raise list-change notifications for the log grid.
    /// </summary>
    private BindingList<HdValidationMessage> restoremsg;
    /// <summary>
    /// Progress window of the attach, mount or removal request in flight, or null. Click handlers
    /// set it before ShowDialog and reset it afterwards. AttachMessage and MountMessage forward
    /// messages to it and clear it on the end marker, and the Ask callbacks poll it to know when to
    /// return.
    /// </summary>
    private hdcfh? restoreWnd;
    /// <summary>
    /// Attached backups, each flagged by whether its destination is a mounted store.
    /// AttachListChanged rebuilds the list from the server.
    /// </summary>
    private List<AttachItem> attachlist;
    /// <summary>
    /// Mounted backups, rebuilt by MountListChanged and read by AttachListChanged to flag
    /// attachment destinations.
    /// </summary>
    private List<MountItem> mountlist;
    /// <summary>
    /// Indexed by the numeric HdValidationType value, so the order must follow that enum.
    /// </summary>
    private static Image[] typeImages = new Image[] {
        Resources.hdstatbpe, Resources.hdstatbpt, Resources.hdstatbqw, Resources.hdstatbpg
    };

    /// <summary>
    /// Builds the designer controls, then creates the lists and binds each grid to its list. The
    /// grids keep these list instances for the control's lifetime: later updates clear and refill
    /// them and call RefreshData, and never assign a new DataSource.
    /// </summary>
    public hdstatg()
    {
        InitializeComponent();

        tabControl.SelectedTab = pageCreate;

        hdcfo progressEdit = new hdcfo() { hdcaeq = 0, hdcaer = 100 };
        colActiveProgress.ColumnEdit = progressEdit;
        // All three backup grids get the same alternating row colors. Even/odd appearance is
        // enabled on the views in the designer, so these colors take effect, and they replace the
        // designer's odd-row color on the active view.
        List<GridView> vlist = new List<GridView> { viewBackupActive, viewBackupSchedule, viewBackupHistory };
        vlist.ForEach(v =>
        {
            v.Appearance.EvenRow.BackColor = SystemColors.Info;
            v.Appearance.OddRow.BackColor = SystemColors.Window;
        });

        // - Backups
        livelist = new List<BackupItem>();
        activelist = new List<BackupItemEx>();
        history = new List<BackupItemEx>();
        // The scheduler starts empty; BackupTasksReceived fills it once the server sends the
        // tasks.
        scheduler = new BackupTaskSchedule();
        gridBackupActive.DataSource = activelist;
        gridBackupHistory.DataSource = history;
        gridBackupSchedule.DataSource = livelist;
        // The culture's short date with long time replaces the designer's "g" format, so seconds
        // are shown.
        var tmp = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
        edBackupTime.DisplayFormat.FormatString = tmp;
        edScheduleTime.DisplayFormat.FormatString = tmp;
        edHistoryTime.DisplayFormat.FormatString = tmp;
        // The store label stays blank until RestoreActiveChanged finds an active destination.
        lblRestoreStore.Text = "";
        // The progress bar is created in code and docked to fill its panel. It stays disabled
        // until a restore is active.
        prgBar = new hdcdx() { hdcbln = 2, hdcaeq = 0, hdcaer = 100, Enabled = false, Dock = DockStyle.Fill, BackColor = BackColor, hdcmt = SystemColors.Highlight };
        pnlRestoreProgress.Controls.Add(prgBar);
        restorelist = new List<RestoreItem>();
        gridRestoreTask.DataSource = restorelist;
        restoremsg = new BindingList<HdValidationMessage>();
        gridRestoreMsg.DataSource = restoremsg;
        // No progress window is open at start. Click handlers set this only while one of their
        // windows is shown.
        restoreWnd = null;
        attachlist = new List<AttachItem>();
        gridAttach.DataSource = attachlist;
        mountlist = new List<MountItem>();
        gridMount.DataSource = mountlist;

        return;
    }

    /// <summary>
    /// Resolved through the static chain on every access, so it always names the current connection
    /// owner.
    /// </summary>
    private hdstatc parent => hdstatbf.hdstatbic.hdstatmh;

    /// <summary>
    /// Empties the scheduler and the running, schedule, restore, attach and mount lists and
    /// disables their buttons. The history list and the restore log are kept. No view is refreshed
    /// here.
    /// </summary>
    public void RemoveData()
    {
        scheduler.Clear();
        activelist.Clear();
        livelist.Clear();
        btnBackupSchedule.Enabled = false;
        btnBackupNew.Enabled = false;
        restorelist.Clear();
        btnRestore.Enabled = false;
        btnRestoreAbort.Enabled = false;
        attachlist.Clear();
        btnAttachAdd.Enabled = false;
        btnAttachRemoveAll.Enabled = false;
        mountlist.Clear();
        btnMountAdd.Enabled = false;
        btnMountRemoveAll.Enabled = false;
    }

    /// <summary>
    /// Reloads every page from the parent connection and sets the creation buttons from one online
    /// test.
    /// </summary>
    public void UpdateData()
    {
        // Creating and scheduling are allowed only while connected and reported online.
        bool ready = parent.HdIsConnected() && parent.HdGetConnectionStatus() == HdConnectionStatus.Online;
        BackupTasksReceived();
        // Both flags are true, so the running list is rebuilt and history entries newer than the
        // last held one are fetched. This call also rebuilds the schedule occurrences, the second
        // time in this method.
        BackupActiveChanged(true, true);
        btnBackupSchedule.Enabled = ready;
        btnBackupNew.Enabled = ready;
        // RestoreActiveChanged sets the restore buttons itself from the same kind of connection
        // test.
        RestoreActiveChanged();
        // Mount before attach: AttachListChanged reads mountlist to flag destinations.
        MountListChanged();
        AttachListChanged();
    }

    /// <summary>
    /// True only if the current user holds the given server flag; callers return without acting
    /// otherwise.
    /// </summary>
    private bool HdCheckUserFlag(PdaClientUser.ServerFlags flag)
    {
        // The reader returned through out is not used here; only the boolean result matters.
        return hdstatbf.hdstatbic.hdstatbhz(this, flag, out IHdReader reader);
    }

    /// <summary>
    /// Reloads whichever page is selected, through the same path that a tab switch takes.
    /// </summary>
    public void RefreshSelectedTab()
    {
        TabSelected(tabControl.SelectedTab);
    }

    void tabControl_SelectionChanged(Crownwood.DotNetMagic.Controls.TabControl sender, Crownwood.DotNetMagic.Controls.TabPage oldPage, Crownwood.DotNetMagic.Controls.TabPage newPage)
    {
        // Hidden controls skip reloading; RefreshSelectedTab does it once the control is shown.
        if (Visible)
            TabSelected(newPage);
    }

    /// <summary>
    /// Sends the page to its loader. The mount page has no branch, so selecting it refreshes
    /// nothing here.
    /// </summary>
    private void TabSelected(Crownwood.DotNetMagic.Controls.TabPage page)
    {
        if (page == pageCreate)
            LoadCreatePage(page);
        else if (page == pageAttach)
            LoadAttachPage(page);
        else if (page == pageRestore)
            LoadRestorePage(page);
        return;
    }

    /// <summary>
    /// Only re-reads the bound lists into the three views; nothing is fetched from the server. The
    /// page check repeats the one in TabSelected, so any other page does nothing.
    /// </summary>
    private void LoadCreatePage(Crownwood.DotNetMagic.Controls.TabPage page)
    {
        if (page == pageCreate)
        {
            viewBackupActive.RefreshData();
            viewBackupHistory.RefreshData();
            viewBackupSchedule.RefreshData();
        }
        return;
    }

    /// <summary>
    /// Re-reads attachlist into the view; the server list is fetched only by AttachListChanged.
    /// </summary>
    private void LoadAttachPage(Crownwood.DotNetMagic.Controls.TabPage page)
    {
        if (page == pageAttach)
        {
            viewAttach.RefreshData();
        }
    }

    /// <summary>
    /// Re-reads both restore lists into their views without asking the server.
    /// </summary>
    private void LoadRestorePage(Crownwood.DotNetMagic.Controls.TabPage page)
    {
        if (page == pageRestore)
        {
            viewRestoreTask.RefreshData();
            viewRestoreMsg.RefreshData();
        }
        return;
    }

    /// <summary>
    /// Opens the new-backup dialog with the server list and the connected server, adds the task it
    /// returns, then starts it. The flag check, the dialog and both server calls are inside one
    /// try, so any exception from them ends in the same error box. A cancelled dialog does nothing.
    /// </summary>
    private void btnNewBackup_Click(object? sender, EventArgs e)
    {
        try
        {
            if (!HdCheckUserFlag(PdaClientUser.ServerFlags.Backup))
                return;
            using (hdstataf frm = new hdstataf())
            {
                frm.Servers = parent.HdGetServerList();
                frm.Connected = parent.HdGetConnectedServer();
                // The task is read back from frm.NewTask after OK, so whatever the dialog leaves
                // there is what gets submitted.
                frm.NewTask = new BackupTask(true);
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    int taskId = parent.HdAddBackupTask(frm.NewTask);
                    // A negative id means the server did not accept the task, so it is not
                    // started.
                    if (taskId < 0)
                        throw new Exception(Resources.hdstatbjq);
                    // The dialog's Instantly choice is passed through with the new task id.
                    if (!parent.HdStartBackupTask(taskId, frm.Instantly))
                        throw new Exception(Resources.hdstatbjr);
                }
            }
        }
        catch (Exception x)
        {
            MessageBox.Show(x.Message, Resources.hdstatbml, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        return;
    }

    /// <summary>
    /// Stops the running backup in the focused row of the active grid. It reads the focused row,
    /// not a row from the event arguments, and a negative handle means no data row is focused.
    /// </summary>
    private void abortBtnEditor_ButtonClick(object? sender, ButtonPressedEventArgs e)
    {
        if (!HdCheckUserFlag(PdaClientUser.ServerFlags.Backup))
            return;
        int row = viewBackupActive.FocusedRowHandle;
        if (row < 0)
            return;
        var item = viewBackupActive.GetRow(row) as BackupItemEx;
        if (item != null)
            parent.HdStopBackupTask(item.TaskId);
    }

    /// <summary>
    /// Opens the schedule editor on the local scheduler instance. After OK, whatever the dialog
    /// holds in Schedule is sent with HdSetBackupTasks, and a false reply becomes the error box.
    /// </summary>
    private void btnBackupSchedule_Click(object? sender, System.EventArgs e)
    {
        try
        {
            if (!HdCheckUserFlag(PdaClientUser.ServerFlags.Backup))
                return;
            using (hdstatag frm = new hdstatag())
            {
                frm.Servers = parent.HdGetServerList();
                frm.Connected = parent.HdGetConnectedServer();
                frm.Schedule = scheduler;
                // Because of the short-circuit, the server call runs only after OK.
                if (frm.ShowDialog(this) == DialogResult.OK && !parent.HdSetBackupTasks(frm.Schedule))
                {
                    throw new Exception(Resources.hdstatbjp);
                }
            }
        }
        catch (Exception x)
        {
            MessageBox.Show(x.Message, Resources.hdstatbml, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }
    }

    /// <summary>
    /// Rebuilds livelist with upcoming occurrences by asking the scheduler repeatedly for the next
    /// one, starting from the current UTC time. force adds 20 rows to the current length and is
    /// used only by the "more" row click.
    /// </summary>
    private void BackupTimerCreate(bool force = false)
    {
        // lastId counts the occurrences tried and is post-incremented in the loop test, so with
        // max 20 the body runs for lastId 0 to 19.
        int lastId = 0;
        bool more = true;
        // Occurrences are computed in UTC; BackupItem.Start converts them to local time for
        // display.
        DateTime now = DateTime.UtcNow;
        var tasks = new List<BackupTask>();
        var trigs = new List<BackupTrigger>();
        // Size the list on the current row count so a list that was extended by clicking the
        // "more" row keeps its length on the next refresh.
        int max = Math.Max(20, livelist.Count);
        if (force)
            max += 20;
        // Cleared only after livelist.Count has been read into max above; clearing first would
        // always reset the length to 20.
        livelist.Clear();
        // Each Calculate call moves 'now' to the next occurrence, so this loop runs at most 'max'
        // occurrences. It ends early once the scheduler has nothing more. At least 20 are shown.
        // For example, 25 rows with force gives max = 45.
        while (more && lastId++ < max)
        {
            tasks.Clear();
            trigs.Clear();
            more = scheduler.Calculate(now, tasks, trigs, out now);
            if (more)
            {
                // Tasks and triggers are paired by index. If the two lists differ in length, the
                // extra entries are ignored.
                for (int k = 0; k < trigs.Count && k < tasks.Count; ++k)
                {
                    // Every row of one occurrence carries the same start time, the 'now' returned
                    // by Calculate.
                    livelist.Add(new BackupItem(now, tasks[k], trigs[k].Name));
                }
            }
        }
        // The new-item row acts as a "load more" row. It is shown only when there is at least one
        // scheduled entry; ScheduleClicked and the Paint handler rely on it.
        viewBackupSchedule.OptionsView.NewItemRowPosition = livelist.Count == 0 ? NewItemRowPosition.None : NewItemRowPosition.Bottom;
        viewBackupSchedule.RefreshData();
        return;
    }

    /// <summary>
    /// Appends history entries newer than the last one held. With an empty history the whole
    /// infinite range is requested. A failed request is logged and leaves history unchanged, and an
    /// empty reply skips the refresh and the focus change.
    /// </summary>
    private void BackupHistoryFetch()
    {
        TimeRangeUtc range = TimeRangeUtc.Infinite;
        // Placeholder with an empty trigger name and an invalid range, used as the comparison base
        // when history is empty, so the first returned entry normally differs from it.
        BackupItemEx old = new BackupItemEx(new BackupResult("", null, TimeRangeUtc.Invalid));
        if (history.Count > 0)
        {
            // The newest held entry is the last one appended, because fetched entries are added in
            // the order the server returns them.
            old = history[history.Count - 1];
            // Ask only for entries from the stop of the newest known entry onward. The start may
            // be inclusive, so that entry can come back again, and the loop below drops it.
            range = new TimeRangeUtc(old.ProcessRange.StopTicks, TimeRangeUtc.Infinite.StopTicks, true); // Day after the last
        }
        List<BackupResult>? req;
        try
        {
            req = parent.HdGetBackupHistory(range);
        }
        catch (Exception ex)
        {
            // The failure is only logged; req becomes null and the method ends without touching
            // the grid.
            qualelia.Logging.qualeliaLogger.Log($"BackupHistory could not be loaded: {ex}");
            req = null;
        }
        if (req != null && req.Count > 0)
        {
            foreach (var item in req)
            {
                // Consecutive duplicates are matched on process range plus trigger name. This
                // assumes the server returns results in order. Only the entry just added is
                // compared, not the whole list.
                if (item.Range != old.ProcessRange || item.TriggerName != old.TriggerName)
                {
                    // Each new entry parses its messages once here, and it becomes the comparison
                    // base for the next returned entry.
                    var newItem = new BackupItemEx(item);
                    history.Add(newItem);
                    old = newItem;
                }
            }

            // Remove old entries
            if (history.Count > 110)
                history.RemoveRange(0, history.Count - 100);
            viewBackupHistory.RefreshData();
            // Set focus last row
            if (history.Count > 0)
                viewBackupHistory.FocusedRowHandle = viewBackupHistory.GetRowHandle(history.Count - 1);
        }
        return;
    }

    /// <summary>
    /// Refreshes the running list and/or the history as the flags ask, and always rebuilds the
    /// schedule occurrences afterwards.
    /// </summary>
    public void BackupActiveChanged(bool refreshActive, bool refreshHistory)
    {
        // Server notifications may arrive on other threads. They are re-posted to the UI thread
        // before any list or grid is touched.
        if (InvokeRequired)
        {
            // BeginInvoke queues the call and returns at once; both flags travel with it as
            // arguments.
            BeginInvoke(new Action<bool, bool>(BackupActiveChanged), refreshActive, refreshHistory);
            return;
        }
        if (refreshActive)
        {
            // A null reply is treated as no running backups, so the grid empties.
            var req = parent.HdGetBackupActiveList();
            if (req == null)
                req = new List<BackupActive>();
            activelist.Clear();
            // Each running backup is wrapped with its task id, progress and estimate, and its
            // messages are parsed once during the wrap.
            req.ForEach(a => activelist.Add(new BackupItemEx(a)));
            viewBackupActive.RefreshData();
        }
        if (refreshHistory)
            BackupHistoryFetch();
        BackupTimerCreate();
        return;
    }

    /// <summary>
    /// Copies the server schedule into the existing scheduler instead of replacing it. This keeps
    /// the instance that btnBackupSchedule_Click hands to the dialog.
    /// </summary>
    public void BackupTasksReceived()
    {
        if (InvokeRequired)
        {
            BeginInvoke(new Action(BackupTasksReceived));
            return;
        }
        // The ?? turns a null reply into an empty schedule, so the copy below leaves scheduler
        // empty.
        var sched = parent.HdGetBackupTasks() ?? new BackupTaskSchedule();
        scheduler.Clear();
        scheduler.Tasks.AddRange(sched.Tasks);
        scheduler.Triggers.AddRange(sched.Triggers);
        BackupTimerCreate();
        return;
    }

    /// <summary>
    /// Routes a per-task message to the matching running row, or shows a completion box for task id
    /// -1. A message for an id not present in activelist is dropped.
    /// </summary>
    public void BackupTasksMessage(int taskId, HdValidationMessage msg)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new Action<int, HdValidationMessage>(BackupTasksMessage), taskId, msg);
            return;
        }
        // Task id -1 marks a general outcome that is not tied to a row, shown as a box instead of
        // in the active grid.
        if (taskId == -1)
        {
            // Only Error picks the error text and icon; Warning and every other type show the
            // success text.
            bool error = msg.Type == HdValidationType.Error;
            MessageBox.Show(this, error ? Resources.hdstatbjv : Resources.hdstatbjx,
                Resources.hdstatbkm, MessageBoxButtons.OK, error ? MessageBoxIcon.Error : MessageBoxIcon.Information);
            return;
        }
        int index = activelist.FindIndex(i => i.TaskId == taskId);
        if (index >= 0)
        {
            // SetMessage replaces the row's messages. It may also update the row's progress and
            // end estimate from prefixes in the message text.
            activelist[index].SetMessage(msg);
            // The list index is turned into a row handle because the view is sorted by start time,
            // so list order and row order differ.
            index = viewBackupActive.GetRowHandle(index);
            viewBackupActive.RefreshRow(index);
            viewBackupActive.InvalidateRow(index); // Required for check Enabled
        }
        return;
    }

    /// <summary>
    /// Owner-draws a cell as an icon at the left with text after it, and marks the event handled so
    /// the grid adds no default drawing.
    /// </summary>
    private void DrawTypedText(RowCellCustomDrawEventArgs e, Image img, string text)
    {
        e.Appearance.DrawBackground(e.Cache, e.Bounds);
        Rectangle rec = e.Bounds;
        // Center the icon vertically and draw the text 6 px past it. For example, a 16 px icon in
        // a 20 px row is drawn 2 px down.
        rec.Offset(2, (e.Bounds.Height - img.Height) / 2);
        e.Graphics.DrawImageUnscaled(img, rec);
        rec = e.Bounds;
        // The text starts 6 px past the icon's width, which leaves 4 px after the icon's 2 px
        // offset. A 16 px icon puts the text at X+22.
        rec.X += 6 + img.Width;
        rec.Width -= 6 + img.Width;
        e.Appearance.DrawString(e.Cache, text, rec);
        e.Handled = true;
    }

    /// <summary>
    /// Shared by all three backup views. The trigger columns and the history result column are
    /// drawn by hand, and every other cell is left to the grid. Negative handles, such as the
    /// new-item row, are skipped.
    /// </summary>
    private void colBackupItem_CustomDrawCell(object? sender, RowCellCustomDrawEventArgs e)
    {
        if (e.RowHandle >= 0)
        {
            // The cast is to the base BackupItem, so rows from livelist (BackupItem) and from the
            // two BackupItemEx lists all match.
            var item = (sender as GridView).GetRow(e.RowHandle) as BackupItem;
            Rectangle bounds = e.Bounds;
            if (item != null)
            {
                if (e.Column == colActiveTrigger || e.Column == colHistoryTrigger || e.Column == colScheduleTrigger)
                {
                    DrawTypedText(e, item.TriggerImage, item.TriggerText);
                    return;
                }
                if (e.Column == colHistoryResult)
                {
                    // Result is the icon of the overall outcome; the text is the grid's display
                    // text for the Message field.
                    DrawTypedText(e, (item as BackupItemEx).Result, e.DisplayText);
                    Rectangle rec = new Rectangle(bounds.X + 2, bounds.Y, bounds.Width - 2, bounds.Height);
                    // Draw the extra icon only in the row under the mouse, as tracked by
                    // viewBackupHistory_MouseMove.
                    if (e.RowHandle == backupHistoryRowHash)
                    {
                        Image img = Resources.hdstatbpy;
                        // The hover icon is right-aligned, 1 px in from the cell's right edge, and
                        // vertically centered.
                        e.Graphics.DrawImageUnscaled(img, rec.Right - img.Width - 1, rec.Top + (rec.Height - img.Height) / 2);
                    }
                }
            }
        }
    }

    private void gridBackupSchedule_Paint(object? sender, PaintEventArgs e)
    {
        var gridView = viewBackupSchedule;
        // The new-item row has no data. Paint its whole row area over with a centered caption
        // instead of the usual empty editor row.
        int handId = GridControl.NewItemRowHandle;
        // Only when the new-item row is on screen. BackupTimerCreate hides that row whenever
        // livelist is empty.
        if (gridView.IsRowVisible(handId) != RowVisibleState.Hidden)
        {
            // GetGridRowInfo gives the laid-out new-item row, and its Bounds span the whole row
            // across all columns.
            var rinfo = ((gridView.GetViewInfo() as GridViewInfo).GetGridRowInfo(handId)) as GridRowInfo;
            using (StringFormat format = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            using (GraphicsCache cache = new GraphicsCache(e.Graphics))
            {
                rinfo.Appearance.DrawBackground(cache, rinfo.Bounds);
                rinfo.Appearance.DrawString(cache, Resources.hdstatblo, rinfo.Bounds, rinfo.Appearance.GetForeBrush(cache), format);
            }
        }
        return;
    }

    /// <summary>
    /// The Click event carries no location, so the cursor's screen position is converted to grid
    /// coordinates and hit-tested.
    /// </summary>
    private void ScheduleClicked(object? sender, EventArgs e)
    {
        var pt = gridBackupSchedule.PointToClient(Cursor.Position);
        var info = viewBackupSchedule.CalcHitInfo(pt);
        // A click on the "load more" row adds 20 more occurrences; clicks on ordinary rows do
        // nothing.
        if (info.InRow && info.RowHandle == GridControl.NewItemRowHandle)
        {
            BackupTimerCreate(true);
        }
        return;
    }

    /// <summary>
    /// Row handle under the mouse in the history grid, or -1. The cell painter reads it to place
    /// the hover icon, and HistoryDoubleClicked resets it.
    /// </summary>
    int backupHistoryRowHash = -1;

    private void viewBackupHistory_MouseMove(object? sender, MouseEventArgs e)
    {
        int prev = backupHistoryRowHash;
        var v = viewBackupHistory.CalcHitInfo(e.X, e.Y);
        // Any handle inside a row is stored, but the repaints below act only on handles of 0 or
        // more.
        if (v.InRow) backupHistoryRowHash = v.RowHandle;
        else backupHistoryRowHash = -1;
        if (prev != backupHistoryRowHash)
        {
            // Repaint both the row left and the row entered so that only one shows the hover icon.
            if (prev >= 0) viewBackupHistory.InvalidateRowCell(prev, colHistoryResult);
            if (backupHistoryRowHash >= 0) viewBackupHistory.InvalidateRowCell(backupHistoryRowHash, colHistoryResult);
        }
        return;
    }

    /// <summary>
    /// Shows a detail window for the double-clicked history entry. It lists trigger, range, stores,
    /// path, start and stop, then the entry's messages, one more info line and the summary.
    /// </summary>
    private void HistoryDoubleClicked(object? sender, EventArgs e)
    {
        var pt = gridBackupHistory.PointToClient(Cursor.Position);
        var info = viewBackupHistory.CalcHitInfo(pt);
        if (info.InRow)
        {
            // GetRow yields null for rows without a BackupItemEx, and then no window opens.
            var item = viewBackupHistory.GetRow(info.RowHandle) as BackupItemEx;
            if (item != null)
                using (var m = new hdcfh(Resources.hdstatbkl))
                {
                    m.hdcddm = true;
                    m.Icon = Resources.hdstatbob;
                    m.Text = Resources.hdstatbkn;
                    m.hdcdde(new hdcfh.hdca(f =>
                        {
                            f.hdct(new HdValidationMessage(HdValidationType.Info, string.Format(Resources.hdstatbkt, item.TriggerText)));
                            f.hdct(new HdValidationMessage(HdValidationType.Info, string.Format(Resources.hdstatbkr, item.Range.ToLower())));
                            f.hdct(new HdValidationMessage(HdValidationType.Info, string.Format(Resources.hdstatbks, item.Stores)));
                            f.hdct(new HdValidationMessage(HdValidationType.Info, string.Format(Resources.hdstatbko, item.Task.UncPath.Dir)));
                            // Start and Stop are already local, and "F" uses the current culture's
                            // full date and time pattern.
                            f.hdct(new HdValidationMessage(HdValidationType.Info, string.Format(Resources.hdstatbkp, item.Start.ToString("F"))));
                            f.hdct(new HdValidationMessage(HdValidationType.Info, string.Format(Resources.hdstatbkq, item.Stop.ToString("F"))));
                            f.hdcddf(item.Messages);
                            f.hdct(new HdValidationMessage(HdValidationType.Info, Resources.hdstatbtk, false, 1));
                            f.hdcddf(item.Summary);
                        }));
                    _ = m.ShowDialog(this);
                }
            // The mouse has left the grid while the dialog was open, so the hover row is reset.
            backupHistoryRowHash = -1;
        }
        return;
    }

    /// <summary>
    /// Mirrors the server's restore task. With no task, only Restore is enabled, when online, and
    /// the row list empties. With a task, Abort and the progress bar are enabled and one row per
    /// backup is listed.
    /// </summary>
    public void RestoreActiveChanged()
    {
        if (InvokeRequired)
        {
            BeginInvoke(new Action(RestoreActiveChanged));
            return;
        }
        var req = parent.HdGetBackupRestoreTask();
        if (req == null)
        {
            // With no task, Restore follows the same online test as UpdateData.
            btnRestore.Enabled = parent.HdIsConnected() && parent.HdGetConnectionStatus() == HdConnectionStatus.Online;
            btnRestoreAbort.Enabled = false;
            // Disabling the bar also makes RestoreMessage ignore any further messages.
            prgBar.Enabled = false;
            restorelist.Clear();
            viewRestoreTask.RefreshData();
            return;
        }
        btnRestore.Enabled = false;
        btnRestoreAbort.Enabled = true;
        prgBar.Enabled = true;
        if (req.ActiveIndex >= 0)
        {
            // ActiveIndex indexes Destinations in step with Backups; -1 means nothing is running.
            var dest = req.Destinations[req.ActiveIndex];
            lblRestoreStore.Text = dest.Name;
            lblRestorePath.Text = dest.Storage.UncPath.Dir;
            // The store icon reflects the active destination's type and its enabled flag.
            pbRestoreStore.Image = HdStoreConfigExtensions.ImageType(dest.Type, false, dest.Enabled);
        }
        else
        {
            // Without an active entry all three labels are blanked, including the status label
            // that the active branch leaves untouched.
            lblRestorePath.Text = "";
            lblRestoreStore.Text = "";
            lblRestoreStatus.Text = "";
        }
        restorelist.Clear();
        // Backups and Destinations are read with the same index k, so both must hold at least
        // req.Count entries.
        for (int k = 0; k < req.Count; ++k)
        {
            // State is ActiveIndex.CompareTo(k). It is positive for rows before the active one, 0
            // for the active row and negative after it. For example, with ActiveIndex 2, rows 0
            // and 1 get 1 (done), row 2 gets 0 and row 3 gets -1 (waiting).
            restorelist.Add(new RestoreItem(req.Backups[k], req.Destinations[k], req.ActiveIndex.CompareTo(k)));
        }
        viewRestoreTask.RefreshData();
        // Keep the message log while a restore runs and clear it only when no entry is active.
        if (req.ActiveIndex < 0)
        {
            restoremsg.Clear();
            viewRestoreMsg.RefreshData();
        }
        if (req.ActiveIndex >= 0)
            viewRestoreTask.FocusedRowHandle = viewRestoreTask.GetRowHandle(req.ActiveIndex);
        return;
    }

    public void RestoreMessage(HdValidationMessage message)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new Action<HdValidationMessage>(RestoreMessage), message);
            return;
        }
        // Messages are ignored while the progress bar is disabled, which is the state when no
        // restore task is running.
        if (message != null && !string.IsNullOrEmpty(message.Text) && prgBar.Enabled)
        {
            // Messages may carry a progress prefix such as "42.5|Copying". The number before the
            // first '|' is parsed with the invariant culture and moves the bar, and only the text
            // after it is shown.
            int iend = message.Text.IndexOf('|');
            if (iend >= 0 && float.TryParse(message.Text.Substring(0, iend), NumberStyles.Number, CultureInfo.InvariantCulture, out float val))
            {
                // NaN or infinity would be passed straight to the bar, so they are reset to 0.
                if (float.IsNaN(val) || float.IsInfinity(val)) val = 0;
                // The message object's Text is changed in place, so a logged entry keeps only the
                // stripped text.
                message.Text = message.Text.Substring(iend + 1);
                prgBar.EditValue = val;
            }
            lblRestoreStatus.Text = message.Text;
            // Only messages marked with the maximum indention and not flagged as overwrite go into
            // the log. All others update just the status label.
            if (message.Indention == short.MaxValue && !message.Overwrite)
                restoremsg.Add(message);
        }

        return;
    }

    /// <summary>
    /// Callback that btnAttachAdd_Click hands to its progress window. It reads the chosen backups,
    /// destinations and overwrite flag from the window's Tag and starts a restore task with them.
    /// If the server refuses, the reason is added to the window as an error.
    /// </summary>
    void RestoreAsk(hdcfh frm)
    {
        // The 'as' cast gives null for any Tag that is not exactly this tuple type.
        var ini = frm.Tag as Tuple<List<BackupInfo>, List<HdStoreConfig>, bool>;
        var infos = ini.Item1;
        var dests = ini.Item2;
        var overw = ini.Item3;
        if (parent.HdStartRestoreTask(infos, dests, overw, out string reason))
        {
            int d = 0;
            // The call only starts the operation. Wait up to about 10 s (41 polls of 250 ms) for
            // AttachMessage/MountMessage to clear restoreWnd on "$OPERATION_FINISHED". On timeout
            // the field is cleared here.
            while (restoreWnd != null)
            {
                System.Threading.Thread.Sleep(250);
                if (d++ == 40) { restoreWnd = null; return; }
            }
            return;
        }
        // A refusal skips the wait, and the reason appears in the progress window, not in a
        // message box.
        frm.hdct(new HdValidationMessage(HdValidationType.Error, reason));
        return;
    }

    /// <summary>
    /// Callback for both attachment removal paths. It passes the Tag, one attachment or null for
    /// all, to HdLoadAttachment and then waits like RestoreAsk.
    /// </summary>
    void AttachAsk(hdcfh frm)
    {
        var attach = frm.Tag as BackupAttachment;
        if (parent.HdLoadAttachment(attach, out string reason))
        {
            int d = 0;
            // Same wait as RestoreAsk: at most 41 polls of 250 ms before restoreWnd is cleared
            // here.
            while (restoreWnd != null)
            {
                System.Threading.Thread.Sleep(250);
                if (d++ == 40) { restoreWnd = null; return; }
            }
            return;
        }
        frm.hdct(new HdValidationMessage(HdValidationType.Error, reason));
        return;
    }

    /// <summary>
    /// Runs a three-page dialog to pick backups and destinations, then submits the restore through
    /// HdOpenBackupGui. The handler added to hdca copies the page's selection into restoreTask and
    /// hands it to w and z, so restoreTask carries the choice when the dialog returns OK.
    /// </summary>
    private void RestoreClicked(object? sender, EventArgs e)
    {
        if (!HdCheckUserFlag(PdaClientUser.ServerFlags.Backup))
            return;
        // All dialogs and pages are disposed when this block exits, after the task has been
        // submitted.
        using (hdcez parentWnd = new hdcez())
            using (hdstatz z = new hdstatz(parent))
                using (hdstats w = new hdstats(parent))
                    using (hdstatj c = new hdstatj(parent, hdstatj.o.hdstatpv))
                    {
                        BackupRestoreTask restoreTask = new BackupRestoreTask();
                        List<BackupTask> conflicts = new List<BackupTask>();
                        // Tasks from the loaded history are handed to the selection page as
                        // possible conflicts.
                        history.ForEach(i => conflicts.Add(i.Task));
                        c.conflicts = conflicts;
                        c.hdstata += parentWnd.hdccve;
                        c.hdstatov();
                        c.hdca += delegate ()
                        {
                            var cursor = Cursor;
                            Cursor = Cursors.WaitCursor;
                            restoreTask.Backups = c.infos;
                            restoreTask.Destinations = c.dests;
                            // The page's overwrite choice is stored as CreateDestinations in the
                            // task options.
                            restoreTask.Options.CreateDestinations = c.overwrite;
                            w.hdstatabz(restoreTask);
                            z.hdstatagx(restoreTask.Backups, restoreTask.Destinations, true);
                            Cursor = cursor;
                        };
                        parentWnd.Text = Resources.hdstatbsm;
                        parentWnd.Icon = Resources.hdstatbnv;
                        // Pages are listed in the order c, z, w.
                        parentWnd.hdccvh = new List<hdcfm> { c, z, w };
                        if (parentWnd.ShowDialog() == DialogResult.OK)
                        {
                            // The previous log is cleared before the new restore is opened.
                            restoremsg.Clear();
                            viewRestoreMsg.RefreshData();
                            // On failure the server's reason is shown in a box, and the log
                            // cleared above stays empty.
                            if (!parent.HdOpenBackupGui(restoreTask, out string reason))
                                MessageBox.Show(this, reason, Resources.hdstatbjo, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
    }

    /// <summary>
    /// After a Yes, asks the parent to close the restore. No button changes here;
    /// RestoreActiveChanged sets the buttons when the new state is reported.
    /// </summary>
    private void RestoreAbortClicked(object? sender, EventArgs e)
    {
        if (!HdCheckUserFlag(PdaClientUser.ServerFlags.Backup))
            return;
        if (MessageBox.Show(this, Resources.hdstatbip, Resources.hdstatbio, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
        {
            parent.HdCloseBackupGui();
        }
        return;
    }

    /// <summary>
    /// Draws the backup and destination columns as a store-type icon plus single-line text trimmed
    /// by character. The list index comes from GetDataSourceRowIndex, so it matches restorelist
    /// however the view orders its rows.
    /// </summary>
    private void colRestoreItem_CustomDrawCell(object? sender, RowCellCustomDrawEventArgs e)
    {
        if (e.RowHandle >= 0)
        {
            int index = viewRestoreTask.GetDataSourceRowIndex(e.RowHandle);
            if (index >= 0)
            {
                if (e.Column == colRestoreBackup || e.Column == colRestoreDestination)
                {
                    StringFormat format = new StringFormat(StringFormatFlags.NoWrap)
                    { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.Character, Alignment = StringAlignment.Near };

                    e.Handled = true;
                    e.Appearance.DrawBackground(e.Cache, e.Bounds);

                    Rectangle rec = e.Bounds;
                    // ImageType gets true for the backup column and false for the destination
                    // column, together with the destination's enabled flag.
                    Image img = restorelist[index].StoreType.ImageType(e.Column == colRestoreBackup, restorelist[index].DestinationEnabled);
                    rec.X += 2;
                    rec.Width -= 2;

                    e.Graphics.DrawImageUnscaled(img, rec.X, rec.Y + (rec.Height - img.Height) / 2);
                    rec.X += img.Width + 2;
                    rec.Width -= img.Width + 2;
                    e.Appearance.DrawString(e.Cache, e.DisplayText, rec, format);
                }
            }
        }
        return;
    }

    /// <summary>
    /// Draws the log's message column with the icon chosen by message type from typeImages; the
    /// time column is left to the grid.
    /// </summary>
    private void colRestoreMessage_CustomDrawCell(object? sender, RowCellCustomDrawEventArgs e)
    {
        if (e.RowHandle >= 0 && e.Column == colRestoreMessage)
        {
            var data = (sender as GridView).GetRow(e.RowHandle) as HdValidationMessage;
            if (data != null)
            {
                // Cast the message type to an index into typeImages; a type value beyond the array
                // length would fail here.
                DrawTypedText(e, typeImages[(int)data.Type], e.DisplayText);
            }
        }
        return;
    }

    /// <summary>
    /// Rebuilds the attach page from the server list. A null reply means no list is available and
    /// disables both buttons. An empty list still enables Add.
    /// </summary>
    public void AttachListChanged()
    {
        if (InvokeRequired)
        {
            BeginInvoke(new Action(AttachListChanged));
            return;
        }
        var req = parent.HdGetRestoreBackupList();
        if (req == null)
        {
            attachlist.Clear();
            viewAttach.RefreshData();
            btnAttachAdd.Enabled = false;
            btnAttachRemoveAll.Enabled = false;
        }
        else
        {
            attachlist.Clear();
            foreach (var item in req)
            {
                // An attachment is flagged when its destination name equals the store name of a
                // mounted backup, so the mount list must be current first.
                attachlist.Add(new AttachItem(item, mountlist.Exists(m => m.Name == item.Destination)));
            }
            viewAttach.RefreshData();
            btnAttachAdd.Enabled = true;
            // Remove All is offered only when at least one attachment exists.
            btnAttachRemoveAll.Enabled = attachlist.Count > 0;
        }
        return;
    }

    /// <summary>
    /// Forwards a progress message to the open progress window. Messages with empty text, or
    /// arriving when no window is set, are dropped.
    /// </summary>
    public void AttachMessage(HdValidationMessage message)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new Action<HdValidationMessage>(AttachMessage), message);
            return;
        }
        if (message != null && !string.IsNullOrEmpty(message.Text) && restoreWnd != null)
        {
            // Every message is added to the window before the end check, including the end marker
            // itself.
            restoreWnd.hdct(message);
            // "$OPERATION_FINISHED" with type None is the end marker. Clearing restoreWnd stops
            // the wait loop in the Ask callbacks and routes later messages nowhere.
            if (message.Type == HdValidationType.None && message.Text == "$OPERATION_FINISHED")
                restoreWnd = null;
        }
        return;
    }

    /// <summary>
    /// Lets the user pick backups and destinations in a two-page dialog. After OK it shows a
    /// progress window with the choices in its Tag and RestoreAsk as its callback.
    /// </summary>
    private void btnAttachAdd_Click(object? sender, EventArgs e)
    {
        using (hdcez wnd = new hdcez())
            using (hdstatz z = new hdstatz(parent))
                using (hdstatj j = new hdstatj(parent, hdstatj.o.hdstatpw))
                {
                    // ok holds the page's overwrite choice, not a success flag. It, rslt and tgts
                    // keep their empty defaults if the hdca handler never runs.
                    bool ok = false;
                    var rslt = new List<BackupInfo>();
                    var tgts = new List<HdStoreConfig>();
                    var tasks = new List<BackupTask>();
                    // History tasks are offered as conflicts here too, as in RestoreClicked.
                    history.ForEach(i => tasks.Add(i.Task));
                    j.conflicts = tasks;
                    j.hdstata += wnd.hdccve;
                    j.hdstatov();
                    j.hdca += delegate ()
                    {
                        var cursor = Cursor;
                        Cursor = Cursors.WaitCursor;
                        rslt = j.infos;
                        tgts = j.dests;
                        ok = j.overwrite;
                        z.hdstatagx(rslt, tgts, true);
                        Cursor = cursor;
                    };
                    wnd.Text = Resources.hdstatbjg;
                    wnd.Icon = Resources.hdstatbnt;
                    wnd.hdccvh = new List<hdcfm> { j, z };
                    if (wnd.ShowDialog() == DialogResult.OK)
                    {
                        using (hdcfh frm = new hdcfh(Resources.hdstatbjb))
                        {
                            // Set restoreWnd before showing the dialog so progress messages
                            // arriving during it reach this window, and reset it afterwards so
                            // late ones are dropped.
                            restoreWnd = frm;
                            // The tuple order (backups, destinations, overwrite) must match what
                            // RestoreAsk unpacks.
                            frm.Tag = new Tuple<List<BackupInfo>, List<HdStoreConfig>, bool>(rslt, tgts, ok);
                            frm.hdcdde(RestoreAsk);
                            frm.ShowDialog(this);
                            restoreWnd = null;
                        }
                    }
                }
        return;
    }

    /// <summary>
    /// After confirmation, shows a progress window whose callback AttachAsk acts on all attachments
    /// at once.
    /// </summary>
    private void btnAttachRemoveAll_Click(object? sender, EventArgs e)
    {
        if (MessageBox.Show(Resources.hdstatbje, Resources.hdstatbjd, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
        {
            using (hdcfh frm = new hdcfh(Resources.hdstatbjd))
            {
                restoreWnd = frm;
                // A null Tag asks the server to act on every attachment.
                frm.Tag = null;
                frm.hdcdde(AttachAsk);
                frm.ShowDialog(this);
                restoreWnd = null;
            }
        }
        return;
    }

    /// <summary>
    /// Removes the focused row's attachment through AttachAsk. The view groups rows by destination,
    /// so the focused handle is mapped to a list index. Group rows have negative handles and fail
    /// the first check.
    /// </summary>
    private void attachRemoveItemEditor_ButtonClick(object? sender, ButtonPressedEventArgs e)
    {
        int row = viewAttach.FocusedRowHandle;
        if (row >= 0)
        {
            row = viewAttach.GetDataSourceRowIndex(row);
            if (row >= 0)
            {
                using (hdcfh frm = new hdcfh(Resources.hdstatbjf))
                {
                    restoreWnd = frm;
                    // The attachment object itself goes into the Tag, where AttachAsk casts it
                    // back.
                    frm.Tag = attachlist[row].Attachment;
                    frm.hdcdde(AttachAsk);
                    frm.ShowDialog(this);
                    restoreWnd = null;
                }
            }
        }
        return;
    }

    /// <summary>
    /// Draws the path column with the backup's store-type icon, then the text shifted past it.
    /// </summary>
    private void colItemAttach_CustomDrawCell(object? sender, RowCellCustomDrawEventArgs e)
    {
        if (e.Column == colAttachPath)
        {
            e.Appearance.DrawBackground(e.Cache, e.Bounds);
            Rectangle bnds = e.Bounds;
            int index = viewAttach.GetDataSourceRowIndex(e.RowHandle);
            if (index >= 0)
            {
                Image img = attachlist[index].StoreType.ImageType(true);
                var rec2 = bnds; rec2.Offset(2, ((bnds.Height - img.Height) / 2));
                e.Graphics.DrawImageUnscaled(img, rec2);
                // Shift the text 22 px right to leave room for the store icon.
                Size sz = new Size(22, 0);
                bnds.Location += sz;
                bnds.Size -= sz;
            }
            // The text is drawn even when no list index was found, just without the icon and the
            // shift.
            e.Appearance.DrawString(e.Cache, e.DisplayText, bnds);
            e.Handled = true;
        }
        return;
    }

    /// <summary>
    /// Rebuilds the mount page from the server list. A null reply disables both buttons. Otherwise
    /// Add is enabled, and Remove All only when something is mounted.
    /// </summary>
    public void MountListChanged()
    {
        if (InvokeRequired)
        {
            BeginInvoke(new Action(MountListChanged));
            return;
        }
        var req = parent.HdGetMountBackupList();
        if (req == null)
        {
            mountlist.Clear();
            viewMount.RefreshData();
            btnMountAdd.Enabled = false;
            btnMountRemoveAll.Enabled = false;
        }
        else
        {
            mountlist.Clear();
            foreach (var item in req)
            {
                mountlist.Add(new MountItem(item));
            }
            viewMount.RefreshData();
            btnMountAdd.Enabled = true;
            btnMountRemoveAll.Enabled = mountlist.Count > 0;
        }
        return;
    }

    /// <summary>
    /// Forwards progress messages to the open progress window and clears it on the end marker, with
    /// the same filter as AttachMessage.
    /// </summary>
    public void MountMessage(HdValidationMessage message)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new Action<HdValidationMessage>(AttachMessage), message);
            return;
        }
        if (message != null && !string.IsNullOrEmpty(message.Text) && restoreWnd != null)
        {
            restoreWnd.hdct(message);
            if (message.Type == HdValidationType.None && message.Text == "$OPERATION_FINISHED")
                restoreWnd = null;
        }
        return;
    }

    /// <summary>
    /// Callback for btnMountAdd_Click. It mounts the backups listed in the Tag and waits for the
    /// end marker. If the server refuses, the status text is added to the window as an error.
    /// </summary>
    void MountAsk(hdcfh frm)
    {
        var infos = frm.Tag as List<BackupInfo>;
        var status = string.Empty;
        if (parent.HdMountBackups(infos, out status))
        {
            int d = 0;
            while (restoreWnd != null)
            {
                System.Threading.Thread.Sleep(250);
                if (d++ == 40) { restoreWnd = null; return; }
            }
            return;
        }
        frm.hdct(new HdValidationMessage(HdValidationType.Error, status));
        return;
    }

    /// <summary>
    /// Callback for both unmount paths. The Tag is one BackupInfo, or null for all mounted backups.
    /// </summary>
    void MountAbortAsk(hdcfh frm)
    {
        var info = frm.Tag as BackupInfo;
        var status = string.Empty;
        if (parent.HdAbortMountBackup(info, out status))
        {
            int d = 0;
            while (restoreWnd != null)
            {
                System.Threading.Thread.Sleep(250);
                if (d++ == 40) { restoreWnd = null; return; }
            }
            return;
        }
        frm.hdct(new HdValidationMessage(HdValidationType.Error, status));
        return;
    }

    /// <summary>
    /// Same two-page flow as btnAttachAdd_Click, but it passes false where the attach flow passes
    /// true. Only the chosen backups are put in the Tag for MountAsk.
    /// </summary>
    private void btnMountAdd_Click(object? sender, EventArgs e)
    {
        using (hdcez wnd = new hdcez())
            using (hdstatz z = new hdstatz(parent))
                using (hdstatj j = new hdstatj(parent, hdstatj.o.hdstatpx))
                {
                    var rslt = new List<BackupInfo>();
                    var tgts = new List<HdStoreConfig>();
                    var tasks = new List<BackupTask>();
                    history.ForEach(i => tasks.Add(i.Task));
                    j.conflicts = tasks;
                    j.hdstata += wnd.hdccve;
                    j.hdstatov();
                    j.hdca += delegate ()
                    {
                        var cursor = Cursor;
                        Cursor = Cursors.WaitCursor;
                        rslt = j.infos;
                        tgts = j.dests;
                        z.hdstatagx(rslt, tgts, false);
                        Cursor = cursor;
                    };
                    wnd.Icon = Resources.hdstatbns;
                    wnd.Text = Resources.hdstatbrq;
                    wnd.hdccvh = new List<hdcfm> { j, z };
                    if (wnd.ShowDialog() == DialogResult.OK)
                    {
                        using (hdcfh frm = new hdcfh(Resources.hdstatbrl))
                        {
                            restoreWnd = frm;
                            // The Tag carries only the backups list; MountAsk casts it back with
                            // 'as'.
                            frm.Tag = rslt;
                            frm.hdcdde(MountAsk);
                            frm.ShowDialog(this);
                            restoreWnd = null;
                        }
                    }
                }
        return;
    }

    /// <summary>
    /// After confirmation, shows a progress window whose callback MountAbortAsk acts on every
    /// mounted backup.
    /// </summary>
    private void btnMountRemoveAll_Click(object? sender, EventArgs e)
    {
        if (MessageBox.Show(Resources.hdstatbro, Resources.hdstatbrn, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
        {
            using (hdcfh frm = new hdcfh(Resources.hdstatbrn))
            {
                restoreWnd = frm;
                // A null Tag asks the server to abort every mounted backup.
                frm.Tag = null;
                frm.hdcdde(MountAbortAsk);
                frm.ShowDialog(this);
                restoreWnd = null;
            }
        }
        return;
    }

    private void mountRemoveItemRepository_ButtonClick(object? sender, ButtonPressedEventArgs e)
    {
        int row = viewMount.FocusedRowHandle;
        if (row >= 0)
        {
            row = viewMount.GetDataSourceRowIndex(row);
            if (row >= 0)
            {
                using (hdcfh frm = new hdcfh(Resources.hdstatbrp))
                {
                    restoreWnd = frm;
                    // Mount rows hold the BackupInfo itself, which MountAbortAsk expects in the
                    // Tag.
                    frm.Tag = mountlist[row].Backup;
                    frm.hdcdde(MountAbortAsk);
                    frm.ShowDialog(this);
                    restoreWnd = null;
                }
            }
        }
        return;
    }

    /// <summary>
    /// Draws the name column with the backup's store-type icon, using the same 22 px layout as the
    /// attach path cell.
    /// </summary>
    private void colItemMount_CustomDrawCell(object? sender, RowCellCustomDrawEventArgs e)
    {
        if (e.Column == colMountName)
        {
            e.Appearance.DrawBackground(e.Cache, e.Bounds);
            Rectangle bnds = e.Bounds;
            int index = viewMount.GetDataSourceRowIndex(e.RowHandle);
            if (index >= 0)
            {
                Image img = mountlist[index].Backup.StoreType.ImageType(true);
                var rec2 = bnds; rec2.Offset(2, ((bnds.Height - img.Height) / 2));
                e.Graphics.DrawImageUnscaled(img, rec2);
                Size sz = new Size(22, 0);
                bnds.Location += sz;
                bnds.Size -= sz;
            }
            e.Appearance.DrawString(e.Cache, e.DisplayText, bnds);
            e.Handled = true;
        }
        return;
    }

    /// <summary>
    /// Disposes the designer container, which owns the timer and the tooltip. Child controls,
    /// including the grids, are disposed by base.Dispose.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the four tab pages with their grids, toolbars and event hookups. Column FieldName
    /// values must match property names on the row classes below, because the grids bind to the
    /// rows by name.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(hdstatg));
        SerializableAppearanceObject serializableAppearanceObject1 = new SerializableAppearanceObject();
        SerializableAppearanceObject serializableAppearanceObject2 = new SerializableAppearanceObject();
        SerializableAppearanceObject serializableAppearanceObject3 = new SerializableAppearanceObject();
        tabControl = new Crownwood.DotNetMagic.Controls.TabControl();
        pageCreate = new Crownwood.DotNetMagic.Controls.TabPage();
        gbHistory = new GroupBox();
        gridBackupHistory = new GridControl();
        viewBackupHistory = new AdvBandedGridView();
        gridBand2 = new GridBand();
        colHistoryStart = new BandedGridColumn();
        edHistoryTime = new RepositoryItemTextEdit();
        colHistoryTrigger = new BandedGridColumn();
        colHistoryStores = new BandedGridColumn();
        colHistoryType = new BandedGridColumn();
        edHistoryPic = new RepositoryItemPictureEdit();
        colHistoryRange = new BandedGridColumn();
        colHistoryStop = new BandedGridColumn();
        colHistoryResult = new BandedGridColumn();
        gbActive = new GroupBox();
        gridBackupActive = new GridControl();
        viewBackupActive = new AdvBandedGridView();
        gridBand1 = new GridBand();
        colActiveProgress = new BandedGridColumn();
        gridBand3 = new GridBand();
        colActiveStart = new BandedGridColumn();
        edBackupTime = new RepositoryItemTextEdit();
        colActiveEnd = new BandedGridColumn();
        colActiveStores = new BandedGridColumn();
        colActiveType = new BandedGridColumn();
        edBackupPic = new RepositoryItemPictureEdit();
        colActiveRange = new BandedGridColumn();
        colActiveTrigger = new BandedGridColumn();
        colActiveMessage = new BandedGridColumn();
        gridBand4 = new GridBand();
        colActiveAbort = new BandedGridColumn();
        edBackupBtn = new RepositoryItemButtonEdit();
        gbScheduled = new GroupBox();
        gridBackupSchedule = new GridControl();
        viewBackupSchedule = new GridView();
        colScheduleStart = new GridColumn();
        edScheduleTime = new RepositoryItemTextEdit();
        colScheduleTrigger = new GridColumn();
        colScheduleType = new GridColumn();
        edSchedulePic = new RepositoryItemPictureEdit();
        colScheduleStores = new GridColumn();
        colScheduleRange = new GridColumn();
        toolStripCreate = new ToolStrip();
        toolStripSeparator3 = new ToolStripSeparator();
        btnBackupSchedule = new ToolStripButton();
        toolStripSeparator1 = new ToolStripSeparator();
        btnBackupNew = new ToolStripButton();
        toolStripSeparator2 = new ToolStripSeparator();
        pageMount = new Crownwood.DotNetMagic.Controls.TabPage();
        gbMount = new GroupBox();
        gridMount = new GridControl();
        viewMount = new GridView();
        colMountName = new GridColumn();
        colMountPath = new GridColumn();
        colMountRange = new GridColumn();
        edMountRange = new RepositoryItemTextEdit();
        colMountRemove = new GridColumn();
        edMountRemoveBtn = new RepositoryItemButtonEdit();
        toolStripMount = new ToolStrip();
        toolStripSeparator10 = new ToolStripSeparator();
        btnMountAdd = new ToolStripButton();
        toolStripSeparator11 = new ToolStripSeparator();
        btnMountRemoveAll = new ToolStripButton();
        toolStripSeparator12 = new ToolStripSeparator();
        pageAttach = new Crownwood.DotNetMagic.Controls.TabPage();
        gbAttach = new GroupBox();
        gridAttach = new GridControl();
        viewAttach = new GridView();
        colAttachDestination = new GridColumn();
        colAttachPath = new GridColumn();
        colAttachRange = new GridColumn();
        edAttachRange = new RepositoryItemTextEdit();
        colAttachRemove = new GridColumn();
        edAttachRemoveBtn = new RepositoryItemButtonEdit();
        toolStripAttach = new ToolStrip();
        toolStripSeparator7 = new ToolStripSeparator();
        btnAttachAdd = new ToolStripButton();
        toolStripSeparator8 = new ToolStripSeparator();
        btnAttachRemoveAll = new ToolStripButton();
        toolStripSeparator9 = new ToolStripSeparator();
        pageRestore = new Crownwood.DotNetMagic.Controls.TabPage();
        gbLog = new GroupBox();
        gridRestoreMsg = new GridControl();
        viewRestoreMsg = new GridView();
        colRestoreTime = new GridColumn();
        edRestoreTime = new RepositoryItemTimeEdit();
        colRestoreMessage = new GridColumn();
        gbRestore = new GroupBox();
        pbRestoreStore = new PictureBox();
        gridRestoreTask = new GridControl();
        viewRestoreTask = new GridView();
        colRestoreBackup = new GridColumn();
        colRestoreRange = new GridColumn();
        edRestoreRange = new RepositoryItemTextEdit();
        colRestoreDestination = new GridColumn();
        colRestoreState = new GridColumn();
        edRestorePic = new RepositoryItemPictureEdit();
        pnlRestoreStore = new Panel();
        lblRestoreStore = new Label();
        pnlRestoreProgress = new Panel();
        lblRFolder = new Label();
        label1 = new Label();
        lblRestorePath = new Label();
        label2 = new Label();
        lblRestoreStatus = new Label();
        toolStripRestore = new ToolStrip();
        toolStripSeparator4 = new ToolStripSeparator();
        btnRestore = new ToolStripButton();
        toolStripSeparator5 = new ToolStripSeparator();
        btnRestoreAbort = new ToolStripButton();
        toolStripSeparator6 = new ToolStripSeparator();
        timer = new System.Windows.Forms.Timer(components);
        toolTip = new System.Windows.Forms.ToolTip(components);
        tabControl.SuspendLayout();
        pageCreate.SuspendLayout();
        gbHistory.SuspendLayout();
        ((ISupportInitialize)gridBackupHistory).BeginInit();
        ((ISupportInitialize)viewBackupHistory).BeginInit();
        ((ISupportInitialize)edHistoryTime).BeginInit();
        ((ISupportInitialize)edHistoryPic).BeginInit();
        gbActive.SuspendLayout();
        ((ISupportInitialize)gridBackupActive).BeginInit();
        ((ISupportInitialize)viewBackupActive).BeginInit();
        ((ISupportInitialize)edBackupTime).BeginInit();
        ((ISupportInitialize)edBackupPic).BeginInit();
        ((ISupportInitialize)edBackupBtn).BeginInit();
        gbScheduled.SuspendLayout();
        ((ISupportInitialize)gridBackupSchedule).BeginInit();
        ((ISupportInitialize)viewBackupSchedule).BeginInit();
        ((ISupportInitialize)edScheduleTime).BeginInit();
        ((ISupportInitialize)edSchedulePic).BeginInit();
        toolStripCreate.SuspendLayout();
        pageMount.SuspendLayout();
        gbMount.SuspendLayout();
        ((ISupportInitialize)gridMount).BeginInit();
        ((ISupportInitialize)viewMount).BeginInit();
        ((ISupportInitialize)edMountRange).BeginInit();
        ((ISupportInitialize)edMountRemoveBtn).BeginInit();
        toolStripMount.SuspendLayout();
        pageAttach.SuspendLayout();
        gbAttach.SuspendLayout();
        ((ISupportInitialize)gridAttach).BeginInit();
        ((ISupportInitialize)viewAttach).BeginInit();
        ((ISupportInitialize)edAttachRange).BeginInit();
        ((ISupportInitialize)edAttachRemoveBtn).BeginInit();
        toolStripAttach.SuspendLayout();
        pageRestore.SuspendLayout();
        gbLog.SuspendLayout();
        ((ISupportInitialize)gridRestoreMsg).BeginInit();
        ((ISupportInitialize)viewRestoreMsg).BeginInit();
        ((ISupportInitialize)edRestoreTime).BeginInit();
        gbRestore.SuspendLayout();
        ((ISupportInitialize)pbRestoreStore).BeginInit();
        ((ISupportInitialize)gridRestoreTask).BeginInit();
        ((ISupportInitialize)viewRestoreTask).BeginInit();
        ((ISupportInitialize)edRestoreRange).BeginInit();
        ((ISupportInitialize)edRestorePic).BeginInit();
        pnlRestoreStore.SuspendLayout();
        toolStripRestore.SuspendLayout();
        SuspendLayout();
        // 
        // tabControl
        // 
        tabControl.AllowCtrlTab = false;
        tabControl.AllowDragReorder = false;
        tabControl.AllowDrop = false;
        tabControl.Appearance = Crownwood.DotNetMagic.Controls.VisualAppearance.MultiBox;
        resources.ApplyResources(tabControl, "tabControl");
        tabControl.MediaPlayerDockSides = false;
        tabControl.Name = "tabControl";
        tabControl.OfficeDockSides = false;
        tabControl.SelectedIndex = 0;
        tabControl.ShowArrows = false;
        tabControl.ShowClose = false;
        tabControl.ShowDropSelect = false;
        tabControl.Style = Crownwood.DotNetMagic.Common.VisualStyle.Office2003;
        tabControl.TabPages.AddRange(new Crownwood.DotNetMagic.Controls.TabPage[] { pageCreate, pageMount, pageAttach, pageRestore });
        tabControl.TextTips = true;
        tabControl.SelectionChanged += new Crownwood.DotNetMagic.Controls.SelectTabHandler(tabControl_SelectionChanged);
        // 
        // pageCreate
        // 
        pageCreate.Controls.Add(gbHistory);
        pageCreate.Controls.Add(gbActive);
        pageCreate.Controls.Add(gbScheduled);
        pageCreate.Controls.Add(toolStripCreate);
        pageCreate.Image = Resources.hdstatbor;
        pageCreate.InactiveBackColor = Color.Empty;
        pageCreate.InactiveTextBackColor = Color.Empty;
        pageCreate.InactiveTextColor = Color.Empty;
        resources.ApplyResources(pageCreate, "pageCreate");
        pageCreate.Name = "pageCreate";
        pageCreate.SelectBackColor = Color.Empty;
        pageCreate.SelectTextBackColor = Color.Empty;
        pageCreate.SelectTextColor = Color.Empty;
        // 
        // gbHistory
        // 
        gbHistory.Controls.Add(gridBackupHistory);
        resources.ApplyResources(gbHistory, "gbHistory");
        gbHistory.Name = "gbHistory";
        gbHistory.TabStop = false;
        // 
        // gridBackupHistory
        // 
        resources.ApplyResources(gridBackupHistory, "gridBackupHistory");
        gridBackupHistory.MainView = viewBackupHistory;
        gridBackupHistory.Name = "gridBackupHistory";
        gridBackupHistory.RepositoryItems.AddRange(new RepositoryItem[] { edHistoryTime, edHistoryPic });
        gridBackupHistory.ViewCollection.AddRange(new BaseView[] { viewBackupHistory });
        // 
        // viewBackupHistory
        // 
        viewBackupHistory.Bands.AddRange(new GridBand[] { gridBand2 });
        viewBackupHistory.Columns.AddRange(new BandedGridColumn[] { colHistoryStart, colHistoryStop, colHistoryTrigger, colHistoryType, colHistoryStores, colHistoryRange, colHistoryResult });
        viewBackupHistory.FocusRectStyle = DrawFocusRectStyle.None;
        viewBackupHistory.GridControl = gridBackupHistory;
        viewBackupHistory.Name = "viewBackupHistory";
        viewBackupHistory.OptionsBehavior.AutoPopulateColumns = false;
        viewBackupHistory.OptionsBehavior.Editable = false;
        viewBackupHistory.OptionsCustomization.AllowColumnMoving = false;
        viewBackupHistory.OptionsCustomization.AllowFilter = false;
        viewBackupHistory.OptionsCustomization.AllowGroup = false;
        viewBackupHistory.OptionsDetail.AllowZoomDetail = false;
        viewBackupHistory.OptionsDetail.EnableMasterViewMode = false;
        viewBackupHistory.OptionsDetail.ShowDetailTabs = false;
        viewBackupHistory.OptionsDetail.SmartDetailExpand = false;
        viewBackupHistory.OptionsFilter.AllowColumnMRUFilterList = false;
        viewBackupHistory.OptionsFilter.AllowFilterEditor = false;
        viewBackupHistory.OptionsFilter.AllowMRUFilterList = false;
        viewBackupHistory.OptionsMenu.EnableColumnMenu = false;
        viewBackupHistory.OptionsMenu.EnableFooterMenu = false;
        viewBackupHistory.OptionsMenu.EnableGroupPanelMenu = false;
        viewBackupHistory.OptionsNavigation.AutoFocusNewRow = true;
        viewBackupHistory.OptionsSelection.EnableAppearanceFocusedCell = false;
        viewBackupHistory.OptionsSelection.EnableAppearanceHideSelection = false;
        viewBackupHistory.OptionsSelection.UseIndicatorForSelection = false;
        viewBackupHistory.OptionsView.ColumnAutoWidth = true;
        viewBackupHistory.OptionsView.EnableAppearanceEvenRow = true;
        viewBackupHistory.OptionsView.EnableAppearanceOddRow = true;
        viewBackupHistory.OptionsView.ShowBands = false;
        viewBackupHistory.OptionsView.ShowDetailButtons = false;
        viewBackupHistory.OptionsView.ShowGroupPanel = false;
        viewBackupHistory.OptionsView.ShowIndicator = false;
        viewBackupHistory.OptionsView.ShowPreviewRowLines = DefaultBoolean.False;
        viewBackupHistory.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(colHistoryStop, ColumnSortOrder.Descending) });
        viewBackupHistory.CustomDrawCell += new RowCellCustomDrawEventHandler(colBackupItem_CustomDrawCell);
        viewBackupHistory.MouseMove += new MouseEventHandler(viewBackupHistory_MouseMove);
        viewBackupHistory.DoubleClick += new EventHandler(HistoryDoubleClicked);
        // 
        // gridBand2
        // 
        resources.ApplyResources(gridBand2, "gridBand2");
        gridBand2.Columns.Add(colHistoryStart);
        gridBand2.Columns.Add(colHistoryTrigger);
        gridBand2.Columns.Add(colHistoryStores);
        gridBand2.Columns.Add(colHistoryType);
        gridBand2.Columns.Add(colHistoryRange);
        gridBand2.Columns.Add(colHistoryStop);
        gridBand2.Columns.Add(colHistoryResult);
        gridBand2.VisibleIndex = 0;
        // 
        // colHistoryStart
        // 
        resources.ApplyResources(colHistoryStart, "colHistoryStart");
        colHistoryStart.ColumnEdit = edHistoryTime;
        colHistoryStart.FieldName = "Start";
        colHistoryStart.Name = "colHistoryStart";
        // 
        // edHistoryTime
        // 
        resources.ApplyResources(edHistoryTime, "edHistoryTime");
        edHistoryTime.DisplayFormat.FormatString = "g";
        edHistoryTime.DisplayFormat.FormatType = FormatType.DateTime;
        edHistoryTime.Name = "edHistoryTime";
        // 
        // colHistoryTrigger
        // 
        resources.ApplyResources(colHistoryTrigger, "colHistoryTrigger");
        colHistoryTrigger.FieldName = "Trigger";
        colHistoryTrigger.Name = "colHistoryTrigger";
        // 
        // colHistoryStores
        // 
        resources.ApplyResources(colHistoryStores, "colHistoryStores");
        colHistoryStores.FieldName = "Stores";
        colHistoryStores.Name = "colHistoryStores";
        // 
        // colHistoryType
        // 
        resources.ApplyResources(colHistoryType, "colHistoryType");
        colHistoryType.ColumnEdit = edHistoryPic;
        colHistoryType.FieldName = "Type";
        colHistoryType.Name = "colHistoryType";
        // 
        // edHistoryPic
        // 
        edHistoryPic.Name = "edHistoryPic";
        edHistoryPic.ZoomAccelerationFactor = 1D;
        // 
        // colHistoryRange
        // 
        resources.ApplyResources(colHistoryRange, "colHistoryRange");
        colHistoryRange.FieldName = "Range";
        colHistoryRange.Name = "colHistoryRange";
        // 
        // colHistoryStop
        // 
        resources.ApplyResources(colHistoryStop, "colHistoryStop");
        colHistoryStop.ColumnEdit = edHistoryTime;
        colHistoryStop.FieldName = "Stop";
        colHistoryStop.Name = "colHistoryStop";
        colHistoryStop.RowIndex = 1;
        // 
        // colHistoryResult
        // 
        resources.ApplyResources(colHistoryResult, "colHistoryResult");
        colHistoryResult.FieldName = "Message";
        colHistoryResult.Name = "colHistoryResult";
        colHistoryResult.RowIndex = 1;
        // 
        // gbActive
        // 
        gbActive.Controls.Add(gridBackupActive);
        resources.ApplyResources(gbActive, "gbActive");
        gbActive.Name = "gbActive";
        gbActive.TabStop = false;
        // 
        // gridBackupActive
        // 
        resources.ApplyResources(gridBackupActive, "gridBackupActive");
        gridBackupActive.MainView = viewBackupActive;
        gridBackupActive.Name = "gridBackupActive";
        gridBackupActive.RepositoryItems.AddRange(new RepositoryItem[] { edBackupTime, edBackupPic, edBackupBtn });
        gridBackupActive.ViewCollection.AddRange(new BaseView[] { viewBackupActive });
        // 
        // viewBackupActive
        // 
        viewBackupActive.Appearance.OddRow.BackColor = (Color)resources.GetObject("viewBackupActive.Appearance.OddRow.BackColor");
        viewBackupActive.Appearance.OddRow.Options.UseBackColor = true;
        viewBackupActive.Bands.AddRange(new GridBand[] { gridBand1, gridBand3, gridBand4 });
        viewBackupActive.Columns.AddRange(new BandedGridColumn[] { colActiveProgress, colActiveStart, colActiveEnd, colActiveStores, colActiveType, colActiveRange, colActiveTrigger, colActiveMessage, colActiveAbort });
        viewBackupActive.FocusRectStyle = DrawFocusRectStyle.None;
        viewBackupActive.GridControl = gridBackupActive;
        viewBackupActive.Name = "viewBackupActive";
        viewBackupActive.OptionsBehavior.AutoPopulateColumns = false;
        viewBackupActive.OptionsCustomization.AllowColumnMoving = false;
        viewBackupActive.OptionsCustomization.AllowFilter = false;
        viewBackupActive.OptionsCustomization.AllowGroup = false;
        viewBackupActive.OptionsDetail.AllowZoomDetail = false;
        viewBackupActive.OptionsDetail.EnableMasterViewMode = false;
        viewBackupActive.OptionsDetail.ShowDetailTabs = false;
        viewBackupActive.OptionsDetail.SmartDetailExpand = false;
        viewBackupActive.OptionsFilter.AllowColumnMRUFilterList = false;
        viewBackupActive.OptionsFilter.AllowFilterEditor = false;
        viewBackupActive.OptionsFilter.AllowMRUFilterList = false;
        viewBackupActive.OptionsMenu.EnableColumnMenu = false;
        viewBackupActive.OptionsMenu.EnableFooterMenu = false;
        viewBackupActive.OptionsMenu.EnableGroupPanelMenu = false;
        viewBackupActive.OptionsNavigation.AutoFocusNewRow = true;
        viewBackupActive.OptionsSelection.EnableAppearanceFocusedCell = false;
        viewBackupActive.OptionsSelection.EnableAppearanceFocusedRow = false;
        viewBackupActive.OptionsSelection.EnableAppearanceHideSelection = false;
        viewBackupActive.OptionsSelection.UseIndicatorForSelection = false;
        viewBackupActive.OptionsView.ColumnAutoWidth = true;
        viewBackupActive.OptionsView.EnableAppearanceEvenRow = true;
        viewBackupActive.OptionsView.EnableAppearanceOddRow = true;
        viewBackupActive.OptionsView.ShowBands = false;
        viewBackupActive.OptionsView.ShowDetailButtons = false;
        viewBackupActive.OptionsView.ShowGroupPanel = false;
        viewBackupActive.OptionsView.ShowIndicator = false;
        viewBackupActive.OptionsView.ShowPreviewRowLines = DefaultBoolean.False;
        viewBackupActive.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(colActiveStart, ColumnSortOrder.Ascending) });
        viewBackupActive.CustomDrawCell += new RowCellCustomDrawEventHandler(colBackupItem_CustomDrawCell);
        // 
        // gridBand1
        // 
        resources.ApplyResources(gridBand1, "gridBand1");
        gridBand1.Columns.Add(colActiveProgress);
        gridBand1.VisibleIndex = 0;
        // 
        // colActiveProgress
        // 
        resources.ApplyResources(colActiveProgress, "colActiveProgress");
        colActiveProgress.FieldName = "Progress";
        colActiveProgress.Name = "colActiveProgress";
        colActiveProgress.OptionsColumn.AllowEdit = false;
        colActiveProgress.RowCount = 2;
        // 
        // gridBand3
        // 
        resources.ApplyResources(gridBand3, "gridBand3");
        gridBand3.Columns.Add(colActiveStart);
        gridBand3.Columns.Add(colActiveEnd);
        gridBand3.Columns.Add(colActiveStores);
        gridBand3.Columns.Add(colActiveType);
        gridBand3.Columns.Add(colActiveRange);
        gridBand3.Columns.Add(colActiveTrigger);
        gridBand3.Columns.Add(colActiveMessage);
        gridBand3.VisibleIndex = 1;
        // 
        // colActiveStart
        // 
        resources.ApplyResources(colActiveStart, "colActiveStart");
        colActiveStart.ColumnEdit = edBackupTime;
        colActiveStart.FieldName = "Start";
        colActiveStart.Name = "colActiveStart";
        colActiveStart.OptionsColumn.AllowEdit = false;
        // 
        // edBackupTime
        // 
        edBackupTime.DisplayFormat.FormatString = "g";
        edBackupTime.DisplayFormat.FormatType = FormatType.DateTime;
        edBackupTime.Name = "edBackupTime";
        // 
        // colActiveEnd
        // 
        resources.ApplyResources(colActiveEnd, "colActiveEnd");
        colActiveEnd.ColumnEdit = edBackupTime;
        colActiveEnd.FieldName = "EndTimeEstimationString";
        colActiveEnd.Name = "colActiveEnd";
        // 
        // colActiveStores
        // 
        resources.ApplyResources(colActiveStores, "colActiveStores");
        colActiveStores.FieldName = "Stores";
        colActiveStores.Name = "colActiveStores";
        colActiveStores.OptionsColumn.AllowEdit = false;
        // 
        // colActiveType
        // 
        resources.ApplyResources(colActiveType, "colActiveType");
        colActiveType.ColumnEdit = edBackupPic;
        colActiveType.FieldName = "Type";
        colActiveType.Name = "colActiveType";
        colActiveType.OptionsColumn.AllowEdit = false;
        // 
        // edBackupPic
        // 
        edBackupPic.Name = "edBackupPic";
        edBackupPic.ZoomAccelerationFactor = 1D;
        // 
        // colActiveRange
        // 
        resources.ApplyResources(colActiveRange, "colActiveRange");
        colActiveRange.FieldName = "Range";
        colActiveRange.Name = "colActiveRange";
        colActiveRange.OptionsColumn.AllowEdit = false;
        // 
        // colActiveTrigger
        // 
        resources.ApplyResources(colActiveTrigger, "colActiveTrigger");
        colActiveTrigger.FieldName = "Trigger";
        colActiveTrigger.Name = "colActiveTrigger";
        colActiveTrigger.OptionsColumn.AllowEdit = false;
        colActiveTrigger.RowIndex = 1;
        // 
        // colActiveMessage
        // 
        resources.ApplyResources(colActiveMessage, "colActiveMessage");
        colActiveMessage.FieldName = "Message";
        colActiveMessage.Name = "colActiveMessage";
        colActiveMessage.OptionsColumn.AllowEdit = false;
        colActiveMessage.RowIndex = 1;
        // 
        // gridBand4
        // 
        resources.ApplyResources(gridBand4, "gridBand4");
        gridBand4.Columns.Add(colActiveAbort);
        gridBand4.VisibleIndex = 2;
        // 
        // colActiveAbort
        // 
        resources.ApplyResources(colActiveAbort, "colActiveAbort");
        colActiveAbort.ColumnEdit = edBackupBtn;
        colActiveAbort.Name = "colActiveAbort";
        colActiveAbort.RowCount = 2;
        // 
        // edBackupBtn
        // 
        edBackupBtn.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines)resources.GetObject("edBackupBtn.Buttons"), resources.GetString("edBackupBtn.Buttons1"), (int)resources.GetObject("edBackupBtn.Buttons2"), (bool)resources.GetObject("edBackupBtn.Buttons3"), (bool)resources.GetObject("edBackupBtn.Buttons4"), (bool)resources.GetObject("edBackupBtn.Buttons5"), (ImageLocation)resources.GetObject("edBackupBtn.Buttons6"), Resources.hdstatbpf, new KeyShortcut(Keys.None), serializableAppearanceObject1, resources.GetString("edBackupBtn.Buttons7"), resources.GetObject("edBackupBtn.Buttons8"), (SuperToolTip)resources.GetObject("edBackupBtn.Buttons9"), (bool)resources.GetObject("edBackupBtn.Buttons10")) });
        edBackupBtn.Name = "edBackupBtn";
        edBackupBtn.TextEditStyle = TextEditStyles.HideTextEditor;
        edBackupBtn.ButtonClick += new ButtonPressedEventHandler(abortBtnEditor_ButtonClick);
        // 
        // gbScheduled
        // 
        gbScheduled.Controls.Add(gridBackupSchedule);
        resources.ApplyResources(gbScheduled, "gbScheduled");
        gbScheduled.Name = "gbScheduled";
        gbScheduled.TabStop = false;
        // 
        // gridBackupSchedule
        // 
        resources.ApplyResources(gridBackupSchedule, "gridBackupSchedule");
        gridBackupSchedule.MainView = viewBackupSchedule;
        gridBackupSchedule.Name = "gridBackupSchedule";
        gridBackupSchedule.RepositoryItems.AddRange(new RepositoryItem[] { edSchedulePic, edScheduleTime });
        gridBackupSchedule.ViewCollection.AddRange(new BaseView[] { viewBackupSchedule });
        gridBackupSchedule.Paint += new PaintEventHandler(gridBackupSchedule_Paint);
        // 
        // viewBackupSchedule
        // 
        viewBackupSchedule.Columns.AddRange(new GridColumn[] { colScheduleStart, colScheduleTrigger, colScheduleType, colScheduleStores, colScheduleRange });
        viewBackupSchedule.FocusRectStyle = DrawFocusRectStyle.None;
        viewBackupSchedule.GridControl = gridBackupSchedule;
        viewBackupSchedule.Name = "viewBackupSchedule";
        viewBackupSchedule.OptionsBehavior.AutoPopulateColumns = false;
        viewBackupSchedule.OptionsBehavior.Editable = false;
        viewBackupSchedule.OptionsCustomization.AllowColumnMoving = false;
        viewBackupSchedule.OptionsCustomization.AllowFilter = false;
        viewBackupSchedule.OptionsCustomization.AllowGroup = false;
        viewBackupSchedule.OptionsDetail.AllowZoomDetail = false;
        viewBackupSchedule.OptionsDetail.EnableMasterViewMode = false;
        viewBackupSchedule.OptionsDetail.ShowDetailTabs = false;
        viewBackupSchedule.OptionsDetail.SmartDetailExpand = false;
        viewBackupSchedule.OptionsFilter.AllowColumnMRUFilterList = false;
        viewBackupSchedule.OptionsFilter.AllowFilterEditor = false;
        viewBackupSchedule.OptionsFilter.AllowMRUFilterList = false;
        viewBackupSchedule.OptionsMenu.EnableColumnMenu = false;
        viewBackupSchedule.OptionsMenu.EnableFooterMenu = false;
        viewBackupSchedule.OptionsMenu.EnableGroupPanelMenu = false;
        viewBackupSchedule.OptionsNavigation.AutoFocusNewRow = true;
        viewBackupSchedule.OptionsSelection.EnableAppearanceFocusedCell = false;
        viewBackupSchedule.OptionsSelection.EnableAppearanceFocusedRow = false;
        viewBackupSchedule.OptionsSelection.EnableAppearanceHideSelection = false;
        viewBackupSchedule.OptionsSelection.UseIndicatorForSelection = false;
        viewBackupSchedule.OptionsView.EnableAppearanceEvenRow = true;
        viewBackupSchedule.OptionsView.EnableAppearanceOddRow = true;
        viewBackupSchedule.OptionsView.ShowDetailButtons = false;
        viewBackupSchedule.OptionsView.ShowGroupPanel = false;
        viewBackupSchedule.OptionsView.ShowIndicator = false;
        viewBackupSchedule.OptionsView.ShowPreviewRowLines = DefaultBoolean.False;
        viewBackupSchedule.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(colScheduleStart, ColumnSortOrder.Ascending) });
        viewBackupSchedule.CustomDrawCell += new RowCellCustomDrawEventHandler(colBackupItem_CustomDrawCell);
        viewBackupSchedule.Click += new EventHandler(ScheduleClicked);
        // 
        // colScheduleStart
        // 
        resources.ApplyResources(colScheduleStart, "colScheduleStart");
        colScheduleStart.ColumnEdit = edScheduleTime;
        colScheduleStart.FieldName = "Start";
        colScheduleStart.Name = "colScheduleStart";
        // 
        // edScheduleTime
        // 
        resources.ApplyResources(edScheduleTime, "edScheduleTime");
        edScheduleTime.DisplayFormat.FormatString = "g";
        edScheduleTime.DisplayFormat.FormatType = FormatType.DateTime;
        edScheduleTime.Name = "edScheduleTime";
        // 
        // colScheduleTrigger
        // 
        resources.ApplyResources(colScheduleTrigger, "colScheduleTrigger");
        colScheduleTrigger.FieldName = "TriggerName";
        colScheduleTrigger.Name = "colScheduleTrigger";
        // 
        // colScheduleType
        // 
        resources.ApplyResources(colScheduleType, "colScheduleType");
        colScheduleType.ColumnEdit = edSchedulePic;
        colScheduleType.FieldName = "Type";
        colScheduleType.Name = "colScheduleType";
        // 
        // edSchedulePic
        // 
        edSchedulePic.Name = "edSchedulePic";
        edSchedulePic.ZoomAccelerationFactor = 1D;
        // 
        // colScheduleStores
        // 
        resources.ApplyResources(colScheduleStores, "colScheduleStores");
        colScheduleStores.FieldName = "Stores";
        colScheduleStores.Name = "colScheduleStores";
        // 
        // colScheduleRange
        // 
        resources.ApplyResources(colScheduleRange, "colScheduleRange");
        colScheduleRange.FieldName = "Range";
        colScheduleRange.Name = "colScheduleRange";
        // 
        // toolStripCreate
        // 
        resources.ApplyResources(toolStripCreate, "toolStripCreate");
        toolStripCreate.GripStyle = ToolStripGripStyle.Hidden;
        toolStripCreate.Items.AddRange(new ToolStripItem[] { toolStripSeparator3, btnBackupSchedule, toolStripSeparator1, btnBackupNew, toolStripSeparator2 });
        toolStripCreate.Name = "toolStripCreate";
        // 
        // toolStripSeparator3
        // 
        toolStripSeparator3.Margin = new Padding(0, 0, 5, 0);
        toolStripSeparator3.Name = "toolStripSeparator3";
        resources.ApplyResources(toolStripSeparator3, "toolStripSeparator3");
        // 
        // btnBackupSchedule
        // 
        btnBackupSchedule.Image = Resources.hdstatbqi;
        resources.ApplyResources(btnBackupSchedule, "btnBackupSchedule");
        btnBackupSchedule.Name = "btnBackupSchedule";
        btnBackupSchedule.Click += new EventHandler(btnBackupSchedule_Click);
        // 
        // toolStripSeparator1
        // 
        toolStripSeparator1.Margin = new Padding(5, 0, 5, 0);
        toolStripSeparator1.Name = "toolStripSeparator1";
        resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
        // 
        // btnBackupNew
        // 
        btnBackupNew.Image = Resources.hdstatbor;
        resources.ApplyResources(btnBackupNew, "btnBackupNew");
        btnBackupNew.Name = "btnBackupNew";
        btnBackupNew.Click += new EventHandler(btnNewBackup_Click);
        // 
        // toolStripSeparator2
        // 
        toolStripSeparator2.Margin = new Padding(5, 0, 5, 0);
        toolStripSeparator2.Name = "toolStripSeparator2";
        resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");
        // 
        // pageMount
        // 
        pageMount.Controls.Add(gbMount);
        pageMount.Controls.Add(toolStripMount);
        pageMount.Image = Resources.hdstatboq;
        pageMount.InactiveBackColor = Color.Empty;
        pageMount.InactiveTextBackColor = Color.Empty;
        pageMount.InactiveTextColor = Color.Empty;
        resources.ApplyResources(pageMount, "pageMount");
        pageMount.Name = "pageMount";
        pageMount.SelectBackColor = Color.Empty;
        pageMount.Selected = false;
        pageMount.SelectTextBackColor = Color.Empty;
        pageMount.SelectTextColor = Color.Empty;
        // 
        // gbMount
        // 
        gbMount.Controls.Add(gridMount);
        resources.ApplyResources(gbMount, "gbMount");
        gbMount.Name = "gbMount";
        gbMount.TabStop = false;
        // 
        // gridMount
        // 
        resources.ApplyResources(gridMount, "gridMount");
        gridMount.MainView = viewMount;
        gridMount.Name = "gridMount";
        gridMount.RepositoryItems.AddRange(new RepositoryItem[] { edMountRange, edMountRemoveBtn });
        gridMount.ViewCollection.AddRange(new BaseView[] { viewMount });
        // 
        // viewMount
        // 
        viewMount.Columns.AddRange(new GridColumn[] { colMountName, colMountPath, colMountRange, colMountRemove });
        viewMount.FocusRectStyle = DrawFocusRectStyle.None;
        viewMount.GridControl = gridMount;
        resources.ApplyResources(viewMount, "viewMount");
        viewMount.Name = "viewMount";
        viewMount.OptionsBehavior.AutoExpandAllGroups = true;
        viewMount.OptionsCustomization.AllowFilter = false;
        viewMount.OptionsCustomization.AllowGroup = false;
        viewMount.OptionsFilter.AllowColumnMRUFilterList = false;
        viewMount.OptionsFilter.AllowFilterEditor = false;
        viewMount.OptionsFilter.AllowMRUFilterList = false;
        viewMount.OptionsMenu.EnableColumnMenu = false;
        viewMount.OptionsMenu.EnableFooterMenu = false;
        viewMount.OptionsMenu.EnableGroupPanelMenu = false;
        viewMount.OptionsNavigation.AutoMoveRowFocus = false;
        viewMount.OptionsNavigation.UseTabKey = false;
        viewMount.OptionsSelection.EnableAppearanceFocusedCell = false;
        viewMount.OptionsSelection.EnableAppearanceFocusedRow = false;
        viewMount.OptionsSelection.EnableAppearanceHideSelection = false;
        viewMount.OptionsSelection.UseIndicatorForSelection = false;
        viewMount.OptionsView.ShowDetailButtons = false;
        viewMount.OptionsView.ShowGroupPanel = false;
        viewMount.OptionsView.ShowIndicator = false;
        viewMount.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(colMountRange, ColumnSortOrder.Ascending) });
        viewMount.CustomDrawCell += new RowCellCustomDrawEventHandler(colItemMount_CustomDrawCell);
        // 
        // colMountName
        // 
        resources.ApplyResources(colMountName, "colMountName");
        colMountName.FieldName = "Name";
        colMountName.Name = "colMountName";
        colMountName.OptionsColumn.AllowEdit = false;
        // 
        // colMountPath
        // 
        resources.ApplyResources(colMountPath, "colMountPath");
        colMountPath.FieldName = "Path";
        colMountPath.Name = "colMountPath";
        colMountPath.OptionsColumn.AllowEdit = false;
        // 
        // colMountRange
        // 
        resources.ApplyResources(colMountRange, "colMountRange");
        colMountRange.ColumnEdit = edMountRange;
        colMountRange.FieldName = "Range";
        colMountRange.Name = "colMountRange";
        colMountRange.OptionsColumn.AllowEdit = false;
        // 
        // edMountRange
        // 
        edMountRange.DisplayFormat.FormatString = "G";
        edMountRange.DisplayFormat.FormatType = FormatType.DateTime;
        edMountRange.Name = "edMountRange";
        // 
        // colMountRemove
        // 
        resources.ApplyResources(colMountRemove, "colMountRemove");
        colMountRemove.ColumnEdit = edMountRemoveBtn;
        colMountRemove.Name = "colMountRemove";
        colMountRemove.OptionsColumn.AllowSort = DefaultBoolean.False;
        // 
        // edMountRemoveBtn
        // 
        edMountRemoveBtn.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines)resources.GetObject("edMountRemoveBtn.Buttons"), resources.GetString("edMountRemoveBtn.Buttons1"), (int)resources.GetObject("edMountRemoveBtn.Buttons2"), (bool)resources.GetObject("edMountRemoveBtn.Buttons3"), (bool)resources.GetObject("edMountRemoveBtn.Buttons4"), (bool)resources.GetObject("edMountRemoveBtn.Buttons5"), (ImageLocation)resources.GetObject("edMountRemoveBtn.Buttons6"), Resources.hdstatbpf, new KeyShortcut(Keys.None), serializableAppearanceObject2, resources.GetString("edMountRemoveBtn.Buttons7"), resources.GetObject("edMountRemoveBtn.Buttons8"), (SuperToolTip)resources.GetObject("edMountRemoveBtn.Buttons9"), (bool)resources.GetObject("edMountRemoveBtn.Buttons10")) });
        edMountRemoveBtn.Name = "edMountRemoveBtn";
        edMountRemoveBtn.TextEditStyle = TextEditStyles.HideTextEditor;
        edMountRemoveBtn.ButtonClick += new ButtonPressedEventHandler(mountRemoveItemRepository_ButtonClick);
        // 
        // toolStripMount
        // 
        resources.ApplyResources(toolStripMount, "toolStripMount");
        toolStripMount.GripStyle = ToolStripGripStyle.Hidden;
        toolStripMount.Items.AddRange(new ToolStripItem[] { toolStripSeparator10, btnMountAdd, toolStripSeparator11, btnMountRemoveAll, toolStripSeparator12 });
        toolStripMount.Name = "toolStripMount";
        // 
        // toolStripSeparator10
        // 
        toolStripSeparator10.Margin = new Padding(0, 0, 5, 0);
        toolStripSeparator10.Name = "toolStripSeparator10";
        resources.ApplyResources(toolStripSeparator10, "toolStripSeparator10");
        // 
        // btnMountAdd
        // 
        btnMountAdd.Image = Resources.hdstatbom;
        resources.ApplyResources(btnMountAdd, "btnMountAdd");
        btnMountAdd.Name = "btnMountAdd";
        btnMountAdd.Click += new EventHandler(btnMountAdd_Click);
        // 
        // toolStripSeparator11
        // 
        toolStripSeparator11.Margin = new Padding(5, 0, 5, 0);
        toolStripSeparator11.Name = "toolStripSeparator11";
        resources.ApplyResources(toolStripSeparator11, "toolStripSeparator11");
        // 
        // btnMountRemoveAll
        // 
        btnMountRemoveAll.Image = Resources.hdstatbpf;
        resources.ApplyResources(btnMountRemoveAll, "btnMountRemoveAll");
        btnMountRemoveAll.Name = "btnMountRemoveAll";
        btnMountRemoveAll.Click += new EventHandler(btnMountRemoveAll_Click);
        // 
        // toolStripSeparator12
        // 
        toolStripSeparator12.Margin = new Padding(5, 0, 5, 0);
        toolStripSeparator12.Name = "toolStripSeparator12";
        resources.ApplyResources(toolStripSeparator12, "toolStripSeparator12");
        // 
        // pageAttach
        // 
        pageAttach.Controls.Add(gbAttach);
        pageAttach.Controls.Add(toolStripAttach);
        pageAttach.Image = Resources.hdstatbon;
        pageAttach.InactiveBackColor = Color.Empty;
        pageAttach.InactiveTextBackColor = Color.Empty;
        pageAttach.InactiveTextColor = Color.Empty;
        resources.ApplyResources(pageAttach, "pageAttach");
        pageAttach.Name = "pageAttach";
        pageAttach.SelectBackColor = Color.Empty;
        pageAttach.Selected = false;
        pageAttach.SelectTextBackColor = Color.Empty;
        pageAttach.SelectTextColor = Color.Empty;
        // 
        // gbAttach
        // 
        gbAttach.Controls.Add(gridAttach);
        resources.ApplyResources(gbAttach, "gbAttach");
        gbAttach.Name = "gbAttach";
        gbAttach.TabStop = false;
        // 
        // gridAttach
        // 
        resources.ApplyResources(gridAttach, "gridAttach");
        gridAttach.MainView = viewAttach;
        gridAttach.Name = "gridAttach";
        gridAttach.RepositoryItems.AddRange(new RepositoryItem[] { edAttachRange, edAttachRemoveBtn });
        gridAttach.ViewCollection.AddRange(new BaseView[] { viewAttach });
        // 
        // viewAttach
        // 
        viewAttach.Columns.AddRange(new GridColumn[] { colAttachDestination, colAttachPath, colAttachRange, colAttachRemove });
        viewAttach.FocusRectStyle = DrawFocusRectStyle.None;
        viewAttach.GridControl = gridAttach;
        viewAttach.GroupCount = 1;
        resources.ApplyResources(viewAttach, "viewAttach");
        viewAttach.Name = "viewAttach";
        viewAttach.OptionsBehavior.AutoExpandAllGroups = true;
        viewAttach.OptionsCustomization.AllowFilter = false;
        viewAttach.OptionsCustomization.AllowGroup = false;
        viewAttach.OptionsFilter.AllowColumnMRUFilterList = false;
        viewAttach.OptionsFilter.AllowFilterEditor = false;
        viewAttach.OptionsFilter.AllowMRUFilterList = false;
        viewAttach.OptionsMenu.EnableColumnMenu = false;
        viewAttach.OptionsMenu.EnableFooterMenu = false;
        viewAttach.OptionsMenu.EnableGroupPanelMenu = false;
        viewAttach.OptionsNavigation.AutoMoveRowFocus = false;
        viewAttach.OptionsNavigation.UseTabKey = false;
        viewAttach.OptionsSelection.EnableAppearanceFocusedCell = false;
        viewAttach.OptionsSelection.EnableAppearanceFocusedRow = false;
        viewAttach.OptionsSelection.EnableAppearanceHideSelection = false;
        viewAttach.OptionsSelection.UseIndicatorForSelection = false;
        viewAttach.OptionsView.ShowDetailButtons = false;
        viewAttach.OptionsView.ShowGroupPanel = false;
        viewAttach.OptionsView.ShowIndicator = false;
        viewAttach.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(colAttachDestination, ColumnSortOrder.Ascending), new GridColumnSortInfo(colAttachRange, ColumnSortOrder.Ascending) });
        viewAttach.CustomDrawCell += new RowCellCustomDrawEventHandler(colItemAttach_CustomDrawCell);
        viewAttach.CustomDrawGroupRow += new RowObjectCustomDrawEventHandler(hdstatlw);
        // 
        // colAttachDestination
        // 
        resources.ApplyResources(colAttachDestination, "colAttachDestination");
        colAttachDestination.FieldName = "Destination";
        colAttachDestination.Name = "colAttachDestination";
        colAttachDestination.OptionsColumn.AllowEdit = false;
        // 
        // colAttachPath
        // 
        resources.ApplyResources(colAttachPath, "colAttachPath");
        colAttachPath.FieldName = "Path";
        colAttachPath.Name = "colAttachPath";
        colAttachPath.OptionsColumn.AllowEdit = false;
        // 
        // colAttachRange
        // 
        resources.ApplyResources(colAttachRange, "colAttachRange");
        colAttachRange.ColumnEdit = edAttachRange;
        colAttachRange.FieldName = "Range";
        colAttachRange.Name = "colAttachRange";
        colAttachRange.OptionsColumn.AllowEdit = false;
        // 
        // edAttachRange
        // 
        edAttachRange.DisplayFormat.FormatString = "G";
        edAttachRange.DisplayFormat.FormatType = FormatType.DateTime;
        edAttachRange.Name = "edAttachRange";
        // 
        // colAttachRemove
        // 
        resources.ApplyResources(colAttachRemove, "colAttachRemove");
        colAttachRemove.ColumnEdit = edAttachRemoveBtn;
        colAttachRemove.Name = "colAttachRemove";
        colAttachRemove.OptionsColumn.AllowSort = DefaultBoolean.False;
        // 
        // edAttachRemoveBtn
        // 
        edAttachRemoveBtn.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines)resources.GetObject("edAttachRemoveBtn.Buttons"), resources.GetString("edAttachRemoveBtn.Buttons1"), (int)resources.GetObject("edAttachRemoveBtn.Buttons2"), (bool)resources.GetObject("edAttachRemoveBtn.Buttons3"), (bool)resources.GetObject("edAttachRemoveBtn.Buttons4"), (bool)resources.GetObject("edAttachRemoveBtn.Buttons5"), (ImageLocation)resources.GetObject("edAttachRemoveBtn.Buttons6"), Resources.hdstatbpf, new KeyShortcut(Keys.None), serializableAppearanceObject3, resources.GetString("edAttachRemoveBtn.Buttons7"), resources.GetObject("edAttachRemoveBtn.Buttons8"), (SuperToolTip)resources.GetObject("edAttachRemoveBtn.Buttons9"), (bool)resources.GetObject("edAttachRemoveBtn.Buttons10")) });
        edAttachRemoveBtn.Name = "edAttachRemoveBtn";
        edAttachRemoveBtn.TextEditStyle = TextEditStyles.HideTextEditor;
        edAttachRemoveBtn.ButtonClick += new ButtonPressedEventHandler(attachRemoveItemEditor_ButtonClick);
        // 
        // toolStripAttach
        // 
        resources.ApplyResources(toolStripAttach, "toolStripAttach");
        toolStripAttach.GripStyle = ToolStripGripStyle.Hidden;
        toolStripAttach.Items.AddRange(new ToolStripItem[] { toolStripSeparator7, btnAttachAdd, toolStripSeparator8, btnAttachRemoveAll, toolStripSeparator9 });
        toolStripAttach.Name = "toolStripAttach";
        // 
        // toolStripSeparator7
        // 
        toolStripSeparator7.Margin = new Padding(0, 0, 5, 0);
        toolStripSeparator7.Name = "toolStripSeparator7";
        resources.ApplyResources(toolStripSeparator7, "toolStripSeparator7");
        // 
        // btnAttachAdd
        // 
        btnAttachAdd.Image = Resources.hdstatbol;
        resources.ApplyResources(btnAttachAdd, "btnAttachAdd");
        btnAttachAdd.Name = "btnAttachAdd";
        btnAttachAdd.Click += new EventHandler(btnAttachAdd_Click);
        // 
        // toolStripSeparator8
        // 
        toolStripSeparator8.Margin = new Padding(5, 0, 5, 0);
        toolStripSeparator8.Name = "toolStripSeparator8";
        resources.ApplyResources(toolStripSeparator8, "toolStripSeparator8");
        // 
        // btnAttachRemoveAll
        // 
        btnAttachRemoveAll.Image = Resources.hdstatbpf;
        resources.ApplyResources(btnAttachRemoveAll, "btnAttachRemoveAll");
        btnAttachRemoveAll.Name = "btnAttachRemoveAll";
        btnAttachRemoveAll.Click += new EventHandler(btnAttachRemoveAll_Click);
        // 
        // toolStripSeparator9
        // 
        toolStripSeparator9.Margin = new Padding(5, 0, 5, 0);
        toolStripSeparator9.Name = "toolStripSeparator9";
        resources.ApplyResources(toolStripSeparator9, "toolStripSeparator9");
        // 
        // pageRestore
        // 
        pageRestore.Controls.Add(gbLog);
        pageRestore.Controls.Add(gbRestore);
        pageRestore.Controls.Add(toolStripRestore);
        pageRestore.Image = Resources.hdstatbos;
        pageRestore.InactiveBackColor = Color.Empty;
        pageRestore.InactiveTextBackColor = Color.Empty;
        pageRestore.InactiveTextColor = Color.Empty;
        resources.ApplyResources(pageRestore, "pageRestore");
        pageRestore.Name = "pageRestore";
        pageRestore.SelectBackColor = Color.Empty;
        pageRestore.Selected = false;
        pageRestore.SelectTextBackColor = Color.Empty;
        pageRestore.SelectTextColor = Color.Empty;
        // 
        // gbLog
        // 
        gbLog.Controls.Add(gridRestoreMsg);
        resources.ApplyResources(gbLog, "gbLog");
        gbLog.Name = "gbLog";
        gbLog.TabStop = false;
        // 
        // gridRestoreMsg
        // 
        resources.ApplyResources(gridRestoreMsg, "gridRestoreMsg");
        gridRestoreMsg.MainView = viewRestoreMsg;
        gridRestoreMsg.Name = "gridRestoreMsg";
        gridRestoreMsg.RepositoryItems.AddRange(new RepositoryItem[] { edRestoreTime });
        gridRestoreMsg.ViewCollection.AddRange(new BaseView[] { viewRestoreMsg });
        // 
        // viewRestoreMsg
        // 
        viewRestoreMsg.Columns.AddRange(new GridColumn[] { colRestoreTime, colRestoreMessage });
        viewRestoreMsg.FocusRectStyle = DrawFocusRectStyle.None;
        viewRestoreMsg.GridControl = gridRestoreMsg;
        viewRestoreMsg.Name = "viewRestoreMsg";
        viewRestoreMsg.OptionsBehavior.Editable = false;
        viewRestoreMsg.OptionsCustomization.AllowFilter = false;
        viewRestoreMsg.OptionsCustomization.AllowGroup = false;
        viewRestoreMsg.OptionsFilter.AllowColumnMRUFilterList = false;
        viewRestoreMsg.OptionsFilter.AllowFilterEditor = false;
        viewRestoreMsg.OptionsFilter.AllowMRUFilterList = false;
        viewRestoreMsg.OptionsMenu.EnableColumnMenu = false;
        viewRestoreMsg.OptionsMenu.EnableFooterMenu = false;
        viewRestoreMsg.OptionsMenu.EnableGroupPanelMenu = false;
        viewRestoreMsg.OptionsNavigation.AutoFocusNewRow = true;
        viewRestoreMsg.OptionsNavigation.AutoMoveRowFocus = false;
        viewRestoreMsg.OptionsNavigation.UseTabKey = false;
        viewRestoreMsg.OptionsSelection.EnableAppearanceFocusedCell = false;
        viewRestoreMsg.OptionsSelection.EnableAppearanceHideSelection = false;
        viewRestoreMsg.OptionsSelection.MultiSelect = true;
        viewRestoreMsg.OptionsSelection.UseIndicatorForSelection = false;
        viewRestoreMsg.OptionsView.ShowDetailButtons = false;
        viewRestoreMsg.OptionsView.ShowGroupPanel = false;
        viewRestoreMsg.OptionsView.ShowIndicator = false;
        viewRestoreMsg.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(colRestoreTime, ColumnSortOrder.Descending) });
        viewRestoreMsg.CustomDrawCell += new RowCellCustomDrawEventHandler(colRestoreMessage_CustomDrawCell);
        // 
        // colRestoreTime
        // 
        resources.ApplyResources(colRestoreTime, "colRestoreTime");
        colRestoreTime.ColumnEdit = edRestoreTime;
        colRestoreTime.FieldName = "StampLocal";
        colRestoreTime.Name = "colRestoreTime";
        // 
        // edRestoreTime
        // 
        resources.ApplyResources(edRestoreTime, "edRestoreTime");
        edRestoreTime.Buttons.AddRange(new EditorButton[] { new EditorButton() });
        edRestoreTime.Name = "edRestoreTime";
        edRestoreTime.Tag = "";
        // 
        // colRestoreMessage
        // 
        resources.ApplyResources(colRestoreMessage, "colRestoreMessage");
        colRestoreMessage.FieldName = "Text";
        colRestoreMessage.Name = "colRestoreMessage";
        // 
        // gbRestore
        // 
        gbRestore.Controls.Add(pbRestoreStore);
        gbRestore.Controls.Add(gridRestoreTask);
        gbRestore.Controls.Add(pnlRestoreStore);
        gbRestore.Controls.Add(pnlRestoreProgress);
        gbRestore.Controls.Add(lblRFolder);
        gbRestore.Controls.Add(label1);
        gbRestore.Controls.Add(lblRestorePath);
        gbRestore.Controls.Add(label2);
        gbRestore.Controls.Add(lblRestoreStatus);
        resources.ApplyResources(gbRestore, "gbRestore");
        gbRestore.Name = "gbRestore";
        gbRestore.TabStop = false;
        // 
        // pbRestoreStore
        // 
        resources.ApplyResources(pbRestoreStore, "pbRestoreStore");
        pbRestoreStore.Name = "pbRestoreStore";
        pbRestoreStore.TabStop = false;
        // 
        // gridRestoreTask
        // 
        resources.ApplyResources(gridRestoreTask, "gridRestoreTask");
        gridRestoreTask.MainView = viewRestoreTask;
        gridRestoreTask.Name = "gridRestoreTask";
        gridRestoreTask.RepositoryItems.AddRange(new RepositoryItem[] { edRestoreRange, edRestorePic });
        gridRestoreTask.ViewCollection.AddRange(new BaseView[] { viewRestoreTask });
        // 
        // viewRestoreTask
        // 
        viewRestoreTask.Columns.AddRange(new GridColumn[] { colRestoreBackup, colRestoreRange, colRestoreDestination, colRestoreState });
        viewRestoreTask.FocusRectStyle = DrawFocusRectStyle.None;
        viewRestoreTask.GridControl = gridRestoreTask;
        viewRestoreTask.Name = "viewRestoreTask";
        viewRestoreTask.OptionsBehavior.Editable = false;
        viewRestoreTask.OptionsCustomization.AllowColumnMoving = false;
        viewRestoreTask.OptionsCustomization.AllowFilter = false;
        viewRestoreTask.OptionsCustomization.AllowGroup = false;
        viewRestoreTask.OptionsCustomization.AllowSort = false;
        viewRestoreTask.OptionsFilter.AllowColumnMRUFilterList = false;
        viewRestoreTask.OptionsFilter.AllowFilterEditor = false;
        viewRestoreTask.OptionsFilter.AllowMRUFilterList = false;
        viewRestoreTask.OptionsMenu.EnableColumnMenu = false;
        viewRestoreTask.OptionsMenu.EnableFooterMenu = false;
        viewRestoreTask.OptionsMenu.EnableGroupPanelMenu = false;
        viewRestoreTask.OptionsNavigation.AutoMoveRowFocus = false;
        viewRestoreTask.OptionsNavigation.UseTabKey = false;
        viewRestoreTask.OptionsSelection.EnableAppearanceFocusedCell = false;
        viewRestoreTask.OptionsSelection.EnableAppearanceFocusedRow = false;
        viewRestoreTask.OptionsSelection.EnableAppearanceHideSelection = false;
        viewRestoreTask.OptionsSelection.UseIndicatorForSelection = false;
        viewRestoreTask.OptionsView.ShowDetailButtons = false;
        viewRestoreTask.OptionsView.ShowGroupPanel = false;
        viewRestoreTask.OptionsView.ShowIndicator = false;
        viewRestoreTask.CustomDrawCell += new RowCellCustomDrawEventHandler(colRestoreItem_CustomDrawCell);
        // 
        // colRestoreBackup
        // 
        resources.ApplyResources(colRestoreBackup, "colRestoreBackup");
        colRestoreBackup.FieldName = "BackupDir";
        colRestoreBackup.Name = "colRestoreBackup";
        // 
        // colRestoreRange
        // 
        resources.ApplyResources(colRestoreRange, "colRestoreRange");
        colRestoreRange.ColumnEdit = edRestoreRange;
        colRestoreRange.FieldName = "BackupRange";
        colRestoreRange.Name = "colRestoreRange";
        // 
        // edRestoreRange
        // 
        resources.ApplyResources(edRestoreRange, "edRestoreRange");
        edRestoreRange.DisplayFormat.FormatString = "G";
        edRestoreRange.DisplayFormat.FormatType = FormatType.DateTime;
        edRestoreRange.Name = "edRestoreRange";
        // 
        // colRestoreDestination
        // 
        resources.ApplyResources(colRestoreDestination, "colRestoreDestination");
        colRestoreDestination.FieldName = "DestinationDir";
        colRestoreDestination.Name = "colRestoreDestination";
        // 
        // colRestoreState
        // 
        resources.ApplyResources(colRestoreState, "colRestoreState");
        colRestoreState.ColumnEdit = edRestorePic;
        colRestoreState.FieldName = "State";
        colRestoreState.Name = "colRestoreState";
        colRestoreState.OptionsColumn.ShowCaption = false;
        // 
        // edRestorePic
        // 
        edRestorePic.Name = "edRestorePic";
        edRestorePic.ZoomAccelerationFactor = 1D;
        // 
        // pnlRestoreStore
        // 
        resources.ApplyResources(pnlRestoreStore, "pnlRestoreStore");
        pnlRestoreStore.BorderStyle = BorderStyle.FixedSingle;
        pnlRestoreStore.Controls.Add(lblRestoreStore);
        pnlRestoreStore.Name = "pnlRestoreStore";
        // 
        // lblRestoreStore
        // 
        resources.ApplyResources(lblRestoreStore, "lblRestoreStore");
        lblRestoreStore.Name = "lblRestoreStore";
        // 
        // pnlRestoreProgress
        // 
        resources.ApplyResources(pnlRestoreProgress, "pnlRestoreProgress");
        pnlRestoreProgress.Name = "pnlRestoreProgress";
        // 
        // lblRFolder
        // 
        resources.ApplyResources(lblRFolder, "lblRFolder");
        lblRFolder.Name = "lblRFolder";
        // 
        // label1
        // 
        resources.ApplyResources(label1, "label1");
        label1.Name = "label1";
        // 
        // lblRestorePath
        // 
        resources.ApplyResources(lblRestorePath, "lblRestorePath");
        lblRestorePath.BorderStyle = BorderStyle.FixedSingle;
        lblRestorePath.Name = "lblRestorePath";
        // 
        // label2
        // 
        resources.ApplyResources(label2, "label2");
        label2.Name = "label2";
        // 
        // lblRestoreStatus
        // 
        resources.ApplyResources(lblRestoreStatus, "lblRestoreStatus");
        lblRestoreStatus.BorderStyle = BorderStyle.FixedSingle;
        lblRestoreStatus.Name = "lblRestoreStatus";
        // 
        // toolStripRestore
        // 
        resources.ApplyResources(toolStripRestore, "toolStripRestore");
        toolStripRestore.GripStyle = ToolStripGripStyle.Hidden;
        toolStripRestore.Items.AddRange(new ToolStripItem[] { toolStripSeparator4, btnRestore, toolStripSeparator5, btnRestoreAbort, toolStripSeparator6 });
        toolStripRestore.Name = "toolStripRestore";
        // 
        // toolStripSeparator4
        // 
        toolStripSeparator4.Margin = new Padding(0, 0, 5, 0);
        toolStripSeparator4.Name = "toolStripSeparator4";
        resources.ApplyResources(toolStripSeparator4, "toolStripSeparator4");
        // 
        // btnRestore
        // 
        btnRestore.Image = Resources.hdstatbos;
        resources.ApplyResources(btnRestore, "btnRestore");
        btnRestore.Name = "btnRestore";
        btnRestore.Click += new EventHandler(RestoreClicked);
        // 
        // toolStripSeparator5
        // 
        toolStripSeparator5.Margin = new Padding(5, 0, 5, 0);
        toolStripSeparator5.Name = "toolStripSeparator5";
        resources.ApplyResources(toolStripSeparator5, "toolStripSeparator5");
        // 
        // btnRestoreAbort
        // 
        btnRestoreAbort.Image = Resources.hdstatbpf;
        resources.ApplyResources(btnRestoreAbort, "btnRestoreAbort");
        btnRestoreAbort.Name = "btnRestoreAbort";
        btnRestoreAbort.Click += new EventHandler(RestoreAbortClicked);
        // 
        // toolStripSeparator6
        // 
        toolStripSeparator6.Margin = new Padding(5, 0, 5, 0);
        toolStripSeparator6.Name = "toolStripSeparator6";
        resources.ApplyResources(toolStripSeparator6, "toolStripSeparator6");
        // 
        // hdstatg
        // 
        resources.ApplyResources(this, "$this");
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(tabControl);
        Name = "ControlBackup";
        tabControl.ResumeLayout(false);
        pageCreate.ResumeLayout(false);
        gbHistory.ResumeLayout(false);
        ((ISupportInitialize)gridBackupHistory).EndInit();
        ((ISupportInitialize)viewBackupHistory).EndInit();
        ((ISupportInitialize)edHistoryTime).EndInit();
        ((ISupportInitialize)edHistoryPic).EndInit();
        gbActive.ResumeLayout(false);
        ((ISupportInitialize)gridBackupActive).EndInit();
        ((ISupportInitialize)viewBackupActive).EndInit();
        ((ISupportInitialize)edBackupTime).EndInit();
        ((ISupportInitialize)edBackupPic).EndInit();
        ((ISupportInitialize)edBackupBtn).EndInit();
        gbScheduled.ResumeLayout(false);
        ((ISupportInitialize)gridBackupSchedule).EndInit();
        ((ISupportInitialize)viewBackupSchedule).EndInit();
        ((ISupportInitialize)edScheduleTime).EndInit();
        ((ISupportInitialize)edSchedulePic).EndInit();
        toolStripCreate.ResumeLayout(false);
        toolStripCreate.PerformLayout();
        pageMount.ResumeLayout(false);
        gbMount.ResumeLayout(false);
        ((ISupportInitialize)gridMount).EndInit();
        ((ISupportInitialize)viewMount).EndInit();
        ((ISupportInitialize)edMountRange).EndInit();
        ((ISupportInitialize)edMountRemoveBtn).EndInit();
        toolStripMount.ResumeLayout(false);
        toolStripMount.PerformLayout();
        pageAttach.ResumeLayout(false);
        gbAttach.ResumeLayout(false);
        ((ISupportInitialize)gridAttach).EndInit();
        ((ISupportInitialize)viewAttach).EndInit();
        ((ISupportInitialize)edAttachRange).EndInit();
        ((ISupportInitialize)edAttachRemoveBtn).EndInit();
        toolStripAttach.ResumeLayout(false);
        toolStripAttach.PerformLayout();
        pageRestore.ResumeLayout(false);
        gbLog.ResumeLayout(false);
        ((ISupportInitialize)gridRestoreMsg).EndInit();
        ((ISupportInitialize)viewRestoreMsg).EndInit();
        ((ISupportInitialize)edRestoreTime).EndInit();
        gbRestore.ResumeLayout(false);
        gbRestore.PerformLayout();
        ((ISupportInitialize)pbRestoreStore).EndInit();
        ((ISupportInitialize)gridRestoreTask).EndInit();
        ((ISupportInitialize)viewRestoreTask).EndInit();
        ((ISupportInitialize)edRestoreRange).EndInit();
        ((ISupportInitialize)edRestorePic).EndInit();
        pnlRestoreStore.ResumeLayout(false);
        pnlRestoreStore.PerformLayout();
        toolStripRestore.ResumeLayout(false);
        toolStripRestore.PerformLayout();
        ResumeLayout(false);
    }

    /// <summary>
    /// Holds the designer components that need disposal; it stays null until InitializeComponent
    /// runs.
    /// </summary>
    private System.ComponentModel.IContainer? components;
    private Crownwood.DotNetMagic.Controls.TabControl tabControl;
    private Crownwood.DotNetMagic.Controls.TabPage pageCreate;
    private Crownwood.DotNetMagic.Controls.TabPage pageRestore;
    private GroupBox gbHistory;
    private GroupBox gbActive;
    private GroupBox gbScheduled;
    private GridControl gridBackupSchedule;
    /// <summary>
    /// Sorted by start time; its new-item row is repurposed as the "more" row.
    /// </summary>
    private GridView viewBackupSchedule;
    private GridControl gridBackupActive;
    private System.Windows.Forms.Timer timer;
    private System.Windows.Forms.ToolTip toolTip;
    private GridColumn colScheduleStart;
    private GridColumn colScheduleTrigger;
    private GridColumn colScheduleType;
    private GridColumn colScheduleRange;
    private GridColumn colScheduleStores;
    private RepositoryItemPictureEdit edSchedulePic;
    private RepositoryItemTextEdit edScheduleTime;
    /// <summary>
    /// Sorted by Start ascending, so BackupTasksMessage maps list indexes to row handles.
    /// </summary>
    private AdvBandedGridView viewBackupActive;
    private BandedGridColumn colActiveStart;
    private BandedGridColumn colActiveProgress;
    private BandedGridColumn colActiveTrigger;
    private BandedGridColumn colActiveType;
    private BandedGridColumn colActiveStores;
    private BandedGridColumn colActiveRange;
    private BandedGridColumn colActiveMessage;
    private RepositoryItemTextEdit edBackupTime;
    private RepositoryItemPictureEdit edBackupPic;
    private GridControl gridBackupHistory;
    /// <summary>
    /// Sorted by Stop descending. Its banded rows have two lines, with Stop and the result message
    /// on the second.
    /// </summary>
    private AdvBandedGridView viewBackupHistory;
    private BandedGridColumn colHistoryStart;
    private RepositoryItemTextEdit edHistoryTime;
    private BandedGridColumn colHistoryTrigger;
    private BandedGridColumn colHistoryType;
    private RepositoryItemPictureEdit edHistoryPic;
    private BandedGridColumn colHistoryStores;
    private BandedGridColumn colHistoryRange;
    private BandedGridColumn colHistoryResult;
    private BandedGridColumn colHistoryStop;
    private GridBand gridBand2;
    private Label lblRestoreStatus;
    private Label lblRestoreStore;
    private Label label2;
    private Label label1;
    private Panel pnlRestoreProgress;
    private GroupBox gbRestore;
    private GridControl gridRestoreTask;
    private Label lblRFolder;
    private Label lblRestorePath;
    private PictureBox pbRestoreStore;
    private Panel pnlRestoreStore;
    private GroupBox gbLog;
    private GridControl gridRestoreMsg;
    private GridView viewRestoreMsg;
    private GridColumn colRestoreTime;
    private GridColumn colRestoreMessage;
    private RepositoryItemTimeEdit edRestoreTime;
    private RepositoryItemTextEdit edRestoreRange;
    private BandedGridColumn colActiveAbort;
    private RepositoryItemButtonEdit edBackupBtn;
    /// <summary>
    /// User sorting is off and no sort is set, so rows keep restorelist order.
    /// </summary>
    private GridView viewRestoreTask;
    private GridColumn colRestoreBackup;
    private GridColumn colRestoreRange;
    private GridColumn colRestoreDestination;
    private GridColumn colRestoreState;
    private RepositoryItemPictureEdit edRestorePic;
    private Crownwood.DotNetMagic.Controls.TabPage pageAttach;
    private GroupBox gbAttach;
    private GridControl gridAttach;
    /// <summary>
    /// Grouped on its first sort column, Destination, so row handles and list indexes differ.
    /// </summary>
    private GridView viewAttach;
    private GridColumn colAttachDestination;
    private GridColumn colAttachPath;
    private GridColumn colAttachRange;
    private RepositoryItemTextEdit edAttachRange;
    private GridColumn colAttachRemove;
    private RepositoryItemButtonEdit edAttachRemoveBtn;
    private ToolStrip toolStripCreate;
    private ToolStripButton btnBackupNew;
    private ToolStripButton btnBackupSchedule;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStrip toolStripRestore;
    private ToolStripSeparator toolStripSeparator4;
    private ToolStripButton btnRestore;
    private ToolStripSeparator toolStripSeparator5;
    private ToolStripButton btnRestoreAbort;
    private ToolStripSeparator toolStripSeparator6;
    private ToolStrip toolStripAttach;
    private ToolStripSeparator toolStripSeparator7;
    private ToolStripButton btnAttachAdd;
    private ToolStripSeparator toolStripSeparator8;
    private ToolStripButton btnAttachRemoveAll;
    private ToolStripSeparator toolStripSeparator9;
    private Crownwood.DotNetMagic.Controls.TabPage pageMount;
    private GroupBox gbMount;
    private GridControl gridMount;
    /// <summary>
    /// Sorted by Range ascending; removals map the focused handle back to a list index.
    /// </summary>
    private GridView viewMount;
    private GridColumn colMountName;
    private GridColumn colMountPath;
    private GridColumn colMountRange;
    private RepositoryItemTextEdit edMountRange;
    private GridColumn colMountRemove;
    private RepositoryItemButtonEdit edMountRemoveBtn;
    private ToolStrip toolStripMount;
    private ToolStripSeparator toolStripSeparator10;
    private ToolStripButton btnMountAdd;
    private ToolStripSeparator toolStripSeparator11;
    private ToolStripButton btnMountRemoveAll;
    private ToolStripSeparator toolStripSeparator12;
    private BandedGridColumn colActiveEnd;
    private GridBand gridBand1;
    private GridBand gridBand3;
    private GridBand gridBand4;

    /// <summary>
    /// Row for the schedule grid and base of the running and history rows. Columns bind to Start,
    /// TriggerName, Type, Stores and Range by name. Trigger columns are owner-drawn from
    /// TriggerImage and TriggerText.
    /// </summary>
    private class BackupItem
    {
        protected DateTime start;
        protected BackupTask task;
        protected string triggerName;

        /// <summary>
        /// Used by BackupItemEx, which sets the protected fields itself.
        /// </summary>
        protected BackupItem()
        {
        }

        public BackupItem(DateTime start, BackupTask task, string triggerName)
        {
            this.task = task;
            this.start = start;
            this.triggerName = triggerName;
        }

        /// <summary>
        /// Stored as UTC and shown in local time.
        /// </summary>
        public DateTime Start => start.ToLocalTime();

        public BackupTask Task => task;

        public string TriggerName => triggerName;

        /// <summary>
        /// A null task counts as not manual.
        /// </summary>
        public bool Manual => task != null && task.Manual;

        /// <summary>
        /// Manual tasks show a fixed text, and scheduled ones show their trigger's name.
        /// </summary>
        public string TriggerText => Manual ? Resources.hdstatbkv : TriggerName;

        public Image TriggerImage => Manual ? Resources.hdstatbqv : Resources.hdstatbqi;

        /// <summary>
        /// Hot backups get one icon, and every other type gets the other.
        /// </summary>
        public Image Type => task.Type == BackupType.Hot ? Resources.hdstatbpk : Resources.hdstatbqm;

        public string TypeText => task.Type == BackupType.Hot ? Resources.hdstatbky : Resources.hdstatbkx;

        public string Stores
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (string name in task.StoreNames)
                {
                    sb.Append(name).Append(", ");
                }
                // Drop the trailing ", ". For example, "A, B, " becomes "A, B". An empty list
                // gives "".
                if (sb.Length > 0)
                    sb.Remove(sb.Length - 2, 2);
                return sb.ToString();
            }
        }

        public string Range
        {
            get
            {
                // An infinite range shows a fixed text. Manual tasks show their explicit start and
                // stop, and all others show a generic text.
                if (task.Range == TimeRangeUtc.Infinite)
                    return Resources.hdstatbju;
                if (task.Manual)
                {
                    StringBuilder sb = new StringBuilder();
                    // Start and stop are formatted with the current culture's short date and time
                    // patterns.
                    sb.Append(task.Range.StartTime.ToShortDateString());
                    sb.Append(' ');
                    sb.Append(task.Range.StartTime.ToShortTimeString());
                    sb.Append(" > ");
                    sb.Append(task.Range.StopTime.ToShortDateString());
                    sb.Append(' ');
                    sb.Append(task.Range.StopTime.ToShortTimeString());
                    return sb.ToString();
                }
                return Resources.hdstatbjt;
            }
        }
    }

    /// <summary>
    /// Row for the running and history grids. Both public constructors go through the private one,
    /// which copies the result's task, times and trigger and then classifies its messages with
    /// SetMessages.
    /// </summary>
    private class BackupItemEx : BackupItem
    {
        /// <summary>
        /// -1 for history items; otherwise the server task id used by BackupTasksMessage and the
        /// abort button.
        /// </summary>
        private int taskId;
        private DateTime stop;
        /// <summary>
        /// Percent value for the progress column. It is set at construction and again by GetText
        /// whenever a message carries a numeric prefix.
        /// </summary>
        private float progress;
        private string resultText;
        /// <summary>
        /// DateTime.MaxValue means no estimate; GetText may replace the value from a message
        /// prefix.
        /// </summary>
        private DateTime endTimeEstimation;
        private HdValidationType result;
        private List<HdValidationMessage> messages;
        private List<HdValidationMessage> summary;

        private BackupItemEx(int taskId, float progress, DateTime endTimeEstimation, BackupResult data)
        {
            this.taskId = taskId;
            this.progress = progress;
            this.endTimeEstimation = endTimeEstimation;
            task = data.Task;
            stop = data.Range.StopTime;
            start = data.Range.StartTime;
            triggerName = data.TriggerName;
            resultText = "";
            result = HdValidationType.Info;
            messages = new List<HdValidationMessage>();
            // SetMessages runs only after messages exists, because it clears and fills that list.
            // It may also overwrite the progress and estimate set above.
            SetMessages(data.Messages);
            summary = new List<HdValidationMessage>();
            summary.AddRange(data.Summary);
        }

        /// <summary>
        /// History items have no running task, so they take TaskId -1 and no progress.
        /// </summary>
        public BackupItemEx(BackupResult data) : this(-1, 0f, DateTime.Now, data)
        {
        }

        /// <summary>
        /// Running backups take id, progress and estimate from the active record, and everything
        /// else from its embedded result.
        /// </summary>
        public BackupItemEx(BackupActive data) : this(data.TaskId, data.PctProgress, data.EndTimeEstimation, data.Result)
        {
        }

        public int TaskId => taskId;

        /// <summary>
        /// Stored stop converted to local time for display.
        /// </summary>
        public DateTime Stop => stop.ToLocalTime();

        public string EndTimeEstimationString
        {
            get
            {
                // DateTime.MaxValue marks "no estimate" and shows as an empty cell.
                if (endTimeEstimation.Equals(DateTime.MaxValue))
                    return "";
                // This uses a fixed day/month/year pattern rather than the culture pattern set on
                // edBackupTime.
                return endTimeEstimation.ToLocalTime().ToString("dd/MM/yyyy HH:mm:ss");
            }
        }

        public float Progress => progress;

        /// <summary>
        /// Icon for the overall outcome chosen by SetMessages or SetMessage: error, warning, or
        /// info for any other type.
        /// </summary>
        public Image Result
        {
            get
            {
                if (result == HdValidationType.Error)
                    return imgError;
                if (result == HdValidationType.Warning)
                    return imgWarning;
                return imgInfo;
            }
        }

        public string Message => resultText;

        public List<HdValidationMessage> Messages => messages;

        public List<HdValidationMessage> Summary => summary;

        /// <summary>
        /// Built from the raw UTC fields, not from the local Start/Stop, so it compares equal to
        /// the BackupResult.Range values the server sends.
        /// </summary>
        public TimeRangeUtc ProcessRange => new TimeRangeUtc(start.Ticks, stop.Ticks, false);

        /// <summary>
        /// Besides returning the display text, this updates progress and endTimeEstimation, so
        /// every message passed through it can move the row's progress.
        /// </summary>
        private string GetText(HdValidationMessage msg)
        {
            if (string.IsNullOrEmpty(msg.Text))
                return "";
            string text = msg.Text;
            // Up to two prefixes are stripped in order: an invariant-culture progress number, then
            // an end-time estimate. For example, "30|<time>|Copying" sets progress 30, sets the
            // estimate from <time> and returns "Copying".
            int iend = text.IndexOf('|');
            if (iend >= 0 && float.TryParse(text.Substring(0, iend), NumberStyles.Number, CultureInfo.InvariantCulture, out float val))
            {
                progress = val;
                text = text.Substring(iend + 1);
            }
            iend = text.IndexOf('|');
            if (iend >= 0)
            {
                // The estimate is parsed with the current culture, unlike the progress value.
                if (DateTime.TryParse(text.Substring(0, iend), out DateTime est))
                    endTimeEstimation = est;
                // The second segment is stripped even when it does not parse as a date.
                text = text.Substring(iend + 1);
            }
            return text;
        }

        /// <summary>
        /// Replaces the whole message list with this single message. A null message clears the list
        /// but keeps the previous result and text.
        /// </summary>
        public void SetMessage(HdValidationMessage msg)
        {
            messages.Clear();
            if (msg == null)
                return;
            result = msg.Type;
            resultText = GetText(msg);
            // The stored copy holds the stripped text, not the raw prefixed text.
            messages.Add(new HdValidationMessage(result, resultText));
        }

        public void SetMessages(List<HdValidationMessage> msgs)
        {
            // Errors take priority over warnings. A single matching message shows its own text,
            // several show a summary text, and none shows the success text.
            messages.Clear();
            resultText = "";
            // An empty or null list leaves the item marked as an error with no text.
            result = HdValidationType.Error;
            if (msgs == null || msgs.Count == 0)
                return;
            List<HdValidationMessage> found = msgs.FindAll(m => m.Type == HdValidationType.Error);
            if (found.Count > 0)
            {
                result = HdValidationType.Error;
                // For example, two errors give the multi-error text, and a single error gives its
                // own stripped text.
                resultText = found.Count == 1 ? GetText(found[0]) : Resources.hdstatbjw;
            }
            else
            {
                found = msgs.FindAll(m => m.Type == HdValidationType.Warning);
                if (found.Count > 0)
                {
                    result = HdValidationType.Warning;
                    resultText = found.Count == 1 ? GetText(found[0]) : Resources.hdstatbjy;
                }
                else
                {
                    result = HdValidationType.Info;
                    resultText = Resources.hdstatbjx;
                }
            }
            // Every message is run through GetText so that embedded progress and estimate prefixes
            // are applied and stripped. The last prefixed message wins.
            foreach (HdValidationMessage m in msgs)
            {
                messages.Add(new HdValidationMessage(m.Type, GetText(m)));
            }
        }

        private static Image imgError = Resources.hdstatbpg;
        private static Image imgWarning = Resources.hdstatbqw;
        private static Image imgInfo = Resources.hdstatbpt;
    }

    /// <summary>
    /// Row for the restore task grid. Its state comes from RestoreActiveChanged, where ActiveIndex
    /// is compared with the row's index.
    /// </summary>
    private class RestoreItem
    {
        private int state;
        private BackupInfo backup;
        private HdStoreConfig destination;

        public RestoreItem(BackupInfo backup, HdStoreConfig destination, int state)
        {
            this.state = state;
            this.backup = backup;
            this.destination = destination;
        }

        /// <summary>
        /// BackupDir and DestinationDir supply the display text of the two owner-drawn columns.
        /// </summary>
        public string BackupDir => backup.Path.Dir;

        public HdStoreType StoreType => backup.StoreType;

        public TimeRangeUtc BackupRange => backup.RangeRaw;

        public string DestinationDir => destination.Storage.UncPath.Dir;

        public bool DestinationEnabled => destination.Enabled;

        public Image State
        {
            get
            {
                // Negative means waiting, zero means in progress and positive means finished; see
                // RestoreActiveChanged.
                if (state < 0)
                    return imgHourglass;
                if (state == 0)
                    return imgRefresh;
                return imgCheck;
            }
        }

        private static Image imgHourglass = Resources.hdstatbpr;
        private static Image imgRefresh = Resources.hdstatbqe;
        private static Image imgCheck = Resources.hdstatboy;
    }

    /// <summary>
    /// Row for the attach grid. destIsBackup is computed once from mountlist when the row is built
    /// and does not change later.
    /// </summary>
    private class AttachItem
    {
        private bool destIsBackup;
        private BackupAttachment attach;

        public AttachItem(BackupAttachment attach, bool destIsBackup)
        {
            this.attach = attach;
            this.destIsBackup = destIsBackup;
        }

        public BackupAttachment Attachment => attach;

        public HdStoreType StoreType => attach.Backup.StoreType;

        public string Destination => attach.Destination;

        public bool DestinationEnabled => attach.DestinationEnabled;

        public bool DestinationIsBackup => destIsBackup;

        public string Path => attach.Backup.Path.Dir;

        public TimeRangeUtc Range => attach.Backup.RangeRaw;
    }

    /// <summary>
    /// Row for the mount grid. It exposes the mounted BackupInfo for removal, and its name, path
    /// and range for the columns.
    /// </summary>
    private class MountItem
    {
        private BackupInfo backup;

        public MountItem(BackupInfo backup)
        {
            this.backup = backup;
        }

        public BackupInfo Backup => backup;

        public string Name => backup.StoreName;

        public string Path => Backup.Path.Dir;

        public TimeRangeUtc Range => Backup.RangeRaw;
    }
}
