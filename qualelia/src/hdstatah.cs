/*
 * Shows one store's signals in a tree and, for the selected signal, lists that signal's segments
 * in a grid, read through the markers client. From the tree the user can delete or deactivate
 * signals, and from the grid open a segment's file details. Setting the store or the markers
 * client calls UpdateContents, which refills the tree (from a per-store cache when caching is on)
 * and calls OnRefresh to fill the grid. Each tree selection change goes through
 * OnSelectionChanged, which sets the buttons, swaps the grid for the time period control when
 * exactly one time period is selected, and raises the help context event. Deleting runs
 * RemoveStores under a progress dialog, which polls for up to 30 seconds and then raises the
 * removal event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using qualelia;
using qualelia.HD.Common;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Status.Properties;
using qualelia.Utilities;
using qualelia.Utilities.Forms;
using DevExpress.Utils;
using qualelia.HD.Status;
using qualelia.HD.Status.Forms;
using HdTreeMode = qualelia.HD.Client.Interfaces.HdTreeMode;

internal partial class hdstatah : System.Windows.Forms.UserControl, hdcfcm
{
	//Required designer variable.
	private System.ComponentModel.IContainer components = null;
	/// <summary>
	/// Markers client set through hdstatak; while it is null, OnRefresh does nothing and
	/// UpdateContents leaves the tree empty.
	/// </summary>
	private hdstatm vn;
	private bool showAllLevels;
	private bool canModifyStore;
	/// <summary>
	/// Written by OnDeleteClick from the user's choice and read by RemoveStores; it is reset to
	/// false before each prompt, so stores that are not event stores are always removed, never
	/// deactivated.
	/// </summary>
	private bool deactivateStore;
	private bool allowDelete;
	/// <summary>
	/// Shown store; while it is null, UpdateContents and OnRefresh return at once.
	/// </summary>
	private HdStoreInfo store;
	private IHdReader reader;
	/// <summary>
	/// Backing delegate for hdstata; RemoveStores invokes it whether or not the removal finished in
	/// time.
	/// </summary>
	private System.EventHandler storesRemoved;
	/// <summary>
	/// Chooses which help key hdcfab returns.
	/// </summary>
	private bool timePeriodSelected;
	//NOTE: The following procedure is required by the Windows Form Designer
	//It can be modified using the Windows Form Designer.
	//Do not modify it using the code editor.
	private System.Windows.Forms.SplitContainer splitter;
	private System.Windows.Forms.GroupBox gbSignals;
	private System.Windows.Forms.Button btnDelete;
	private hdcfco treeControl;
	private System.Windows.Forms.GroupBox gbSegments;
	private DevExpress.XtraGrid.GridControl gridControl;
	private DevExpress.XtraGrid.Views.Grid.GridView gridView;
	private DevExpress.XtraGrid.Columns.GridColumn colBegin;
	private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit timeEdit;
	private DevExpress.XtraGrid.Columns.GridColumn colEnd;
	private DevExpress.XtraGrid.Columns.GridColumn colId;
	private DevExpress.XtraGrid.Columns.GridColumn colLevel;
	private System.Windows.Forms.Button btnOk;
	private System.Windows.Forms.Button btnRefresh;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.Panel panel2;
	private hdstataj ctrlTimePeriods;
	private System.Windows.Forms.Button btnReactivateSegments;
	
	//UserControl overrides dispose to clean up the component list.
	protected override void Dispose(bool disposing)
	{
        if (disposing && components != null)
        {
            components.Dispose();
        }
		base.Dispose(disposing);
	}
	
	//Required by the Windows Form Designer
	private void InitializeComponent()
	{
		global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(hdstatah));
		this.splitter = new global::System.Windows.Forms.SplitContainer();
		this.gbSignals = new global::System.Windows.Forms.GroupBox();
		this.treeControl = new global::hdcfco();
		this.panel1 = new global::System.Windows.Forms.Panel();
		this.btnDelete = new global::System.Windows.Forms.Button();
		this.ctrlTimePeriods = new global::qualelia.HD.Status.hdstataj();
		this.gbSegments = new global::System.Windows.Forms.GroupBox();
		this.gridControl = new global::DevExpress.XtraGrid.GridControl();
		this.gridView = new global::DevExpress.XtraGrid.Views.Grid.GridView();
		this.colLevel = new global::DevExpress.XtraGrid.Columns.GridColumn();
		this.colBegin = new global::DevExpress.XtraGrid.Columns.GridColumn();
		this.timeEdit = new global::DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
		this.colEnd = new global::DevExpress.XtraGrid.Columns.GridColumn();
		this.colId = new global::DevExpress.XtraGrid.Columns.GridColumn();
		this.panel2 = new global::System.Windows.Forms.Panel();
		this.btnReactivateSegments = new global::System.Windows.Forms.Button();
		this.btnRefresh = new global::System.Windows.Forms.Button();
		this.btnOk = new global::System.Windows.Forms.Button();
		((global::System.ComponentModel.ISupportInitialize)(this.splitter)).BeginInit();
		this.splitter.Panel1.SuspendLayout();
		this.splitter.Panel2.SuspendLayout();
		this.splitter.SuspendLayout();
		this.gbSignals.SuspendLayout();
		this.panel1.SuspendLayout();
		this.gbSegments.SuspendLayout();
		((global::System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
		((global::System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
		((global::System.ComponentModel.ISupportInitialize)(this.timeEdit)).BeginInit();
		this.panel2.SuspendLayout();
		this.SuspendLayout();
		//
		//splitter
		//
		resources.ApplyResources(this.splitter, "splitter");
		this.splitter.Name = "splitter";
		//
		//splitter.Panel1
		//
		this.splitter.Panel1.Controls.Add(this.gbSignals);
		//
		//splitter.Panel2
		//
		this.splitter.Panel2.Controls.Add(this.ctrlTimePeriods);
		this.splitter.Panel2.Controls.Add(this.gbSegments);
		//
		//gbSignals
		//
		this.gbSignals.Controls.Add(this.treeControl);
		this.gbSignals.Controls.Add(this.panel1);
		resources.ApplyResources(this.gbSignals, "gbSignals");
		this.gbSignals.Name = "gbSignals";
		this.gbSignals.TabStop = false;
		//
		//treeControl
		//
		this.treeControl.AggregateOptions = qualelia.HD.Client.Interfaces.HdTreeAggregateOptions.Exact | qualelia.HD.Client.Interfaces.HdTreeAggregateOptions.DisplayV5;
		this.treeControl.AllowDrag = false;
		this.treeControl.AttachedSignalFilter = false;
		this.treeControl.AutoCheck = false;
		this.treeControl.ContextOptions = qualelia.HD.Client.Interfaces.HdTreeContextOptions.Refresh | qualelia.HD.Client.Interfaces.HdTreeContextOptions.CopyText | qualelia.HD.Client.Interfaces.HdTreeContextOptions.BackupInfo;
		resources.ApplyResources(this.treeControl, "treeControl");
		this.treeControl.hdcfar = null;
		this.treeControl.hdcfas = global::System.Drawing.Color.Red;
		this.treeControl.LocationNameFilter = null;
		this.treeControl.LogicalFilter = qualelia.HD.Client.Interfaces.HdTreeLogicalFilter.None;
		this.treeControl.Mode = HdTreeMode.Signals;
		this.treeControl.MultiSelect = true;
		this.treeControl.Name = "treeControl";
		this.treeControl.SelectedSignalId = null;
		this.treeControl.ShowAsterisks = false;
		this.treeControl.ShowAttachments = false;
		this.treeControl.ShowBackupDates = false;
		this.treeControl.ShowCheckboxes = false;
		this.treeControl.SignalIdFilter = null;
		this.treeControl.StoreTypeFilter = qualelia.HD.Client.Interfaces.HdTreeTypeFilter.All;
		this.treeControl.WriteStatusFilter = qualelia.HD.Client.Interfaces.HdTreeWriteFilter.None;
		this.treeControl.SelectionChanged += new System.Action(this.OnSelectionChanged);
		//
		//panel1
		//
		this.panel1.Controls.Add(this.btnDelete);
		resources.ApplyResources(this.panel1, "panel1");
		this.panel1.Name = "panel1";
		//
		//btnDelete
		//
		resources.ApplyResources(this.btnDelete, "btnDelete");
		this.btnDelete.Name = "btnDelete";
		this.btnDelete.UseVisualStyleBackColor = true;
		this.btnDelete.Click += new System.EventHandler(this.OnDeleteClick);
		//
		//ctrlTimePeriods
		//
		this.ctrlTimePeriods.hdstatas = true;
		resources.ApplyResources(this.ctrlTimePeriods, "ctrlTimePeriods");
		this.ctrlTimePeriods.Name = "ctrlTimePeriods";
		this.ctrlTimePeriods.hdstatar = null;
		this.ctrlTimePeriods.hdstataq = null;
		//
		//gbSegments
		//
		this.gbSegments.Controls.Add(this.gridControl);
		this.gbSegments.Controls.Add(this.panel2);
		resources.ApplyResources(this.gbSegments, "gbSegments");
		this.gbSegments.Name = "gbSegments";
		this.gbSegments.TabStop = false;
		//
		//gridControl
		//
		resources.ApplyResources(this.gridControl, "gridControl");
		this.gridControl.MainView = this.gridView;
		this.gridControl.Name = "gridControl";
		this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.timeEdit});
		this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
		//
		//gridView
		//
		this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colLevel,
            this.colBegin,
            this.colEnd,
            this.colId});
		this.gridView.GridControl = this.gridControl;
		this.gridView.Name = "gridView";
		this.gridView.OptionsBehavior.AutoPopulateColumns = false;
		this.gridView.OptionsBehavior.Editable = false;
		this.gridView.OptionsCustomization.AllowColumnMoving = false;
		this.gridView.OptionsCustomization.AllowFilter = false;
		this.gridView.OptionsCustomization.AllowGroup = false;
		this.gridView.OptionsCustomization.AllowQuickHideColumns = false;
		this.gridView.OptionsDetail.AllowZoomDetail = false;
		this.gridView.OptionsDetail.EnableMasterViewMode = false;
		this.gridView.OptionsDetail.ShowDetailTabs = false;
		this.gridView.OptionsDetail.SmartDetailExpand = false;
		this.gridView.OptionsFilter.AllowColumnMRUFilterList = false;
		this.gridView.OptionsFilter.AllowFilterEditor = false;
		this.gridView.OptionsFilter.AllowMRUFilterList = false;
		this.gridView.OptionsMenu.EnableColumnMenu = false;
		this.gridView.OptionsMenu.EnableFooterMenu = false;
		this.gridView.OptionsMenu.EnableGroupPanelMenu = false;
		this.gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
		this.gridView.OptionsSelection.EnableAppearanceHideSelection = false;
		this.gridView.OptionsSelection.UseIndicatorForSelection = false;
		this.gridView.OptionsView.ShowDetailButtons = false;
		this.gridView.OptionsView.ShowGroupPanel = false;
		this.gridView.OptionsView.ShowIndicator = false;
		this.gridView.OptionsView.ShowPreviewRowLines = DevExpress.Utils.DefaultBoolean.False;
		this.gridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colBegin, DevExpress.Data.ColumnSortOrder.Descending)});
		this.gridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.OnGridCustomDrawCell);
		this.gridView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnGridMouseMove);
		this.gridView.DoubleClick += new System.EventHandler(this.OnGridDoubleClick);
		//
		//colLevel
		//
		resources.ApplyResources(this.colLevel, "colLevel");
		this.colLevel.FieldName = "Level";
		this.colLevel.Name = "colLevel";
		this.colLevel.OptionsColumn.AllowEdit = false;
		this.colLevel.OptionsColumn.AllowFocus = false;
		//
		//colBegin
		//
		resources.ApplyResources(this.colBegin, "colBegin");
		this.colBegin.ColumnEdit = this.timeEdit;
		this.colBegin.FieldName = "Start";
		this.colBegin.Name = "colBegin";
		this.colBegin.OptionsColumn.AllowEdit = false;
		this.colBegin.OptionsColumn.AllowFocus = false;
		//
		//timeEdit
		//
		resources.ApplyResources(this.timeEdit, "timeEdit");
		this.timeEdit.DisplayFormat.FormatString = "g";
		this.timeEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
		this.timeEdit.Name = "timeEdit";
		//
		//colEnd
		//
		resources.ApplyResources(this.colEnd, "colEnd");
		this.colEnd.ColumnEdit = this.timeEdit;
		this.colEnd.FieldName = "Stop";
		this.colEnd.Name = "colEnd";
		this.colEnd.OptionsColumn.AllowEdit = false;
		this.colEnd.OptionsColumn.AllowFocus = false;
		//
		//colId
		//
		resources.ApplyResources(this.colId, "colId");
		this.colId.FieldName = "FileName";
		this.colId.Name = "colId";
		this.colId.OptionsColumn.AllowEdit = false;
		this.colId.OptionsColumn.AllowFocus = false;
		//
		//panel2
		//
		this.panel2.Controls.Add(this.btnReactivateSegments);
		this.panel2.Controls.Add(this.btnRefresh);
		this.panel2.Controls.Add(this.btnOk);
		resources.ApplyResources(this.panel2, "panel2");
		this.panel2.Name = "panel2";
		//
		//btnReactivateSegments
		//
		resources.ApplyResources(this.btnReactivateSegments, "btnReactivateSegments");
		this.btnReactivateSegments.Name = "btnReactivateSegments";
		this.btnReactivateSegments.UseVisualStyleBackColor = true;
		this.btnReactivateSegments.Click += new System.EventHandler(this.OnReactivateSegmentsClick);
		//
		//btnRefresh
		//
		resources.ApplyResources(this.btnRefresh, "btnRefresh");
		this.btnRefresh.Name = "btnRefresh";
		this.btnRefresh.UseVisualStyleBackColor = true;
		this.btnRefresh.Click += new System.EventHandler(this.OnRefresh);
		//
		//btnOk
		//
		resources.ApplyResources(this.btnOk, "btnOk");
		this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.btnOk.Name = "btnOk";
		this.btnOk.UseVisualStyleBackColor = true;
		//
		//$this
		//
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.splitter);
		this.Name = "ControlStoreDetails";
		this.splitter.Panel1.ResumeLayout(false);
		this.splitter.Panel2.ResumeLayout(false);
		((global::System.ComponentModel.ISupportInitialize)(this.splitter)).EndInit();
		this.splitter.ResumeLayout(false);
		this.gbSignals.ResumeLayout(false);
		this.panel1.ResumeLayout(false);
		this.gbSegments.ResumeLayout(false);
		((global::System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
		((global::System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
		((global::System.ComponentModel.ISupportInitialize)(this.timeEdit)).EndInit();
		this.panel2.ResumeLayout(false);
		this.ResumeLayout(false);
	}
	
	//Raised after the selected stores were removed or deactivated
	public event System.EventHandler hdstata
	{
		add
		{
			// Lock-free subscribe: if another thread changed the field between the read and the
			// exchange, CompareExchange returns the newer delegate and the loop retries with it,
			// so no handler is lost.
			System.EventHandler current = storesRemoved;
			System.EventHandler original;
			do
			{
				original = current;
				System.EventHandler combined = (System.EventHandler) System.Delegate.Combine(original, value);
				current = System.Threading.Interlocked.CompareExchange(ref storesRemoved, combined, original);
			} while (!object.ReferenceEquals(current, original));
		}
		remove
		{
			// Same retry loop as add, using Delegate.Remove.
			System.EventHandler current = storesRemoved;
			System.EventHandler original;
			do
			{
				original = current;
				System.EventHandler combined = (System.EventHandler) System.Delegate.Remove(original, value);
				current = System.Threading.Interlocked.CompareExchange(ref storesRemoved, combined, original);
			} while (!object.ReferenceEquals(current, original));
		}
	}

    public hdstatah()
	{
        hotRowHandle = -1;
		// A null cache means per-store caching is off until hdstatam is set to true.
		storeCache = null;
		vn = null;
		store = null;
		showAllLevels = true;
        canModifyStore = false;
        deactivateStore = false;
        allowDelete = true;
		InitializeComponent();
		InitImages();
		// With en-US settings, "M/d/yyyy" plus "h:mm:ss tt" gives "M/d/yyyy h:mm:ss tt", which the
		// replace turns into "M/d/yyyy h:mm:ss.fff tt", so the grid times show milliseconds and
		// the designer's "g" format is overridden.
		var timeFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
		timeEdit.DisplayFormat.FormatString = timeFormat.Replace("ss", "ss.fff");
		
		treeControl.SetComparer(new PdaSignalComparer());
		
		// Replaces the designer's None filter.
		treeControl.LogicalFilter = HdTreeLogicalFilter.Level | HdTreeLogicalFilter.TimePeriod | HdTreeLogicalFilter.Event | HdTreeLogicalFilter.Dynamic | HdTreeLogicalFilter.Length;
		
		treeControl.Dock = DockStyle.Fill;
		panel1.Dock = DockStyle.Bottom;
		// With nothing selected yet, this disables delete and refresh, hides the time period
		// control and shows the segments group.
		OnSelectionChanged();
		RaiseHelpContextChanged(); //report properties that we are showing here     		
	}

    private void InitImages()
    {
        btnDelete.Image = qualelia.Icons.Gui.Standard.Images.Delete(16);
        btnRefresh.Image = qualelia.Icons.Gui.Standard.Images.Refresh(16);
    }
	
	//shows the segments of all levels and the level column (time stores)
	public bool hdstatag
	{
        get { return showAllLevels; }
		set
		{
			// Only a real change reloads, because the level column and the level passed in time
			// segment requests (-1 for all levels, 0 otherwise) both depend on this flag.
			if(showAllLevels != value)
			{
				showAllLevels = value;
				UpdateContents();
			}
		}
	}

    public bool ard
    {
        get { return btnReactivateSegments.Visible; }
        set { btnReactivateSegments.Visible = value; }
    }
	
	//shows the signal tree and the segments grid without their group boxes
	public bool hdstatai
	{
        // True when the tree sits directly in the splitter panel instead of inside its group box.
        get { return treeControl.Parent == splitter.Panel1; }
        set
        {
            // Adding a control to another Controls collection takes it out of its old parent, so
            // this check stops the controls from being moved again.
            if (value == hdstatai) return;
            gbSignals.Visible = !value;
            gbSegments.Visible = !value;
            if (value)
            {
                // In this mode panel1 and panel2 stay inside the hidden group boxes, so their
                // buttons are not shown.
                splitter.Panel1.Controls.Add(treeControl);
                splitter.Panel2.Controls.Add(gridControl);
            }
            else
            {
                gbSignals.Controls.Add(treeControl);
                gbSegments.Controls.Add(gridControl);
            }
            // Bringing the fill-docked controls to the front of the z-order makes them dock last,
            // so they take only the space left by sibling panels.
            treeControl.BringToFront();
            gridControl.BringToFront();
        }
    }

    public bool hdstataj
    {
        get { return allowDelete; }
        set
        {
            // btnDelete.Enabled is not recomputed here; that waits for the next selection change.
            allowDelete = value;
            ctrlTimePeriods.hdstatas = value;
            btnDelete.Visible = value;
        }
    }
	
	//sets the MarkersClient owned by the control that uses this one
	public hdstatm hdstatak
	{
        set
        {
            // Unsubscribing from the old client first keeps a replaced client from still
            // triggering reloads; both of its events lead to the same reset handler.
            if (vn != null)
            {
                vn.UpdateSignalsEvent -= new Action(OnMarkersClientReset);
                ((hdstatn)vn).hdstata -= new Action(OnMarkersClientReset);
            }
            vn = value;
            if (vn != null)
            {
                vn.UpdateSignalsEvent += new Action(OnMarkersClientReset);
                ((hdstatn)vn).hdstata += new Action(OnMarkersClientReset);
            }
            UpdateContents();
        }
	}
	
	//the reader that the control uses
	public IHdReader hdstatal
	{
        set
        {
            // The reader feeds both the tree and the time period control; only the user rights are
            // recomputed, because contents reload only on store or client changes.
            reader = value;
            treeControl.hdcfar = value;
            ctrlTimePeriods.hdstatc(value);
            UpdateUserRights();
        }
	}
	
	private void OnMarkersClientReset() //markers client was reset
	{
		// Client events may arrive on another thread, so the call is re-posted asynchronously to
		// the UI thread.
		if(InvokeRequired)
		{
			BeginInvoke(new Action(OnMarkersClientReset));
			return;
		}
		// Clearing the grid first keeps segments from the old client from being shown.
		gridControl.DataSource = null;
		UpdateContents();
	}
	
	//asks the current user if can remove any store
	private void UpdateUserRights()
	{
		PdaClientUser user = null;
		try 
		{
            // Any exception leaves user null, which makes canModifyStore false.
            user = reader?.UserManager?.GetCurrentUser() as PdaClientUser;
		}
		catch
		{
		} // in design mode, the reader is not set
		
		PdaClientUser.HdStoreRight modifyRight = null;
		if(user != null)
		{
			// Only the first ModStore right found is used.
			foreach(PdaClientUser.HdStoreRight right in user.StoreRights)
			{
				if(right.StoreRight == PdaClientUser.StoreFlags.ModStore )
				{
					modifyRight = right;
					break;
				}
			}
		}
		
		// The user may modify when user management is inactive, when the user has no ModStore
		// right, when that right covers all stores, or when the store's name is in its allowed
		// list. For example, with a right limited to ["A"] and store "B", the result is false.
		// reader.UserManager cannot be null here, because user is non-null only when the chain
		// above resolved.
		canModifyStore = user != null && (!reader.UserManager.IsActive() || modifyRight == null || modifyRight.StoreRange == PdaClientUser.HdStoreRight.StoreRightRange.AllStores || (store != null && modifyRight.AllowedStores.Contains(store.Name)));
	}
	
	//if true, the store data read from the markers client is cached per store
	//default is false
	public bool hdstatam
	{
        // Caching is on exactly when the dictionary exists; turning it off discards everything
        // cached.
        get { return storeCache != null; }
		set
		{
			if(value)
			{
				if(storeCache == null)
				{
					// The comparer lets separate HdStoreInfo instances with the same type, name
					// and path share one entry.
					storeCache = new Dictionary<HdStoreInfo, HdReaderStore>(new StoreInfoComparer());
				}
			}
			else
			{
				storeCache = null;
			}
		}
	}
	
	private System.Collections.Generic.Dictionary<HdStoreInfo, HdReaderStore> storeCache;
	
	//the store that is shown in the control
	public HdStoreInfo hdstatan
	{
        get { return store; }
        set
        {
            // Rights are recomputed after the reload because allowed stores are matched by store
            // name.
            store = value;
            ctrlTimePeriods.hdstatar = value;
            UpdateContents();
            UpdateUserRights();
        }
	}
	
	
	//updates the control contents (signals, markers)
	private void UpdateContents()
	{
		if(store == null) return;
		
		treeControl.BeginStateChange();
		
		// The level column is shown only for time stores, and only when all levels are shown.
		colLevel.Visible = false;
		if(store.Type == HdStoreType.Time)
		{
            colLevel.Visible = showAllLevels;
		}
		else if(store.Type == HdStoreType.Event || store.Type == HdStoreType.DynEvent)
		{
			btnRefresh.Enabled = true;
		}
		
		// Refreshes the grid for whichever signal is still selected before the tree is rebuilt.
		OnRefresh(btnRefresh, EventArgs.Empty);
		
		var displayV5 = false;
		var readerStores = new List<HdReaderStore>();
		if(vn != null)
		{
            HdReaderStore readerStore = null;
            displayV5 = ((hdstatn)vn).hdstatd();
			// The cache is checked first; on a miss the client is asked by UNC path.
			if(storeCache != null) storeCache.TryGetValue(store, out readerStore);
			if(readerStore == null)
			{
				readerStore = vn.hdstatp(store.UncPath);
				// A null result is not cached, so a store that could not be read is requested
				// again on the next update.
				if(storeCache != null && readerStore != null) storeCache[store] = readerStore;
			}
			if(readerStore != null) readerStores.Add(readerStore);		
		}
		
		treeControl.EndStateChange();
		treeControl.UpdateNodes(readerStores, displayV5, true);
		treeControl.hdcfaa(false, FindPositionCallback.FindSelected);
	}	
	
	
	private EventHandler<hdcfcl> helpContextChanged = null;
	public event EventHandler<hdcfcl> hdcfac
	{
		add { EventHandler<hdcfcl> current = helpContextChanged; EventHandler<hdcfcl> original; do { original = current; EventHandler<hdcfcl> combined = (EventHandler<hdcfcl>)System.Delegate.Combine(original, value); current = System.Threading.Interlocked.CompareExchange(ref helpContextChanged, combined, original); } while(!object.ReferenceEquals(current, original)); }
		remove { EventHandler<hdcfcl> current = helpContextChanged; EventHandler<hdcfcl> original; do { original = current; EventHandler<hdcfcl> combined = (EventHandler<hdcfcl>)System.Delegate.Remove(original, value); current = System.Threading.Interlocked.CompareExchange(ref helpContextChanged, combined, original); } while(!object.ReferenceEquals(current, original)); }
	}
    public string hdcfab => timePeriodSelected ? "HdSv_HDManager_HD_store_time_period_detail" : "HdSv_HDManager_HD_store_detail";
    private void RaiseHelpContextChanged()
	{
        helpContextChanged?.Invoke(this, new hdcfcl(hdcfab));
	}

    public string hdstatao
    {
        get { return treeControl.SelectedSignalId; }
        set { treeControl.SelectedSignalId = value; }
    }
	
	//called when the selection in the tree control changes
	private void OnSelectionChanged()
	{
		// The grid is cleared on every selection change and is refilled only when a signal id is
		// selected.
		gridControl.DataSource = null;
		var selectedIds = treeControl.hdcfak(false, true, false);
		var isTimePeriod = selectedIds.Any(id => HdId.IsTimePeriodStoreId(id));
		
		// Delete needs permission, something selected in either of the tree's lists, and no time
		// period id in the selection.
		btnDelete.Enabled = allowDelete && ((selectedIds.Length > 0) || (treeControl.hdcfal().Length > 0)) && isTimePeriod == false;
		btnRefresh.Enabled = !string.IsNullOrEmpty(treeControl.SelectedSignalId);
		
		
		// The two visibilities are exact complements: a single selected time period shows its
		// control in place of the segments group.
		ctrlTimePeriods.Visible = isTimePeriod && (selectedIds.Length == 1);
		gbSegments.Visible = isTimePeriod == false || (selectedIds.Length != 1);
			
		if(ctrlTimePeriods.Visible)
		{
			ctrlTimePeriods.hdstataq = HdId.GetTimePeriodStoreName(selectedIds[0]);
			ctrlTimePeriods.hdstatk();
		}
		
		if(btnRefresh.Enabled)
		{
			OnRefresh(btnRefresh, EventArgs.Empty);
		}
		
		// Updated before raising the event so subscribers read the new help key from hdcfab.
		timePeriodSelected = isTimePeriod;
		RaiseHelpContextChanged();
	}
	

	
	//updates the segments in the grid
	private void OnRefresh(System.Object sender, EventArgs e)
	{
		// Needs both a store and a markers client; the cursor set below is restored in finally
		// even if the read throws.
		if(store == null || vn == null) return;
		
		var previousCursor = Cursor;
		Cursor = Cursors.WaitCursor;
		try
		{
            HdSegmentRequest request = null;
			string signalId = treeControl.SelectedSignalId;
			if(!string.IsNullOrEmpty(signalId))
			{
				if(store.Type == HdStoreType.Event || store.Type == HdStoreType.DynEvent)
				{
					// Event and dynamic event stores request by sub-id; time stores add a level
					// (-1 for all, 0 for base); length stores also pass the location. Other store
					// types build no request and leave the grid as it is.
					request = new HdSegmentRequest(store.UncPath, HdId.GetSubId(signalId), TimeRangeUtc.Infinite);
				}
				else if(store.Type == HdStoreType.Time)
				{
                    request = new TimeSegmentRequest(store.UncPath, HdId.GetSubId(signalId), showAllLevels ? -1 : 0, TimeRangeUtc.Infinite);
				}
                else if (store.Type == HdStoreType.Length)
                {
                    request = new LengthSegmentRequest(store.UncPath, HdId.GetLocation(signalId), HdId.GetSubId(signalId), TimeRangeUtc.Infinite);
                }
			}
            if (request != null)
            {
                request.CheckAttachments = false;
                // A null reply counts as an empty list; null segments and segments with invalid
                // ranges are dropped before binding.
                var listSegments = (vn.hdstaty(request) ?? new List<HdSegmentInfo>());
                listSegments.RemoveAll(s => s == null || !(s.Range.IsValid()));
                gridControl.DataSource = listSegments;
                gridControl.RefreshDataSource();
            }
        }
		finally
		{
			Cursor = previousCursor;
		}
	}
	
	
	//the function called to remove / deactivate the store(s)
	private void RemoveStores(hdcfdc progress)
	{
		// Stays true when the removal instance did not start, so that case also reports the error
		// at the end.
		bool timedOut = true;
		var ids = new List<string>();
		if(store != null)
		{
			bool notDynamic = store.Type != HdStoreType.DynEvent;
			var selectedIds = treeControl.hdcfak(false, notDynamic, false);
	
			// Length stores send location and sub-id merged by Escaper, dynamic event stores send
			// full ids from both tree lists, and other stores send only the sub-ids of the
			// selected ids.
			if(store.Type == HdStoreType.Length)
            {
                var parts = new string[2];
                foreach (var id in selectedIds)
                {
                    parts[0] = HdId.GetLocation(id);
                    parts[1] = HdId.GetSubId(id);
                    ids.Add(Escaper.Merge(parts));
                }
            }
            else if (store.Type == HdStoreType.DynEvent)
			{
				string[] otherIds = treeControl.hdcfal();
				ids.AddRange(selectedIds);
				ids.AddRange(otherIds);
			}
			else
			{
                foreach (var id in selectedIds) ids.Add(HdId.GetSubId(id));
			}
		}
		
		using (var remover = new HdStoreClient(((hdstatn)vn).hdstatd, ((hdstatn)vn).hdstatc, false, reader.UserManager.UserType, reader.UserLoginInfo))
		{
			// Starts the removal or deactivation; the result tells whether an instance actually
			// started.
			var instanceStarted = remover.RemoveStoreSignals(store.Name, ids, deactivateStore, progress.hdcff);
			if (instanceStarted)
			{
				timedOut = false;
				// Polls every 500 ms until done or until more than 30 seconds have passed since
				// progress.hdcfk; Duration makes the gap absolute. For example, 31 seconds gives
				// timedOut true.
				while (!timedOut && !remover.IsRemoveStoreSignalsDone())
				{
					System.Threading.Thread.Sleep(500);
					timedOut = (DateTime.UtcNow - progress.hdcfk).Duration() > TimeSpan.FromSeconds(30);
				}
			}
		}
		
		// Raised on every path so listeners can reload even after a timeout.
		storesRemoved?.Invoke(this, EventArgs.Empty);
		if(timedOut) progress.hdcfe(new HdValidationMessage(HdValidationType.Error, Resources.hdstatdg));
	}
	
	//called when "Delete" button is pressed
	private void OnDeleteClick(System.Object sender, EventArgs e)
	{
		string[] selectedIds = treeControl.hdcfak(false, true, false);
		string[] otherIds = treeControl.hdcfal();
		// Nothing selected in either list means nothing to remove.
		if(selectedIds.Length == 0 && otherIds.Length == 0) return;
        if (!canModifyStore)
        {
            MessageBox.Show(Resources.hdstathv, Resources.hdstatdf, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
        }
		var confirmed = false;
        // Reset so a cancelled prompt, or a store that is not an event store, never carries over
        // an earlier deactivate choice.
        deactivateStore = false;
		if(store.Type == HdStoreType.DynEvent || store.Type == HdStoreType.Event )
		{
			var dialog = new hdcfbh();
			dialog.hdcfz = string.Format(Resources.hdstatdh, selectedIds.Length);
			dialog.hdcfx = Resources.hdstatdf;
			dialog.hdcfaa = hdcfbc.hdcfg;
			dialog.hdcfab = hdcfbd.hdcfk;
			dialog.hdcfaf = new hdcfbg[] {
				new hdcfbg(0, Resources.hdstateb),
				new hdcfbg(1, Resources.hdstatec)
			};
			dialog.hdcfaj = true;
	
			// Choice 0 means remove and 1 means deactivate; any other result leaves confirmed
			// false.
			var choice = dialog.Show(dialog.hdcfau ? null : this, out _);
			if(choice == 0)
			{
				// remove
				confirmed = true;
				deactivateStore = false;
			}
			else if(choice == 1)
			{
				// deactivate
				confirmed = true;
                deactivateStore = true;
			}
		}
		else
		{
			// The count shown counts only the selected ids, not the tree's other list.
			confirmed = MessageBox.Show(string.Format(Resources.hdstatdh, selectedIds.Length), Resources.hdstatdf, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK;
		}
	
		if(confirmed)
		{
			using (var progress = new hdcfdc(Resources.hdstatdf))
			{
				// RemoveStores runs under the progress dialog; afterwards OnSelectionChanged
				// resets buttons and the grid.
				progress.hdcfd(new hdcfdc.hdcfa(RemoveStores));
				progress.ShowDialog(this);
			}
			
			OnSelectionChanged();
		}
	}

    /// <summary>
    /// Row under the mouse in the file name column, or -1 for none; it decides which cell draws the
    /// file icon.
    /// </summary>
    private int hotRowHandle = -1;
	private void OnGridMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
	{
        var previousRowHandle = hotRowHandle;
        var hitInfo = gridView.CalcHitInfo(e.X, e.Y);
        if (hitInfo.InRow && hitInfo.Column == colId)
        {
            hotRowHandle = hitInfo.RowHandle;
        }
        else
        {
            hotRowHandle = -1;
        }

        // Only the old and new hot cells are repainted, and only when the hot row changes.
        if (previousRowHandle != hotRowHandle)
        {
            if (previousRowHandle >= 0)
                gridView.InvalidateRowCell(previousRowHandle, colId);
            if (hotRowHandle >= 0)
                gridView.InvalidateRowCell(hotRowHandle, colId);
        }
	}
	
	private void OnGridCustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
	{
		// Negative handles are not data rows, so only data cells of the file name column are drawn
		// here.
		if(e.RowHandle < 0 || e.Column != colId) return;
		
		e.Handled = true;
		e.Appearance.DrawBackground(e.Cache, e.Bounds);
		var textBounds = new Rectangle(e.Bounds.X + 2, e.Bounds.Y, e.Bounds.Width - 2, e.Bounds.Height);
		e.Appearance.DrawString(e.Cache, e.DisplayText, textBounds);
        if (e.RowHandle != hotRowHandle) return;
        Image fileImage = Resources.hdstatfz;
		// The icon sits 1 px from the right edge and is centered vertically: a 20 px cell with a
		// 16 px icon puts it 2 px below the top.
		e.Graphics.DrawImageUnscaled(fileImage, textBounds.Right - fileImage.Width - 1, textBounds.Top + (textBounds.Height - fileImage.Height) / 2);
	}
	
	private void OnGridDoubleClick(object sender, EventArgs e)
	{
		// The event carries no position, so the hit is recomputed from the cursor.
		var point = gridControl.PointToClient(Cursor.Position);
		var hitInfo = gridView.CalcHitInfo(point);
		
		if(hitInfo.InRow == false || hitInfo.Column != colId) return;
		
		var cellInfo = ((DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo)gridView.GetViewInfo()).GetGridCellInfo(hitInfo.RowHandle, hitInfo.Column);
		Image fileImage = Resources.hdstatfz;
		// Uses the same geometry as the drawing code, because textBounds.Right equals the cell's
		// right edge; only a double-click on the icon opens the dialog.
		var imageBounds = new Rectangle(cellInfo.Bounds.Right - fileImage.Width - 1, cellInfo.Bounds.Top + (cellInfo.Bounds.Height - fileImage.Height) / 2, fileImage.Width, fileImage.Height);
		
		if(imageBounds.Contains(hitInfo.HitPoint) == false) return;
		
		// Maps the row handle to a list index, because sorting by begin time descending reorders
		// the rows.
		var rowIndex = gridView.GetDataSourceRowIndex(hitInfo.RowHandle);
		if(rowIndex >= 0)
		{
			var segments = gridControl.DataSource as System.Collections.Generic.List<HdSegmentInfo>;
			HdSegmentInfo segment = segments[rowIndex];
			if(segment != null)
			{
				var fileInfo = vn.hdstatz(store.UncPath, segment.Id);
				// When the client returns no file info, a basic one is built from the store name
				// and segment id.
				if(fileInfo == null) fileInfo = new HdSegmentFileInfo(store.Name, segment.Id);
								
				string signalSubId = string.Empty;
				if(treeControl.SelectedSignalId != null)
				{
					signalSubId = HdId.GetSubId(treeControl.SelectedSignalId);
				}
				
				using (var dialog = new FileInfoForm(fileInfo, signalSubId))
				{
					dialog.ShowDialog(this);
				}
			}
		}
		// The modal dialog took the mouse away, so the hot row is cleared.
		hotRowHandle = -1;
	}

    private void OnReactivateSegmentsClick(object sender, System.EventArgs e)
    {
        // Opens the reactivation dialog modally, centered on the parent, for the current client
        // and store.
        new FormSegmentReactivation(vn, store)
        {
            StartPosition = FormStartPosition.CenterParent,
        }.ShowDialog(this);
    }

	private class StoreInfoComparer : System.Collections.Generic.IEqualityComparer<qualelia.HD.Common.HdStoreInfo>
	{
		public bool Equals(qualelia.HD.Common.HdStoreInfo x, qualelia.HD.Common.HdStoreInfo y)
		{
			if(x == null) return y == null;
			if(y == null) return false;
			
			// Equality needs type, name and path to match, while the hash uses the path alone,
			// which stays consistent because equal items share a path.
			return x.Type == y.Type && x.Name == y.Name && x.UncPath == y.UncPath;
		}

		public int GetHashCode(qualelia.HD.Common.HdStoreInfo storeInfo)
		{
			return storeInfo != null ? storeInfo.UncPath.GetHashCode() : 0;
		}
	}
}
