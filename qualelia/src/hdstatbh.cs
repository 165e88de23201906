/*
 * Shows and edits a server's access settings: reserved licenses per client, allow or deny filters
 * by client name and address range, and a live grid of connected clients. The constructor loads
 * the config from the server, keeps a clone as the saved baseline and, when editing is requested,
 * asks the server for a lock keyed by serverId. Each grid binds a BindingList of view models that
 * wrap the same entry objects held in config, so cell edits change config directly and each edit
 * re-validates the row. OnCellValueChanged turns OK and Apply on or off from those row errors.
 * SaveConfig sends both the baseline and the edited config, and the lock is released on OK or
 * Cancel; window closing is routed through OnCancel. A one-second timer refreshes the client grid,
 * and that grid feeds client names back into the editors' drop-down lists.
 */
#nullable disable
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using qualelia.HD.Common;
using qualelia.HD.Status;

/// <summary>
/// Reports its outcome through DialogResult: OK only after OnOk saves successfully, and Cancel from
/// OnCancel. None keeps the form open.
/// </summary>
public class hdstatbh : Form
{
    /// <summary>
    /// Key used for the lock request, the save call and the lock release. It is built once in the
    /// constructor and never changes.
    /// </summary>
    private readonly string serverId;
    /// <summary>
    /// The config being edited. The field is readonly, but its contents change in place through the
    /// row view models and ApplyCheckBoxes.
    /// </summary>
    private readonly HdSACConfig config;
    /// <summary>
    /// True only when the server granted the lock. It decides whether OK and Apply can be enabled
    /// and whether Cancel prompts and releases the lock.
    /// </summary>
    private readonly bool canEdit;
    /// <summary>
    /// Baseline for IsModified and for the save call. A null value here makes IsModified report no
    /// changes.
    /// </summary>
    private HdSACConfig savedConfig;
    private int clientLicenseCount;
    private int qPanelLicenseCount;
    private readonly BindingList<SACReservedLicensesVM> reservedLicenses;
    private readonly BindingList<SACFilterVM> filters;
    /// <summary>
    /// Row handle whose tooltip is cached in toolTipInfo. It starts at -1, so the first hover over
    /// any row builds the tooltip.
    /// </summary>
    private int toolTipRowHandle;
    /// <summary>
    /// Cached tooltip for toolTipRowHandle, or null when that row has no error.
    /// </summary>
    private ToolTipControlInfo toolTipInfo;
    private ClientDiagGrid clientsGrid;
    /// <summary>
    /// Set once OK or Cancel has finished, so OnClosing does not run OnCancel a second time.
    /// </summary>
    private bool closed;
    private IContainer components;
    private Button btOk;
    private Button btCancel;
    private Panel pnlBottom;
    private GroupBox gbReserved;
    private CheckBox ckReservedLicenses;
    private GroupBox gbFilters;
    private CheckBox ckAllowClients;
    private GridControl gridLic;
    private GridView gridViewLic;
    private GridColumn colClientName;
    private RepositoryItemComboBox repClientNameEditor;
    private GridColumn colClientLicense;
    private RepositoryItemCheckEdit repCheckEdit;
    private GridColumn colQPanelLicense;
    private Button btDeleteLic;
    private Button btAddLic;
    private Button btDeleteFilter;
    private Button btAddFilter;
    private GridControl gridFilters;
    private GridView gridViewFilters;
    private GridColumn colRangeName;
    private RepositoryItemTextEdit repTextEdit;
    private GridColumn colFromAddress;
    private GridColumn colToAddress;
    protected ToolTipController toolTipController;
    private TextBox tbQPanelLic;
    private Label lblQPanelLic;
    private TextBox tbPdaClientLic;
    private Label lblPdaClientLic;
    private GroupBox gbClientConnections;
    private System.Windows.Forms.Timer refreshTimer;
    private Panel pnlDiagGrid;
    private Button btApply;
    private Splitter splitterResLic;
    private Splitter splitterRanges;
    private GridColumn colAllowOrDisallow;
    private RepositoryItemImageComboBox repAllowOrDisallow;
    private GridColumn colClientNamePattern;
    private RepositoryItemComboBox repIpEdit;
    private RepositoryItemComboBox repClientNamePatternEditor;
    /// <summary>
    /// edit asks for the lock. localClientUsingQPanel feeds the Q-panel rule of the reservation
    /// rows. owner is the parent of the lock message, because this form is not shown yet.
    /// </summary>
    public hdstatbh(bool edit, bool localClientUsingQPanel, IWin32Window owner)
    {
        this.clientLicenseCount = -1;
        this.qPanelLicenseCount = -1;
        this.toolTipRowHandle = -1;
        // The server id is built from the part of the hdstatc result before the first '_'. Its
        // last character is dropped and backslashes become forward slashes. The same id is used to
        // lock, save and unlock.
        string folder = hdstatn.hdstatc(false, "").Split('_')[0];
        // For an input such as "X:\data\_rest", the split gives "X:\data\", dropping the last
        // character gives "X:\data", and the replace gives "X:/data". The part before '_' needs at
        // least one character, or Substring throws.
        folder = folder.Substring(0, folder.Length - 1);
        this.serverId = folder.Replace('\\', '/');
        // Every control used below is created here, so this call must come before any code that
        // touches a control.
        this.InitializeComponent();
        this.SetIcon();
        this.SetButtonImages();
        // Editing stays off unless the server grants the lock. Any failure while loading the
        // config also leaves the dialog read-only.
        this.canEdit = false;
        // The field is static, so the value applies to every reservation row, including rows of
        // any other instance of this dialog.
        SACReservedLicensesVM.LocalClientUsingQPanel = localClientUsingQPanel;
        try
        {
            // The clone gives savedConfig its own copy, so later edits to config leave the
            // baseline unchanged.
            this.config = Server.hdstatbj();
            this.savedConfig = this.config.Clone();
            if (edit)
            {
                string text;
                try
                {
                    (bool locked, string message) = Server.hdstatbl(this.serverId);
                    this.canEdit = locked;
                    text = message;
                }
                catch (Exception ex)
                {
                    // A failed lock request shows the exception text in the same message box, and
                    // canEdit stays false.
                    text = ex.Message;
                }
                if (!string.IsNullOrEmpty(text))
                {
                    MessageBox.Show(owner, text, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }
        catch (Exception)
        {
        }
        // This must run before the grids get their data, so a read-only dialog never briefly
        // allows edits.
        if (!this.canEdit)
        {
            this.DisableEditing();
        }
        // The steps below read config, so they follow the load. The checkboxes are set from config
        // but are not bound; ApplyCheckBoxes copies them back.
        this.InitClientsGrid();
        this.LoadLicenseCounts();
        this.InitAllowOrDisallowEditor();
        this.InitIpEditor();
        this.UpdateClientNameLists();
        this.ckReservedLicenses.Checked = this.config.EnableReservedLicenses;
        this.reservedLicenses = new BindingList<SACReservedLicensesVM>();
        // Each view model keeps the same HdSACReservedLicense reference that config holds, so a
        // grid edit is a config edit.
        foreach (HdSACReservedLicense lic in this.config.ReservedLicenses)
        {
            this.reservedLicenses.Add(new SACReservedLicensesVM(lic));
        }
        this.gridLic.DataSource = this.reservedLicenses;
        this.ckAllowClients.Checked = this.config.OnlyAllowedClients;
        this.filters = new BindingList<SACFilterVM>();
        // Same pattern as the reservation rows: each SACFilterVM wraps the SACFilter object that
        // stays in config.Filters.
        foreach (SACFilter filter in this.config.Filters)
        {
            this.filters.Add(new SACFilterVM(filter));
        }
        this.gridFilters.DataSource = this.filters;
        hdstatcw.hdstatc(this, "HdSv_ServerAccess");
    }
    private void SetIcon()
    {
        this.Icon = qualelia.Icons.Gui.All.Ico.ShieldGreenOk();
    }
    private void SetButtonImages()
    {
        this.btAddLic.Image = qualelia.Icons.Gui.Standard.Images.Plus(16);
        this.btDeleteLic.Image = qualelia.Icons.Gui.Standard.Images.Delete(16);
        this.btAddFilter.Image = qualelia.Icons.Gui.Standard.Images.Plus(16);
        this.btDeleteFilter.Image = qualelia.Icons.Gui.Standard.Images.Delete(16);
    }
    /// <summary>
    /// Cancel stays enabled, so a read-only dialog can still be closed. The client grid and its
    /// timer keep running.
    /// </summary>
    private void DisableEditing()
    {
        this.ckReservedLicenses.Enabled = false;
        this.btAddLic.Enabled = false;
        this.btDeleteLic.Enabled = false;
        this.gridViewLic.OptionsBehavior.Editable = false;
        this.ckAllowClients.Enabled = false;
        this.btAddFilter.Enabled = false;
        this.btDeleteFilter.Enabled = false;
        this.gridViewFilters.OptionsBehavior.Editable = false;
        this.btOk.Enabled = false;
        this.btApply.Enabled = false;
    }
    /// <summary>
    /// Looked up again on every use; nothing is cached in this class.
    /// </summary>
    private static hdstatm Server => hdstatcf.hdstatag.hdstatai;
    /// <summary>
    /// Closing the editors first posts any pending cell value into config. The lists are then
    /// rebuilt from config, so a name just typed is included.
    /// </summary>
    private void UpdateClientNameLists()
    {
        this.gridViewLic.CloseEditor();
        this.FillClientNames(this.repClientNameEditor, false);
        this.gridViewFilters.CloseEditor();
        this.FillClientNames(this.repClientNamePatternEditor, true);
    }
    /// <summary>
    /// Gathers distinct names from three sources: the live readers, the names already reserved, and
    /// (for the pattern editor only) the existing filter patterns plus "*". The result is sorted
    /// and replaces the combo's items.
    /// </summary>
    private void FillClientNames(RepositoryItemComboBox ric, bool withPatterns)
    {
        List<string> list = new List<string>();
        try
        {
            // A null reader list is treated like an empty one, so only the names from config are
            // offered.
            List<HdReaderInfo> readers = Server.hdstatd();
            if (readers != null)
            {
                foreach (HdReaderInfo hdReaderInfo in readers)
                {
                    // Readers that use no license are not offered as reservation names.
                    if (!hdReaderInfo.LicenseFree)
                    {
                        string source = hdReaderInfo.Source;
                        // Each source is added once. Empty sources are skipped.
                        if (!list.Contains(source) && !string.IsNullOrEmpty(source))
                        {
                            list.Add(source);
                        }
                    }
                }
            }
            // Reserved names stay in the list even when that client is not connected, so existing
            // rows keep a matching entry in the drop-down.
            foreach (HdSACReservedLicense hdSACReservedLicense in this.config.ReservedLicenses)
            {
                if (!list.Contains(hdSACReservedLicense.Name))
                {
                    list.Add(hdSACReservedLicense.Name);
                }
            }
            if (withPatterns)
            {
                foreach (SACFilter sacfilter in this.config.Filters)
                {
                    if (!list.Contains(sacfilter.ClientNamePattern) && !string.IsNullOrEmpty(sacfilter.ClientNamePattern))
                    {
                        list.Add(sacfilter.ClientNamePattern);
                    }
                }
                // The "*" pattern is always offered, even with no readers and no filters.
                if (!list.Contains("*"))
                {
                    list.Add("*");
                }
            }
        }
        catch (Exception)
        {
        }
        // Sorting makes OnAddLicense pick the alphabetically first unreserved name.
        list.Sort();
        ric.Items.Clear();
        ric.Items.AddRange(list);
    }
    /// <summary>
    /// repCheckEdit edits both license columns of the reservation grid, so the editor is always
    /// closed on gridViewLic.
    /// </summary>
    private void OnCheckEditValueChanged(object sender, EventArgs e)
    {
        CheckEdit checkEdit = sender as CheckEdit;
        if (checkEdit == null)
        {
            return;
        }
        // Marking the editor modified and closing it at once commits a checkbox click right away.
        // Without this, the value would only be saved when focus leaves the cell.
        checkEdit.IsModified = true;
        this.gridViewLic.CloseEditor();
        // Dropping the cached tooltip keeps an old error text from being shown for this row after
        // the check changes the row's validity.
        this.toolTipInfo = null;
    }
    private void OnAddLicense(object sender, EventArgs e)
    {
        // Closing the editor commits a pending name edit before the loop checks which names are
        // taken.
        this.gridViewLic.CloseEditor();
        HdSACReservedLicense hdSACReservedLicense = new HdSACReservedLicense();
        // Proposes the first listed client that has no reservation yet. If every name is taken,
        // Name stays unset and the new row starts with an error.
        foreach (object obj in this.repClientNameEditor.Items)
        {
            string clientName = (string)obj;
            // The name comparison is case-sensitive. For example, with items "A" and "B" where "A"
            // is already reserved, the new row gets "B".
            if (this.config.ReservedLicenses.FirstOrDefault((HdSACReservedLicense r) => r.Name == clientName) == null)
            {
                hdSACReservedLicense.Name = clientName;
                break;
            }
        }
        // The entry is added to config and to the bound list together, so the two stay in step for
        // later deletes and saves.
        this.config.ReservedLicenses.Add(hdSACReservedLicense);
        SACReservedLicensesVM sacreservedLicensesVM = new SACReservedLicensesVM(hdSACReservedLicense);
        this.reservedLicenses.Add(sacreservedLicensesVM);
        // The list index is turned into a grid row handle before the new row is selected and
        // focused.
        int rowHandle = this.gridViewLic.GetRowHandle(this.reservedLicenses.Count - 1);
        this.gridViewLic.SelectRow(rowHandle);
        this.gridViewLic.FocusedRowHandle = rowHandle;
        // A newly added row can be invalid from the start, so OK and Apply are turned off until
        // CellValueChanged checks the list again.
        if (!string.IsNullOrEmpty(sacreservedLicensesVM.ErrorMessage))
        {
            this.btOk.Enabled = false;
            this.btApply.Enabled = false;
        }
        // Adding a reservation turns on the reserved-license feature, so the new entry takes
        // effect.
        this.ckReservedLicenses.Checked = true;
    }
    private void OnDeleteLicense(object sender, EventArgs e)
    {
        // Returns when no row is focused, since GetRow then yields no SACReservedLicensesVM.
        SACReservedLicensesVM sacreservedLicensesVM = this.gridViewLic.GetRow(this.gridViewLic.FocusedRowHandle) as SACReservedLicensesVM;
        if (sacreservedLicensesVM == null)
        {
            return;
        }
        // Removes by reference from config and then removes the wrapper from the grid's list, so
        // both stay in step.
        this.config.ReservedLicenses.Remove(sacreservedLicensesVM.License);
        this.reservedLicenses.Remove(sacreservedLicensesVM);
        // A null argument is allowed here. Deleting can remove the last invalid row, so the button
        // state is worked out again.
        this.OnCellValueChanged(this.gridViewLic, null);
    }
    /// <summary>
    /// Fills the two read-only count boxes from the server's license information. These same values
    /// are the limits that SaveConfig checks against.
    /// </summary>
    private void LoadLicenseCounts()
    {
        // -1 means the count is unknown. SaveConfig skips the over-reservation warning for any
        // count left at -1.
        this.clientLicenseCount = -1;
        this.qPanelLicenseCount = -1;
        try
        {
            // A null result leaves both counts at -1 and the text boxes as they were.
            LicenseInformation licenseInfo = Server.hdstatc();
            if (licenseInfo == null)
            {
                return;
            }
            // Each count comes from features.hdstats for its own feature number. If the second
            // call throws, the first count is kept and the second stays -1.
            hdstatc features = hdstatc.hdstatq(licenseInfo.LicenseContents);
            this.clientLicenseCount = features.hdstats(17012);
            this.tbPdaClientLic.Text = this.clientLicenseCount.ToString();
            this.qPanelLicenseCount = features.hdstats(20030);
            this.tbQPanelLic.Text = this.qPanelLicenseCount.ToString();
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// The new filter matches every client name, is an Allow rule, and keeps whatever addresses a
    /// new SACFilter starts with.
    /// </summary>
    private void OnAddFilter(object sender, EventArgs e)
    {
        this.AddFilter("*", false, SACFilterType.Allow);
    }
    /// <summary>
    /// Shared by the Add button and the two client-menu items. It adds the filter to config and to
    /// the bound list, then focuses the new row.
    /// </summary>
    private void AddFilter(string clientNamePattern, bool anyAddress, SACFilterType type)
    {
        this.gridViewFilters.CloseEditor();
        SACFilter sacfilter = new SACFilter();
        // The lambda reads test each time it runs, so each pass compares against the current
        // candidate. For example, if the names for 1 and 2 exist, the loop stops at 3.
        string test = string.Empty;
        // Picks the first unused name formatted from the resource with numbers 1 to 999. If all of
        // them are taken, the name ends with 999 and is a duplicate.
        for (int i = 1; i < 1000; i++)
        {
            test = string.Format(qualelia.HD.Status.Properties.Resources.hdstatfe, i);
            if (!this.config.Filters.Any((SACFilter f) => f.Name.Equals(test)))
            {
                break;
            }
        }
        sacfilter.Name = test;
        sacfilter.ClientNamePattern = clientNamePattern;
        sacfilter.Type = type;
        // Added to config and to the bound list together, like reservations, so deletes and saves
        // see the same objects.
        this.config.Filters.Add(sacfilter);
        SACFilterVM sacfilterVM = new SACFilterVM(sacfilter);
        this.filters.Add(sacfilterVM);
        // Setting From to null resets both bounds to Any, so a filter added from the client list
        // matches the client name from any address.
        if (anyAddress)
        {
            sacfilterVM.From = null;
        }
        // Selecting and focusing the last row puts the new filter in view, ready to edit.
        int rowHandle = this.gridViewFilters.GetRowHandle(this.filters.Count - 1);
        this.gridViewFilters.SelectRow(rowHandle);
        this.gridViewFilters.FocusedRowHandle = rowHandle;
        if (!string.IsNullOrEmpty(sacfilterVM.ErrorMessage))
        {
            this.btOk.Enabled = false;
            this.btApply.Enabled = false;
        }
        // Adding an Allow rule turns on allowed-only mode. A Disallow rule leaves that checkbox as
        // it is.
        if (type == SACFilterType.Allow)
        {
            this.ckAllowClients.Checked = true;
        }
    }
    private void OnDeleteFilter(object sender, EventArgs e)
    {
        // Returns when no filter row is focused.
        SACFilterVM sacfilterVM = this.gridViewFilters.GetRow(this.gridViewFilters.FocusedRowHandle) as SACFilterVM;
        if (sacfilterVM == null)
        {
            return;
        }
        this.config.Filters.Remove(sacfilterVM.Filter);
        this.filters.Remove(sacfilterVM);
        // Deleting may remove the only invalid row, so the OK and Apply state is worked out again,
        // as OnDeleteLicense does.
        this.OnCellValueChanged(this.gridViewFilters, null);
    }
    /// <summary>
    /// The third ImageComboBoxItem argument is an index into SmallImages, so 0 is the green check
    /// and 1 the red cross, in the order they are added. The item values are enum members, so the
    /// Type column binds directly.
    /// </summary>
    private void InitAllowOrDisallowEditor()
    {
        ImageCollection imageCollection = new ImageCollection();
        imageCollection.AddImage(qualelia.Icons.Gui.All.Images.CircleCheckFilledGreen(16));
        imageCollection.AddImage(qualelia.Icons.Gui.All.Images.CircleCrossFilledRed(16));
        this.repAllowOrDisallow.SmallImages = imageCollection;
        this.repAllowOrDisallow.Items.Add(new ImageComboBoxItem(qualelia.HD.Status.Properties.Resources.hdstatp, SACFilterType.Allow, 0));
        this.repAllowOrDisallow.Items.Add(new ImageComboBoxItem(qualelia.HD.Status.Properties.Resources.hdstatdt, SACFilterType.Disallow, 1));
    }
    private void InitIpEditor()
    {
        this.repIpEdit.Items.Add("Any");
        this.repIpEdit.Mask.UseMaskAsDisplayFormat = true;
        this.repIpEdit.Mask.EditMask = "((([0-1]?[0-9]{1,2}\\.)|(2[0-4][0-9]\\.)|(25[0-5]\\.)){3}(([0-1]?[0-9]{1,2})|(2[0-4][0-9])|(25[0-5]))|Any)";
        this.repIpEdit.Mask.MaskType = MaskType.RegEx;
    }
    /// <summary>
    /// One controller serves both grids, so the view is found from the pointer position and not
    /// from the sender.
    /// </summary>
    private void OnGetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
    {
        GridControl gridControl = e.SelectedControl as GridControl;
        if (gridControl == null)
        {
            return;
        }
        // Returns when the pointer is not over a GridView, so no tooltip is set.
        GridView gridView = gridControl.GetViewAt(e.ControlMousePosition) as GridView;
        if (gridView == null)
        {
            return;
        }
        GridHitInfo gridHitInfo = gridView.CalcHitInfo(e.ControlMousePosition);
        // The tooltip only shows over the row indicator, not over data cells. It is cached per row
        // handle so the tooltip object is not rebuilt on every mouse move.
        if (gridHitInfo.InRow && !gridHitInfo.InRowCell)
        {
            if (this.toolTipRowHandle != gridHitInfo.RowHandle)
            {
                this.toolTipRowHandle = gridHitInfo.RowHandle;
                ISACValidatedVM sacvalidatedVM = gridView.GetRow(this.toolTipRowHandle) as ISACValidatedVM;
                if (sacvalidatedVM != null && !string.IsNullOrEmpty(sacvalidatedVM.ErrorMessage))
                {
                    // The id combines the view, hit area and row, so the tooltip refreshes when
                    // the pointer moves to another row or grid.
                    this.toolTipInfo = new ToolTipControlInfo(gridView.Name + gridHitInfo.HitTest.ToString() + gridHitInfo.RowHandle.ToString(), sacvalidatedVM.ErrorMessage);
                }
                else
                {
                    this.toolTipInfo = null;
                }
            }
            if (this.toolTipInfo != null)
            {
                e.Info = this.toolTipInfo;
            }
        }
    }
    /// <summary>
    /// Both grids use this handler. Rows with an error get a warning icon in the indicator, and the
    /// reservation row for this machine is drawn the default way.
    /// </summary>
    private void OnCustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
    {
        GridView gridView = sender as GridView;
        if (gridView == null)
        {
            return;
        }
        ISACValidatedVM sacvalidatedVM = gridView.GetRow(e.RowHandle) as ISACValidatedVM;
        if (sacvalidatedVM == null)
        {
            return;
        }
        if (!string.IsNullOrEmpty(sacvalidatedVM.ErrorMessage))
        {
            // The default indicator is drawn first and the icon is painted over it.
            e.Painter.DrawObject(e.Info);
            Image image = qualelia.Icons.Gui.All.Images.CircleWarningFilledRed(16);
            // The icon is a square of the indicator's smaller side, centred. For example, bounds
            // of 40 by 20 at (0,0) give a 20 by 20 square at x = 10, y = 0.
            int num = Math.Min(e.Bounds.Height, e.Bounds.Width);
            int width = num;
            int x = e.Bounds.X + (e.Bounds.Width - width) / 2;
            int y = e.Bounds.Y + (e.Bounds.Height - num) / 2;
            Rectangle rect = new Rectangle(x, y, width, num);
            e.Graphics.DrawImage(image, rect);
            // Handled stops the grid from drawing the indicator again over the icon.
            e.Handled = true;
            return;
        }
        SACReservedLicensesVM sacreservedLicensesVM = sacvalidatedVM as SACReservedLicensesVM;
        if (sacreservedLicensesVM != null && sacreservedLicensesVM.IsLocalClient)
        {
            e.Painter.DrawObject(e.Info);
            e.Handled = true;
        }
    }
    /// <summary>
    /// Also called directly with a null event argument after deletes; e is never read.
    /// </summary>
    private void OnCellValueChanged(object sender, CellValueChangedEventArgs e)
    {
        // Name lists are refreshed even in read-only mode. Only the button state needs edit
        // rights.
        this.UpdateClientNameLists();
        if (!this.canEdit)
        {
            return;
        }
        GridView gridView = sender as GridView;
        if (gridView == null)
        {
            return;
        }
        // DataSource is the BindingList set in the constructor, so its items are the row view
        // models.
        IList list = gridView.GridControl.DataSource as IList;
        if (list == null)
        {
            return;
        }
        // The first row with an error turns off both buttons. For example, with three rows where
        // only the second has an error, the loop stops there and OK stays off.
        foreach (object obj in list)
        {
            // The cast assumes every item in the bound list implements ISACValidatedVM, which
            // holds for both BindingLists set in the constructor.
            if (!string.IsNullOrEmpty(((ISACValidatedVM)obj).ErrorMessage))
            {
                this.btOk.Enabled = false;
                this.btApply.Enabled = false;
                return;
            }
        }
        this.btOk.Enabled = true;
        this.btApply.Enabled = true;
    }
    /// <summary>
    /// Hosts the client grid in pnlDiagGrid and connects its menu and update events. The grid is
    /// filled once before the timer starts its 1000 ms ticks.
    /// </summary>
    private void InitClientsGrid()
    {
        this.clientsGrid = new ClientDiagGrid();
        this.clientsGrid.Dock = DockStyle.Fill;
        this.clientsGrid.RequestClientMenu += this.OnClientsGridMenu;
        this.clientsGrid.ClientsUpdated += this.OnClientsChanged;
        this.pnlDiagGrid.Controls.Add(this.clientsGrid);
        this.clientsGrid.UpdateClients();
        this.refreshTimer.Enabled = true;
    }
    /// <summary>
    /// Adds an allow item and a deny item to the client's context menu. The reader is stored in
    /// each item's Tag and read back by OnAllowClient and OnDenyClient.
    /// </summary>
    private void OnClientsGridMenu(HdReaderInfo reader, GridViewMenu menu)
    {
        // Only the part of Source before the first backslash is used as the client name, both here
        // and in the filters that are created.
        DXMenuItem dxmenuItem = new DXMenuItem(string.Format(qualelia.HD.Status.Properties.Resources.hdstatq, reader.Source.Split('\\')[0]), this.OnAllowClient);
        dxmenuItem.ImageOptions.Image = qualelia.Icons.Gui.All.Images.CircleCheckFilledGreen(16);
        dxmenuItem.Tag = reader;
        menu.Items.Add(dxmenuItem);
        DXMenuItem dxmenuItem2 = new DXMenuItem(string.Format(qualelia.HD.Status.Properties.Resources.hdstatdu, reader.Source.Split('\\')[0]), this.OnDenyClient);
        dxmenuItem2.ImageOptions.Image = qualelia.Icons.Gui.All.Images.CircleCrossFilledRed(16);
        dxmenuItem2.Tag = reader;
        menu.Items.Add(dxmenuItem2);
    }
    private void OnAllowClient(object sender, EventArgs e)
    {
        // Returns when the sender is not a menu item or its Tag is not a reader.
        HdReaderInfo reader = (sender as DXMenuItem)?.Tag as HdReaderInfo;
        if (reader == null)
        {
            return;
        }
        // anyAddress is true, so the filter covers the client name from every address. An Allow
        // rule also turns on ckAllowClients.
        this.AddFilter(reader.Source.Split('\\')[0], true, SACFilterType.Allow);
    }
    private void OnDenyClient(object sender, EventArgs e)
    {
        HdReaderInfo reader = (sender as DXMenuItem)?.Tag as HdReaderInfo;
        if (reader == null)
        {
            return;
        }
        // A Disallow filter for the client from any address; ckAllowClients is left as it is.
        this.AddFilter(reader.Source.Split('\\')[0], true, SACFilterType.Disallow);
    }
    private void OnClientsChanged(object sender, EventArgs e)
    {
        // Raised by the client grid after it updates, so newly connected clients appear in the
        // name drop-downs.
        this.UpdateClientNameLists();
    }
    private void OnTimerTick(object sender, EventArgs e)
    {
        // The timer is stopped while the grid refreshes, so a slow refresh cannot start another
        // tick in the middle of it.
        this.refreshTimer.Enabled = false;
        this.clientsGrid.UpdateClients();
        this.refreshTimer.Enabled = true;
    }
    protected override void OnClosing(CancelEventArgs e)
    {
        // The base handler runs first, then the closing is routed through the same cancel logic as
        // the Cancel button.
        base.OnClosing(e);
        // Closing the window by any means other than OK or Cancel still goes through OnCancel.
        // This gives the prompt to save and releases the lock.
        if (!this.closed)
        {
            this.OnCancel(null, EventArgs.Empty);
        }
    }
    /// <summary>
    /// Copies both checkboxes into config. The checkboxes are not bound, so this is the only way
    /// their state reaches config. SaveConfig and IsModified both call it.
    /// </summary>
    private void ApplyCheckBoxes()
    {
        this.config.EnableReservedLicenses = this.ckReservedLicenses.Checked;
        this.config.OnlyAllowedClients = this.ckAllowClients.Checked;
    }
    /// <summary>
    /// Returns true only when the server accepted the config. It returns false when the user
    /// declines a license warning or when any step throws, and the error is then shown.
    /// </summary>
    private bool SaveConfig()
    {
        try
        {
            this.ApplyCheckBoxes();
            if (this.config.EnableReservedLicenses)
            {
                // A count above the available licenses only asks for confirmation, with No as the
                // default. For example, 5 client reservations against 3 licenses shows a prompt,
                // and answering No cancels the save.
                if (this.clientLicenseCount > -1)
                {
                    // Counts only the reservations of the Client type, and the number is compared
                    // with the client license count shown in tbPdaClientLic.
                    int count = this.config.GetReservedLicenses(HdReservedLicenseType.Client).Count;
                    if (count > this.clientLicenseCount && MessageBox.Show(this, string.Format(qualelia.HD.Status.Properties.Resources.hdstatjh, count, this.clientLicenseCount), this.gbReserved.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    {
                        return false;
                    }
                }
                if (this.qPanelLicenseCount > -1)
                {
                    // Same check for Q-panel reservations, against the count shown in tbQPanelLic.
                    int count2 = this.config.GetReservedLicenses(HdReservedLicenseType.QPanel).Count;
                    if (count2 > this.qPanelLicenseCount && MessageBox.Show(this, string.Format(qualelia.HD.Status.Properties.Resources.hdstatji, count2, this.qPanelLicenseCount), this.gbReserved.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    {
                        return false;
                    }
                }
            }
            // The server gets both the last saved snapshot and the edited config. savedConfig is
            // replaced only after a successful save, so a failed save compares against the same
            // baseline next time.
            using (new hdstatch())
            {
                string text = Server.hdstatbk(this.savedConfig, this.config, this.serverId);
                if (!string.IsNullOrEmpty(text))
                {
                    // A non-empty result string means the save failed, and it is shown by the
                    // catch below.
                    throw new Exception(text);
                }
                this.savedConfig = this.config.Clone();
                // The success message is shown only after the new baseline is stored.
                MessageBox.Show(this, qualelia.HD.Status.Properties.Resources.hdstatjn, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return true;
            }
        }
        catch (Exception ex)
        {
            // Every failure, from the server or from the code above, ends here and leaves the
            // dialog open with the edits kept.
            MessageBox.Show(this, string.Format(qualelia.HD.Status.Properties.Resources.hdstatjm, ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return false;
        }
    }
    /// <summary>
    /// The timer is stopped first, so the client grid does not refresh while the save's message
    /// boxes are open.
    /// </summary>
    private void OnOk(object sender, EventArgs e)
    {
        this.refreshTimer.Enabled = false;
        if (this.SaveConfig())
        {
            try
            {
                // Releases the editing lock only after a successful save. A failure to release is
                // ignored so the dialog still closes.
                Server.hdstatbm(this.serverId);
            }
            catch (Exception)
            {
            }
            // closed is set so the OnClosing that follows does not route through OnCancel.
            this.closed = true;
            base.DialogResult = DialogResult.OK;
            return;
        }
        // DialogResult.None keeps the form open after a failed or declined save.
        base.DialogResult = DialogResult.None;
        // The grid is refreshed at once, since the timer was stopped during the save.
        this.clientsGrid.UpdateClients();
        this.refreshTimer.Enabled = true;
    }
    /// <summary>
    /// The result of SaveConfig is not checked: the form stays open and the lock is kept either
    /// way, so editing can go on.
    /// </summary>
    private void OnApply(object sender, EventArgs e)
    {
        this.refreshTimer.Enabled = false;
        this.SaveConfig();
        this.clientsGrid.UpdateClients();
        this.refreshTimer.Enabled = true;
    }
    /// <summary>
    /// A read-only dialog skips both the prompt and the lock release and just closes with Cancel.
    /// </summary>
    private void OnCancel(object sender, EventArgs e)
    {
        this.refreshTimer.Enabled = false;
        if (this.canEdit)
        {
            if (this.IsModified())
            {
                string text = qualelia.HD.Status.Properties.Resources.hdstatcs;
                // Yes saves through OnOk, Cancel keeps the dialog open, and No falls through to
                // release the lock and close without saving.
                DialogResult dialogResult = MessageBox.Show(this, text, this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                if (dialogResult == DialogResult.Yes)
                {
                    // Choosing Yes goes through the OK path. If that save fails, the form stays
                    // open and the lock is kept.
                    this.OnOk(sender, e);
                    return;
                }
                if (dialogResult == DialogResult.Cancel)
                {
                    base.DialogResult = DialogResult.None;
                    this.refreshTimer.Enabled = true;
                    return;
                }
            }
            try
            {
                // Discarding changes or closing without changes releases the lock only if this
                // dialog held it.
                Server.hdstatbm(this.serverId);
            }
            catch (Exception)
            {
            }
        }
        base.DialogResult = DialogResult.Cancel;
        this.closed = true;
    }
    /// <summary>
    /// Has a side effect: the checkbox states are written into config before the compare.
    /// </summary>
    private bool IsModified()
    {
        // A null snapshot means nothing was loaded, so there is nothing to save.
        if (this.savedConfig == null)
        {
            return false;
        }
        // Checkbox states are copied into config first, because Equals would otherwise miss
        // checkbox-only changes.
        this.ApplyCheckBoxes();
        return !this.savedConfig.Equals(this.config);
    }
    /// <summary>
    /// components holds the tooltip controller and the refresh timer, so disposing it also stops
    /// the timer.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Designer layout. repCheckEdit serves both license columns, repIpEdit serves both the From
    /// and To columns, and one toolTipController serves both grids. Enter triggers OnOk through
    /// AcceptButton. Escape and btCancel give DialogResult.Cancel and run OnCancel. The refresh
    /// timer ticks every 1000 ms.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(hdstatbh));
        this.btOk = new Button();
        this.btCancel = new Button();
        this.pnlBottom = new Panel();
        this.btApply = new Button();
        this.gbReserved = new GroupBox();
        this.btDeleteLic = new Button();
        this.btAddLic = new Button();
        this.gridLic = new GridControl();
        this.gridViewLic = new GridView();
        this.colClientName = new GridColumn();
        this.repClientNameEditor = new RepositoryItemComboBox();
        this.colClientLicense = new GridColumn();
        this.repCheckEdit = new RepositoryItemCheckEdit();
        this.colQPanelLicense = new GridColumn();
        this.toolTipController = new ToolTipController(this.components);
        this.ckReservedLicenses = new CheckBox();
        this.tbQPanelLic = new TextBox();
        this.lblQPanelLic = new Label();
        this.tbPdaClientLic = new TextBox();
        this.lblPdaClientLic = new Label();
        this.gbFilters = new GroupBox();
        this.btDeleteFilter = new Button();
        this.btAddFilter = new Button();
        this.gridFilters = new GridControl();
        this.gridViewFilters = new GridView();
        this.colRangeName = new GridColumn();
        this.repTextEdit = new RepositoryItemTextEdit();
        this.colClientNamePattern = new GridColumn();
        this.repClientNamePatternEditor = new RepositoryItemComboBox();
        this.colFromAddress = new GridColumn();
        this.repIpEdit = new RepositoryItemComboBox();
        this.colToAddress = new GridColumn();
        this.colAllowOrDisallow = new GridColumn();
        this.repAllowOrDisallow = new RepositoryItemImageComboBox();
        this.ckAllowClients = new CheckBox();
        this.gbClientConnections = new GroupBox();
        this.pnlDiagGrid = new Panel();
        this.splitterResLic = new Splitter();
        this.splitterRanges = new Splitter();
        this.refreshTimer = new System.Windows.Forms.Timer(this.components);
        this.pnlBottom.SuspendLayout();
        this.gbReserved.SuspendLayout();
        ((ISupportInitialize)this.gridLic).BeginInit();
        ((ISupportInitialize)this.gridViewLic).BeginInit();
        ((ISupportInitialize)this.repClientNameEditor).BeginInit();
        ((ISupportInitialize)this.repCheckEdit).BeginInit();
        this.gbFilters.SuspendLayout();
        ((ISupportInitialize)this.gridFilters).BeginInit();
        ((ISupportInitialize)this.gridViewFilters).BeginInit();
        ((ISupportInitialize)this.repTextEdit).BeginInit();
        ((ISupportInitialize)this.repClientNamePatternEditor).BeginInit();
        ((ISupportInitialize)this.repIpEdit).BeginInit();
        ((ISupportInitialize)this.repAllowOrDisallow).BeginInit();
        this.gbClientConnections.SuspendLayout();
        this.SuspendLayout();
        componentResourceManager.ApplyResources(this.btOk, "btOk");
        this.btOk.Name = "btOk";
        this.btOk.UseVisualStyleBackColor = true;
        this.btOk.Click += this.OnOk;
        componentResourceManager.ApplyResources(this.btCancel, "btCancel");
        this.btCancel.DialogResult = DialogResult.Cancel;
        this.btCancel.Name = "btCancel";
        this.btCancel.UseVisualStyleBackColor = true;
        this.btCancel.Click += this.OnCancel;
        this.pnlBottom.Controls.Add(this.btApply);
        this.pnlBottom.Controls.Add(this.btOk);
        this.pnlBottom.Controls.Add(this.btCancel);
        componentResourceManager.ApplyResources(this.pnlBottom, "pnlBottom");
        this.pnlBottom.Name = "pnlBottom";
        componentResourceManager.ApplyResources(this.btApply, "btApply");
        this.btApply.Name = "btApply";
        this.btApply.UseVisualStyleBackColor = true;
        this.btApply.Click += this.OnApply;
        this.gbReserved.Controls.Add(this.btDeleteLic);
        this.gbReserved.Controls.Add(this.btAddLic);
        this.gbReserved.Controls.Add(this.gridLic);
        this.gbReserved.Controls.Add(this.ckReservedLicenses);
        componentResourceManager.ApplyResources(this.gbReserved, "gbReserved");
        this.gbReserved.Name = "gbReserved";
        this.gbReserved.TabStop = false;
        componentResourceManager.ApplyResources(this.btDeleteLic, "btDeleteLic");
        this.btDeleteLic.Name = "btDeleteLic";
        this.btDeleteLic.Click += this.OnDeleteLicense;
        componentResourceManager.ApplyResources(this.btAddLic, "btAddLic");
        this.btAddLic.Name = "btAddLic";
        this.btAddLic.Click += this.OnAddLicense;
        componentResourceManager.ApplyResources(this.gridLic, "gridLic");
        this.gridLic.MainView = this.gridViewLic;
        this.gridLic.Name = "gridLic";
        this.gridLic.RepositoryItems.AddRange(new RepositoryItem[]
        {
            this.repClientNameEditor,
            this.repCheckEdit
        });
        this.gridLic.ToolTipController = this.toolTipController;
        this.gridLic.ViewCollection.AddRange(new BaseView[]
        {
            this.gridViewLic
        });
        this.gridViewLic.Appearance.FocusedCell.ForeColor = DXSkinColors.ForeColors.ControlText;
        this.gridViewLic.Appearance.FocusedCell.Options.UseForeColor = true;
        this.gridViewLic.Appearance.FocusedRow.BackColor = Color.FromArgb(191, 205, 219);
        this.gridViewLic.Appearance.FocusedRow.BackColor2 = (Color)componentResourceManager.GetObject("gridViewLic.Appearance.FocusedRow.BackColor2");
        this.gridViewLic.Appearance.FocusedRow.ForeColor = DXSkinColors.ForeColors.ControlText;
        this.gridViewLic.Appearance.FocusedRow.Options.UseBackColor = true;
        this.gridViewLic.Appearance.FocusedRow.Options.UseForeColor = true;
        this.gridViewLic.Appearance.SelectedRow.BackColor = Color.FromArgb(191, 205, 219);
        this.gridViewLic.Appearance.SelectedRow.BackColor2 = (Color)componentResourceManager.GetObject("gridViewLic.Appearance.SelectedRow.BackColor2");
        this.gridViewLic.Appearance.SelectedRow.ForeColor = DXSkinColors.ForeColors.ControlText;
        this.gridViewLic.Appearance.SelectedRow.Options.UseBackColor = true;
        this.gridViewLic.Appearance.SelectedRow.Options.UseForeColor = true;
        this.gridViewLic.Columns.AddRange(new GridColumn[]
        {
            this.colClientName,
            this.colClientLicense,
            this.colQPanelLicense
        });
        this.gridViewLic.GridControl = this.gridLic;
        this.gridViewLic.Name = "gridViewLic";
        this.gridViewLic.OptionsCustomization.AllowColumnMoving = false;
        this.gridViewLic.OptionsCustomization.AllowFilter = false;
        this.gridViewLic.OptionsCustomization.AllowGroup = false;
        this.gridViewLic.OptionsMenu.EnableColumnMenu = false;
        this.gridViewLic.OptionsMenu.EnableFooterMenu = false;
        this.gridViewLic.OptionsMenu.EnableGroupPanelMenu = false;
        this.gridViewLic.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
        this.gridViewLic.OptionsView.ShowGroupPanel = false;
        this.gridViewLic.CustomDrawRowIndicator += this.OnCustomDrawRowIndicator;
        this.gridViewLic.CellValueChanged += this.OnCellValueChanged;
        componentResourceManager.ApplyResources(this.colClientName, "colClientName");
        this.colClientName.ColumnEdit = this.repClientNameEditor;
        this.colClientName.FieldName = "Name";
        this.colClientName.Name = "colClientName";
        componentResourceManager.ApplyResources(this.repClientNameEditor, "repClientNameEditor");
        this.repClientNameEditor.Buttons.AddRange(new EditorButton[]
        {
            new EditorButton((ButtonPredefines)componentResourceManager.GetObject("repClientNameEditor.Buttons"))
        });
        this.repClientNameEditor.Name = "repClientNameEditor";
        componentResourceManager.ApplyResources(this.colClientLicense, "colClientLicense");
        this.colClientLicense.ColumnEdit = this.repCheckEdit;
        this.colClientLicense.FieldName = "ClientLicense";
        this.colClientLicense.Name = "colClientLicense";
        componentResourceManager.ApplyResources(this.repCheckEdit, "repositoryItemCheckEdit1");
        this.repCheckEdit.Name = "repositoryItemCheckEdit1";
        this.repCheckEdit.EditValueChanged += this.OnCheckEditValueChanged;
        componentResourceManager.ApplyResources(this.colQPanelLicense, "colQPanelLicense");
        this.colQPanelLicense.ColumnEdit = this.repCheckEdit;
        this.colQPanelLicense.FieldName = "QPanelLicense";
        this.colQPanelLicense.Name = "colQPanelLicense";
        this.toolTipController.InitialDelay = 1;
        this.toolTipController.ReshowDelay = 1;
        this.toolTipController.ToolTipType = ToolTipType.Standard;
        this.toolTipController.GetActiveObjectInfo += this.OnGetActiveObjectInfo;
        componentResourceManager.ApplyResources(this.ckReservedLicenses, "ckReservedLicenses");
        this.ckReservedLicenses.Name = "ckReservedLicenses";
        this.ckReservedLicenses.UseVisualStyleBackColor = true;
        componentResourceManager.ApplyResources(this.tbQPanelLic, "tbQPanelLic");
        this.tbQPanelLic.Name = "tbQPanelLic";
        this.tbQPanelLic.ReadOnly = true;
        componentResourceManager.ApplyResources(this.lblQPanelLic, "label2");
        this.lblQPanelLic.Name = "label2";
        componentResourceManager.ApplyResources(this.tbPdaClientLic, "tbPdaClientLic");
        this.tbPdaClientLic.Name = "tbPdaClientLic";
        this.tbPdaClientLic.ReadOnly = true;
        componentResourceManager.ApplyResources(this.lblPdaClientLic, "label1");
        this.lblPdaClientLic.Name = "label1";
        this.gbFilters.Controls.Add(this.btDeleteFilter);
        this.gbFilters.Controls.Add(this.btAddFilter);
        this.gbFilters.Controls.Add(this.gridFilters);
        this.gbFilters.Controls.Add(this.ckAllowClients);
        componentResourceManager.ApplyResources(this.gbFilters, "gbFilters");
        this.gbFilters.Name = "gbFilters";
        this.gbFilters.TabStop = false;
        componentResourceManager.ApplyResources(this.btDeleteFilter, "btDeleteFilter");
        this.btDeleteFilter.Name = "btDeleteFilter";
        this.btDeleteFilter.Click += this.OnDeleteFilter;
        componentResourceManager.ApplyResources(this.btAddFilter, "btAddFilter");
        this.btAddFilter.Name = "btAddFilter";
        this.btAddFilter.Click += this.OnAddFilter;
        componentResourceManager.ApplyResources(this.gridFilters, "gridControlAllowedOrDenied");
        this.gridFilters.MainView = this.gridViewFilters;
        this.gridFilters.Name = "gridControlAllowedOrDenied";
        this.gridFilters.RepositoryItems.AddRange(new RepositoryItem[]
        {
            this.repTextEdit,
            this.repAllowOrDisallow,
            this.repIpEdit,
            this.repClientNamePatternEditor
        });
        this.gridFilters.ToolTipController = this.toolTipController;
        this.gridFilters.ViewCollection.AddRange(new BaseView[]
        {
            this.gridViewFilters
        });
        this.gridViewFilters.Appearance.FocusedCell.ForeColor = DXSkinColors.ForeColors.ControlText;
        this.gridViewFilters.Appearance.FocusedCell.Options.UseForeColor = true;
        this.gridViewFilters.Appearance.FocusedRow.BackColor = Color.FromArgb(191, 205, 219);
        this.gridViewFilters.Appearance.FocusedRow.BackColor2 = (Color)componentResourceManager.GetObject("gridViewFilters.Appearance.FocusedRow.BackColor2");
        this.gridViewFilters.Appearance.FocusedRow.ForeColor = DXSkinColors.ForeColors.ControlText;
        this.gridViewFilters.Appearance.FocusedRow.Options.UseBackColor = true;
        this.gridViewFilters.Appearance.FocusedRow.Options.UseForeColor = true;
        this.gridViewFilters.Appearance.SelectedRow.BackColor = Color.FromArgb(191, 205, 219);
        this.gridViewFilters.Appearance.SelectedRow.BackColor2 = (Color)componentResourceManager.GetObject("gridViewFilters.Appearance.SelectedRow.BackColor2");
        this.gridViewFilters.Appearance.SelectedRow.ForeColor = DXSkinColors.ForeColors.ControlText;
        this.gridViewFilters.Appearance.SelectedRow.Options.UseBackColor = true;
        this.gridViewFilters.Appearance.SelectedRow.Options.UseForeColor = true;
        this.gridViewFilters.Columns.AddRange(new GridColumn[]
        {
            this.colRangeName,
            this.colClientNamePattern,
            this.colFromAddress,
            this.colToAddress,
            this.colAllowOrDisallow
        });
        this.gridViewFilters.GridControl = this.gridFilters;
        this.gridViewFilters.Name = "gridViewFilters";
        this.gridViewFilters.OptionsCustomization.AllowColumnMoving = false;
        this.gridViewFilters.OptionsCustomization.AllowFilter = false;
        this.gridViewFilters.OptionsCustomization.AllowGroup = false;
        this.gridViewFilters.OptionsMenu.EnableColumnMenu = false;
        this.gridViewFilters.OptionsMenu.EnableFooterMenu = false;
        this.gridViewFilters.OptionsMenu.EnableGroupPanelMenu = false;
        this.gridViewFilters.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
        this.gridViewFilters.OptionsView.ShowGroupPanel = false;
        this.gridViewFilters.CustomDrawRowIndicator += this.OnCustomDrawRowIndicator;
        this.gridViewFilters.CellValueChanged += this.OnCellValueChanged;
        componentResourceManager.ApplyResources(this.colRangeName, "colRangeName");
        this.colRangeName.ColumnEdit = this.repTextEdit;
        this.colRangeName.FieldName = "Name";
        this.colRangeName.Name = "colRangeName";
        componentResourceManager.ApplyResources(this.repTextEdit, "repositoryItemTextEdit1");
        this.repTextEdit.Name = "repositoryItemTextEdit1";
        componentResourceManager.ApplyResources(this.colClientNamePattern, "colClientNamePattern");
        this.colClientNamePattern.ColumnEdit = this.repClientNamePatternEditor;
        this.colClientNamePattern.FieldName = "ClientNamePattern";
        this.colClientNamePattern.Name = "colClientNamePattern";
        componentResourceManager.ApplyResources(this.repClientNamePatternEditor, "repClientNamePatternEditor");
        this.repClientNamePatternEditor.Buttons.AddRange(new EditorButton[]
        {
            new EditorButton((ButtonPredefines)componentResourceManager.GetObject("repClientNamePatternEditor.Buttons"))
        });
        this.repClientNamePatternEditor.Name = "repClientNamePatternEditor";
        componentResourceManager.ApplyResources(this.colFromAddress, "colFromAddress");
        this.colFromAddress.ColumnEdit = this.repIpEdit;
        this.colFromAddress.FieldName = "From";
        this.colFromAddress.Name = "colFromAddress";
        componentResourceManager.ApplyResources(this.repIpEdit, "repIpEdit");
        this.repIpEdit.Buttons.AddRange(new EditorButton[]
        {
            new EditorButton((ButtonPredefines)componentResourceManager.GetObject("repIpEdit.Buttons"))
        });
        this.repIpEdit.Name = "repIpEdit";
        componentResourceManager.ApplyResources(this.colToAddress, "colToAddress");
        this.colToAddress.ColumnEdit = this.repIpEdit;
        this.colToAddress.FieldName = "To";
        this.colToAddress.Name = "colToAddress";
        this.colAllowOrDisallow.AppearanceCell.Options.UseTextOptions = true;
        this.colAllowOrDisallow.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
        componentResourceManager.ApplyResources(this.colAllowOrDisallow, "colAllowOrDisallow");
        this.colAllowOrDisallow.ColumnEdit = this.repAllowOrDisallow;
        this.colAllowOrDisallow.FieldName = "Type";
        this.colAllowOrDisallow.Name = "colAllowOrDisallow";
        componentResourceManager.ApplyResources(this.repAllowOrDisallow, "repositoryItemImageComboBox1");
        this.repAllowOrDisallow.Buttons.AddRange(new EditorButton[]
        {
            new EditorButton((ButtonPredefines)componentResourceManager.GetObject("repositoryItemImageComboBox1.Buttons"))
        });
        this.repAllowOrDisallow.Name = "repositoryItemImageComboBox1";
        componentResourceManager.ApplyResources(this.ckAllowClients, "ckAllowClients");
        this.ckAllowClients.Name = "ckAllowClients";
        this.ckAllowClients.UseVisualStyleBackColor = true;
        this.gbClientConnections.Controls.Add(this.lblPdaClientLic);
        this.gbClientConnections.Controls.Add(this.pnlDiagGrid);
        this.gbClientConnections.Controls.Add(this.lblQPanelLic);
        this.gbClientConnections.Controls.Add(this.tbQPanelLic);
        this.gbClientConnections.Controls.Add(this.tbPdaClientLic);
        componentResourceManager.ApplyResources(this.gbClientConnections, "gbClientConnections");
        this.gbClientConnections.Name = "gbClientConnections";
        this.gbClientConnections.TabStop = false;
        componentResourceManager.ApplyResources(this.pnlDiagGrid, "pnlDiagGrid");
        this.pnlDiagGrid.Name = "pnlDiagGrid";
        componentResourceManager.ApplyResources(this.splitterResLic, "splitterResLic");
        this.splitterResLic.Name = "splitterResLic";
        this.splitterResLic.TabStop = false;
        componentResourceManager.ApplyResources(this.splitterRanges, "splitterRanges");
        this.splitterRanges.Name = "splitterRanges";
        this.splitterRanges.TabStop = false;
        this.refreshTimer.Interval = 1000;
        this.refreshTimer.Tick += this.OnTimerTick;
        this.AcceptButton = this.btOk;
        componentResourceManager.ApplyResources(this, "$this");
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.btCancel;
        this.Controls.Add(this.gbClientConnections);
        this.Controls.Add(this.splitterRanges);
        this.Controls.Add(this.gbFilters);
        this.Controls.Add(this.splitterResLic);
        this.Controls.Add(this.gbReserved);
        this.Controls.Add(this.pnlBottom);
        this.Name = "FormSACConfiguration";
        this.ShowInTaskbar = false;
        this.SizeGripStyle = SizeGripStyle.Hide;
        this.pnlBottom.ResumeLayout(false);
        this.gbReserved.ResumeLayout(false);
        this.gbReserved.PerformLayout();
        ((ISupportInitialize)this.gridLic).EndInit();
        ((ISupportInitialize)this.gridViewLic).EndInit();
        ((ISupportInitialize)this.repClientNameEditor).EndInit();
        ((ISupportInitialize)this.repCheckEdit).EndInit();
        this.gbFilters.ResumeLayout(false);
        this.gbFilters.PerformLayout();
        ((ISupportInitialize)this.gridFilters).EndInit();
        ((ISupportInitialize)this.gridViewFilters).EndInit();
        ((ISupportInitialize)this.repTextEdit).EndInit();
        ((ISupportInitialize)this.repClientNamePatternEditor).EndInit();
        ((ISupportInitialize)this.repIpEdit).EndInit();
        ((ISupportInitialize)this.repAllowOrDisallow).EndInit();
        this.gbClientConnections.ResumeLayout(false);
        this.gbClientConnections.PerformLayout();
        this.ResumeLayout(false);
    }
    /// <summary>
    /// Grid row wrapper around one reserved license. Edits write straight through to the
    /// HdSACReservedLicense object held in config.ReservedLicenses, so the grid and config always
    /// share the same objects.
    /// </summary>
    private class SACReservedLicensesVM : hdstatbh.ISACValidatedVM
    {
        /// <summary>
        /// The same object that config.ReservedLicenses holds. OnDeleteLicense uses it to remove
        /// the entry from config.
        /// </summary>
        public readonly HdSACReservedLicense License;
        internal static bool LocalClientUsingQPanel;
        /// <summary>
        /// Validates at once, so ErrorMessage is correct as soon as the row is added to the grid.
        /// </summary>
        public SACReservedLicensesVM(HdSACReservedLicense lic)
        {
            this.License = lic;
            this.Validate();
        }
        /// <summary>
        /// Bound to the Client name column. Setting it re-runs Validate, because both the
        /// empty-name rule and the local-machine rule depend on it.
        /// </summary>
        public string Name
        {
            get
            {
                return this.License.Name;
            }
            set
            {
                this.License.Name = value;
                this.Validate();
            }
        }
        public bool ClientLicense
        {
            get
            {
                return this.License.ClientLicense;
            }
            set
            {
                // Unlike the other setters, this one does not re-validate, because ClientLicense
                // has no part in Validate.
                this.License.ClientLicense = value;
            }
        }
        public bool QPanelLicense
        {
            get
            {
                return this.License.QPanelLicense;
            }
            set
            {
                // Validate reads QPanelLicense, so a change can add or clear the local Q-panel
                // error.
                this.License.QPanelLicense = value;
                this.Validate();
            }
        }
        /// <summary>
        /// Null when the row is valid. Set only by Validate in this class, and read by the
        /// indicator drawing, the tooltip and OnCellValueChanged.
        /// </summary>
        public string ErrorMessage { get; set; }
        public bool IsLocalClient
        {
            get
            {
                // The comparison ignores case, because LocalMachineName is upper-cased while
                // stored names may not be.
                return string.Compare(this.Name, hdstatbh.SACReservedLicensesVM.LocalMachineName, true) == 0;
            }
        }
        /// <summary>
        /// Checks in order and stops at the first failure, so a row shows only one message. An
        /// empty name is reported before the local Q-panel conflict.
        /// </summary>
        private void Validate()
        {
            if (string.IsNullOrEmpty(this.Name))
            {
                this.ErrorMessage = qualelia.HD.Status.Properties.Resources.hdstatjj;
                return;
            }
            // A Q-panel reservation for this machine is an error only when the local client does
            // not use a Q panel. The flag is static and is set in the hdstatbh constructor before
            // any view model is built.
            if (!SACReservedLicensesVM.LocalClientUsingQPanel && this.QPanelLicense && this.IsLocalClient)
            {
                this.ErrorMessage = qualelia.HD.Status.Properties.Resources.hdstatjk;
                return;
            }
            this.ErrorMessage = null;
        }
        /// <summary>
        /// Computed once when the type is first used, and shared by all rows.
        /// </summary>
        private static readonly string LocalMachineName = Environment.MachineName.ToUpper();
    }
    /// <summary>
    /// Grid row wrapper around one SACFilter. It turns IPAddress.Any into the text "Any" and keeps
    /// both range bounds consistent.
    /// </summary>
    private class SACFilterVM : hdstatbh.ISACValidatedVM
    {
        /// <summary>
        /// The SACFilter object that config.Filters holds. OnDeleteFilter uses it to remove the
        /// entry from config.
        /// </summary>
        public readonly SACFilter Filter;
        public SACFilterVM(SACFilter f)
        {
            this.Filter = f;
            this.Validate();
        }
        /// <summary>
        /// The filter name is not validated, so edits here never change ErrorMessage.
        /// </summary>
        public string Name
        {
            get
            {
                return this.Filter.Name;
            }
            set
            {
                this.Filter.Name = value;
            }
        }
        /// <summary>
        /// Bound to the allow or deny column. The ImageComboBox items store SACFilterType values,
        /// so the value passes straight through.
        /// </summary>
        public SACFilterType Type
        {
            get
            {
                return this.Filter.Type;
            }
            set
            {
                this.Filter.Type = value;
            }
        }
        public string ClientNamePattern
        {
            get
            {
                return this.Filter.ClientNamePattern;
            }
            set
            {
                // An empty pattern is stored as "*", so a cleared cell matches every client name
                // instead of none.
                if (string.IsNullOrEmpty(value))
                {
                    this.Filter.ClientNamePattern = "*";
                    return;
                }
                this.Filter.ClientNamePattern = value;
            }
        }
        /// <summary>
        /// Shows IPAddress.Any as "Any" and any other address in its usual text form, to match the
        /// entries repIpEdit accepts.
        /// </summary>
        public string From
        {
            get
            {
                if (this.Filter.From.Equals(IPAddress.Any))
                {
                    return "Any";
                }
                return this.Filter.From.ToString();
            }
            set
            {
                // A null value here comes from AddFilter with anyAddress set. Setting either bound
                // to "Any" resets both bounds, so a half-open range never exists.
                if (value == "Any" || value == null)
                {
                    this.Filter.From = IPAddress.Any;
                }
                else
                {
                    // IPAddress.Parse throws on text it cannot read. The RegEx mask on repIpEdit
                    // only lets dotted quads or "Any" reach this setter.
                    this.Filter.From = IPAddress.Parse(value);
                }
                if (value == "Any" || value == null)
                {
                    this.Filter.To = IPAddress.Any;
                }
                else if (this.Filter.To.Equals(IPAddress.Any))
                {
                    this.Filter.To = IPAddress.Parse(value);
                }
                this.Validate();
            }
        }
        public string To
        {
            get
            {
                if (this.Filter.To.Equals(IPAddress.Any))
                {
                    return "Any";
                }
                return this.Filter.To.ToString();
            }
            set
            {
                if (value == "Any" || value == null)
                {
                    this.Filter.To = IPAddress.Any;
                }
                else
                {
                    this.Filter.To = IPAddress.Parse(value);
                }
                // This mirrors the From setter so that both bounds always move to Any together.
                if (value == "Any" || value == null)
                {
                    this.Filter.From = IPAddress.Any;
                }
                else if (this.Filter.From.Equals(IPAddress.Any))
                {
                    this.Filter.From = IPAddress.Parse(value);
                }
                this.Validate();
            }
        }
        public string ErrorMessage { get; set; }
        private void Validate()
        {
            this.ErrorMessage = null;
            byte[] addressBytes = this.Filter.From.GetAddressBytes();
            byte[] addressBytes2 = this.Filter.To.GetAddressBytes();
            for (int i = 0; i < addressBytes.Length; i++)
            {
                if (addressBytes[i] < addressBytes2[i])
                {
                    return;
                }
                if (addressBytes[i] > addressBytes2[i])
                {
                    this.ErrorMessage = qualelia.HD.Status.Properties.Resources.hdstatjl;
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Lets the row-indicator drawing, the tooltip and the OK/Apply enabling code read row errors
    /// from either grid without knowing which grid it is.
    /// </summary>
    private interface ISACValidatedVM
    {
        /// <summary>
        /// Both view models carry this property, and the shared grid handlers cast rows to this
        /// interface to read it.
        /// </summary>
        string ErrorMessage { get; set; }
    }
}
