/*
 * A wizard page control that scans a directory for backups, lists them in a checkable grid and
 * works out where each checked backup should go. After construction, hdstatb() must be called: it
 * sets up the page for the mode, fills cbStores from the store configurations and trash entries,
 * and subscribes OnBackupFound to ky.hdstatl. Every input change goes through OnInputChanged,
 * which calls ky.hdstatas, empties the grid and clears the complete flag. OnRefreshClick passes
 * ScanPath, ScanStoreType, ScanStoreName and ScanRange to ky.hdstatar; results then arrive one at
 * a time in OnBackupFound, and a null backup ends the scan. Checking rows sets the complete flag,
 * and hdcfp, the accept step, reads hdstatbe and hdstatbf as two lists in the same order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using qualelia.HD.Common;
using qualelia.HD.Status;
using qualelia.HD.Status.Properties;
using qualelia.User.Forms.Controls;
using qualelia.Utilities;

// ReSharper disable InconsistentNaming

internal partial class hdstatt : UserControl, hdcfdd, hdcfcm
{
	// ------------------- inner types -------------------
	public enum an
	{
		hdstata,                // restore
		hdstatb,                // append
		hdstatc,                // mount
		/// <summary>
		/// Has no case in hdcfab, so its help id is null. In hdstatb it gets no mode-specific
		/// layout, but it still receives trash entries, because only hdstata skips them.
		/// </summary>
		hdstatd
	}

	/// <summary>
	/// Row model for the grid. Columns bind to it by FieldName: Dir, StoreName, StorePath,
	/// Range.StartTimeLocal, Range.StopTimeLocal and IsChecked.
	/// </summary>
	private class Item
	{
		public readonly BackupInfo Backup;

		public Item(BackupInfo backup)
		{
			IsChecked = false;
			Backup = backup;
		}

		public string Dir
		{
			get { return Backup.Path.Dir; }
		}

		public HdStoreType StoreType
		{
			get { return Backup.StoreType; }
		}

		public string StoreName
		{
			get { return Backup.StoreName; }
		}

		public string StorePath
		{
			// Gives "?" when the backup, its OriginConfig, the UNC path or that path's Dir is
			// null.
			get { return Backup?.OriginConfig?.Storage.UncPath?.Dir ?? "?"; }
		}

		public TimeRangeUtc Range
		{
			get { return Backup.RangeRaw; }
		}
		
		public bool IsChecked { get; set; }
	}

	// ------------------- member variables -------------------
	private readonly an mode;						// origin component
	/// <summary>
	/// This list is itself the grid's DataSource, so each Add or Clear must be followed by
	/// viewScan.RefreshData before the grid shows it.
	/// </summary>
	private readonly List<Item> items;				// the complete list of scanned items
	/// <summary>
	/// Stays null until hdstatb runs. Unlike the cbStores list, it also keeps disabled configs, so
	/// TryFindStoreConfig can still match them.
	/// </summary>
	private HdStoreConfig[] storeConfigs;			// hd storage configurations

	private readonly PasswordEdit passwordEdit;
	private readonly hdstatm ky;
	private Action<bool> completeChanged;
	/// <summary>
	/// Backing field of hdcfe; it is written only through SetComplete, which also raises
	/// completeChanged.
	/// </summary>
	private bool complete;
	private Action finished;
	private EventHandler<hdcfcl> helpRequested;

	// ------------------- designer members -------------------
	private IContainer components;
	private GroupBox gbScan;
	private Button btnRefresh;
	private DevExpress.XtraGrid.GridControl gridScan;
	private DevExpress.XtraGrid.Views.Grid.GridView viewScan;
	private DevExpress.XtraGrid.Columns.GridColumn colPath;
	private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit textEdit;
	private DevExpress.XtraGrid.Columns.GridColumn colStoreName;
	private DevExpress.XtraGrid.Columns.GridColumn colChecked;
	private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit checkEdit;
	private GroupBox gbOptions;
	private CheckBox cbFilterRange;
	private Label label2;
	private DateTimePicker dtStop;
	private DateTimePicker dtStart;
	private CheckBox cbFilterName;
	private GroupBox gbDestination;
	private DevExpress.XtraEditors.ImageComboBoxEdit cbStores;
	private GroupBox gbInput;
	private ComboBox cbDir;
	private Button btnTest;
	private Button btnBrowse;
	private Label label5;
	private Label label3;
	private TextBox tbPass;
	private TextBox tbUser;
	private Label label4;
	private RadioButton rbToDestination;
	private CheckBox cbCreateStores;
	private RadioButton rbToOrigin;
	private Label label1;
	private DevExpress.XtraGrid.Columns.GridColumn colStorePath;
	private System.Windows.Forms.Timer timerScan;
	private Label lblScan;
	private CheckBox cbDeepScan;
	private Panel pnlFilterRange;
	private Panel pnlFilterStore;
	private Button btnBrowseCustomPath;
	private TextBox tbCustomStorePath;
	private CheckBox cbCustomStorePath;
	private Label label6;
	private DevExpress.XtraGrid.Columns.GridColumn colStart;
	private DevExpress.XtraGrid.Columns.GridColumn colStop;
	private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit dateTimeEdit;

	// ------------------- c'tor -------------------
	private hdstatt()
	{
		items = new List<Item>();

		InitializeComponent();
		InitImages();

		// The password is read from passwordEdit, not tbPass. It starts read-only, and
		// OnDirTextChanged unlocks it only for UNC paths.
		passwordEdit = PasswordEdit.ReplaceControl(tbPass);
		passwordEdit.PasswordChanged += OnInputChanged;
		passwordEdit.ReadOnly = true;

		// "G" is the general date/time pattern for the grid's date editor; the public constructor
		// later overrides the column display format with the culture pattern.
		dateTimeEdit.Mask.EditMask = "G";
		dateTimeEdit.DisplayFormat.FormatString = "G";
		dateTimeEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
		dateTimeEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
		dateTimeEdit.EditFormat.FormatString = "G";
	}

	/// <summary>
	/// Construction alone is not enough: hdstatb must still be called to load stores and start
	/// listening to ky.
	/// </summary>
	public hdstatt(hdstatm scanner, an origin)
		: this()
	{
		ky = scanner;
		mode = origin;

		cbStores.Properties.SmallImages = hdcfcp.hdcfa;
		cbStores.Properties.LargeImages = hdcfcp.hdcfa;
		gridScan.DataSource = items;

		// Short date plus long time of the current culture; in en-US, for example, this gives
		// "M/d/yyyy h:mm:ss tt".
		var format = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
		dtStart.CustomFormat = format;
		dtStop.CustomFormat = format;

		var now = DateTime.Now;
		// The default filter window covers the last seven days up to now. It takes effect only
		// when cbFilterRange is checked.
		dtStart.Value = now - TimeSpan.FromDays(7);
		dtStop.Value = now;

		colStart.DisplayFormat.FormatString = format;
		colStop.DisplayFormat.FormatString = format;

		lblScan.Text = Resources.hdstatjs;
		// The 250 ms timer runs for the control's whole life; it only animates lblScan, which is
		// visible only while a scan is running.
		timerScan.Start();
		storeConfigs = null;
	}

	private void InitImages()
	{
		btnRefresh.Image = qualelia.Icons.Gui.Standard.Images.Refresh(16);
		btnBrowse.Image = qualelia.Icons.Gui.All.Images.FolderOpen(16);
		btnBrowseCustomPath.Image = qualelia.Icons.Gui.All.Images.FolderOpen(16);
		btnTest.Image = qualelia.Icons.Gui.All.Images.FolderOpenTest(16);
	}

	public void hdstatb()
	{
		// initial state
		SetComplete(false);
		if (mode == an.hdstatb)		// append
		{
			colChecked.Caption = Resources.hdstatw;
			rbToOrigin.Text = Resources.hdstatah;
			rbToDestination.Text = Resources.hdstatag;
		}
		else if (mode == an.hdstatc)	// mount
		{
			// Setting this fires OnDestinationCheckedChanged, which updates the visible controls
			// and calls OnInputChanged.
			rbToOrigin.Checked = true;
			gbDestination.Visible = false;
			pnlFilterStore.Visible = false;
			colChecked.Caption = Resources.hdstathg;
		}

		// common stuff
		cbStores.Properties.Items.Clear();
		using (HdStoreClient rStorageHelper = new HdStoreClient(((hdstatn)ky).hdstatd, ((hdstatn)ky).hdstatc, false, null, null))
		{
			// rList follows the cbStores items index by index, and it is kept in cbStores.Tag so
			// that SelectedIndex picks the matching config in hdstatbf and ScanStoreType.
			List<HdStoreConfig> rList = new List<HdStoreConfig>();

			storeConfigs = rStorageHelper.GetStoreConfigs();
			if (storeConfigs != null)
			{
				foreach (HdStoreConfig rConfig in storeConfigs)
				{
					// Disabled configs are left out of the combo, but they stay in storeConfigs.
					if (rConfig.Enabled)
					{
						rList.Add(rConfig);
						cbStores.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(rConfig.Name, hdcfcp.hdcff(rConfig.Type, false, rConfig.Enabled)));
					}
				}
			}

			// extra trash entries
			if (mode != an.hdstata)		// restore does not offer trash as destination
			{
				List<BackupInfo> rTrashList = hdstatcf.hdstatag.hdstatai.hdstatbc();
				if (rTrashList != null)
				{
					foreach (BackupInfo rBackupInfo in rTrashList)
					{
						var rConfig = rBackupInfo.OriginConfig;
						// Points the config taken from OriginConfig at the trash backup's own
						// path, so choosing this entry targets that location.
						rConfig.Storage.UncPath = rBackupInfo.Path;
						rList.Add(rConfig);
						cbStores.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(rBackupInfo.StoreName, hdcfcp.hdcff(rConfig.Type, true, true)));
					}
				}
			}

			// set item source for combo
			cbStores.Tag = rList;

			// if only one entry => preselect it
			if (rList.Count == 1)
			{
				// Setting SelectedIndex raises SelectedIndexChanged, which runs OnInputChanged.
				cbStores.SelectedIndex = 0;
			}
		}

		// events
		ky.hdstatl += OnBackupFound;
		// Pairs with OnDisposed, which removes the ky.hdstatl handler again.
		Disposed += OnDisposed;
	}

	private void OnDisposed(object rSender, EventArgs rArgs)
	{
		ky.hdstatl -= OnBackupFound;
	}
	
	/// <summary>
	/// Setter only. It fills cbDir with the tasks' directories, treating case as the same:
	/// "\\srv\A" followed by "\\SRV\a" gives one entry, "\\SRV\a", because the last spelling wins.
	/// Null tasks, null paths and empty dirs are skipped.
	/// </summary>
	public List<BackupTask> hdstatbc
	{
		set
		{
			cbDir.Items.Clear();
			if (value != null)
			{
				string rDir;
				Dictionary<string, string> rRankedUniqueDirs = new Dictionary<string, string>();
				foreach (BackupTask rBackupTask in value)
				{
					if (rBackupTask != null && rBackupTask.UncPath != null)
					{
						rDir = rBackupTask.UncPath.Dir;
						if (!string.IsNullOrEmpty(rDir))
						{
							rRankedUniqueDirs[rDir.ToLower()] = rDir;
						}
					}
				}
				List<string> rUniqueDirs = new List<string>(rRankedUniqueDirs.Values);
				rUniqueDirs.Sort();
				rUniqueDirs.ForEach(AddDir);
			}
		}
	}

	public bool hdstatbd
	{
		get { return cbCreateStores.Checked; }
	}

	/// <summary>
	/// Builds a new list on every access, with a clone of each checked backup. The order is the
	/// order of items, which is scan arrival order, not the grid's sort by start time.
	/// </summary>
	public List<BackupInfo> hdstatbe
	{
		get
		{
			var rCheckedItems = new List<BackupInfo>();
			items.FindAll(i => i.IsChecked).ForEach(i => rCheckedItems.Add(i.Backup.Clone()));
			return rCheckedItems;
		}
	}

	/// <summary>
	/// The first config whose Name equals the origin's and whose UncPath compares equal with ==
	/// wins; it returns false while storeConfigs is null.
	/// </summary>
	private bool TryFindStoreConfig(HdStoreConfig origin, out HdStoreConfig found)
	{
		found = null;

		if (storeConfigs == null)
		{
			return false;
		}

		foreach (var config in storeConfigs)
		{
			if (config.Name == origin.Name && config.Storage.UncPath == origin.Storage.UncPath)
			{
				found = config;
				return true;
			}
		}

		return false;
	}
	
	/// <summary>
	/// Returns one store per checked backup, in the same order as hdstatbe, so entry i belongs to
	/// backup i. For "to destination", every entry is the selected store, or null if none is
	/// selected. For "to origin", a matching existing config comes first, then a custom path, then
	/// the backup's own OriginConfig.
	/// </summary>
	public List<HdStoreConfig> hdstatbf
	{
		get
		{
			// stores
			var rStoreList = new List<HdStoreConfig>();
			HdStoreConfig rStore = cbStores.SelectedIndex < 0 ? null : (cbStores.Tag as List<HdStoreConfig>)[cbStores.SelectedIndex];
			foreach (var backup in hdstatbe)
			{
				if (rbToDestination.Checked)
				{
					// to target
					rStoreList.Add(rStore);
				}
				else
				{
					HdStoreConfig config;
					
					if (TryFindStoreConfig(backup.OriginConfig, out config))
					{
						// to origin
						rStoreList.Add(config);
					}
					else if (cbCustomStorePath.Checked && !String.IsNullOrEmpty(tbCustomStorePath.Text))
					{
						// to custom path
						HdStoreConfig cfg = new HdStoreConfig(backup.OriginConfig);
						// For example, a custom path "D:\Stores" and store name "Daily" give
						// "D:\Stores\Daily".
						cfg.Storage.UncPath.Dir = System.IO.Path.Combine(tbCustomStorePath.Text, backup.StoreName);
						cfg.TempStorage.Enabled = false;
						rStoreList.Add(cfg);
					}
					else
					{
						// last fallback, just put the backup detail info in
						rStoreList.Add(backup.OriginConfig);
					}
				}
			}

			return rStoreList;
		}
	}

	private UncPath ScanPath
	{
		get { return new UncPath(cbDir.Text, tbUser.Text, hdcbu.hdcd(passwordEdit.Password)); }
	}

	/// <summary>
	/// Gives "**" when restoring to origin, "*" when the name filter is off, otherwise the selected
	/// store's name, or an empty string if nothing is selected.
	/// </summary>
	private string ScanStoreName
	{
		get
		{
			if (rbToOrigin.Checked)
			{
				// all
				return "**";
			}

			if (!cbFilterName.Checked)
			{
				// any name
				return "*";
			}

			// selected name
			return cbStores.SelectedIndex >= 0 ? cbStores.Text : string.Empty;
		}
	}

	private HdStoreType ScanStoreType
	{
		// HdStoreType.Time is used when no store is selected.
		get { return cbStores.SelectedIndex >= 0 ? (cbStores.Tag as List<HdStoreConfig>)[cbStores.SelectedIndex].Type : HdStoreType.Time; }
	}

	private TimeRangeUtc ScanRange
	{
		get
		{
			// Passes the ticks of the pickers' values unchanged; with the filter off,
			// TimeRangeUtc.Infinite is used.
			return cbFilterRange.Checked
				       ? new TimeRangeUtc(dtStart.Value.Ticks, dtStop.Value.Ticks, false)
					   : TimeRangeUtc.Infinite;
		}
	}


	// ---------------------------- events -----------------------------
	public event Action<bool> hdstata
	{
		add { completeChanged += value; }
		remove { completeChanged -= value; }
	}

	private void SetComplete(bool isComplete)
	{
		hdcfe = isComplete;
		completeChanged?.Invoke(isComplete);
	}

	private void OnViewCustomDrawEmptyForeground(object rSender, CustomDrawEventArgs rArgs)
	{
		// Marking the event handled replaces the grid's default empty-view drawing with the
		// hdstatjt text, centered and gray.
		rArgs.Handled = true;
		var rFormat = new StringFormat();
		rFormat.Alignment = StringAlignment.Center;
		rFormat.LineAlignment = StringAlignment.Center;
		using (Brush rGray = new SolidBrush(SystemColors.GrayText))
		{
			rArgs.Graphics.DrawString(Resources.hdstatjt, rArgs.Appearance.Font, rGray, rArgs.Bounds, rFormat);
		}
	}

	private void OnViewCustomDrawCell(object rSender, RowCellCustomDrawEventArgs rArgs)
	{
		// Only data rows of the path column are custom-drawn; negative row handles, such as the
		// auto filter row, keep the default drawing.
		if (rArgs.RowHandle >= 0 && rArgs.Column == colPath)
		{
			// The grid is sorted by start time, so the row handle must be mapped back to the index
			// in items.
			int rIndex = viewScan.GetDataSourceRowIndex(rArgs.RowHandle);
			if (rIndex >= 0)
			{
				var rTextRectFormat = new StringFormat(StringFormatFlags.NoWrap);
				rTextRectFormat.Trimming = StringTrimming.EllipsisCharacter;
				rTextRectFormat.LineAlignment = StringAlignment.Center;
				rTextRectFormat.Alignment = StringAlignment.Near;

				rArgs.Handled = true;
				rArgs.Appearance.DrawBackground(rArgs.Cache, rArgs.Bounds);
				Rectangle rDrawRect = rArgs.Bounds;

				var rImg = hdcfcp.hdcfh(items[rIndex].StoreType, true);
				// Example: bounds X=100 and Width=200 with a 16-pixel icon put the icon at X=102
				// and the text at X=120 with Width=180; a 20-pixel-high row puts the icon at Y+2.
				rDrawRect.X += 2;
				rDrawRect.Width -= 2;
				rArgs.Graphics.DrawImageUnscaled(rImg, rDrawRect.X, rDrawRect.Y + ((rDrawRect.Height - rImg.Height) / 2));

				rDrawRect.X += rImg.Width + 2;
				rDrawRect.Width -= (rImg.Width + 2);
				rArgs.Appearance.DrawString(rArgs.Cache, rArgs.DisplayText, rDrawRect, rTextRectFormat);
			}
		}
	}

	private void OnBrowseClick(object rSender, EventArgs rArgs)
	{
		using (var rDialog = new hdcfas())
		{
			if (rDialog.hdcfa() == DialogResult.OK)
			{
				if (rSender == btnBrowse)
				{
					// The same handler serves both browse buttons; the sender decides which text
					// box receives the chosen path.
					cbDir.Text = hdstatcb.hdstatm(rDialog.hdcfr, false);
				}
				else if (rSender == btnBrowseCustomPath)
				{
					tbCustomStorePath.Text = hdstatcb.hdstatm(rDialog.hdcfr, false);
				}
			}
		}
	}

	/// <summary>
	/// Runs on a thread-pool thread. Controls are read and written only inside Invoke. Any
	/// exception while testing yields the hdstateh message, and exceptions from the final Invoke
	/// are swallowed.
	/// </summary>
	private void TestConnection(object rObj)
	{
		var storage = new StorageConfig(true, false);
		bool ok;
		string msg;

		try
		{
			Invoke(new Action(() =>
				{
					storage.UncPath = ScanPath;
					storage.SizeGB = 0;
				}));

			using (var helper = new HdStoreClient(((hdstatn)ky).hdstatd, ((hdstatn)ky).hdstatc, false, null, null))
			{
				ok = helper.TestStoragePath(storage, out msg, false);
			}
		}
		catch
		{
			ok = false;
			msg = Resources.hdstateh;
		}

		try
		{
			Invoke(new Action(() =>
				{
					btnTest.Enabled = true;
					Cursor = Cursors.Default;
					MessageBox.Show(this, ok ? Resources.hdstatnc : msg, Resources.hdstatnb, MessageBoxButtons.OK, ok ? MessageBoxIcon.Information : MessageBoxIcon.Error);
				}));
		}
		catch { }
	}

	private void OnTestClick(object rSender, EventArgs rArgs)
	{
		// Stays disabled until TestConnection re-enables it on the UI thread.
		btnTest.Enabled = false;
		Cursor = Cursors.WaitCursor;
		ThreadPool.QueueUserWorkItem(TestConnection);
	}

	private void OnDirTextChanged(object rSender, EventArgs rArgs)
	{
		// Only a UNC-style path, such as "\\server\share", enables the user and password fields;
		// "C:\Backups" disables them.
		bool f = cbDir.Enabled && cbDir.Text.StartsWith("\\\\");
		tbUser.Enabled = f;
		passwordEdit.ReadOnly = !f;
		OnInputChanged(rSender, rArgs);
	}

	private void OnCreateStoresCheckedChanged(object rSender, EventArgs rArgs)
	{
		// The custom path controls are usable only when store creation is checked.
		cbCustomStorePath.Enabled = cbCreateStores.Checked;
		tbCustomStorePath.Enabled = cbCreateStores.Checked;
		btnBrowseCustomPath.Enabled = cbCreateStores.Checked;
	}

	private void OnDestinationCheckedChanged(object rSender, EventArgs rArgs)
	{
		cbStores.Visible = rbToDestination.Checked;
		cbFilterName.Enabled = rbToDestination.Checked;
		cbDeepScan.Enabled = rbToDestination.Checked;
		cbCustomStorePath.Visible = rbToOrigin.Checked;
		tbCustomStorePath.Visible = rbToOrigin.Checked;
		btnBrowseCustomPath.Visible = rbToOrigin.Checked;
		
		// detail columns (source name, store) 
		bool v = rbToOrigin.Checked || !cbFilterName.Checked;
		colStoreName.VisibleIndex = (v ? 1 : -1);
		colStorePath.VisibleIndex = (v ? 2 : -1);
		OnInputChanged(rSender, rArgs);
	}

	private void OnFilterNameCheckedChanged(object rSender, EventArgs rArgs)
	{
		colStoreName.VisibleIndex = (cbFilterName.Checked ? -1 : 1);
		colStorePath.VisibleIndex = (cbFilterName.Checked ? -1 : 2);
		// OnDestinationCheckedChanged also sets cbDeepScan.Enabled, from the radio buttons, and
		// whichever handler ran last decides.
		cbDeepScan.Enabled = cbFilterName.Checked;
		OnInputChanged(rSender, rArgs);
	}

	private void OnFilterRangeCheckedChanged(object rSender, EventArgs rArgs)
	{
		dtStart.Enabled = cbFilterRange.Checked;
		dtStop.Enabled = cbFilterRange.Checked;
		OnInputChanged(rSender, rArgs);
	}

	private void OnViewClick(object rSender, EventArgs rArgs)
	{
		Point rPoint = gridScan.PointToClient(Cursor.Position);
		GridHitInfo rHitInfo = viewScan.CalcHitInfo(rPoint);

		// Because checkEdit is read-only, this is the only way to check rows; Shift or Ctrl clicks
		// only change the selection. The new state is the opposite of the clicked row's, applied
		// to every selected row: clicking an unchecked row with three rows selected checks all
		// three.
		if (rHitInfo.InRow && rHitInfo.Column == colChecked && (ModifierKeys & (Keys.Shift | Keys.Control)) == 0)
		{
			Item rItem = viewScan.GetRow(rHitInfo.RowHandle) as Item;
			if (rItem != null)
			{
				bool rCheck = !rItem.IsChecked;
				foreach (int rRowHandle in viewScan.GetSelectedRows())
				{
					rItem = viewScan.GetRow(rRowHandle) as Item;
					if (rItem != null)
					{
						rItem.IsChecked = rCheck;
						viewScan.RefreshRow(rRowHandle);
					}
				}
			}

			// update ok button state
			if (rbToOrigin.Checked || cbStores.SelectedIndex >= 0)
			{
				SetComplete(items.Exists(i => i.IsChecked));
			}
			else
			{
				SetComplete(false);
			}
		}
	}

	/// <summary>
	/// Runs on any input change, so results from earlier settings never stay beside the new
	/// settings.
	/// </summary>
	private void OnInputChanged(object rSender, EventArgs rArgs)
	{
		ky.hdstatas();
		items.Clear();
		SetComplete(false);
		viewScan.RefreshData();
		lblScan.Visible = false;
		btnRefresh.Enabled = true;
	}

	private void OnRefreshClick(object rSender, EventArgs rArgs)
	{
		// OnInputChanged re-enables the refresh button, so the lines below must run after it to
		// show the scanning state.
		OnInputChanged(rSender, rArgs);
		SetComplete(false);
		lblScan.Visible = true;
		btnRefresh.Enabled = false;

		// If hdstatar returns false, an error is shown and the idle state is restored.
		if (!ky.hdstatar(
			ScanPath,
			ScanStoreType,
			ScanStoreName,
			ScanRange,
			cbDeepScan.Checked
		))
		{
			// indicate that we are not scanning...
			MessageBox.Show(this, Resources.hdstatay, Resources.hdstatej, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			lblScan.Visible = false;
			btnRefresh.Enabled = true;
		}
	}

	private void OnBackupFound(BackupInfo backup)
	{
		// Results may arrive on another thread. BeginInvoke moves them to the UI thread, so items
		// and the grid are touched only there.
		if (InvokeRequired)
		{
			this.BeginInvoke(new Action<BackupInfo>(OnBackupFound), backup);
			return;
		}

		if (backup == null)
		{
			// A null backup ends the scan; the "nothing found" message appears only if no rows
			// arrived.
			if (items.Count == 0)
			{
				// nothing found
				MessageBox.Show(this, Resources.hdstatax, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			lblScan.Visible = false;
			btnRefresh.Enabled = true;
			return;
		}

		items.Add(new Item(backup));
		viewScan.RefreshData();
	}

	private void OnTimerTick(object rSender, EventArgs rArgs)
	{
		var rLabel = lblScan.Text.TrimEnd(new[] { '.' });
		// The number of trailing dots goes up in a cycle: 0→1→2→3→0. For example, 3 dots give
		// (3+1)%4 = 0.
		int rDotCount = (lblScan.Text.Length - rLabel.Length + 1) % 4;

		rLabel = Resources.hdstatjs;
		for (int i = 0; i < rDotCount; i++)
		{
			rLabel += ".";
		}
		lblScan.Text = rLabel;
	}

	// ------------------- IWizardPage implementation -------------------
	public Control hdcfb
	{
		get { return this; }
	}

	public string hdcfd
	{
		get { return mode == an.hdstatc ? Resources.hdstatnj : Resources.hdstatnk; }
	}

	public bool hdcfe
	{
		get { return complete; }
		private set
		{
			complete = value;
		}
	}

	public event Action hdcfa
	{
		add { finished += value; }
		remove { finished -= value; }
	}

	/// <summary>
	/// Only in hdstata mode are the checked backups compared with their store's TimeInDays. With 30
	/// days, a backup that stopped 40 days ago counts as aged, and one that started 40 days ago but
	/// stopped 10 days ago counts as aging. If either list is non-empty, FormDataOutdated must
	/// return OK. The finished event is raised only when the method returns true.
	/// </summary>
	public bool hdcfp()
	{
		bool ok = true;

		if (mode == an.hdstata)
		{
			ok = false;
			var aged = new List<BackupInfo>();
			var aging = new List<BackupInfo>();
			var stores = hdstatbf;

			// hdstatbe is rebuilt with fresh clones on each access. Pairing by i relies on
			// hdstatbe and hdstatbf following the same order.
			for (int i = 0; i < hdstatbe.Count && i < stores.Count; i++)
			{
				var backup = hdstatbe[i];
				var store = stores[i];
				// The cutoff in ticks: anything older than now minus the store's retention days.
				long oldest = DateTime.UtcNow.Ticks - TimeSpan.FromDays(store.Storage.TimeInDays).Ticks;

				if (backup.RangeRaw.StopTicks < oldest)
				{
					aged.Add(backup);
				}
				else if (backup.RangeRaw.StartTicks < oldest)
				{
					aging.Add(backup);
				}
			}

			if ((aged.Count > 0) || (aging.Count > 0))
			{
				var dlg = new FormDataOutdated(aged, aging);
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					ok = true;
				}
			}
			else
			{
				ok = true;
			}
		}

		if (ok)
		{
			finished?.Invoke();
		}

		return ok;
	}

	public void hdcfq()
	{
		// do not validate here, will be validated in hdcfp
	}

	public event EventHandler<hdcfcl> hdcfac
	{
		add { helpRequested += value; }
		remove { helpRequested -= value; }
	}

	/// <summary>
	/// Returns the help topic id for the mode, or null for hdstatd.
	/// </summary>
	public string hdcfab
	{
		get
		{
			switch (mode)
			{
				case an.hdstatb:
					return "HdSv_AppendBackup_Source";
				case an.hdstatc:
					return "HdSv_MountBackup_Source";
				case an.hdstata:
					return "HdSv_RestoreBackup_SourceTarget";
				default:
					return null;
			}
		}
	}

	/// <summary>
	/// Disposing components also disposes timerScan, because the timer was created with that
	/// container.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

	/// <summary>
	/// Designer layout and event wiring. The grid is multi-select and not editable, sorted
	/// ascending by colStart, and checkEdit is read-only, so checking happens only in OnViewClick.
	/// </summary>
	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		var resources = new ComponentResourceManager(typeof(hdstatt));
		gbScan = new GroupBox();
		lblScan = new Label();
		btnRefresh = new Button();
		gridScan = new hdstatci();
		viewScan = new hdstatck();
		colPath = new DevExpress.XtraGrid.Columns.GridColumn();
		textEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
		colStoreName = new DevExpress.XtraGrid.Columns.GridColumn();
		colStorePath = new DevExpress.XtraGrid.Columns.GridColumn();
		colStart = new DevExpress.XtraGrid.Columns.GridColumn();
		colStop = new DevExpress.XtraGrid.Columns.GridColumn();
		colChecked = new DevExpress.XtraGrid.Columns.GridColumn();
		checkEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
		gbOptions = new GroupBox();
		pnlFilterRange = new Panel();
		label2 = new Label();
		dtStop = new DateTimePicker();
		cbFilterRange = new CheckBox();
		dtStart = new DateTimePicker();
		pnlFilterStore = new Panel();
		label6 = new Label();
		cbFilterName = new CheckBox();
		cbDeepScan = new CheckBox();
		gbDestination = new GroupBox();
		cbCustomStorePath = new CheckBox();
		btnBrowseCustomPath = new Button();
		tbCustomStorePath = new TextBox();
		label1 = new Label();
		rbToDestination = new RadioButton();
		cbCreateStores = new CheckBox();
		rbToOrigin = new RadioButton();
		cbStores = new DevExpress.XtraEditors.ImageComboBoxEdit();
		gbInput = new GroupBox();
		cbDir = new ComboBox();
		btnTest = new Button();
		btnBrowse = new Button();
		label5 = new Label();
		label3 = new Label();
		tbPass = new TextBox();
		tbUser = new TextBox();
		label4 = new Label();
		timerScan = new System.Windows.Forms.Timer(components);
		dateTimeEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
		gbScan.SuspendLayout();
		((ISupportInitialize)gridScan).BeginInit();
		((ISupportInitialize)viewScan).BeginInit();
		((ISupportInitialize)textEdit).BeginInit();
		((ISupportInitialize)checkEdit).BeginInit();
		gbOptions.SuspendLayout();
		pnlFilterRange.SuspendLayout();
		pnlFilterStore.SuspendLayout();
		gbDestination.SuspendLayout();
		((ISupportInitialize)cbStores.Properties).BeginInit();
		gbInput.SuspendLayout();
		((ISupportInitialize)dateTimeEdit).BeginInit();
		((ISupportInitialize)dateTimeEdit.CalendarTimeProperties).BeginInit();
		SuspendLayout();
		// gbScan
		gbScan.Controls.Add(lblScan);
		gbScan.Controls.Add(btnRefresh);
		gbScan.Controls.Add(gridScan);
		resources.ApplyResources(gbScan, "gbScan");
		gbScan.Name = "gbScan";
		gbScan.TabStop = false;
		// lblScan
		resources.ApplyResources(lblScan, "lblScan");
		lblScan.BackColor = SystemColors.Window;
		lblScan.BorderStyle = BorderStyle.FixedSingle;
		lblScan.ForeColor = SystemColors.WindowFrame;
		lblScan.Name = "lblScan";
		// btnRefresh
		resources.ApplyResources(btnRefresh, "btnRefresh");
		btnRefresh.Name = "btnRefresh";
		btnRefresh.UseVisualStyleBackColor = true;
		btnRefresh.Click += OnRefreshClick;
		// gridScan
		resources.ApplyResources(gridScan, "gridScan");
		gridScan.MainView = viewScan;
		gridScan.Name = "gridScan";
		gridScan.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { checkEdit, textEdit, dateTimeEdit });
		gridScan.ViewCollection.AddRange(new BaseView[] { viewScan });
		// viewScan
		viewScan.Appearance.FocusedRow.BackColor = Color.FromArgb(191, 205, 219);
		viewScan.Appearance.FocusedRow.ForeColor = Color.Black;
		viewScan.Appearance.FocusedRow.Options.UseBackColor = true;
		viewScan.Appearance.FocusedRow.Options.UseForeColor = true;
		viewScan.Appearance.SelectedRow.BackColor = Color.FromArgb(191, 205, 219);
		viewScan.Appearance.SelectedRow.ForeColor = Color.Black;
		viewScan.Appearance.SelectedRow.Options.UseBackColor = true;
		viewScan.Appearance.SelectedRow.Options.UseForeColor = true;
		viewScan.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colPath, colStoreName, colStorePath, colStart, colStop, colChecked });
		viewScan.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
		viewScan.GridControl = gridScan;
		viewScan.Name = "viewScan";
		viewScan.OptionsBehavior.Editable = false;
		viewScan.OptionsCustomization.AllowFilter = false;
		viewScan.OptionsCustomization.AllowGroup = false;
		viewScan.OptionsFilter.AllowColumnMRUFilterList = false;
		viewScan.OptionsFilter.AllowFilterEditor = false;
		viewScan.OptionsFilter.AllowMRUFilterList = false;
		viewScan.OptionsMenu.EnableColumnMenu = false;
		viewScan.OptionsMenu.EnableFooterMenu = false;
		viewScan.OptionsMenu.EnableGroupPanelMenu = false;
		viewScan.OptionsNavigation.AutoMoveRowFocus = false;
		viewScan.OptionsNavigation.UseTabKey = false;
		viewScan.OptionsSelection.EnableAppearanceFocusedCell = false;
		viewScan.OptionsSelection.EnableAppearanceHideSelection = false;
		viewScan.OptionsSelection.MultiSelect = true;
		viewScan.OptionsSelection.UseIndicatorForSelection = false;
		viewScan.OptionsView.ShowAutoFilterRow = true;
		viewScan.OptionsView.ShowDetailButtons = false;
		viewScan.OptionsView.ShowGroupPanel = false;
		viewScan.OptionsView.ShowIndicator = false;
		viewScan.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] { new DevExpress.XtraGrid.Columns.GridColumnSortInfo(colStart, DevExpress.Data.ColumnSortOrder.Ascending) });
		viewScan.CustomDrawCell += OnViewCustomDrawCell;
		viewScan.CustomDrawEmptyForeground += OnViewCustomDrawEmptyForeground;
		viewScan.Click += OnViewClick;
		// colPath
		resources.ApplyResources(colPath, "colPath");
		colPath.ColumnEdit = textEdit;
		colPath.FieldName = "Dir";
		colPath.Name = "colPath";
		colPath.OptionsColumn.AllowFocus = false;
		// textEdit
		resources.ApplyResources(textEdit, "textEdit");
		textEdit.Name = "textEdit";
		// colStoreName
		resources.ApplyResources(colStoreName, "colStoreName");
		colStoreName.ColumnEdit = textEdit;
		colStoreName.FieldName = "StoreName";
		colStoreName.Name = "colStoreName";
		colStoreName.OptionsColumn.AllowFocus = false;
		// colStorePath
		resources.ApplyResources(colStorePath, "colStorePath");
		colStorePath.ColumnEdit = textEdit;
		colStorePath.FieldName = "StorePath";
		colStorePath.Name = "colStorePath";
		colStorePath.OptionsColumn.AllowFocus = false;
		// colStart
		resources.ApplyResources(colStart, "colStart");
		colStart.ColumnEdit = dateTimeEdit;
		colStart.FieldName = "Range.StartTimeLocal";
		colStart.Name = "colStart";
		colStart.OptionsColumn.AllowFocus = false;
		// colStop
		resources.ApplyResources(colStop, "colStop");
		colStop.ColumnEdit = dateTimeEdit;
		colStop.FieldName = "Range.StopTimeLocal";
		colStop.Name = "colStop";
		colStop.OptionsColumn.AllowFocus = false;
		// colChecked
		resources.ApplyResources(colChecked, "colChecked");
		colChecked.ColumnEdit = checkEdit;
		colChecked.FieldName = "IsChecked";
		colChecked.Name = "colChecked";
		colChecked.OptionsColumn.AllowFocus = false;
		// checkEdit
		checkEdit.Name = "checkEdit";
		checkEdit.ReadOnly = true;
		// gbOptions
		resources.ApplyResources(gbOptions, "gbOptions");
		gbOptions.Controls.Add(pnlFilterRange);
		gbOptions.Controls.Add(pnlFilterStore);
		gbOptions.Name = "gbOptions";
		gbOptions.TabStop = false;
		// pnlFilterRange
		pnlFilterRange.Controls.Add(label2);
		pnlFilterRange.Controls.Add(dtStop);
		pnlFilterRange.Controls.Add(cbFilterRange);
		pnlFilterRange.Controls.Add(dtStart);
		resources.ApplyResources(pnlFilterRange, "pnlFilterRange");
		pnlFilterRange.Name = "pnlFilterRange";
		// label2
		resources.ApplyResources(label2, "label2");
		label2.Name = "label2";
		// dtStop
		resources.ApplyResources(dtStop, "dtStop");
		dtStop.Format = DateTimePickerFormat.Custom;
		dtStop.Name = "dtStop";
		dtStop.ValueChanged += OnInputChanged;
		// cbFilterRange
		resources.ApplyResources(cbFilterRange, "cbFilterRange");
		cbFilterRange.Name = "cbFilterRange";
		cbFilterRange.UseVisualStyleBackColor = true;
		cbFilterRange.CheckedChanged += OnFilterRangeCheckedChanged;
		// dtStart
		resources.ApplyResources(dtStart, "dtStart");
		dtStart.Format = DateTimePickerFormat.Custom;
		dtStart.Name = "dtStart";
		dtStart.ValueChanged += OnInputChanged;
		// pnlFilterStore
		pnlFilterStore.Controls.Add(label6);
		pnlFilterStore.Controls.Add(cbFilterName);
		pnlFilterStore.Controls.Add(cbDeepScan);
		resources.ApplyResources(pnlFilterStore, "pnlFilterStore");
		pnlFilterStore.Name = "pnlFilterStore";
		// label6
		resources.ApplyResources(label6, "label6");
		label6.Name = "label6";
		// cbFilterName
		resources.ApplyResources(cbFilterName, "cbFilterName");
		cbFilterName.Checked = true;
		cbFilterName.CheckState = CheckState.Checked;
		cbFilterName.Name = "cbFilterName";
		cbFilterName.UseVisualStyleBackColor = true;
		cbFilterName.CheckedChanged += OnFilterNameCheckedChanged;
		// cbDeepScan
		resources.ApplyResources(cbDeepScan, "cbDeepScan");
		cbDeepScan.Name = "cbDeepScan";
		cbDeepScan.UseVisualStyleBackColor = true;
		// gbDestination
		gbDestination.Controls.Add(cbCustomStorePath);
		gbDestination.Controls.Add(btnBrowseCustomPath);
		gbDestination.Controls.Add(tbCustomStorePath);
		gbDestination.Controls.Add(label1);
		gbDestination.Controls.Add(rbToDestination);
		gbDestination.Controls.Add(cbCreateStores);
		gbDestination.Controls.Add(rbToOrigin);
		gbDestination.Controls.Add(cbStores);
		resources.ApplyResources(gbDestination, "gbDestination");
		gbDestination.Name = "gbDestination";
		gbDestination.TabStop = false;
		// cbCustomStorePath
		resources.ApplyResources(cbCustomStorePath, "cbCustomStorePath");
		cbCustomStorePath.Name = "cbCustomStorePath";
		cbCustomStorePath.UseVisualStyleBackColor = true;
		// btnBrowseCustomPath
		resources.ApplyResources(btnBrowseCustomPath, "btnBrowseCustomPath");
		btnBrowseCustomPath.Name = "btnBrowseCustomPath";
		btnBrowseCustomPath.UseVisualStyleBackColor = true;
		btnBrowseCustomPath.Click += OnBrowseClick;
		// tbCustomStorePath
		resources.ApplyResources(tbCustomStorePath, "tbCustomStorePath");
		tbCustomStorePath.Name = "tbCustomStorePath";
		// label1
		label1.BorderStyle = BorderStyle.Fixed3D;
		resources.ApplyResources(label1, "label1");
		label1.Name = "label1";
		// rbToDestination
		resources.ApplyResources(rbToDestination, "rbToDestination");
		rbToDestination.Checked = true;
		rbToDestination.Name = "rbToDestination";
		rbToDestination.TabStop = true;
		rbToDestination.UseVisualStyleBackColor = true;
		rbToDestination.CheckedChanged += OnDestinationCheckedChanged;
		// cbCreateStores
		resources.ApplyResources(cbCreateStores, "cbCreateStores");
		cbCreateStores.Name = "cbCreateStores";
		cbCreateStores.UseVisualStyleBackColor = true;
		cbCreateStores.CheckedChanged += OnCreateStoresCheckedChanged;
		// rbToOrigin
		resources.ApplyResources(rbToOrigin, "rbToOrigin");
		rbToOrigin.Name = "rbToOrigin";
		rbToOrigin.UseVisualStyleBackColor = true;
		rbToOrigin.CheckedChanged += OnDestinationCheckedChanged;
		// cbStores
		resources.ApplyResources(cbStores, "cbStores");
		cbStores.Name = "cbStores";
		cbStores.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("cbStores.Properties.Buttons")) });
		cbStores.SelectedIndexChanged += OnInputChanged;
		// gbInput
		gbInput.Controls.Add(cbDir);
		gbInput.Controls.Add(btnTest);
		gbInput.Controls.Add(btnBrowse);
		gbInput.Controls.Add(label5);
		gbInput.Controls.Add(label3);
		gbInput.Controls.Add(tbPass);
		gbInput.Controls.Add(tbUser);
		gbInput.Controls.Add(label4);
		resources.ApplyResources(gbInput, "gbInput");
		gbInput.Name = "gbInput";
		gbInput.TabStop = false;
		// cbDir
		resources.ApplyResources(cbDir, "cbDir");
		cbDir.AutoCompleteMode = AutoCompleteMode.Suggest;
		cbDir.AutoCompleteSource = AutoCompleteSource.ListItems;
		cbDir.Name = "cbDir";
		cbDir.TextChanged += OnDirTextChanged;
		// btnTest
		resources.ApplyResources(btnTest, "btnTest");
		btnTest.Name = "btnTest";
		btnTest.UseVisualStyleBackColor = true;
		btnTest.Click += OnTestClick;
		// btnBrowse
		resources.ApplyResources(btnBrowse, "btnBrowse");
		btnBrowse.Name = "btnBrowse";
		btnBrowse.UseVisualStyleBackColor = true;
		btnBrowse.Click += OnBrowseClick;
		// label5
		resources.ApplyResources(label5, "label5");
		label5.Name = "label5";
		// label3
		resources.ApplyResources(label3, "label3");
		label3.Name = "label3";
		// tbPass
		resources.ApplyResources(tbPass, "tbPass");
		tbPass.Name = "tbPass";
		// tbUser
		resources.ApplyResources(tbUser, "tbUser");
		tbUser.Name = "tbUser";
		tbUser.TextChanged += OnInputChanged;
		// label4
		resources.ApplyResources(label4, "label4");
		label4.Name = "label4";
		// timerScan
		timerScan.Interval = 250;
		timerScan.Tick += OnTimerTick;
		// dateTimeEdit
		resources.ApplyResources(dateTimeEdit, "dateTimeEdit");
		dateTimeEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("dateTimeEdit.Buttons")) });
		dateTimeEdit.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
		dateTimeEdit.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("repositoryItemDateEdit1.CalendarTimeProperties.Buttons")) });
		dateTimeEdit.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
		dateTimeEdit.HighlightHolidays = false;
		dateTimeEdit.HighlightTodayCell = DevExpress.Utils.DefaultBoolean.True;
		dateTimeEdit.Name = "dateTimeEdit";
		dateTimeEdit.ShowMonthNavigationButtons = DevExpress.Utils.DefaultBoolean.True;
		dateTimeEdit.ShowOk = DevExpress.Utils.DefaultBoolean.True;
		dateTimeEdit.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
		// hdstatt
		resources.ApplyResources(this, "$this");
		AutoScaleMode = AutoScaleMode.Font;
		Controls.Add(gbScan);
		Controls.Add(gbOptions);
		Controls.Add(gbDestination);
		Controls.Add(gbInput);
		Name = "ControlBackupScan";
		gbScan.ResumeLayout(false);
		((ISupportInitialize)gridScan).EndInit();
		((ISupportInitialize)viewScan).EndInit();
		((ISupportInitialize)textEdit).EndInit();
		((ISupportInitialize)checkEdit).EndInit();
		gbOptions.ResumeLayout(false);
		pnlFilterRange.ResumeLayout(false);
		pnlFilterRange.PerformLayout();
		pnlFilterStore.ResumeLayout(false);
		pnlFilterStore.PerformLayout();
		gbDestination.ResumeLayout(false);
		gbDestination.PerformLayout();
		((ISupportInitialize)cbStores.Properties).EndInit();
		gbInput.ResumeLayout(false);
		gbInput.PerformLayout();
		((ISupportInitialize)dateTimeEdit.CalendarTimeProperties).EndInit();
		((ISupportInitialize)dateTimeEdit).EndInit();
		ResumeLayout(false);
		PerformLayout();
	}

	/// <summary>
	/// Used by the hdstatbc setter to add each sorted, distinct directory.
	/// </summary>
	private void AddDir(string rDir)
	{
		cbDir.Items.Add(rDir);
	}
}
