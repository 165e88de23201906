/*
 * Runs a four-tab backup panel (create, mount, attach, restore) that copies server state, fetched
 * through the static Api property, into plain lists bound to DevExpress grids. The public refresh
 * methods hdstatq, hdstatr, jx, hdstatz, hdstataa, hdstataf, hdstatag, hdstataz and hdstatba
 * re-post themselves to the UI thread with BeginInvoke when called from another thread, and only
 * then touch the lists. hdstatb clears every list and disables the action buttons, while hdstatc
 * reloads all pages in a set order. User actions open dialogs or wizards, check limits, and pass
 * the chosen work to the Api. Attach and mount operations share the itemEdit field: a click
 * handler points it at a progress dialog, message callbacks write into it, and a finish message or
 * a timeout clears it to end the wait.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using qualelia.HD.Common;
using qualelia.HD.Status.Properties;
using qualelia.Logging;
using qualelia.HD.Status;
using All = qualelia.Icons.Gui.All;
using Standard = qualelia.Icons.Gui.Standard;
using TabControl = Crownwood.DotNetMagic.Controls.TabControl;
using TabPage = Crownwood.DotNetMagic.Controls.TabPage;

#endregion

internal class hdstats : UserControl, hdcfcm
{
	#region Consts

	/// <summary>
	/// Shared details icon returned by every attach and mount row's IconDetails, so it fills the
	/// last column that ShowDetails reacts to on a single click.
	/// </summary>
	private static readonly Image imgDetails = Standard.Images.Info(16);

	/// <summary>
	/// OnRestoreMsgCustomDrawCell indexes this array with (int)HdValidationType, so the order of
	/// these four images must follow the enum's values.
	/// </summary>
	private static readonly Image[] imgResult = new Image[]{
		Resources.hdstatfv,
		Standard.Images.Info(16),
		Standard.Images.Warning(16),
		Standard.Images.Error(16)
	};

	/// <summary>
	/// Upper bound on destinations per attach or mount; CheckAttachCount and CheckMountCount warn
	/// only above it, so 11 destinations warn and 10 do not.
	/// </summary>
	private const int maxDestinations = 10;

	#endregion

	#region Fields (backup)

	/// <summary>
	/// Local copy of the server schedule; hdstatr refills it in place, FillSchedule expands it into
	/// upcoming runs, and the schedule dialog is handed this instance.
	/// </summary>
	private readonly BackupTaskSchedule schedule = new BackupTaskSchedule();

	/// <summary>
	/// Upcoming runs computed from schedule and bound to the schedule grid; FillSchedule clears and
	/// rebuilds it on every call.
	/// </summary>
	private readonly List<BackupItem> backups = new List<BackupItem>();

	/// <summary>
	/// Number of schedule steps FillSchedule computes; it starts at 20 and grows by 20 each time
	/// the extra row under the schedule grid is clicked, and it keeps that size on later refreshes.
	/// </summary>
	private int numCreate = 20;

	/// <summary>
	/// Running backups bound to the active grid; hdstatq clears and rebuilds it from the server,
	/// and jx updates single entries by TaskId.
	/// </summary>
	private readonly List<BackupItemEx> history = new List<BackupItemEx>();

	/// <summary>
	/// Completed backups bound to the history grid, appended by UpdateHistory and cut back to 100
	/// entries once there are more than 110; the restore, attach and mount wizards build their task
	/// lists from it.
	/// </summary>
	private readonly List<BackupItemEx> histfull = new List<BackupItemEx>();

	/// <summary>
	/// One row per backup/destination pair of the running restore, rebuilt by hdstatz.
	/// </summary>
	private readonly List<RestoreItem> restores = new List<RestoreItem>();

	/// <summary>
	/// Restore progress bar that the constructor adds to pnlRestoreProgress; its Enabled flag also
	/// decides whether hdstataa accepts messages.
	/// </summary>
	private readonly hdcfao progRestore = new hdcfao();

	/// <summary>
	/// Restore log bound to the message grid. A BindingList raises change notifications, which lets
	/// the grid follow hdstataa's additions without a RefreshData call.
	/// </summary>
	private readonly BindingList<HdValidationMessage> restMsgs = new BindingList<HdValidationMessage>();

	/// <summary>
	/// Progress dialog of the attach or mount operation now shown, or null; click handlers set it
	/// around ShowDialog, hdstatag and hdstatba write into it, and WaitForOperation polls it.
	/// </summary>
	private hdcfdc itemEdit;

	/// <summary>
	/// Attachment rows; each row's DestinationIsBackup is worked out against mounts when hdstataf
	/// fills the list.
	/// </summary>
	private readonly List<AttachItem> attachments = new List<AttachItem>();

	/// <summary>
	/// Mounted backups; hdstataf and CheckMountLimits compare their names with destination names.
	/// </summary>
	private readonly List<MountItem> mounts = new List<MountItem>();

	/// <summary>
	/// Help context id for each tab page, read by hdcfab and reported through hdcfac.
	/// </summary>
	private readonly Dictionary<Control, string> tabIdMapping;

	/// <summary>
	/// Handle of the history row under the mouse, or -1; OnBackupCustomDrawCell draws an extra
	/// marker in that row's result cell.
	/// </summary>
	private int iExpandedRow = -1;

	#endregion

	#region Construction

	/// <summary>
	/// Binds the grids to the private lists, sets culture-based time formats and builds the restore
	/// progress bar. It selects the first tab before building tabIdMapping, which is why hdcfab has
	/// to cope with a null mapping.
	/// </summary>
	public hdstats()
	{
		InitializeComponent();
		SetImages();
		tabControl.SelectedTab = pageCreate;

		// The progress column editor gets a 0 to 100 scale, matching the percentages that
		// BackupItemEx.Progress receives.
		hdcfax progressEdit = new hdcfax();
		progressEdit.hdcfe = 0f;
		progressEdit.hdcff = 100f;
		colActiveProgress.ColumnEdit = progressEdit;

		new List<GridView>() { viewBackupActive, viewBackupSchedule, viewBackupHistory }.ForEach(view =>
		{
			view.Appearance.EvenRow.BackColor = SystemColors.Info;
			view.Appearance.OddRow.BackColor = SystemColors.Window;
		});

		// Plain Lists raise no change notifications, so every later Clear or Add on these lists is
		// followed by RefreshData on the matching view.
		gridBackupActive.DataSource = history;
		gridBackupHistory.DataSource = histfull;
		gridBackupSchedule.DataSource = backups;

		// Joins the current culture's short date and long time patterns and replaces the "g"
		// format set in the designer on all three time editors.
		string format = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
		edBackupTime.DisplayFormat.FormatString = format;
		edScheduleTime.DisplayFormat.FormatString = format;
		edHistoryTime.DisplayFormat.FormatString = format;

		lblRestoreStore.Text = string.Empty;
		progRestore.hdcfd = 2;
		progRestore.hdcfb = 0f;
		progRestore.hdcfc = 100f;
		// Stays disabled until hdstatz finds a running restore.
		progRestore.Enabled = false;
		progRestore.Dock = DockStyle.Fill;
		progRestore.BackColor = BackColor;
		progRestore.hdcfe = SystemColors.Highlight;
		pnlRestoreProgress.Controls.Add(progRestore);

		gridRestoreTask.DataSource = restores;
		gridRestoreMsg.DataSource = restMsgs;
		itemEdit = null;
		gridAttach.DataSource = attachments;
		gridMount.DataSource = mounts;

		tabIdMapping = new Dictionary<Control, string>()
		{
			{ pageCreate, "HdSv_Backup_create" },
			{ pageMount, "HdSv_MountBackup" },
			{ pageAttach, "HdSv_AppendBackup" },
			{ pageRestore, "HdSv_Backup_restore" }
		};
		// Reports the first tab's help id so listeners start with a value.
		OnHelpContextChanged();
	}

	private void SetImages()
	{
		pageCreate.Image = All.Images.DatabaseNew(16);
		pageMount.Image = All.Images.RetrieveFromDatabase(16);
		pageAttach.Image = All.Images.DatabaseAttachment(16);
		pageRestore.Image = All.Images.DatabaseRefresh(16);
		btnBackupSchedule.Image = All.Images.ScheduleCalendarDate(16);
		btnBackupNew.Image = All.Images.DatabaseNew(16);
		btnMountAdd.Image = All.Images.DatabaseAdd(16);
		btnMountRemoveAll.Image = Standard.Images.Delete(16);
		btnAttachAdd.Image = All.Images.AttachmentAdd(16);
		btnAttachRemoveAll.Image = Standard.Images.Delete(16);
		btnRestoreAbort.Image = Standard.Images.Delete(16);
		btnRestore.Image = All.Images.DatabaseRefresh(16);
		edBackupBtn.Buttons[0].ImageOptions.Image = Standard.Images.Delete(16);
		edMountRemoveBtn.Buttons[0].ImageOptions.Image = Standard.Images.Delete(16);
		edAttachRemoveBtn.Buttons[0].ImageOptions.Image = Standard.Images.Delete(16);
	}

	/// <summary>
	/// Every server call in this control goes through this static property, the static CheckMemory
	/// included.
	/// </summary>
	private static hdstatm Api
	{
		get { return hdstatcf.hdstatag.hdstatai; }
	}

	#endregion

	#region Connection / tabs

	/// <summary>
	/// Puts the control into its empty, disconnected state: the schedule and all bound lists are
	/// cleared and every action button is turned off.
	/// </summary>
	public void hdstatb()
	{
		schedule.Clear();
		history.Clear();
		backups.Clear();
		btnBackupSchedule.Enabled = false;
		btnBackupNew.Enabled = false;
		restores.Clear();
		btnRestore.Enabled = false;
		btnRestoreAbort.Enabled = false;
		attachments.Clear();
		btnAttachAdd.Enabled = false;
		btnAttachRemoveAll.Enabled = false;
		mounts.Clear();
		btnMountAdd.Enabled = false;
		btnMountRemoveAll.Enabled = false;
	}

	public void hdstatc()
	{
		// Online needs both hdstatd() and an Online status; this flag drives only the create
		// buttons, because restore, attach and mount set their buttons in their own refresh
		// methods. hdstataz fills mounts before hdstataf runs, because hdstataf marks attachments
		// whose destination is a mounted backup.
		bool online = ((hdstatn)Api).hdstatd() && Api.hdstatb() == HdConnectionStatus.Online;
		hdstatr();
		hdstatq(true, true);
		btnBackupSchedule.Enabled = online;
		btnBackupNew.Enabled = online;
		hdstatz();
		hdstataz();
		hdstataf();
	}

	/// <summary>
	/// Asks hdstatab for the Backup server flag on behalf of this control; the out user is ignored.
	/// Callers return silently when it is false.
	/// </summary>
	private bool CheckPermission()
	{
		hdcfck user;
		return hdstatcf.hdstatag.hdstatab(this, PdaClientUser.ServerFlags.Backup, out user);
	}

	/// <summary>
	/// Runs the refresh for whichever tab is selected now.
	/// </summary>
	public void hdstate()
	{
		OnTabPageChanged(tabControl.SelectedTab);
	}

	private void OnTabSelectionChanged(TabControl sender, TabPage oldPage, TabPage newPage)
	{
		// Grids are refreshed only while the control is visible, but the help context is reported
		// on every tab change.
		if (Visible)
			OnTabPageChanged(newPage);
		OnHelpContextChanged();
	}

	/// <summary>
	/// event triggered each time tab page is changed or
	/// help context (string) changed
	/// </summary>
	public event EventHandler<hdcfcl> hdcfac;

	public string hdcfab
	{
		get
		{
			// The constructor selects a tab before it builds the mapping, so a selection event
			// raised at that point finds it null. A page with no entry gives null through
			// TryGetValue.
			if (tabIdMapping == null)
				return null;
			string a;
			tabIdMapping.TryGetValue(tabControl.SelectedTab, out a);
			return a;
		}
	}

	private void OnHelpContextChanged()
	{
		hdcfac?.Invoke(this, new hdcfcl(hdcfab));
	}

	/// <summary>
	/// pageMount has no branch, so selecting it refreshes nothing.
	/// </summary>
	private void OnTabPageChanged(TabPage tp)
	{
		if (tp == pageCreate)
		{
			RefreshCreatePage(tp);
			return;
		}

		if (tp == pageAttach)
		{
			RefreshAttachPage(tp);
			return;
		}

		if (tp == pageRestore)
		{
			RefreshRestorePage(tp);
		}
	}

	private void RefreshCreatePage(TabPage a)
	{
		if (a == pageCreate)
		{
			viewBackupActive.RefreshData();
			viewBackupHistory.RefreshData();
			viewBackupSchedule.RefreshData();
		}
	}

	private void RefreshAttachPage(TabPage a)
	{
		if (a == pageAttach)
			viewAttach.RefreshData();
	}

	private void RefreshRestorePage(TabPage a)
	{
		if (a == pageRestore)
		{
			viewRestoreTask.RefreshData();
			viewRestoreMsg.RefreshData();
		}
	}

	#endregion

	#region Events(Backup)

	/// <summary>
	/// Checks permission, then shows the manual backup dialog with the server name and port. On OK
	/// the task is added (a negative id means it was refused) and started with the dialog's wait
	/// flag. Any failure, including exceptions from the Api, ends in one error message box.
	/// </summary>
	private void OnBackupNewClick(object a, EventArgs b)
	{
		try
		{
			if (!CheckPermission())
			{
				return;
			}

			using (FormBackupManual taskDlg = new FormBackupManual())
			{
				taskDlg.ServerName = ((hdstatn)Api).hdstatd;
				taskDlg.ServerPort = ((hdstatn)Api).hdstatc;
				taskDlg.Task = new BackupTask(true);
				if (taskDlg.ShowDialog(this) == DialogResult.OK)
				{
					int id = Api.hdstatak(taskDlg.Task);
					if (id < 0)
						throw new Exception(Resources.hdstatao);
					if (!Api.hdstatal(id, taskDlg.WaitForCompletion))
						throw new Exception(Resources.hdstatap);
				}
			}
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message, Resources.hdstatej, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	/// <summary>
	/// Aborts the focused running backup through its TaskId. A negative handle (no focus, the
	/// new-item row or a group row) does nothing, and so does a row that is not a BackupItemEx.
	/// </summary>
	private void OnBackupAbortClick(object a, ButtonPressedEventArgs b)
	{
		if (!CheckPermission())
		{
			return;
		}

		int a3 = viewBackupActive.FocusedRowHandle;
		if (a3 < 0)
			return;

		if (viewBackupActive.GetRow(a3) is BackupItemEx a2)
			Api.hdstatam(a2.TaskId);
	}

	/// <summary>
	/// Shows the schedule dialog with the shared schedule. On OK the dialog's Schedule is sent with
	/// hdstataq, and a false result becomes an exception shown in the error box.
	/// </summary>
	private void OnBackupScheduleClick(object a, EventArgs b)
	{
		try
		{
			if (!CheckPermission())
			{
				return;
			}

			using (FormBackupSchedule schedDlg = new FormBackupSchedule())
			{
				schedDlg.ServerName = ((hdstatn)Api).hdstatd;
				schedDlg.ServerPort = ((hdstatn)Api).hdstatc;
				schedDlg.Schedule = schedule;
				if (schedDlg.ShowDialog(this) != DialogResult.OK)
					return;
				if (!Api.hdstataq(schedDlg.Schedule))
					throw new Exception(Resources.hdstatan);
			}
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message, Resources.hdstatej, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	/// <summary>
	///  Fills schedule gridview
	/// </summary>
	private void FillSchedule(bool a = false)
	{
		// The step count is at least 20 and grows by 20 when a is true: the first fill computes 20
		// steps, one click 40, two clicks 60. numCreate stores it so plain refreshes keep the
		// longer list.
		int num = 0;
		bool flag = true;
		DateTime now = DateTime.UtcNow;
		List<BackupTask> list = new List<BackupTask>();
		List<BackupTrigger> list2 = new List<BackupTrigger>();
		int num2 = Math.Max(20, numCreate);
		if (a)
		{
			num2 += 20;
		}

		numCreate = num2;
		backups.Clear();
		// Each Calculate call moves now to the next run and fills the parallel task and trigger
		// lists. The loop stops after num2 steps or when Calculate returns false. Pairs are taken
		// by index up to the shorter list, and all share that step's start time.
		while (flag && num++ < num2)
		{
			list.Clear();
			list2.Clear();
			flag = schedule.Calculate(now, list, list2, out now);
			if (flag)
			{
				for (int i2 = 0; i2 < list2.Count && i2 < list.Count; i2++)
				{
					backups.Add(new BackupItem(now, list[i2], list2[i2].Name));
				}
			}
		}

		// The extra bottom row appears only when there are runs; OnSchedulePaint draws its text
		// and OnScheduleClick uses it to extend the list.
		viewBackupSchedule.OptionsView.NewItemRowPosition = backups.Count == 0 ? NewItemRowPosition.None : NewItemRowPosition.Bottom;
		viewBackupSchedule.RefreshData();
	}

	private void UpdateHistory()
	{
		// With no history the query covers every time. Otherwise it starts at the last entry's
		// stop ticks and runs to the infinite stop, so only newer results come back.
		TimeRangeUtc a = TimeRangeUtc.Infinite;
		BackupItemEx a3;
		// Sentinel with an empty trigger and an invalid range, so the first fetched item never
		// matches it.
		BackupItemEx a2 = new BackupItemEx(new BackupResult(Guid.Empty, string.Empty, null, TimeRangeUtc.Invalid));
		if (histfull.Count > 0)
		{
			a2 = histfull[histfull.Count - 1];
			long stopTicks = a2.ProcessRange.StopTicks;
			TimeRangeUtc infinite = TimeRangeUtc.Infinite;
			a = new TimeRangeUtc(stopTicks, infinite.StopTicks, true);
		}

		List<BackupResult> backupHistory;
		try
		{
			// A failed fetch is logged and handled as no new data, which leaves history and the
			// grid unchanged.
			backupHistory = Api.hdstatao(a);
		}
		catch (Exception ex)
		{
			qualeliaLogger.Log("BackupHistory could not be loaded: " + ex);
			backupHistory = null;
		}

		if (backupHistory != null && backupHistory.Count > 0)
		{
			foreach (BackupResult item in backupHistory)
			{
				// Skips an item whose range and trigger equal those of the entry added just before
				// it, such as the last known entry coming back again from a query that starts at
				// its stop time.
				if (item.Range != a2.ProcessRange || !string.Equals(item.TriggerName, a2.TriggerName))
				{
					a3 = new BackupItemEx(item);
					histfull.Add(a3);
					a2 = a3;
				}
			}

			// Trims in bursts: at 111 entries the first 11 are removed, leaving 100. Removal is
			// from the front, where the earliest appended entries sit.
			if (histfull.Count > 110)
			{
				histfull.RemoveRange(0, histfull.Count - 100);
			}

			viewBackupHistory.RefreshData();
			if (histfull.Count > 0)
			{
				// Focuses the entry appended last; GetRowHandle turns the list index into a handle
				// of the view, which sorts by stop time descending.
				viewBackupHistory.FocusedRowHandle = viewBackupHistory.GetRowHandle(histfull.Count - 1);
			}
		}
	}

	/// <summary>
	/// a reloads the running backups and b fetches new history; the schedule list is always
	/// rebuilt. From another thread the call is re-posted and returns at once.
	/// </summary>
	public void hdstatq(bool a, bool b)
	{
		if (this.InvokeRequired)
		{
			this.BeginInvoke(new Action<bool, bool>(hdstatq), a, b);
			return;
		}

		if (a)
		{
			// A null server list becomes an empty one, so the active grid is cleared.
			List<BackupActive> list = Api.hdstatan();
			if (list == null)
				list = new List<BackupActive>();
			history.Clear();
			list.ForEach(AddActive);
			viewBackupActive.RefreshData();
		}

		if (b)
			UpdateHistory();
		FillSchedule(false);
	}

	/// <summary>
	/// Copies tasks and triggers from the server schedule into the existing readonly schedule
	/// object, which the schedule dialog also gets. A null result leaves it empty.
	/// </summary>
	public void hdstatr()
	{
		if (this.InvokeRequired)
		{
			this.BeginInvoke(new Action(hdstatr));
			return;
		}

		BackupTaskSchedule backupSchedule = Api.hdstatap() ?? new BackupTaskSchedule();
		schedule.Clear();
		schedule.Tasks.AddRange(backupSchedule.Tasks);
		schedule.Triggers.AddRange(backupSchedule.Triggers);
		FillSchedule(false);
	}

	/// <summary>
	/// a is a TaskId. -1 means the message belongs to no active row and is shown as a popup: an
	/// Error type picks the error text and icon, any other type the information text.
	/// </summary>
	public void jx(int a, HdValidationMessage b)
	{
		if (this.InvokeRequired)
		{
			this.BeginInvoke(new Action<int, HdValidationMessage>(jx), a, b);
			return;
		}

		if (a == -1)
		{
			bool a2 = b.Type == HdValidationType.Error;
			MessageBox.Show(this, a2 ? Resources.hdstatat : Resources.hdstatav, Resources.hdstatbk, MessageBoxButtons.OK, a2 ? MessageBoxIcon.Error : MessageBoxIcon.Information);
			return;
		}

		// Unknown TaskIds are ignored. The list index is turned into a row handle because the
		// active view sorts by start time.
		int index = history.FindIndex((BackupItemEx bi) => bi.TaskId == a);
		if (index >= 0)
		{
			history[index].SetMessage(b);
			index = viewBackupActive.GetRowHandle(index);
			viewBackupActive.RefreshRow(index);
			viewBackupActive.InvalidateRow(index);
		}
	}

	/// <summary>
	/// Displays an image left of the text while the background is painted as usual
	/// </summary>
	private static void DrawImageAndText(RowCellCustomDrawEventArgs eArg, Image img, string text)
	{
		// Example: with a cell 20 high and a 16 pixel image, the image goes at top + 2, the text
		// starts at left + 24 and its width is Width - 22. An image taller than the cell is shrunk
		// to the cell height. Handled is set so the grid skips its own drawing.
		eArg.Appearance.DrawBackground(eArg.Cache, eArg.Bounds);
		// image goes in front of text
		int imgOffsetX = 2; // from left-hand side
		int imgSize = Math.Min(eArg.Bounds.Height, img.Height);
		int imgWidth = imgSize;
		int imgX = eArg.Bounds.Left + imgOffsetX;
		int imgY = eArg.Bounds.Top + (eArg.Bounds.Height - imgSize) / 2;
		Rectangle imgRect = new Rectangle(imgX, imgY, imgWidth, imgSize);
		eArg.Graphics.DrawImage(img, imgRect);
		int txtMarginLeft = 6;
		int txtX = imgX + txtMarginLeft + imgWidth; // left-hand margin
		int txtY = eArg.Bounds.Top;
		int txtWidth = eArg.Bounds.Width - txtMarginLeft - imgWidth;
		int txtHeight = eArg.Bounds.Height;
		Rectangle txtRect = new Rectangle(txtX, txtY, txtWidth, txtHeight);
		eArg.Appearance.DrawString(eArg.Cache, text, txtRect);
		eArg.Handled = true;
	}

	/// <summary>
	/// Draws only data rows whose object is a BackupItem, and for the result column only a
	/// BackupItemEx; every other cell keeps the grid's default painting.
	/// </summary>
	private void OnBackupCustomDrawCell(object a, RowCellCustomDrawEventArgs b)
	{
		if (b.RowHandle >= 0 && a is GridView gridView2 && gridView2.GetRow(b.RowHandle) is BackupItem backupItem)
		{
			Rectangle bounds = b.Bounds;
			if (b.Column == colActiveTrigger || b.Column == colHistoryTrigger || b.Column == colScheduleTrigger)
			{
				Image image = backupItem.TriggerImage;
				string triggerText = backupItem.TriggerText;
				DrawImageAndText(b, image, triggerText);
			}
			else
			{
				// Result column: draws the severity image and the message. On the hovered row
				// (iExpandedRow) it then adds an image aligned right, 1 pixel inside the cell
				// bounds shrunk by 2 pixels on the left, and centred vertically.
				if (!(b.Column == colHistoryResult) || !(backupItem is BackupItemEx backupItemEx))
					return;
				DrawImageAndText(b, backupItemEx.Result, b.DisplayText);
				Rectangle bounds2 = new Rectangle(bounds.X + 2, bounds.Y, bounds.Width - 2, bounds.Height);

				if (b.RowHandle != iExpandedRow)
					return;

				Image image2 = Resources.hdstatfz;
				b.Graphics.DrawImageUnscaled(image2, bounds2.Right - image2.Width - 1, bounds2.Top + (bounds2.Height - image2.Height) / 2);
			}
		}
	}

	/// <summary>
	/// Runs after the grid has painted and draws over the new-item row a background and a centred
	/// resource text. Nothing is drawn while that row is hidden, which is the case when there are
	/// no runs.
	/// </summary>
	private void OnSchedulePaint(object a, PaintEventArgs b)
	{
		GridView gridView = viewBackupSchedule;
		int num = GridControl.NewItemRowHandle;
		if (gridView.IsRowVisible(num) == RowVisibleState.Hidden)
			return;
		GridViewInfo gridViewInfo = gridView.GetViewInfo() as GridViewInfo;
		if (gridViewInfo == null)
			return;
		GridRowInfo gridRowInfo = gridViewInfo.GetGridRowInfo(num);
		using (StringFormat format = new StringFormat())
		using (GraphicsCache cache = new GraphicsCache(b.Graphics))
		{
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;

			gridRowInfo.Appearance.DrawBackground(cache, gridRowInfo.Bounds);
			gridRowInfo.Appearance.DrawString(cache, Resources.hdstatcp, gridRowInfo.Bounds, gridRowInfo.Appearance.GetForeBrush(cache), format);
		}
	}

	private void OnScheduleClick(object a, EventArgs b)
	{
		// Click events carry no point, so the cursor position is turned into grid coordinates
		// first.
		Point point = gridBackupSchedule.PointToClient(Cursor.Position);
		GridHitInfo hitInfo = viewBackupSchedule.CalcHitInfo(point);
		if (hitInfo.InRow && hitInfo.RowHandle == GridControl.NewItemRowHandle)
			FillSchedule(true);
	}

	/// <summary>
	/// Invalidates only the result cells of the old and new hovered rows, and only when the hovered
	/// row changes, so the marker moves without a full repaint.
	/// </summary>
	private void OnHistoryMouseMove(object a, MouseEventArgs b)
	{
		int iExpandedRowPrev = iExpandedRow;
		BandedGridHitInfo hitInfo = viewBackupHistory.CalcHitInfo(b.X, b.Y);
		if (hitInfo.InRow)
			iExpandedRow = hitInfo.RowHandle;
		else
			iExpandedRow = -1;
		if (iExpandedRowPrev != iExpandedRow)
		{
			if (iExpandedRowPrev >= 0)
				viewBackupHistory.InvalidateRowCell(iExpandedRowPrev, colHistoryResult);
			if (iExpandedRow >= 0)
				viewBackupHistory.InvalidateRowCell(iExpandedRow, colHistoryResult);
		}
	}

	/// <summary>
	/// Double-clicking a history row opens a dialog listing six formatted lines (trigger, range,
	/// stores, directory, start, stop), then the item's messages, a separator line and the summary.
	/// The callback given to hdcfd fills the dialog.
	/// </summary>
	private void OnHistoryDoubleClick(object a, EventArgs b)
	{
		Point point = gridBackupHistory.PointToClient(Cursor.Position);
		BandedGridHitInfo hitInfo = viewBackupHistory.CalcHitInfo(point);
		if (!hitInfo.InRow)
			return;
		object obj = viewBackupHistory.GetRow(hitInfo.RowHandle);
		if (obj is BackupItemEx backupItemEx)
		{
			using (hdcfdc dialogWithProgress = new hdcfdc(Resources.hdstatbj))
			{
				dialogWithProgress.hdcfl = true;
				dialogWithProgress.Icon = Standard.Ico.Info();
				dialogWithProgress.Text = Resources.hdstatbl;
				dialogWithProgress.hdcfd(dlg =>
				{
					dlg.hdcfe(new HdValidationMessage(HdValidationType.Information, string.Format(Resources.hdstatbr, backupItemEx.TriggerText)));
					dlg.hdcfe(new HdValidationMessage(HdValidationType.Information, string.Format(Resources.hdstatbp, backupItemEx.Range.ToLower())));
					dlg.hdcfe(new HdValidationMessage(HdValidationType.Information, string.Format(Resources.hdstatbq, backupItemEx.Stores)));
					dlg.hdcfe(new HdValidationMessage(HdValidationType.Information, string.Format(Resources.hdstatbm, backupItemEx.Task.UncPath.Dir)));
					dlg.hdcfe(new HdValidationMessage(HdValidationType.Information, string.Format(Resources.hdstatbn, backupItemEx.Start.ToString("F"))));
					dlg.hdcfe(new HdValidationMessage(HdValidationType.Information, string.Format(Resources.hdstatbo, backupItemEx.Stop.ToString("F"))));
					dlg.hdcff(backupItemEx.Messages);
					dlg.hdcfe(new HdValidationMessage(HdValidationType.Information, Resources.hdstatlo, false, 1));
					dlg.hdcff(backupItemEx.Summary);
				});

				dialogWithProgress.ShowDialog(this);
			}
		}

		// Reset so no row keeps the hover marker after the dialog, even when the double click hit
		// no row.
		iExpandedRow = -1;
	}

	#endregion

	#region Restore

	/// <summary>
	/// Refreshes restore task grid based on the active restore task
	/// </summary>
	public void hdstatz()
	{
		// Shows the state of the running restore, or an idle page when there is none; from another
		// thread the call is re-posted.
		if (this.InvokeRequired)
		{
			this.BeginInvoke(new Action(hdstatz));
			return;
		}

		BackupRestoreTask activeRestore = Api.hdstatav();
		if (activeRestore == null)
		{
			// Restore can start only when online; abort and the progress bar are off and the task
			// grid is emptied.
			btnRestore.Enabled = ((hdstatn)Api).hdstatd() && Api.hdstatb() == HdConnectionStatus.Online;
			btnRestoreAbort.Enabled = false;
			this.progRestore.Enabled = false;
			restores.Clear();
			viewRestoreTask.RefreshData();
			return;
		}

		btnRestore.Enabled = false;
		btnRestoreAbort.Enabled = true;
		this.progRestore.Enabled = true;
		// A negative ActiveIndex means there is a task but no active pair, so the store, path and
		// status labels are blanked.
		if (activeRestore.ActiveIndex >= 0)
		{
			HdStoreConfig hdStoreConfig = activeRestore.Destinations[activeRestore.ActiveIndex];
			this.lblRestoreStore.Text = hdStoreConfig.Name;
			this.lblRestorePath.Text = hdStoreConfig.Storage.UncPath.Dir;
			this.pbRestoreStore.Image = hdcfcp.hdcfi(hdStoreConfig.Type, false, hdStoreConfig.Enabled);
		}
		else
		{
			this.lblRestorePath.Text = string.Empty;
			this.lblRestoreStore.Text = string.Empty;
			this.lblRestoreStatus.Text = string.Empty;
		}

		restores.Clear();
		for (int i = 0; i < activeRestore.Count; i++)
		{
			// CompareTo gives each row's state. With ActiveIndex 2, rows 0 and 1 get 1 (check
			// image), row 2 gets 0 (refresh image) and row 3 gets -1 (hourglass). Backups and
			// Destinations are read in parallel up to Count.
			restores.Add(new RestoreItem(activeRestore.Backups[i], activeRestore.Destinations[i], activeRestore.ActiveIndex.CompareTo(i)));
		}

		viewRestoreTask.RefreshData();
		// The log is cleared only while no pair is active, so messages of a running restore are
		// kept.
		if (activeRestore.ActiveIndex < 0)
		{
			restMsgs.Clear();
			viewRestoreMsg.RefreshData();
		}

		if (activeRestore.ActiveIndex >= 0)
		{
			viewRestoreTask.FocusedRowHandle = viewRestoreTask.GetRowHandle(activeRestore.ActiveIndex);
		}
	}

	/// <summary>
	/// Adds new message to restore log and shows text in 'Status' label
	/// </summary>
	public void hdstataa(HdValidationMessage b)
	{
		// Adds a restore message to the status label and, if it qualifies, to the log; from
		// another thread the call is re-posted.
		if (this.InvokeRequired)
		{
			this.BeginInvoke(new Action<HdValidationMessage>(hdstataa), b);
			return;
		}

		// Messages are ignored unless progRestore is enabled, which hdstatz does only while a
		// restore is running.
		if (b == null || string.IsNullOrEmpty(b.Text) || !progRestore.Enabled)
		{
			return;
		}

		// A leading "number|" carries progress: "42.5|Copying" sets the bar to 42.5 and the status
		// to "Copying". NaN or infinity become 0, and a prefix that does not parse stays in the
		// text.
		int num = b.Text.IndexOf('|');
		if (num >= 0 && float.TryParse(b.Text.Substring(0, num), NumberStyles.Number, CultureInfo.InvariantCulture, out var pct))
		{
			if (float.IsNaN(pct) || float.IsInfinity(pct))
			{
				pct = 0f;
			}

			// Text is changed on the message object itself, so the logged entry holds the stripped
			// text.
			b.Text = b.Text.Substring(num + 1);
			this.progRestore.EditValue = pct;
		}

		this.lblRestoreStatus.Text = b.Text;
		// Only messages at the maximum indention and without Overwrite enter the log; the others
		// update only the status label.
		if (b.Indention == short.MaxValue && !b.Overwrite)
			restMsgs.Add(b);
	}

	/// <summary>
	/// starts restore
	/// </summary>
	private void OnRestoreClick(object a, EventArgs b)
	{
		// Runs a three-page wizard to pick backups and destinations, then starts the restore. The
		// wizard pages and dialog are disposed by the using blocks whatever the result.
		if (!CheckPermission())
			return;

		using (hdcfda ctrlWizard = new hdcfda())
		using (hdstatao displayStop = new hdstatao(Api, hdstatt.an.hdstata))
		using (hdstataf displayRestore = new hdstataf(Api))
		using (hdstatt backupPage = new hdstatt(Api, hdstatt.an.hdstata))
		{
			BackupRestoreTask task = new BackupRestoreTask();
			List<BackupTask> taskList = new List<BackupTask>();

			// The backup page is offered the task of every completed backup in history.
			histfull.ForEach(bi => taskList.Add(bi.Task));

			backupPage.hdstatbc = taskList;
			// The page's hdstata event passes its bool on to the wizard's hdcfh.
			backupPage.hdstata += enabled => ctrlWizard.hdcfh(enabled);
			backupPage.hdstatb();

			// When the backup page raises hdcfa, the selected backups, destinations and
			// create-destinations option are copied into task and handed to the two following
			// pages, under a wait cursor.
			backupPage.hdcfa += delegate
			{
				Cursor cursor = Cursor;
				Cursor = Cursors.WaitCursor;

				// build task from backups in list
				task.Backups = backupPage.hdstatbe;
				task.Destinations = backupPage.hdstatbf;
				task.Options.CreateDestinations = backupPage.hdstatbd;

				displayRestore.hdstatb(task);
				displayStop.hdstatc(task.Backups, task.Destinations, true);

				Cursor = cursor;
			};

			ctrlWizard.hdcfac += OnWizardHelpContextChanged;
			ctrlWizard.Text = Resources.hdstatje;
			ctrlWizard.Icon = All.Ico.DatabaseRefresh();
			ctrlWizard.hdcfz = new List<hdcfdd>() { backupPage, displayStop, displayRestore };
			if (ctrlWizard.ShowDialog() != DialogResult.OK)
				return;

			restMsgs.Clear();
			viewRestoreMsg.RefreshData();
			// The log is cleared first so the new run starts empty; if the Api refuses the task,
			// its error text is shown.
			if (!Api.hdstatau(task, out var err))
			{
				MessageBox.Show(this, err, Resources.hdstatam, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}

	/// <summary>
	/// Aborts currently active restore task
	/// </summary>
	private void OnRestoreAbortClick(object a, EventArgs b)
	{
		// Requires permission and a Yes answer before hdstataw is called.
		if (!CheckPermission())
		{
			return;
		}

		if (MessageBox.Show(this, Resources.hdstatf, Resources.hdstate, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
			Api.hdstataw();
	}

	/// <summary>
	/// Displays store image
	/// </summary>
	private void OnRestoreTaskCustomDrawCell(object a, RowCellCustomDrawEventArgs b)
	{
		// Negative handles and rows without a data source index are left to the grid's own
		// drawing.
		if (b.RowHandle < 0)
			return;
		int dataSourceRowIndex = viewRestoreTask.GetDataSourceRowIndex(b.RowHandle);
		if (dataSourceRowIndex < 0)
			return;

		if (!(b.Column == colRestoreBackup) && !(b.Column == colRestoreDestination))
			return;

		// NoWrap with character trimming keeps long paths on one line.
		StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
		format.LineAlignment = StringAlignment.Center;
		format.Trimming = StringTrimming.Character;
		format.Alignment = StringAlignment.Near;

		b.Handled = true;
		b.Appearance.DrawBackground(b.Cache, b.Bounds);
		Rectangle rect = b.Bounds;
		// The icon depends on store type, on whether this is the backup column, and on the
		// destination's Enabled flag. With a 16 pixel icon, the icon sits at left + 2 and the text
		// starts at left + 20 with its width reduced by 20.
		Image image = hdcfcp.hdcfi(restores[dataSourceRowIndex].StoreType, b.Column == colRestoreBackup, restores[dataSourceRowIndex].DestinationEnabled);
		rect.X += 2;
		rect.Width -= 2;
		b.Graphics.DrawImageUnscaled(image, rect.X, rect.Y + (rect.Height - image.Height) / 2);
		rect.X += image.Width + 2;
		rect.Width -= image.Width + 2;
		b.Appearance.DrawString(b.Cache, b.DisplayText, rect, format);
	}

	/// <summary>
	/// Displays status image
	/// </summary>
	private void OnRestoreMsgCustomDrawCell(object a, RowCellCustomDrawEventArgs b)
	{
		// Message column only: draws the icon for the message Type, then the text.
		if (b.RowHandle < 0 || !(b.Column == colRestoreMessage))
			return;
		if (!(a is GridView gridView2))
			return;
		if (!(gridView2.GetRow(b.RowHandle) is HdValidationMessage hdValidationMessage))
			return;
		DrawImageAndText(b, imgResult[(int)hdValidationMessage.Type], b.DisplayText);
	}

	#endregion

	#region Attach

	/// <summary>
	/// Fills attach grid
	/// </summary>
	public void hdstataf()
	{
		// Refreshes the attach grid from the server; from another thread the call is re-posted.
		if (this.InvokeRequired)
		{
			this.BeginInvoke(new Action(hdstataf));
			return;
		}

		List<BackupAttachment> attachmentList = Api.hdstataz();
		// A null list empties the grid and turns both buttons off; an empty list still allows
		// adding.
		if (attachmentList == null)
		{
			attachments.Clear();
			viewAttach.RefreshData();
			btnAttachAdd.Enabled = false;
			btnAttachRemoveAll.Enabled = false;
			return;
		}

		attachments.Clear();
		foreach (BackupAttachment item in attachmentList)
		{
			// check whether attachment destination is a mounted backup
			attachments.Add(new AttachItem(item, mounts.Exists(bi => bi.Name == item.Destination)));
		}

		viewAttach.RefreshData();
		btnAttachAdd.Enabled = true;
		// Remove-all is enabled only while something is attached.
		btnAttachRemoveAll.Enabled = attachments.Count > 0;
	}

	/// <summary>
	/// Shows a message of a running attach operation in the progress dialog
	/// </summary>
	public void hdstatag(HdValidationMessage b)
	{
		// Passes a running attach's messages to the progress dialog. A Success message with the
		// text "$OPERATION_FINISHED" clears itemEdit instead of being shown, which lets
		// WaitForOperation return. Messages that arrive with no dialog open are dropped.
		if (this.InvokeRequired)
		{
			this.BeginInvoke(new Action<HdValidationMessage>(hdstatag), b);
			return;
		}

		if (b != null && !string.IsNullOrEmpty(b.Text) && itemEdit != null)
		{
			if (b.Type == HdValidationType.Success && b.Text == "$OPERATION_FINISHED")
			{
				itemEdit = null;
				return;
			}

			itemEdit.hdcfe(b);
		}
	}

	/// <summary>
	/// parse progress dialog tag to start attach
	/// </summary>
	private void StartAttach(hdcfdc a)
	{
		// Runs as the progress dialog's work callback. The tuple packed by OnAttachAddClick
		// carries backups, destinations and the overwrite flag; a missing or different tag does
		// nothing. If the Api refuses, the error goes into the dialog and there is no wait.
		Tuple<List<BackupInfo>, List<HdStoreConfig>, bool> tuple = a.Tag as Tuple<List<BackupInfo>, List<HdStoreConfig>, bool>;
		if (tuple == null)
			return;
		List<BackupInfo> item = tuple.Item1;
		List<HdStoreConfig> item2 = tuple.Item2;
		bool item3 = tuple.Item3;
		if (!Api.hdstatax(item, item2, item3, out var err))
		{
			a.hdcfe(new HdValidationMessage(HdValidationType.Error, err));
			return;
		}

		WaitForOperation();
	}

	/// <summary>
	/// parse progress dialog tag to remove attachment
	/// </summary>
	private void RemoveAttachment(hdcfdc a)
	{
		// Tag holds one BackupAttachment, or null when started from remove-all, and that value
		// goes to hdstatay unchanged.
		BackupAttachment attachment = a.Tag as BackupAttachment;
		if (!Api.hdstatay(attachment, out var err))
		{
			a.hdcfe(new HdValidationMessage(HdValidationType.Error, err));
			return;
		}

		WaitForOperation();
	}

	/// <summary>
	/// Polls every 250 ms until the finish message clears itemEdit. After 61 polls, about 15.25
	/// seconds, it writes a "..." line into the dialog and clears itemEdit itself. The finish
	/// message arrives through BeginInvoke onto the UI thread, so this loop can see it only when it
	/// runs on another thread.
	/// </summary>
	private void WaitForOperation()
	{
		int num = 0;
		while (itemEdit != null)
		{
			Thread.Sleep(250);
			if (num++ != 60)
				continue;
			itemEdit.hdcfe(new HdValidationMessage(HdValidationType.Information, "...", false, -1));
			itemEdit = null;

			break;
		}
	}

	/// <summary>
	/// Counts existing attachments per destination name, then adds one for each selected
	/// destination; the first name whose count goes over MaxBackupMounts returns the warning. With
	/// a limit of 3, destination A holding 3 attachments and selected again reaches 4 and warns. An
	/// empty string means no warning.
	/// </summary>
	private string CheckAttachLimits(List<HdStoreConfig> destinations)
	{
		// count attachments per destination
		Dictionary<string, int> attachPerDest = new Dictionary<string, int>();

		foreach (AttachItem attachmentMount in attachments)
		{
			if (!attachPerDest.TryGetValue(attachmentMount.Destination, out int num))
				num = 0;
			attachPerDest[attachmentMount.Destination] = ++num;
		}

		foreach (HdStoreConfig key in destinations)
		{
			if (!attachPerDest.TryGetValue(key.Name, out int num))
				num = 0;
			attachPerDest[key.Name] = ++num;
			if (num > hdstatcf.hdstatag.hdstatan.MaxBackupMounts)
			{
				return string.Format(Resources.hdstatx, hdstatcf.hdstatag.hdstatan.MaxBackupMounts);
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// Starts a set with the mounted names. Each selected destination already in the set is
	/// collected as a duplicate, and once the set grows past MaxBackupMounts one warning is added
	/// and the scan stops. With a limit of 2 and A mounted, selecting B and C makes the set size 3
	/// at C. Duplicates then go through CheckAttachLimits, whose empty result the caller filters
	/// out.
	/// </summary>
	private List<string> CheckMountLimits(List<HdStoreConfig> destinations)
	{
		List<string> list = new List<string>();

		HashSet<string> hashSet = new HashSet<string>();

		// duplicates = destinations already mounted
		List<HdStoreConfig> list2 = new List<HdStoreConfig>();

		foreach (MountItem mount in mounts)
		{
			hashSet.Add(mount.Name);
		}

		foreach (HdStoreConfig item in destinations)
		{
			if (!hashSet.Add(item.Name))
			{
				list2.Add(item);
			}

			if (hashSet.Count > hdstatcf.hdstatag.hdstatan.MaxBackupMounts)
			{
				list.Add(string.Format(Resources.hdstathh, hdstatcf.hdstatag.hdstatan.MaxBackupMounts));
				break;
			}
		}

		if (list2.Count > 0)
		{
			list.Add(CheckAttachLimits(list2));
		}

		return list;
	}

	/// <summary>
	/// Returns the attach warning for more than maxDestinations destinations, otherwise an empty
	/// string; CheckMountCount below does the same with its own text.
	/// </summary>
	private static string CheckAttachCount(List<HdStoreConfig> destinations)
	{
		if (destinations.Count > maxDestinations)
		{
			return string.Format(Resources.hdstatab, maxDestinations);
		}

		return string.Empty;
	}

	private static string CheckMountCount(List<HdStoreConfig> destinations)
	{
		if (destinations.Count > maxDestinations)
		{
			return string.Format(Resources.hdstathj, maxDestinations);
		}

		return string.Empty;
	}

	/// <summary>
	/// Groups backups by store name and ignores repeats of a path. Each store keeps at most
	/// MaxBackupMounts entries, sorted by stop ticks ascending with the earliest removed; with a
	/// limit of 2, stops 10, 20 and 30 keep 20 and 30. The result is the summed size of the file
	/// named by prefix in each backup directory, and a missing file adds nothing.
	/// </summary>
	private static ulong GetBackupSize(IEnumerable<BackupInfo> backups)
	{
		Dictionary<string, List<BackupInfo>> dictionary = new Dictionary<string, List<BackupInfo>>();
		foreach (BackupInfo bi in backups)
		{
			if (!dictionary.TryGetValue(bi.StoreName, out var value))
			{
				dictionary[bi.StoreName] = value = new List<BackupInfo>();
			}

			if (!value.Any(a => a.Path.Equals(bi.Path)))
			{
				value.Add(bi);
			}
		}

		foreach (string key in dictionary.Keys)
		{
			if (dictionary[key].Count > hdstatcf.hdstatag.hdstatan.MaxBackupMounts)
			{
				dictionary[key].Sort((BackupInfo a, BackupInfo b) => a.Range.StopTicks.CompareTo(b.Range.StopTicks));
				dictionary[key].RemoveRange(0, dictionary[key].Count - hdstatcf.hdstatag.hdstatan.MaxBackupMounts);
			}
		}

		const string prefix = "00000000";
		ulong totalSize = 0;
		foreach (var key in dictionary)
		{
			foreach (var bi in key.Value)
			{
				var fileInfo = new System.IO.FileInfo(System.IO.Path.Combine(bi.Path.Dir, prefix));

				if (fileInfo.Exists)
				{
					totalSize += (ulong)fileInfo.Length;
				}
			}
		}

		return totalSize;
	}

	/// <summary>
	/// num is the size of the backups attached now and num2 that size with the new selection added.
	/// It warns when num2 is over 50% of physical memory, and when free memory minus the increase
	/// would fall below 2 GiB (2,147,483,648 bytes). The available &lt; needed test comes first so
	/// the unsigned subtraction cannot wrap around.
	/// </summary>
	private static List<string> CheckMemory(List<BackupInfo> mountpoints)
	{
		List<string> list = new List<string>();

		IEnumerable<BackupInfo> enumerable = Api.hdstataz().Select(a => a.Backup);
		ulong num = GetBackupSize(enumerable);
		ulong num2 = GetBackupSize(enumerable.Concat(mountpoints));
		double num3 = 50.0;
		if (num2 > new Microsoft.VisualBasic.Devices.ComputerInfo().TotalPhysicalMemory * (num3 / 100.0))
		{
			list.Add(string.Format(Resources.hdstatz, num3));
		}

		ulong num4 = 2uL;
		ulong needed = num2 - num;
		ulong available = new Microsoft.VisualBasic.Devices.ComputerInfo().AvailablePhysicalMemory;
		if (available < needed || available - needed < num4 * 1024 * 1024 * 1024)
		{
			list.Add(string.Format(Resources.hdstataa, num4));
		}

		return list;
	}

	/// <summary>
	/// starts attach
	/// </summary>
	private void OnAttachAddClick(object a, EventArgs b)
	{
		// Runs the attach wizard, checks the choice against count, per-destination and memory
		// limits, and then attaches inside a progress dialog.
		using (hdcfda ctrlWizard = new hdcfda())
		using (hdstatao displayStop = new hdstatao(Api, hdstatt.an.hdstatb))
		using (hdstatt backupPage = new hdstatt(Api, hdstatt.an.hdstatb))
		{
			// Locals captured by the hdcfa handler, so the wizard's choices are still there after
			// it closes.
			bool overwrite = false;
			List<BackupInfo> backupsSelected = new List<BackupInfo>();
			List<HdStoreConfig> destinations = new List<HdStoreConfig>();
			List<BackupTask> taskList = new List<BackupTask>();
			histfull.ForEach(bi => taskList.Add(bi.Task));
			backupPage.hdstatbc = taskList;
			backupPage.hdstata += enabled => ctrlWizard.hdcfh(enabled);
			backupPage.hdstatb();
			backupPage.hdcfa += delegate
			{
				Cursor cursor = Cursor;
				Cursor = Cursors.WaitCursor;
				try
				{
					backupsSelected = backupPage.hdstatbe;
					destinations = backupPage.hdstatbf;
					overwrite = backupPage.hdstatbd;
					List<string> warnings = new List<string>();
					warnings.Add(CheckAttachCount(destinations));
					warnings.Add(CheckAttachLimits(destinations));
					warnings.AddRange(CheckMemory(backupsSelected));
					// Empty strings mean no warning and are dropped; the rest are joined with
					// blank lines into one OK/Cancel prompt.
					warnings = warnings.Where(w => !string.IsNullOrEmpty(w)).ToList();
					if (warnings.Count > 0)
					{
						string text = string.Join("\n\n", warnings);
						if (MessageBox.Show(ctrlWizard, text, Resources.hdstatng, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
						{
							// Cancel sets hdcfaa on the wizard and skips preparing displayStop.
							ctrlWizard.hdcfaa = true;
							return;
						}
					}

					displayStop.hdstatc(backupsSelected, destinations, true);
				}
				finally
				{
					Cursor = cursor;
				}
			};
			ctrlWizard.hdcfac += OnWizardHelpContextChanged;
			ctrlWizard.Text = Resources.hdstataf;
			ctrlWizard.Icon = All.Ico.DatabaseAttachment();
			ctrlWizard.hdcfz = new List<hdcfdd> { backupPage, displayStop };
			// On OK the choices reach StartAttach through the dialog's Tag, and itemEdit points at
			// that dialog while it is shown so hdstatag can write into it.
			if (ctrlWizard.ShowDialog() == DialogResult.OK)
			{
				using (hdcfdc hdcfdc2 = new hdcfdc(Resources.hdstatv))
				{
					this.itemEdit = hdcfdc2;
					hdcfdc2.Tag = new Tuple<List<BackupInfo>, List<HdStoreConfig>, bool>(backupsSelected, destinations, overwrite);
					hdcfdc2.hdcfd(StartAttach);
					hdcfdc2.ShowDialog(this);
					this.itemEdit = null;
				}
			}
		}
	}

	/// <summary>
	/// Passes a wizard's help id to hdstatcw.hdstatc along with the wizard control; other senders
	/// and null arguments are ignored.
	/// </summary>
	private void OnWizardHelpContextChanged(object a, hdcfcl b)
	{
		Control control = a as Control;
		if (control == null || b == null)
			return;
		hdstatcw.hdstatc(control, b.hdcfb);
	}

	/// <summary>
	/// Needs a Yes answer; RemoveAttachment then runs with a null tag.
	/// </summary>
	private void OnAttachRemoveAllClick(object a, EventArgs b)
	{
		if (MessageBox.Show(Resources.hdstatad, Resources.hdstatac, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
			return;

		using (hdcfdc a2 = new hdcfdc(Resources.hdstatac))
		{
			itemEdit = a2;
			a2.Tag = null;
			a2.hdcfd(RemoveAttachment);
			a2.ShowDialog(this);
			itemEdit = null;
		}
	}

	private void OnAttachRemoveClick(object a, ButtonPressedEventArgs b)
	{
		// The focused handle is turned into a list index because the attach view is grouped and
		// sorted, so handles do not match list positions.
		int i2 = viewAttach.FocusedRowHandle;
		if (i2 < 0)
			return;
		i2 = viewAttach.GetDataSourceRowIndex(i2);
		if (i2 < 0)
			return;

		using (hdcfdc a2 = new hdcfdc(Resources.hdstatae))
		{
			this.itemEdit = a2;
			a2.Tag = attachments[i2].Attachment;
			a2.hdcfd(RemoveAttachment);
			a2.ShowDialog(this);
			this.itemEdit = null;
		}
	}

	/// <summary>
	/// Draws group rows by hand: background, the expand button in its normal state, the store icon
	/// of the group's first child row, then the group text placed after them. The early returns
	/// leave Handled false, so the grid then draws the row itself.
	/// </summary>
	private void OnAttachCustomDrawGroupRow(object a, RowObjectCustomDrawEventArgs b)
	{
		b.Appearance.DrawBackground(b.Cache, b.Bounds);
		if (!(b.Info is GridGroupRowInfo gridGroupRowInfo))
			return;
		bool rowExpanded = viewAttach.GetRowExpanded(b.RowHandle);
		OpenCloseButtonInfoArgs buttonInfo = new OpenCloseButtonInfoArgs(b.Info.Cache, gridGroupRowInfo.ButtonBounds, rowExpanded, b.Appearance, ObjectState.Normal);
		if (!(b.Painter is GridGroupRowPainter gridGroupRowPainter))
			return;
		gridGroupRowPainter.ElementsPainter.OpenCloseButton.DrawObject(buttonInfo);

		Rectangle bounds = b.Bounds;
		// The text area starts 4 pixels right of the expand button, and the icon takes another 20
		// pixels when a child row is found.
		Size location = new Size(gridGroupRowInfo.ButtonBounds.Right + 4, 0);
		bounds.Location = bounds.Location + location;
		bounds.Size = bounds.Size - location;
		int childRowHandle = viewAttach.GetChildRowHandle(b.RowHandle, 0);
		if (childRowHandle >= 0)
		{
			childRowHandle = viewAttach.GetDataSourceRowIndex(childRowHandle);
			if (childRowHandle >= 0)
			{
				Image img = hdcfcp.hdcfi(attachments[childRowHandle].StoreType, attachments[childRowHandle].DestinationIsBackup, attachments[childRowHandle].DestinationEnabled);
				Rectangle rect = bounds;
				rect.Offset(0, (bounds.Height - img.Height) / 2);
				b.Graphics.DrawImageUnscaled(img, rect);

				location = new Size(20, 0);
				bounds.Location = bounds.Location + location;
				bounds.Size = bounds.Size - location;
			}
		}

		b.Appearance.DrawString(b.Cache, gridGroupRowInfo.GroupText, bounds);
		b.Handled = true;
	}

	/// <summary>
	/// Path column only: the store icon 2 pixels in, and the text moved 22 pixels right.
	/// </summary>
	private void OnAttachCustomDrawCell(object a, RowCellCustomDrawEventArgs b)
	{
		if (!(b.Column == colAttachPath))
			return;

		b.Appearance.DrawBackground(b.Cache, b.Bounds);
		Rectangle bounds = b.Bounds;
		int dataSourceRowIndex = viewAttach.GetDataSourceRowIndex(b.RowHandle);
		if (dataSourceRowIndex >= 0)
		{
			Image img = hdcfcp.hdcfh(attachments[dataSourceRowIndex].StoreType, true);
			Rectangle rect = bounds;
			rect.Offset(2, (bounds.Height - img.Height) / 2);
			b.Graphics.DrawImageUnscaled(img, rect);
			Size location = new Size(22, 0);
			bounds.Location = bounds.Location + location;
			bounds.Size = bounds.Size - location;
		}

		b.Appearance.DrawString(b.Cache, b.DisplayText, bounds);
		b.Handled = true;
	}

	#endregion

	#region Details

	/// <summary>
	/// Raised by ShowDetails with the backup of the chosen attach or mount row.
	/// </summary>
	internal event EventHandler<hdstatbp> hdstata;

	private void OnDetailsClick(object a, EventArgs b)
	{
		GridView gridView = a as GridView;
		if (gridView == null)
			return;
		ShowDetails(gridView, false);
	}

	private void OnDetailsDoubleClick(object a, EventArgs b)
	{
		GridView gridView = a as GridView;
		if (gridView == null)
			return;
		ShowDetails(gridView, true);
	}

	/// <summary>
	/// A single click acts only on the last column, which holds the details icon; a double click
	/// acts on any cell. The data source is enumerated again to find the row's AttachMountItem, and
	/// any other row type is ignored.
	/// </summary>
	private void ShowDetails(GridView a, bool b)
	{
		GridHitInfo hitInfo = a.CalcHitInfo(a.GridControl.PointToClient(Cursor.Position));
		if (!hitInfo.InRowCell)
			return;
		if (hitInfo.Column == a.Columns.Last() || b)
		{
			// get clicked row
			int num = hitInfo.RowHandle;
			if (num < 0)
				return;
			int dataSourceRowIndex = a.GetDataSourceRowIndex(num);
			List<object> list = (a.DataSource as IEnumerable<object>).ToList();
			if (dataSourceRowIndex < 0 || dataSourceRowIndex >= list.Count)
				return;
			AttachMountItem item = list[dataSourceRowIndex] as AttachMountItem;
			if (item == null)
				return;
			hdstata?.Invoke(this, new hdstatbp(item.Backup));
		}
	}

	#endregion

	#region Mount

	/// <summary>
	/// Mount counterpart of hdstataf: a null list empties the grid and turns both buttons off;
	/// otherwise each BackupInfo becomes a MountItem.
	/// </summary>
	public void hdstataz()
	{
		if (this.InvokeRequired)
		{
			this.BeginInvoke(new Action(hdstataz));
			return;
		}

		List<BackupInfo> mountList = Api.hdstatbc();
		if (mountList == null)
		{
			mounts.Clear();
			viewMount.RefreshData();
			btnMountAdd.Enabled = false;
			btnMountRemoveAll.Enabled = false;
			return;
		}

		mounts.Clear();
		foreach (BackupInfo item in mountList)
		{
			mounts.Add(new MountItem(item));
		}

		viewMount.RefreshData();
		btnMountAdd.Enabled = true;
		btnMountRemoveAll.Enabled = mounts.Count > 0;
	}

	/// <summary>
	/// Mount progress messages follow the same rules as hdstatag, including the
	/// "$OPERATION_FINISHED" message that clears itemEdit.
	/// </summary>
	public void hdstatba(HdValidationMessage b)
	{
		if (this.InvokeRequired)
		{
			this.BeginInvoke(new Action<HdValidationMessage>(hdstatag), b);
			return;
		}

		if (b != null && !string.IsNullOrEmpty(b.Text) && itemEdit != null)
		{
			if (b.Type == HdValidationType.Success && b.Text == "$OPERATION_FINISHED")
			{
				itemEdit = null;
				return;
			}

			itemEdit.hdcfe(b);
		}
	}

	/// <summary>
	/// Tag holds the backups chosen in OnMountAddClick; if the Api refuses, the error goes into the
	/// dialog and there is no wait.
	/// </summary>
	private void StartMount(hdcfdc a)
	{
		List<BackupInfo> list = a.Tag as List<BackupInfo>;
		if (!Api.hdstatba(list, out var err))
		{
			a.hdcfe(new HdValidationMessage(HdValidationType.Error, err));
			return;
		}

		WaitForOperation();
	}

	/// <summary>
	/// Tag holds one BackupInfo, or null when started from remove-all.
	/// </summary>
	private void RemoveMount(hdcfdc a)
	{
		BackupInfo bi = a.Tag as BackupInfo;
		if (!Api.hdstatbb(bi, out var err))
		{
			a.hdcfe(new HdValidationMessage(HdValidationType.Error, err));
			return;
		}

		WaitForOperation();
	}

	/// <summary>
	/// Same wizard flow as attach, without the overwrite option and the memory check: warnings come
	/// from CheckMountCount and CheckMountLimits, and displayStop gets false as its third argument.
	/// </summary>
	private void OnMountAddClick(object a, EventArgs b)
	{
		using (hdcfda ctrlWizard = new hdcfda())
		using (hdstatao displayStop = new hdstatao(Api, hdstatt.an.hdstatc))
		using (hdstatt backupPage = new hdstatt(Api, hdstatt.an.hdstatc))
		{
			List<BackupInfo> backupsSelected = new List<BackupInfo>();
			List<HdStoreConfig> destinations = new List<HdStoreConfig>();
			List<BackupTask> taskList = new List<BackupTask>();
			histfull.ForEach(bi => taskList.Add(bi.Task));
			backupPage.hdstatbc = taskList;
			backupPage.hdstata += enabled => ctrlWizard.hdcfh(enabled);
			backupPage.hdstatb();
			backupPage.hdcfa += delegate
			{
				Cursor cursor = Cursor;
				Cursor = Cursors.WaitCursor;
				try
				{
					backupsSelected = backupPage.hdstatbe;
					destinations = backupPage.hdstatbf;
					List<string> warnings = new List<string>();
					warnings.Add(CheckMountCount(destinations));
					warnings.AddRange(CheckMountLimits(destinations));
					warnings = warnings.Where(w => !string.IsNullOrEmpty(w)).ToList();
					if (warnings.Count > 0)
					{
						string text = string.Join("\n\n", warnings);
						if (MessageBox.Show(ctrlWizard, text, Resources.hdstatng, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
						{
							ctrlWizard.hdcfaa = true;
							return;
						}
					}

					displayStop.hdstatc(backupsSelected, destinations, false);
				}
				finally
				{
					Cursor = cursor;
				}
			};
			ctrlWizard.hdcfac += OnWizardHelpContextChanged;
			ctrlWizard.Icon = All.Ico.DatabaseAdd();
			ctrlWizard.Text = Resources.hdstathn;
			ctrlWizard.hdcfz = new List<hdcfdd> { backupPage, displayStop };
			if (ctrlWizard.ShowDialog() != DialogResult.OK)
				return;

			using (hdcfdc progress = new hdcfdc(Resources.hdstathf))
			{
				this.itemEdit = progress;
				// Only the backups travel in Tag; the chosen destinations are used only for the
				// warnings.
				progress.Tag = backupsSelected;
				progress.hdcfd(StartMount);
				progress.ShowDialog(this);
				this.itemEdit = null;
			}
		}
	}

	/// <summary>
	/// Needs a Yes answer; RemoveMount then runs with a null tag.
	/// </summary>
	private void OnMountRemoveAllClick(object a, EventArgs b)
	{
		if (MessageBox.Show(Resources.hdstathl, Resources.hdstathk, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
			return;

		using (hdcfdc a2 = new hdcfdc(Resources.hdstathk))
		{
			this.itemEdit = a2;
			a2.Tag = null;
			a2.hdcfd(RemoveMount);
			a2.ShowDialog(this);
			this.itemEdit = null;
		}
	}

	/// <summary>
	/// Handle-to-index conversion as in the attach grid, then the row's backup goes to RemoveMount.
	/// </summary>
	private void OnMountRemoveClick(object a, ButtonPressedEventArgs b)
	{
		int i2 = viewMount.FocusedRowHandle;
		if (i2 < 0)
			return;
		i2 = viewMount.GetDataSourceRowIndex(i2);
		if (i2 < 0)
			return;

		using (hdcfdc a2 = new hdcfdc(Resources.hdstathm))
		{
			this.itemEdit = a2;
			a2.Tag = mounts[i2].Backup;
			a2.hdcfd(RemoveMount);
			a2.ShowDialog(this);
			this.itemEdit = null;
		}
	}

	/// <summary>
	/// Name column only: store icon and text offsets as in OnAttachCustomDrawCell.
	/// </summary>
	private void OnMountCustomDrawCell(object a, RowCellCustomDrawEventArgs b)
	{
		if (!(b.Column == colMountName))
			return;

		b.Appearance.DrawBackground(b.Cache, b.Bounds);
		Rectangle bounds = b.Bounds;
		int dataSourceRowIndex = viewMount.GetDataSourceRowIndex(b.RowHandle);
		if (dataSourceRowIndex >= 0)
		{
			Image img = hdcfcp.hdcfh(mounts[dataSourceRowIndex].Backup.StoreType, true);
			Rectangle rect = bounds;
			rect.Offset(2, (bounds.Height - img.Height) / 2);
			b.Graphics.DrawImageUnscaled(img, rect);
			Size location = new Size(22, 0);
			bounds.Location = bounds.Location + location;
			bounds.Size = bounds.Size - location;
		}

		b.Appearance.DrawString(b.Cache, b.DisplayText, bounds);
		b.Handled = true;
	}

	#endregion

	/// <summary>
	/// Disposes the designer container that owns the timer and tooltip; the static images are not
	/// disposed here.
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
	/// Wraps one server entry as a grid row; hdstatq calls it through List.ForEach.
	/// </summary>
	private void AddActive(BackupActive a)
	{
		history.Add(new BackupItemEx(a));
	}

	#region Designer

	private IContainer components;
	private TabControl tabControl;
	private TabPage pageCreate;
	private TabPage pageRestore;
	private GroupBox gbHistory;
	private GroupBox gbActive;
	private GroupBox gbScheduled;
	private GridControl gridBackupSchedule;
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
	private GridView viewRestoreTask;
	private GridColumn colRestoreBackup;
	private GridColumn colRestoreRange;
	private GridColumn colRestoreDestination;
	private GridColumn colRestoreState;
	private RepositoryItemPictureEdit edRestorePic;
	private TabPage pageAttach;
	private GroupBox gbAttach;
	private GridControl gridAttach;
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
	private TabPage pageMount;
	private GroupBox gbMount;
	private GridControl gridMount;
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
	private GridColumn colMountDetails;
	private RepositoryItemPictureEdit repositoryItemPictureEdit1;
	private GridColumn colAttachDetails;
	private RepositoryItemPictureEdit repositoryItemPictureEdit2;

	/// <summary>
	/// Builds the four tab pages and their grids, links column FieldNames to the grid item
	/// properties below (for example Start, Stores, Message, IconDetails) and attaches the event
	/// handlers of this class. Sizes and texts come from the resource file through ApplyResources.
	/// </summary>
	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		ComponentResourceManager resources = new ComponentResourceManager(typeof(hdstats));
		EditorButtonImageOptions editorButtonImageOptions1 = new EditorButtonImageOptions();
		SerializableAppearanceObject serializableAppearanceObject1 = new SerializableAppearanceObject();
		SerializableAppearanceObject serializableAppearanceObject2 = new SerializableAppearanceObject();
		SerializableAppearanceObject serializableAppearanceObject3 = new SerializableAppearanceObject();
		SerializableAppearanceObject serializableAppearanceObject4 = new SerializableAppearanceObject();
		EditorButtonImageOptions editorButtonImageOptions2 = new EditorButtonImageOptions();
		SerializableAppearanceObject serializableAppearanceObject5 = new SerializableAppearanceObject();
		SerializableAppearanceObject serializableAppearanceObject6 = new SerializableAppearanceObject();
		SerializableAppearanceObject serializableAppearanceObject7 = new SerializableAppearanceObject();
		SerializableAppearanceObject serializableAppearanceObject8 = new SerializableAppearanceObject();
		EditorButtonImageOptions editorButtonImageOptions3 = new EditorButtonImageOptions();
		SerializableAppearanceObject serializableAppearanceObject9 = new SerializableAppearanceObject();
		SerializableAppearanceObject serializableAppearanceObject10 = new SerializableAppearanceObject();
		SerializableAppearanceObject serializableAppearanceObject11 = new SerializableAppearanceObject();
		SerializableAppearanceObject serializableAppearanceObject12 = new SerializableAppearanceObject();
		tabControl = new TabControl();
		pageCreate = new TabPage();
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
		pageMount = new TabPage();
		gbMount = new GroupBox();
		gridMount = new GridControl();
		viewMount = new GridView();
		colMountName = new GridColumn();
		colMountPath = new GridColumn();
		colMountRange = new GridColumn();
		edMountRange = new RepositoryItemTextEdit();
		colMountRemove = new GridColumn();
		edMountRemoveBtn = new RepositoryItemButtonEdit();
		colMountDetails = new GridColumn();
		repositoryItemPictureEdit1 = new RepositoryItemPictureEdit();
		toolStripMount = new ToolStrip();
		toolStripSeparator10 = new ToolStripSeparator();
		btnMountAdd = new ToolStripButton();
		toolStripSeparator11 = new ToolStripSeparator();
		btnMountRemoveAll = new ToolStripButton();
		toolStripSeparator12 = new ToolStripSeparator();
		pageAttach = new TabPage();
		gbAttach = new GroupBox();
		gridAttach = new GridControl();
		viewAttach = new GridView();
		colAttachDestination = new GridColumn();
		colAttachPath = new GridColumn();
		colAttachRange = new GridColumn();
		edAttachRange = new RepositoryItemTextEdit();
		colAttachRemove = new GridColumn();
		edAttachRemoveBtn = new RepositoryItemButtonEdit();
		colAttachDetails = new GridColumn();
		repositoryItemPictureEdit2 = new RepositoryItemPictureEdit();
		toolStripAttach = new ToolStrip();
		toolStripSeparator7 = new ToolStripSeparator();
		btnAttachAdd = new ToolStripButton();
		toolStripSeparator8 = new ToolStripSeparator();
		btnAttachRemoveAll = new ToolStripButton();
		toolStripSeparator9 = new ToolStripSeparator();
		pageRestore = new TabPage();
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
		((ISupportInitialize)repositoryItemPictureEdit1).BeginInit();
		toolStripMount.SuspendLayout();
		pageAttach.SuspendLayout();
		gbAttach.SuspendLayout();
		((ISupportInitialize)gridAttach).BeginInit();
		((ISupportInitialize)viewAttach).BeginInit();
		((ISupportInitialize)edAttachRange).BeginInit();
		((ISupportInitialize)edAttachRemoveBtn).BeginInit();
		((ISupportInitialize)repositoryItemPictureEdit2).BeginInit();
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
		tabControl.Appearance = Crownwood.DotNetMagic.Controls.VisualAppearance.MultiDocument;
		resources.ApplyResources(tabControl, "tabControl");
		tabControl.Name = "tabControl";
		tabControl.SelectedIndex = 0;
		tabControl.ShowArrows = false;
		tabControl.ShowClose = false;
		tabControl.Style = Crownwood.DotNetMagic.Common.VisualStyle.Office2007Silver;
		tabControl.TabPages.AddRange(new TabPage[] { pageCreate, pageMount, pageAttach, pageRestore });
		tabControl.TextTips = true;
		tabControl.SelectionChanged += new Crownwood.DotNetMagic.Controls.SelectTabHandler(OnTabSelectionChanged);
		//
		// pageCreate
		//
		pageCreate.Controls.Add(gbHistory);
		pageCreate.Controls.Add(gbActive);
		pageCreate.Controls.Add(gbScheduled);
		pageCreate.Controls.Add(toolStripCreate);
		resources.ApplyResources(pageCreate, "pageCreate");
		pageCreate.Name = "pageCreate";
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
		viewBackupHistory.Appearance.FocusedRow.BackColor = Color.FromArgb(191, 205, 219);
		viewBackupHistory.Appearance.FocusedRow.BackColor2 = (Color)resources.GetObject("viewBackupHistory.Appearance.FocusedRow.BackColor2");
		viewBackupHistory.Appearance.FocusedRow.ForeColor = Color.Black;
		viewBackupHistory.Appearance.FocusedRow.Options.UseBackColor = true;
		viewBackupHistory.Appearance.FocusedRow.Options.UseForeColor = true;
		viewBackupHistory.Appearance.SelectedRow.BackColor = Color.FromArgb(191, 205, 219);
		viewBackupHistory.Appearance.SelectedRow.BackColor2 = (Color)resources.GetObject("viewBackupHistory.Appearance.SelectedRow.BackColor2");
		viewBackupHistory.Appearance.SelectedRow.ForeColor = Color.Black;
		viewBackupHistory.Appearance.SelectedRow.Options.UseBackColor = true;
		viewBackupHistory.Appearance.SelectedRow.Options.UseForeColor = true;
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
		viewBackupHistory.CustomDrawCell += new RowCellCustomDrawEventHandler(OnBackupCustomDrawCell);
		viewBackupHistory.MouseMove += new MouseEventHandler(OnHistoryMouseMove);
		viewBackupHistory.DoubleClick += new EventHandler(OnHistoryDoubleClick);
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
		viewBackupActive.Appearance.FocusedRow.BackColor = Color.FromArgb(191, 205, 219);
		viewBackupActive.Appearance.FocusedRow.BackColor2 = (Color)resources.GetObject("viewBackupActive.Appearance.FocusedRow.BackColor2");
		viewBackupActive.Appearance.FocusedRow.ForeColor = Color.Black;
		viewBackupActive.Appearance.FocusedRow.Options.UseBackColor = true;
		viewBackupActive.Appearance.FocusedRow.Options.UseForeColor = true;
		viewBackupActive.Appearance.OddRow.BackColor = SystemColors.Control;
		viewBackupActive.Appearance.OddRow.Options.UseBackColor = true;
		viewBackupActive.Appearance.SelectedRow.BackColor = Color.FromArgb(191, 205, 219);
		viewBackupActive.Appearance.SelectedRow.BackColor2 = (Color)resources.GetObject("viewBackupActive.Appearance.SelectedRow.BackColor2");
		viewBackupActive.Appearance.SelectedRow.ForeColor = Color.Black;
		viewBackupActive.Appearance.SelectedRow.Options.UseBackColor = true;
		viewBackupActive.Appearance.SelectedRow.Options.UseForeColor = true;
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
		viewBackupActive.CustomDrawCell += new RowCellCustomDrawEventHandler(OnBackupCustomDrawCell);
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
		editorButtonImageOptions1.EnableTransparency = false;
		edBackupBtn.Buttons.AddRange(new EditorButton[] {
			new EditorButton((ButtonPredefines)resources.GetObject("edBackupBtn.Buttons"), resources.GetString("edBackupBtn.Buttons1"), (int)resources.GetObject("edBackupBtn.Buttons2"), (bool)resources.GetObject("edBackupBtn.Buttons3"), (bool)resources.GetObject("edBackupBtn.Buttons4"), (bool)resources.GetObject("edBackupBtn.Buttons5"), editorButtonImageOptions1, new KeyShortcut(Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, resources.GetString("edBackupBtn.Buttons6"), resources.GetObject("edBackupBtn.Buttons7"), (SuperToolTip)resources.GetObject("edBackupBtn.Buttons8"), (ToolTipAnchor)resources.GetObject("edBackupBtn.Buttons9"))});
		edBackupBtn.Name = "edBackupBtn";
		edBackupBtn.TextEditStyle = TextEditStyles.HideTextEditor;
		edBackupBtn.ButtonClick += new ButtonPressedEventHandler(OnBackupAbortClick);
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
		gridBackupSchedule.Paint += new PaintEventHandler(OnSchedulePaint);
		//
		// viewBackupSchedule
		//
		viewBackupSchedule.Appearance.FocusedRow.BackColor = Color.FromArgb(191, 205, 219);
		viewBackupSchedule.Appearance.FocusedRow.BackColor2 = (Color)resources.GetObject("viewBackupSchedule.Appearance.FocusedRow.BackColor2");
		viewBackupSchedule.Appearance.FocusedRow.ForeColor = Color.Black;
		viewBackupSchedule.Appearance.FocusedRow.Options.UseBackColor = true;
		viewBackupSchedule.Appearance.FocusedRow.Options.UseForeColor = true;
		viewBackupSchedule.Appearance.SelectedRow.BackColor = Color.FromArgb(191, 205, 219);
		viewBackupSchedule.Appearance.SelectedRow.BackColor2 = (Color)resources.GetObject("viewBackupSchedule.Appearance.SelectedRow.BackColor2");
		viewBackupSchedule.Appearance.SelectedRow.ForeColor = Color.Black;
		viewBackupSchedule.Appearance.SelectedRow.Options.UseBackColor = true;
		viewBackupSchedule.Appearance.SelectedRow.Options.UseForeColor = true;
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
		viewBackupSchedule.CustomDrawCell += new RowCellCustomDrawEventHandler(OnBackupCustomDrawCell);
		viewBackupSchedule.Click += new EventHandler(OnScheduleClick);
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
		toolStripSeparator3.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
		toolStripSeparator3.Name = "toolStripSeparator3";
		resources.ApplyResources(toolStripSeparator3, "toolStripSeparator3");
		//
		// btnBackupSchedule
		//
		resources.ApplyResources(btnBackupSchedule, "btnBackupSchedule");
		btnBackupSchedule.Name = "btnBackupSchedule";
		btnBackupSchedule.Click += new EventHandler(OnBackupScheduleClick);
		//
		// toolStripSeparator1
		//
		toolStripSeparator1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
		toolStripSeparator1.Name = "toolStripSeparator1";
		resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
		//
		// btnBackupNew
		//
		resources.ApplyResources(btnBackupNew, "btnBackupNew");
		btnBackupNew.Name = "btnBackupNew";
		btnBackupNew.Click += new EventHandler(OnBackupNewClick);
		//
		// toolStripSeparator2
		//
		toolStripSeparator2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
		toolStripSeparator2.Name = "toolStripSeparator2";
		resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");
		//
		// pageMount
		//
		pageMount.Controls.Add(gbMount);
		pageMount.Controls.Add(toolStripMount);
		resources.ApplyResources(pageMount, "pageMount");
		pageMount.Name = "pageMount";
		pageMount.Selected = false;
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
		gridMount.RepositoryItems.AddRange(new RepositoryItem[] { edMountRange, edMountRemoveBtn, repositoryItemPictureEdit1 });
		gridMount.ViewCollection.AddRange(new BaseView[] { viewMount });
		//
		// viewMount
		//
		viewMount.Columns.AddRange(new GridColumn[] { colMountName, colMountPath, colMountRange, colMountRemove, colMountDetails });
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
		viewMount.CustomDrawCell += new RowCellCustomDrawEventHandler(OnMountCustomDrawCell);
		viewMount.Click += new EventHandler(OnDetailsClick);
		viewMount.DoubleClick += new EventHandler(OnDetailsDoubleClick);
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
		editorButtonImageOptions2.EnableTransparency = false;
		edMountRemoveBtn.Buttons.AddRange(new EditorButton[] {
			new EditorButton((ButtonPredefines)resources.GetObject("edMountRemoveBtn.Buttons"), resources.GetString("edMountRemoveBtn.Buttons1"), (int)resources.GetObject("edMountRemoveBtn.Buttons2"), (bool)resources.GetObject("edMountRemoveBtn.Buttons3"), (bool)resources.GetObject("edMountRemoveBtn.Buttons4"), (bool)resources.GetObject("edMountRemoveBtn.Buttons5"), editorButtonImageOptions2, new KeyShortcut(Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, resources.GetString("edMountRemoveBtn.Buttons6"), resources.GetObject("edMountRemoveBtn.Buttons7"), (SuperToolTip)resources.GetObject("edMountRemoveBtn.Buttons8"), (ToolTipAnchor)resources.GetObject("edMountRemoveBtn.Buttons9"))});
		edMountRemoveBtn.Name = "edMountRemoveBtn";
		edMountRemoveBtn.TextEditStyle = TextEditStyles.HideTextEditor;
		edMountRemoveBtn.ButtonClick += new ButtonPressedEventHandler(OnMountRemoveClick);
		//
		// colMountDetails
		//
		colMountDetails.AppearanceCell.Options.UseImage = true;
		resources.ApplyResources(colMountDetails, "colMountDetails");
		colMountDetails.ColumnEdit = repositoryItemPictureEdit1;
		colMountDetails.FieldName = "IconDetails";
		colMountDetails.Name = "colMountDetails";
		colMountDetails.OptionsColumn.AllowFocus = false;
		colMountDetails.OptionsColumn.AllowMove = false;
		colMountDetails.OptionsColumn.AllowSort = DefaultBoolean.False;
		colMountDetails.OptionsColumn.ShowCaption = false;
		//
		// repositoryItemPictureEdit1
		//
		repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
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
		toolStripSeparator10.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
		toolStripSeparator10.Name = "toolStripSeparator10";
		resources.ApplyResources(toolStripSeparator10, "toolStripSeparator10");
		//
		// btnMountAdd
		//
		resources.ApplyResources(btnMountAdd, "btnMountAdd");
		btnMountAdd.Name = "btnMountAdd";
		btnMountAdd.Click += new EventHandler(OnMountAddClick);
		//
		// toolStripSeparator11
		//
		toolStripSeparator11.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
		toolStripSeparator11.Name = "toolStripSeparator11";
		resources.ApplyResources(toolStripSeparator11, "toolStripSeparator11");
		//
		// btnMountRemoveAll
		//
		resources.ApplyResources(btnMountRemoveAll, "btnMountRemoveAll");
		btnMountRemoveAll.Name = "btnMountRemoveAll";
		btnMountRemoveAll.Click += new EventHandler(OnMountRemoveAllClick);
		//
		// toolStripSeparator12
		//
		toolStripSeparator12.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
		toolStripSeparator12.Name = "toolStripSeparator12";
		resources.ApplyResources(toolStripSeparator12, "toolStripSeparator12");
		//
		// pageAttach
		//
		pageAttach.Controls.Add(gbAttach);
		pageAttach.Controls.Add(toolStripAttach);
		resources.ApplyResources(pageAttach, "pageAttach");
		pageAttach.Name = "pageAttach";
		pageAttach.Selected = false;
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
		gridAttach.RepositoryItems.AddRange(new RepositoryItem[] { edAttachRange, edAttachRemoveBtn, repositoryItemPictureEdit2 });
		gridAttach.ViewCollection.AddRange(new BaseView[] { viewAttach });
		//
		// viewAttach
		//
		viewAttach.Columns.AddRange(new GridColumn[] { colAttachDestination, colAttachPath, colAttachRange, colAttachRemove, colAttachDetails });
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
		viewAttach.CustomDrawCell += new RowCellCustomDrawEventHandler(OnAttachCustomDrawCell);
		viewAttach.CustomDrawGroupRow += new RowObjectCustomDrawEventHandler(OnAttachCustomDrawGroupRow);
		viewAttach.Click += new EventHandler(OnDetailsClick);
		viewAttach.DoubleClick += new EventHandler(OnDetailsDoubleClick);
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
		editorButtonImageOptions3.EnableTransparency = false;
		edAttachRemoveBtn.Buttons.AddRange(new EditorButton[] {
			new EditorButton((ButtonPredefines)resources.GetObject("edAttachRemoveBtn.Buttons"), resources.GetString("edAttachRemoveBtn.Buttons1"), (int)resources.GetObject("edAttachRemoveBtn.Buttons2"), (bool)resources.GetObject("edAttachRemoveBtn.Buttons3"), (bool)resources.GetObject("edAttachRemoveBtn.Buttons4"), (bool)resources.GetObject("edAttachRemoveBtn.Buttons5"), editorButtonImageOptions3, new KeyShortcut(Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, resources.GetString("edAttachRemoveBtn.Buttons6"), resources.GetObject("edAttachRemoveBtn.Buttons7"), (SuperToolTip)resources.GetObject("edAttachRemoveBtn.Buttons8"), (ToolTipAnchor)resources.GetObject("edAttachRemoveBtn.Buttons9"))});
		edAttachRemoveBtn.Name = "edAttachRemoveBtn";
		edAttachRemoveBtn.TextEditStyle = TextEditStyles.HideTextEditor;
		edAttachRemoveBtn.ButtonClick += new ButtonPressedEventHandler(OnAttachRemoveClick);
		//
		// colAttachDetails
		//
		colAttachDetails.AppearanceCell.Options.UseImage = true;
		resources.ApplyResources(colAttachDetails, "colAttachDetails");
		colAttachDetails.ColumnEdit = repositoryItemPictureEdit2;
		colAttachDetails.FieldName = "IconDetails";
		colAttachDetails.Name = "colAttachDetails";
		colAttachDetails.OptionsColumn.AllowFocus = false;
		colAttachDetails.OptionsColumn.AllowMove = false;
		colAttachDetails.OptionsColumn.AllowSort = DefaultBoolean.False;
		colAttachDetails.OptionsColumn.ShowCaption = false;
		//
		// repositoryItemPictureEdit2
		//
		repositoryItemPictureEdit2.Name = "repositoryItemPictureEdit2";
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
		toolStripSeparator7.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
		toolStripSeparator7.Name = "toolStripSeparator7";
		resources.ApplyResources(toolStripSeparator7, "toolStripSeparator7");
		//
		// btnAttachAdd
		//
		resources.ApplyResources(btnAttachAdd, "btnAttachAdd");
		btnAttachAdd.Name = "btnAttachAdd";
		btnAttachAdd.Click += new EventHandler(OnAttachAddClick);
		//
		// toolStripSeparator8
		//
		toolStripSeparator8.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
		toolStripSeparator8.Name = "toolStripSeparator8";
		resources.ApplyResources(toolStripSeparator8, "toolStripSeparator8");
		//
		// btnAttachRemoveAll
		//
		resources.ApplyResources(btnAttachRemoveAll, "btnAttachRemoveAll");
		btnAttachRemoveAll.Name = "btnAttachRemoveAll";
		btnAttachRemoveAll.Click += new EventHandler(OnAttachRemoveAllClick);
		//
		// toolStripSeparator9
		//
		toolStripSeparator9.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
		toolStripSeparator9.Name = "toolStripSeparator9";
		resources.ApplyResources(toolStripSeparator9, "toolStripSeparator9");
		//
		// pageRestore
		//
		pageRestore.Controls.Add(gbLog);
		pageRestore.Controls.Add(gbRestore);
		pageRestore.Controls.Add(toolStripRestore);
		resources.ApplyResources(pageRestore, "pageRestore");
		pageRestore.Name = "pageRestore";
		pageRestore.Selected = false;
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
		viewRestoreMsg.CustomDrawCell += new RowCellCustomDrawEventHandler(OnRestoreMsgCustomDrawCell);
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
		viewRestoreTask.CustomDrawCell += new RowCellCustomDrawEventHandler(OnRestoreTaskCustomDrawCell);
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
		toolStripSeparator4.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
		toolStripSeparator4.Name = "toolStripSeparator4";
		resources.ApplyResources(toolStripSeparator4, "toolStripSeparator4");
		//
		// btnRestore
		//
		resources.ApplyResources(btnRestore, "btnRestore");
		btnRestore.Name = "btnRestore";
		btnRestore.Click += new EventHandler(OnRestoreClick);
		//
		// toolStripSeparator5
		//
		toolStripSeparator5.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
		toolStripSeparator5.Name = "toolStripSeparator5";
		resources.ApplyResources(toolStripSeparator5, "toolStripSeparator5");
		//
		// btnRestoreAbort
		//
		resources.ApplyResources(btnRestoreAbort, "btnRestoreAbort");
		btnRestoreAbort.Name = "btnRestoreAbort";
		btnRestoreAbort.Click += new EventHandler(OnRestoreAbortClick);
		//
		// toolStripSeparator6
		//
		toolStripSeparator6.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
		toolStripSeparator6.Name = "toolStripSeparator6";
		resources.ApplyResources(toolStripSeparator6, "toolStripSeparator6");
		//
		// ControlBackup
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
		((ISupportInitialize)repositoryItemPictureEdit1).EndInit();
		toolStripMount.ResumeLayout(false);
		toolStripMount.PerformLayout();
		pageAttach.ResumeLayout(false);
		gbAttach.ResumeLayout(false);
		((ISupportInitialize)gridAttach).EndInit();
		((ISupportInitialize)viewAttach).EndInit();
		((ISupportInitialize)edAttachRange).EndInit();
		((ISupportInitialize)edAttachRemoveBtn).EndInit();
		((ISupportInitialize)repositoryItemPictureEdit2).EndInit();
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

	#endregion

	#region Grid items

	/// <summary>
	/// One schedule row: a start time, its task and trigger name. BackupItemEx derives from it and
	/// fills the protected fields itself.
	/// </summary>
	private class BackupItem
	{
		protected DateTime start;
		protected BackupTask task;
		protected string triggerName;

		protected BackupItem()
		{
		}

		public BackupItem(DateTime start, BackupTask task, string triggerName)
		{
			this.task = task;
			this.start = start;
			this.triggerName = triggerName;
		}

		public DateTime Start
		{
			// The stored time is turned into local time on every read.
			get { return start.ToLocalTime(); }
		}

		public BackupTask Task
		{
			get { return task; }
		}

		public string TriggerName
		{
			get { return triggerName; }
		}

		public bool Manual
		{
			get { return task != null && task.Manual; }
		}

		/// <summary>
		/// A manual task shows a fixed resource text and a person icon instead of the trigger name
		/// and calendar icon.
		/// </summary>
		public string TriggerText
		{
			get
			{
				if (!Manual)
					return TriggerName;
				return Resources.hdstatbt;
			}
		}

		public Image TriggerImage
		{
			get
			{
				if (!Manual)
					return All.Images.ScheduleCalendarDate(16);
				return All.Images.UserPersonSingle(16);
			}
		}

		/// <summary>
		/// StoreNames A and B give "A, B"; the trailing ", " is removed, and no stores give an
		/// empty string.
		/// </summary>
		public string Stores
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (string name in task.StoreNames)
				{
					sb.Append(name).Append(", ");
				}

				if (sb.Length > 0)
					sb.Remove(sb.Length - 2, 2);
				return sb.ToString();
			}
		}

		/// <summary>
		/// An infinite range shows one resource text, a manual task its local start and stop as
		/// "date time &gt; date time", and any other task a second resource text.
		/// </summary>
		public string Range
		{
			get
			{
				if (task.Range == TimeRangeUtc.Infinite)
					return Resources.hdstatas;
				if (task.Manual)
				{
					StringBuilder sb = new StringBuilder();
					sb.Append(task.Range.StartTimeLocal.ToShortDateString());
					sb.Append(' ');
					sb.Append(task.Range.StartTimeLocal.ToShortTimeString());
					sb.Append(" > ");
					sb.Append(task.Range.StopTimeLocal.ToShortDateString());
					sb.Append(' ');
					sb.Append(task.Range.StopTimeLocal.ToShortTimeString());
					return sb.ToString();
				}

				return Resources.hdstatar;
			}
		}
	}

	/// <summary>
	/// Row of the active and history grids, built either from a finished BackupResult (TaskId -1,
	/// progress 0) or from a running BackupActive. SetMessages reduces a message list to one
	/// severity and text, while SetMessage replaces them with live updates.
	/// </summary>
	private class BackupItemEx : BackupItem
	{
		private static readonly Image imgError = Standard.Images.Error(16);
		private static readonly Image imgWarning = Standard.Images.Warning(16);
		private static readonly Image imgInfo = Standard.Images.Info(16);

		private readonly DateTime stop;
		private string resultText;
		private DateTime endTimeEstimation;
		private HdValidationType result;
		private readonly List<HdValidationMessage> messages = new List<HdValidationMessage>();
		private readonly List<HdValidationMessage> summary = new List<HdValidationMessage>();

		private BackupItemEx(int taskId, float progress, DateTime endTimeEstimation, BackupResult data)
		{
			TaskId = taskId;
			Progress = progress;
			this.endTimeEstimation = endTimeEstimation;
			task = data.Task;
			stop = data.Range.StopTimeLocal;
			start = data.Range.StartTimeLocal;
			triggerName = data.TriggerName;
			resultText = string.Empty;
			result = HdValidationType.Information;
			SetMessages(data.Messages);
			summary.AddRange(data.Summary);
		}

		public BackupItemEx(BackupResult data)
			: this(-1, 0f, DateTime.Now, data)
		{
		}

		public BackupItemEx(BackupActive data)
			: this(data.TaskId, data.PctProgress, data.EndTimeEstimation, data.Result)
		{
		}

		public int TaskId { get; }

		public DateTime Stop
		{
			get { return stop.ToLocalTime(); }
		}

		public string EndTimeEstimationString
		{
			get
			{
				// DateTime.MaxValue means there is no estimate and shows as empty; otherwise a
				// fixed day/month/year pattern is used instead of the culture's.
				if (endTimeEstimation.Equals(DateTime.MaxValue))
					return string.Empty;
				return endTimeEstimation.ToLocalTime().ToString("dd/MM/yyyy HH:mm:ss");
			}
		}

		public float Progress { get; private set; }

		/// <summary>
		/// Error and Warning have their own icons; every other type shows the info icon.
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

		public string Message
		{
			get { return resultText; }
		}

		public List<HdValidationMessage> Messages
		{
			get { return messages; }
		}

		public List<HdValidationMessage> Summary
		{
			get { return summary; }
		}

		public TimeRangeUtc ProcessRange
		{
			// Built from the local times converted back to UTC, compared with BackupResult.Range
			// in UpdateHistory.
			get { return new TimeRangeUtc(start.ToUniversalTime().Ticks, stop.ToUniversalTime().Ticks, false); }
		}

		/// <summary>
		/// strips optional "progress|" and "end time|" prefixes from the message text
		/// </summary>
		private string GetText(HdValidationMessage msg)
		{
			// "37.5|Copying" sets Progress to 37.5 and returns "Copying". A second bar-separated
			// part is tried as a date and time for the end estimate and is removed whether or not
			// it parses, so "a|b" returns "b". The Progress and estimate updates are why live
			// messages go through here.
			if (string.IsNullOrEmpty(msg.Text))
				return string.Empty;
			string text = msg.Text;
			int index = text.IndexOf('|');
			if (index >= 0 && float.TryParse(text.Substring(0, index), NumberStyles.Number, CultureInfo.InvariantCulture, out float pct))
			{
				Progress = pct;
				text = text.Substring(index + 1);
			}

			index = text.IndexOf('|');
			if (index >= 0)
			{
				if (DateTime.TryParse(text.Substring(0, index), out DateTime estimation))
					endTimeEstimation = estimation;
				text = text.Substring(index + 1);
			}

			return text;
		}

		/// <summary>
		/// Replaces the message list with this one stripped message and takes its type as the row's
		/// severity; null only empties the list and keeps the old severity and text.
		/// </summary>
		public void SetMessage(HdValidationMessage msg)
		{
			messages.Clear();
			if (msg == null)
				return;
			result = msg.Type;
			resultText = GetText(msg);
			messages.Add(new HdValidationMessage(result, resultText));
		}

		/// <summary>
		/// Starts as Error with empty text, which stays for null or empty input. Otherwise the
		/// worst type present wins: one error shows its own text and several a resource summary,
		/// warnings likewise, and with neither the row is Information with a fixed text. All
		/// messages are then copied with their prefixes stripped.
		/// </summary>
		public void SetMessages(List<HdValidationMessage> msgs)
		{
			messages.Clear();
			resultText = string.Empty;
			result = HdValidationType.Error;
			if (msgs == null || msgs.Count == 0)
				return;

			List<HdValidationMessage> found = msgs.FindAll(m => m.Type == HdValidationType.Error);
			if (found.Count > 0)
			{
				result = HdValidationType.Error;
				resultText = found.Count == 1 ? GetText(found[0]) : Resources.hdstatau;
			}
			else
			{
				found = msgs.FindAll(m => m.Type == HdValidationType.Warning);
				if (found.Count > 0)
				{
					result = HdValidationType.Warning;
					resultText = found.Count == 1 ? GetText(found[0]) : Resources.hdstataw;
				}
				else
				{
					result = HdValidationType.Information;
					resultText = Resources.hdstatav;
				}
			}

			foreach (HdValidationMessage m in msgs)
			{
				messages.Add(new HdValidationMessage(m.Type, GetText(m)));
			}
		}
	}

	/// <summary>
	/// Restore grid row for one backup and its destination; state comes from hdstatz, where a
	/// negative value shows an hourglass, zero a refresh icon and a positive value a green check.
	/// </summary>
	private class RestoreItem
	{
		private static readonly Image imgHourglass = Resources.hdstatfx;
		private static readonly Image imgRefresh = Standard.Images.Refresh(16);
		private static readonly Image imgCheck = All.Images.CheckmarkGreen(16);

		private readonly int state;
		private readonly BackupInfo backup;
		private readonly HdStoreConfig destination;

		public RestoreItem(BackupInfo backup, HdStoreConfig destination, int state)
		{
			this.state = state;
			this.backup = backup;
			this.destination = destination;
		}

		public string BackupDir
		{
			get { return backup.Path.Dir; }
		}

		public HdStoreType StoreType
		{
			get { return backup.StoreType; }
		}

		public TimeRangeUtc BackupRange
		{
			get { return backup.RangeRaw; }
		}

		public string DestinationDir
		{
			get { return destination.Storage.UncPath.Dir; }
		}

		public bool DestinationEnabled
		{
			get { return destination.Enabled; }
		}

		public Image State
		{
			get
			{
				if (state < 0)
					return imgHourglass;
				if (state == 0)
					return imgRefresh;
				return imgCheck;
			}
		}
	}

	/// <summary>
	/// Shared base so ShowDetails can read Backup from either grid; Path and Range come from the
	/// backup's directory and raw range.
	/// </summary>
	private abstract class AttachMountItem
	{
		public AttachMountItem(BackupInfo backup)
		{
			Backup = backup;
		}

		public BackupInfo Backup { get; }

		public string Path
		{
			get { return Backup.Path.Dir; }
		}

		public TimeRangeUtc Range
		{
			get { return Backup.RangeRaw; }
		}

		public Image IconDetails
		{
			get { return imgDetails; }
		}
	}

	/// <summary>
	/// DestinationIsBackup is fixed when the row is built from the mounts list, so it changes only
	/// when hdstataf rebuilds the rows.
	/// </summary>
	private class AttachItem : AttachMountItem
	{
		public AttachItem(BackupAttachment attach, bool destIsBackup)
			: base(attach.Backup)
		{
			Attachment = attach;
			DestinationIsBackup = destIsBackup;
		}

		public BackupAttachment Attachment { get; }

		public HdStoreType StoreType
		{
			get { return Attachment.Backup.StoreType; }
		}

		public string Destination
		{
			get { return Attachment.Destination; }
		}

		public bool DestinationEnabled
		{
			get { return Attachment.DestinationEnabled; }
		}

		public bool DestinationIsBackup { get; }
	}

	/// <summary>
	/// Name is the backup's store name, which CheckMountLimits and hdstataf compare with
	/// destination names.
	/// </summary>
	private class MountItem : AttachMountItem
	{
		public MountItem(BackupInfo backup)
			: base(backup)
		{
		}

		public string Name
		{
			get { return Backup.StoreName; }
		}
	}

	#endregion
}
