/*
 * A WinForms user control edits a dat-file options object (hdcfi): an erase flag, a data rate cap
 * in MBps, and a list of info fields shown in a DevExpress grid. hdcfb binds the object and copies
 * its values into the controls while the loading flag mutes OnSettingChanged. It then runs that
 * handler once to set enabled states and colors. After that, each control change writes straight
 * back into the bound object, and grid edits and the add/remove buttons act on source.hdcfg, which
 * is also the grid's data source. The hdcfdd members expose the control itself, a title from
 * resources and an event whose handlers are kept in changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using qualelia.HD.Client.Files;
using qualelia.HD.Client.Files.Properties;
using System.ComponentModel;
using DevExpress.Utils;

/// <summary>
/// User control to configure options for dat files.
/// </summary>
public class hdcfa : UserControl, hdcfdd
{
    /// <summary>
    /// Set while hdcfb fills the controls, so the change events they fire do not write half-loaded
    /// values back into options.
    /// </summary>
    private bool loading;
    /// <summary>
    /// Null until hdcfb runs; OnSettingChanged checks for null, but the grid and button handlers
    /// use it directly and expect hdcfb to have run.
    /// </summary>
    private hdcfi options;
    private Action changed;

    public hdcfa()
        : this(false)
    {
    }

    /// <summary>
    /// The flag sets the visibility of gbData, the group that holds the erase checkbox.
    /// </summary>
    public hdcfa(bool infoFieldsOptionsVisible)
    {
        InitializeComponent();

        gbData.Visible = infoFieldsOptionsVisible;

        // A single image at index 0, which every drop-down item added in hdcfb refers to.
        var imageCollection = new DevExpress.Utils.ImageCollection();
        imageCollection.AddImage(Resources.hdcfik);

        cblImage.SmallImages = imageCollection;
        cblImage.LargeImages = imageCollection;
        cbInfoFields.Checked = false;
    }

    public void hdcfb(hdcfi source, System.Collections.Generic.List<string> preDefinedKeys = null)
    {
        loading = true;
        this.options = source;
        cbErase.Checked = source.hdcfc;
        // With no cap (Bps 0) the spinner shows 1.5, clamped to its range, and cbDataCap is left
        // unchecked; with a cap its MBps value is shown and the box is checked.
        udDataCap.Value = Math.Max(udDataCap.Minimum, Math.Min(udDataCap.Maximum, (decimal)(source.bc.Bps > 0 ? source.bc.MBps : 1.5f)));
        cbDataCap.Checked = source.bc.Bps > 0;
        cbInfoFields.Checked = source.hdcfd;
        tbInfoModName.Text = source.hdcff;
        // Clamped so an out-of-range module number cannot make the spinner throw; the designer
        // sets its maximum to 8190.
        udInfoModNr.Value = Math.Min(udInfoModNr.Maximum, Math.Max(udInfoModNr.Minimum, source.hdcfe));
        if (preDefinedKeys != null && preDefinedKeys.Count > 0)
        {
            var removeProps = new System.Collections.Generic.List<string>(preDefinedKeys);
            // Unless Shift is held, module and group names and other reserved keys are left out of
            // the drop-down; holding Shift offers every predefined key.
            if ((Form.ModifierKeys & Keys.Shift) == Keys.None)
            {
                removeProps.RemoveAll(p => p.StartsWith("Module_name_") || p.StartsWith("Group_name_"));
                removeProps.RemoveAll(p => p == "PDAKeyInfo" || p == "PDAKeyInfo2" || p == "PDADongleId");
                removeProps.RemoveAll(p => p == "beginmodule" || p == "endmodule" || p == "name" || p == "type" || p == "signalCount" || p == "imageIndex");
            }

            // repopulate drop down list items
            cblImage.Items.Clear();
            foreach (var prop in removeProps)
            {
                cblImage.Items.Add(new ImageComboBoxItem(prop, 0));
            }

            // Uses the full predefined list, hidden keys included, so only fields with unknown
            // keys are dropped from the source.
            source.hdcfg.RemoveAll(p => !preDefinedKeys.Contains(p.Key));
        }
        else
        {
            // Without predefined keys, the key column is edited as free text with the same editor
            // as the channel name.
            colInfo.ColumnEdit = teChanName;
        }
        grid.DataSource = source.hdcfg;
        viewInfoFields.RefreshData();
        loading = false;
        // Runs after loading is cleared so the info-fields section gets its enabled state and
        // colors and hdcfd is written back.
        OnSettingChanged(cbInfoFields, EventArgs.Empty);
    }

    private void OnSettingChanged(object sender, EventArgs e)
    {
        if (loading)
        {
            return;
        }

        // One handler serves all six setting controls and picks its branch by sender.
        if (sender == cbErase)
        {
            if (cbErase.Checked)
            {
                MessageBox.Show(this, Resources.hdcfhw, Resources.hdcfhv, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            if (options != null)
            {
                options.hdcfc = cbErase.Checked;
            }
        }
        else if (sender == cbDataCap)
        {
            if (options != null)
            {
                // A rate of 0 means no cap, matching the Bps > 0 test in hdcfb.
                options.bc.MBps = cbDataCap.Checked ? (float)udDataCap.Value : 0;
            }
        }
        else if (sender == udDataCap)
        {
            // Editing the value turns the cap on; if the box was unchecked, its CheckedChanged
            // also stores the same value.
            cbDataCap.Checked = true;
            if (options != null)
            {
                options.bc.MBps = (float)udDataCap.Value;
            }
        }
        else if (sender == cbInfoFields)
        {
            var b = cbInfoFields.Checked;
            udInfoModNr.Enabled = b;
            tbInfoModName.Enabled = b;
            grid.Enabled = b;
            btnAdd.Enabled = b;
            // Remove needs a focused row as well as the section being enabled.
            btnRemove.Enabled = b && viewInfoFields.RowCount > 0 && viewInfoFields.FocusedRowHandle >= 0;

            // toggle colored area in grid
            viewInfoFields.Appearance.SelectedRow.BackColor = b ? SystemColors.Highlight : SystemColors.Control;
            Color color = b ? SystemColors.Window : SystemColors.Control;
            viewInfoFields.Appearance.Empty.BackColor = color;
            viewInfoFields.Appearance.Row.BackColor = color;

            grid.Enabled = b;
            if (options != null)
            {
                options.hdcfd = b;
            }
        }
        else if (sender == tbInfoModName)
        {
            if (options != null)
            {
                options.hdcff = tbInfoModName.Text;
            }
        }
        else if (sender == udInfoModNr)
        {
            if (options != null)
            {
                options.hdcfe = Decimal.ToInt32(udInfoModNr.Value);
            }
        }
    }


    /// <summary>
    /// Works with OnCellValueChanged: a channel name that only mirrored the old key is cleared,
    /// then refilled with the new key. Example: key "A", name "A", edited to "B" gives name "B"; a
    /// name "X" is kept.
    /// </summary>
    private void OnCellValueChanging(object sender, CellValueChangedEventArgs e)
    {
        if (e.RowHandle >= 0 && e.Column == colInfo)
        {
            //clear channel name if it is equal to the key.
            var field = options.hdcfg[viewInfoFields.GetDataSourceRowIndex(e.RowHandle)];
            if (field.Key == field.ChannelName)
            {
                field.ChannelName = "";
            }
        }
    }

    private void OnCellValueChanged(object sender, CellValueChangedEventArgs e)
    {
        if (e.RowHandle >= 0 && e.Column == colInfo)
        {
            //set channel name to the key if channel name is undefined.
            var field = options.hdcfg[viewInfoFields.GetDataSourceRowIndex(e.RowHandle)];
            if (field.ChannelName == "")
            {
                field.ChannelName = field.Key;
            }
        }
    }

    #region ControlMethods - Implementation of hdcfdd
    /// <summary>
    /// Handlers are combined and removed in a compare-exchange loop that retries if another thread
    /// replaced the delegate between the read and the write.
    /// </summary>
    event Action hdcfdd.hdcfa
    {
        add
        {
            Action current = this.changed;
            Action previous;
            do
            {
                previous = current;
                Action combined = (Action)Delegate.Combine(previous, value);
                current = System.Threading.Interlocked.CompareExchange(ref this.changed, combined, previous);
            }
            while (current != previous);
        }

        remove
        {
            Action current = this.changed;
            Action previous;
            do
            {
                previous = current;
                Action combined = (Action)Delegate.Remove(previous, value);
                current = System.Threading.Interlocked.CompareExchange(ref this.changed, combined, previous);
            }
            while (current != previous);
        }
    }
    #endregion

    private void OnAddClick(object sender, EventArgs e)
    {
        // The new channel number is one above the highest in use; an empty list gives 0. Example:
        // numbers 0 and 3 give 4.
        int max = -1;
        foreach (var info in options.hdcfg)
        {
            max = Math.Max(max, info.ChannelNumber);
        }

        var add = new DatFileInfoField();
        add.ChannelNumber = max = max + 1;
        options.hdcfg.Add(add);
        viewInfoFields.RefreshData();
        btnRemove.Enabled = true;

        viewInfoFields.Focus();
        viewInfoFields.FocusedColumn = colInfo;
        // The new field is last in the source list; GetRowHandle maps that index to its place in
        // the view, which is sorted by channel number.
        viewInfoFields.FocusedRowHandle = viewInfoFields.GetRowHandle(options.hdcfg.Count - 1);
        viewInfoFields.ShowEditor();
        if (viewInfoFields.ActiveEditor is DevExpress.XtraEditors.ImageComboBoxEdit combo)
        {
            combo.ShowPopup();
            combo.ShowPopup();
        }

    }

    private void OnRemoveClick(object sender, EventArgs e)
    {
        int focus = viewInfoFields.FocusedRowHandle;
        // The focused handle is a view position; the list index can differ because the view is
        // sorted.
        int ix = viewInfoFields.GetDataSourceRowIndex(focus);
        this.options.hdcfg.RemoveAt(ix);
        viewInfoFields.RefreshData();
        if (viewInfoFields.RowCount > 0)
        {
            // Focus stays at the same position, clamped to the last row. Example: with three rows
            // and the last one focused (2), removing it moves focus to 1.
            viewInfoFields.FocusedRowHandle = Math.Max(0, Math.Min(viewInfoFields.RowCount - 1, focus));
            return;
        }
        // With no rows left there is nothing to remove.
        btnRemove.Enabled = false;


    }

    #region qualelia.Processing.ControlOptions
    Control hdcfdd.hdcfb
    {
        get
        {
            return this;
        }
    }

    public string hdcfd
    {
        get
        {
            return Resources.hdcfiq;
        }
    }
    
    public bool hdcfe => true;

    public bool hdcfp()
    {
        return true;
    }
    
    public void hdcfq()
    {
        
    }
    #endregion
    #region methods (private)
    /// <summary>
    /// 资源回收
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
        // Only an explicit dispose releases the components container, which holds the tooltip.
        if (disposing)
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(hdcfa));
        this.gbInfo = new System.Windows.Forms.GroupBox();
        btnRemove = new Button();
        btnAdd = new Button();
        tbInfoModName = new TextBox();
        label2 = new Label();
        udInfoModNr = new NumericUpDown();
        label1 = new Label();
        cbInfoFields = new CheckBox();
        grid = new DevExpress.XtraGrid.GridControl();
        viewInfoFields = new DevExpress.XtraGrid.Views.Grid.GridView();
        colChanNr = new DevExpress.XtraGrid.Columns.GridColumn();
        seChanNr = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
        colInfo = new DevExpress.XtraGrid.Columns.GridColumn();
        cblImage = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
        colChanName = new DevExpress.XtraGrid.Columns.GridColumn();
        teChanName = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
        cbErase = new CheckBox();
        tooltip = new System.Windows.Forms.ToolTip(this.components);
        gbDataCap = new GroupBox();
        lblMbps = new Label();
        udDataCap = new NumericUpDown();
        cbDataCap = new CheckBox();
        gbData = new GroupBox();
        this.gbInfo.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.udInfoModNr)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.viewInfoFields)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.seChanNr)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cblImage)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.teChanName)).BeginInit();
        gbDataCap.SuspendLayout();
        ((ISupportInitialize)udDataCap).BeginInit();
        gbData.SuspendLayout();
        this.SuspendLayout();
        // 
        // gbInfo
        // 
        this.gbInfo.Controls.Add(btnRemove);
        this.gbInfo.Controls.Add(btnAdd);
        this.gbInfo.Controls.Add(tbInfoModName);
        this.gbInfo.Controls.Add(label2);
        this.gbInfo.Controls.Add(udInfoModNr);
        this.gbInfo.Controls.Add(label1);
        this.gbInfo.Controls.Add(cbInfoFields);
        this.gbInfo.Controls.Add(grid);
        resources.ApplyResources(this.gbInfo, "gbInfo");
        this.gbInfo.Name = "gbInfo";
        this.gbInfo.TabStop = false;
        // 
        // btnRemove
        // 
        resources.ApplyResources(btnRemove, "btnRemove");
        btnRemove.Image = Resources.hdcfii;
        btnRemove.Name = "btnRemove";
        btnRemove.UseVisualStyleBackColor = true;
        btnRemove.Click += new EventHandler(OnRemoveClick);
        // 
        // btnAdd
        // 
        resources.ApplyResources(btnAdd, "btnAdd");
        btnAdd.Image = Resources.hdcfil;
        btnAdd.Name = "btnAdd";
        btnAdd.UseVisualStyleBackColor = true;
        btnAdd.Click += new EventHandler(OnAddClick);
        // 
        // tbInfoModName
        // 
        resources.ApplyResources(tbInfoModName, "tbInfoModName");
        tbInfoModName.Name = "tbInfoModName";
        tbInfoModName.TextChanged += new System.EventHandler(this.OnSettingChanged);
        // 
        // label2
        // 
        resources.ApplyResources(label2, "label2");
        label2.Name = "label2";
        // 
        // udInfoModNr
        // 
        resources.ApplyResources(udInfoModNr, "udInfoModNr");
        udInfoModNr.Maximum = new decimal(new int[] { 8190, 0, 0, 0 });
        udInfoModNr.Name = "udInfoModNr";
        udInfoModNr.Value = new decimal(new int[] { 8190, 0, 0, 0 });
        udInfoModNr.ValueChanged += new System.EventHandler(this.OnSettingChanged);
        // 
        // label1
        // 
        resources.ApplyResources(label1, "label1");
        label1.Name = "label1";
        // 
        // cbInfoFields
        // 
        resources.ApplyResources(cbInfoFields, "cbInfoFields");
        cbInfoFields.Checked = true;
        cbInfoFields.CheckState = CheckState.Checked;
        cbInfoFields.Name = "cbInfoFields";
        cbInfoFields.UseVisualStyleBackColor = true;
        cbInfoFields.CheckedChanged += new System.EventHandler(this.OnSettingChanged);
        // 
        // gridInfoFields
        // 
        resources.ApplyResources(grid, "gridInfoFields");
        grid.MainView = viewInfoFields;
        grid.Name = "gridInfoFields";
        grid.RepositoryItems.AddRange(new RepositoryItem[] {
        this.teChanName,
        this.seChanNr,
        this.cblImage});
        grid.ViewCollection.AddRange(new BaseView[] {
        this.viewInfoFields});
        // 
        // viewInfoFields
        // 
        viewInfoFields.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
        colChanNr,
        colInfo,
        this.colChanName});
        viewInfoFields.GridControl = grid;
        viewInfoFields.Name = "viewInfoFields";
        viewInfoFields.OptionsCustomization.AllowFilter = false;
        viewInfoFields.OptionsCustomization.AllowGroup = false;
        viewInfoFields.OptionsFilter.AllowColumnMRUFilterList = false;
        viewInfoFields.OptionsFilter.AllowFilterEditor = false;
        viewInfoFields.OptionsFilter.AllowMRUFilterList = false;
        viewInfoFields.OptionsMenu.EnableColumnMenu = false;
        viewInfoFields.OptionsMenu.EnableFooterMenu = false;
        viewInfoFields.OptionsMenu.EnableGroupPanelMenu = false;
        viewInfoFields.OptionsNavigation.AutoMoveRowFocus = false;
        viewInfoFields.OptionsNavigation.UseTabKey = false;
        viewInfoFields.OptionsSelection.EnableAppearanceHideSelection = false;
        viewInfoFields.OptionsSelection.UseIndicatorForSelection = false;
        viewInfoFields.OptionsView.ShowDetailButtons = false;
        viewInfoFields.OptionsView.ShowGroupPanel = false;
        viewInfoFields.OptionsView.ShowIndicator = false;
        viewInfoFields.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
        new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colChanNr, DevExpress.Data.ColumnSortOrder.Ascending)});
        viewInfoFields.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(OnCellValueChanged);
        viewInfoFields.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(OnCellValueChanging);
        // 
        // colChanNr
        // 
        resources.ApplyResources(colChanNr, "colChanNr");
        colChanNr.ColumnEdit = seChanNr;
        colChanNr.FieldName = "ChannelNumber";
        colChanNr.Name = "colChanNr";
        colChanNr.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
        // 
        // spinEdit
        // 
        resources.ApplyResources(seChanNr, "spinEdit");
        seChanNr.Buttons.AddRange(new EditorButton[] { new EditorButton() });
        seChanNr.IsFloatValue = false;
        seChanNr.Mask.EditMask = resources.GetString("spinEdit.Mask.EditMask");
        seChanNr.MaxValue = 2047;
        seChanNr.Name = "spinEdit";
        // 
        // colInfo
        // 
        resources.ApplyResources(colInfo, "colInfo");
        colInfo.ColumnEdit = cblImage;
        colInfo.FieldName = "Key";
        colInfo.Name = "colInfo";
        // 
        // comboEdit
        // 
        resources.ApplyResources(cblImage, "comboEdit");
        cblImage.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines)resources.GetObject("comboEdit.Buttons"))  });
        cblImage.Name = "comboEdit";
        // 
        // colChanName
        // 
        resources.ApplyResources(colChanName, "colChanName");
        colChanName.ColumnEdit = teChanName;
        colChanName.FieldName = "ChannelName";
        colChanName.Name = "colChanName";
        colChanName.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
        // 
        // textEdit
        // 
        resources.ApplyResources(teChanName, "textEdit");
        teChanName.Name = "textEdit";
        // 
        // cbErase
        // 
        resources.ApplyResources(this.cbErase, "cbErase");
        this.cbErase.Name = "cbErase";
        this.cbErase.UseVisualStyleBackColor = true;
        this.cbErase.CheckedChanged += new System.EventHandler(this.OnSettingChanged);
        // 
        // gbDataCap
        // 
        gbDataCap.Controls.Add(lblMbps);
        gbDataCap.Controls.Add(udDataCap);
        gbDataCap.Controls.Add(cbDataCap);
        resources.ApplyResources(gbDataCap, "gbDataCap");
        gbDataCap.Name = "gbDataCap";
        gbDataCap.TabStop = false;
        // 
        // lblMbps
        // 
        resources.ApplyResources(lblMbps, "lblMbps");
        lblMbps.Name = "lblMbps";
        // 
        // udDataCap
        // 
        udDataCap.DecimalPlaces = 1;
        resources.ApplyResources(udDataCap, "udDataCap");
        udDataCap.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
        udDataCap.Name = "udDataCap";
        udDataCap.Value = new decimal(new int[] { 1, 0, 0, 0 });
        udDataCap.ValueChanged += new System.EventHandler(this.OnSettingChanged);
        // 
        // cbDataCap
        // 
        resources.ApplyResources(cbDataCap, "cbDataCap");
        cbDataCap.Name = "cbDataCap";
        cbDataCap.UseVisualStyleBackColor = true;
        cbDataCap.CheckedChanged += new System.EventHandler(this.OnSettingChanged);
        // 
        // gbData
        // 
        gbData.Controls.Add(this.cbErase);
        resources.ApplyResources(gbData, "gbData");
        gbData.Name = "gbData";
        gbData.TabStop = false;
        // 
        // $this
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.gbInfo);
        this.Controls.Add(gbDataCap);
        this.Controls.Add(gbData);
        this.Name = "ControlDatOptions";
        this.gbInfo.ResumeLayout(false);
        this.gbInfo.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.udInfoModNr)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.viewInfoFields)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.seChanNr)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cblImage)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.teChanName)).EndInit();
        gbDataCap.ResumeLayout(false);
        gbDataCap.PerformLayout();
        ((ISupportInitialize)udDataCap).EndInit();
        gbData.ResumeLayout(false);
        gbData.PerformLayout();
        this.ResumeLayout(false);

    }
    #endregion


    /// <summary>
    /// container for components
    /// </summary>
    private System.ComponentModel.IContainer components;
    private GroupBox gbInfo;
    private NumericUpDown udInfoModNr;
    private Label label1;
    private CheckBox cbInfoFields;
    /// <summary>
    /// Bound to options.hdcfg in hdcfb, so edits in the grid change the options list directly.
    /// </summary>
    private DevExpress.XtraGrid.GridControl grid;
    private DevExpress.XtraGrid.Views.Grid.GridView viewInfoFields;
    private DevExpress.XtraGrid.Columns.GridColumn colChanNr;
    private DevExpress.XtraGrid.Columns.GridColumn colInfo;
    private DevExpress.XtraGrid.Columns.GridColumn colChanName;
    private TextBox tbInfoModName;
    private Label label2;
    private CheckBox cbErase;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit teChanName;
    private RepositoryItemSpinEdit seChanNr;
    private RepositoryItemImageComboBox cblImage;
    private ToolTip tooltip;

    private GroupBox gbDataCap;
    private Label lblMbps;
    private NumericUpDown udDataCap;
    private CheckBox cbDataCap;

    private GroupBox gbData;
    private Button btnRemove;
    private Button btnAdd;
    #endregion
}
