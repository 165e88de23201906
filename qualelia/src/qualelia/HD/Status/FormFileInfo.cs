/*
 * Shows one segment file's store name, segment id and time range, with its signals in a read-only
 * DevExpress grid. The constructor fills the header labels and binds info.Signals as the grid's
 * data source. All four columns are unbound, so gridViewCustomUnboundColumnData supplies their
 * text from the signal at each list-source index. OnLoad scrolls to the signal whose id equals the
 * selected string, and gridViewRowStyle bolds that row with mFont. The signal column sorts with a
 * shared static comparer and draws a type icon before its text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;

namespace qualelia.HD.Status
{
  public partial class FormFileInfo : Form
  {
    /// <summary>
    /// Chains to the private constructor first, so the designer controls exist before they are
    /// filled here.
    /// </summary>
    public FormFileInfo(HdSegmentFileInfo info, string selected) : this()
    {
      mSelected = selected;
      mFont = new Font(mGridView.Appearance.Row.Font, FontStyle.Bold);
      mInfo = info;
      mLblStore.Text = info.StoreName;
      // Formats the id as eight uppercase hex digits, e.g. 255 becomes "000000FF".
      mLblSegment.Text = info.SegmentId.ToString("X8");
      // For an invalid range, the label keeps the text it got from the designer resources.
      if (info.Range.IsValid()) {
        string format = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
        format += " " + CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
        // Appends milliseconds, so each time shows three fractional digits after the seconds.
        format += ".fff";
        mLblRange.Text = info.Range.StartTime.ToString(format) + " -> " + info.Range.StopTime.ToString(format);
      }

      mGridControl.DataSource = info.Signals;
    }

    protected override void OnLoad(EventArgs a) {
      // Forces the grid to load the bound list now, so RowCount and GetRowHandle are valid before
      // the form is shown.
      mGridControl.ForceInitialize();

      // try to select signal and make it visible
      if (mGridView.RowCount != 0) {
        // FindIndex yields a list-source index, or -1 when no signal matches. GetRowHandle maps
        // that index to the row's position in the sorted view.
        int index = mInfo.Signals.FindIndex(si => { return (si.SignalId == mSelected); });
        if (index >= 0) {
          mGridView.MakeRowVisible(mGridView.GetRowHandle(index), true);
        }
      }

      base.OnLoad(a);
    }

    protected override void OnActivated(EventArgs a)
    {
      // never is true only on the first activation, so the empty-list warning appears once,
      // although Activated fires each time the form regains focus.
      bool never = !mShown;
      mShown = true;
      if (never && mGridView.RowCount == 0)
        MessageBox.Show(this, string.Format(Status.Properties.Resources.FormFileInfoSelected , mLblStore.Text, mLblSegment.Text), Status.Properties.Resources.msgBoxTitleWarning,MessageBoxButtons.OK, MessageBoxIcon.Warning);

      base.OnActivated(a);
    }

    protected override void OnClosed(EventArgs a) {
      // mFont is created in the constructor and owned by this form.
      mFont.Dispose();
      base.OnClosed(a);
    }

    void gridViewCustomDrawCell(object sender, RowCellCustomDrawEventArgs e) {
      // Negative handles are not data rows. Only real rows in the signal column are drawn here.
      if (e.RowHandle >= 0 && e.Column == mColSig) {
        HdSegmentFileInfo.SignalInfo info = mInfo.Signals[mGridView.GetDataSourceRowIndex(e.RowHandle)];
        // The numeric type value indexes sSignalTypeImageIndices, which picks the icon. A type
        // value of 11 or more is outside the table.
        Image image = mIcons.Images[sSignalTypeImageIndices[(int)info.Type]];
        Rectangle rect = e.Bounds;
        e.Appearance.DrawBackground(e.Cache, rect);
        e.Graphics.DrawImageUnscaled(image, rect.X + 2, rect.Y + (rect.Height - image.Height) / 2);
        // With a 16-pixel icon in a cell at X=100 and width 200, the icon is drawn at 102 and the
        // text spans 120 to 300.
        rect.Offset(image.Width + 4, 0);
        rect.Width -= image.Width + 4;
        e.Appearance.DrawString(e.Cache, e.DisplayText, rect);
        e.Handled = true;
      }
    }

    void gridViewCustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
    {
      // The bounds check keeps the list lookup inside info.Signals.
      if (e.IsGetData && e.ListSourceRowIndex >= 0 && e.ListSourceRowIndex < mInfo.Signals.Count)
      {
        HdSegmentFileInfo.SignalInfo info = mInfo.Signals[e.ListSourceRowIndex];
        if (e.Column == mColSig)
        {
          // Event signals show only their name. Others are prefixed with the id, e.g. "12 Speed".
          if (info.Type == LogicalType.Event)
            e.Value = info.Text.Name;
          else
            e.Value = info.SignalId + " " + info.Text.Name;
        }
        else if (e.Column == mColUnit)
          e.Value = info.Text.Unit;
        else if (e.Column == mColCom1)
          e.Value = info.Text.Comment1;
        else if (e.Column == mColCom2)
          e.Value = info.Text.Comment2;
      }
    }

    private void gridViewRowStyle(object sender, RowStyleEventArgs e) {
      if (e.RowHandle >= 0) {
        HdSegmentFileInfo.SignalInfo info = mInfo.Signals[mGridView.GetDataSourceRowIndex(e.RowHandle)];
        // Rows that do not match keep the font the grid passed in.
        e.Appearance.Font = info.SignalId == mSelected ? mFont : e.Appearance.Font;
      }
    }

    void gridViewCustomColumnSort(object sender, CustomColumnSortEventArgs e)
    {
      if (e.Column == mColSig)
      {
        HdSegmentFileInfo.SignalInfo siA = mInfo.Signals[e.ListSourceRowIndex1];
        HdSegmentFileInfo.SignalInfo siB = mInfo.Signals[e.ListSourceRowIndex2];

        // Sorts signal objects with the comparer instead of the displayed strings. Other columns
        // are left unhandled, so the grid sorts them itself.
        e.Result = mSigComparer.Compare(siA, siB);
        e.Handled = true;
      }
    }

    /// <summary>
    /// One icon index per type value. The order must follow LogicalType.
    /// </summary>
    static int[] sSignalTypeImageIndices = { 0, 1, 2, 1, 3, 0, 1, 2, 1, 4, 4 };
    static ImageList mIcons;
    static IComparer<HdSegmentFileInfo.SignalInfo> mSigComparer;

    /// <summary>
    /// Runs once, so every dialog instance shares the icon list and comparer.
    /// </summary>
    static FormFileInfo() {
      mIcons = new ImageList();
      mIcons.ColorDepth = ColorDepth.Depth24Bit;
      mIcons.TransparentColor = Color.Transparent;
      mIcons.Images.AddStrip(Status.Properties.Resources.FormOptionsPdaSignalIconsSmall);
      mSigComparer = new PdaSignalComparer();
    }

    protected override void Dispose( bool disposing )
    {
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }
    private FormFileInfo()
    {
      InitializeComponent();
    }

    #region Private data members
    private System.Windows.Forms.GroupBox mGrpGeneral;
    private DevExpress.XtraEditors.LabelControl mLblRange;
    private DevExpress.XtraEditors.LabelControl mLblSegment;
    private DevExpress.XtraEditors.LabelControl mLblStore;
    private System.Windows.Forms.Label mTxtRange;
    private System.Windows.Forms.Label mTxtSegment;
    private System.Windows.Forms.Label mTxtStore;
    private System.Windows.Forms.GroupBox mGrpSignals;
    private DevExpress.XtraGrid.GridControl mGridControl;
    private DevExpress.XtraGrid.Views.Grid.GridView mGridView;
    private DevExpress.XtraGrid.Columns.GridColumn mColSig;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit mTextEdit;
    private DevExpress.XtraGrid.Columns.GridColumn mColUnit;
    private DevExpress.XtraGrid.Columns.GridColumn mColCom1;
    private DevExpress.XtraGrid.Columns.GridColumn mColCom2;
    private System.Windows.Forms.Button mBtnOk;
    #endregion

    #region Private data members (more)
    private HdSegmentFileInfo mInfo = null;
    private Font mFont = null;
    private string mSelected;
    private bool mShown;
    private IContainer components = null;
    #endregion

    #region Designer code
    void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFileInfo));
      this.mGrpGeneral = new System.Windows.Forms.GroupBox();
      this.mLblRange = new DevExpress.XtraEditors.LabelControl();
      this.mLblSegment = new DevExpress.XtraEditors.LabelControl();
      this.mLblStore = new DevExpress.XtraEditors.LabelControl();
      this.mTxtRange = new System.Windows.Forms.Label();
      this.mTxtSegment = new System.Windows.Forms.Label();
      this.mTxtStore = new System.Windows.Forms.Label();
      this.mGrpSignals = new System.Windows.Forms.GroupBox();
      this.mGridControl = new DevExpress.XtraGrid.GridControl();
      this.mGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.mColSig = new DevExpress.XtraGrid.Columns.GridColumn();
      this.mTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      this.mColUnit = new DevExpress.XtraGrid.Columns.GridColumn();
      this.mColCom1 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.mColCom2 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.mBtnOk = new System.Windows.Forms.Button();
      this.mGrpGeneral.SuspendLayout();
      this.mGrpSignals.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.mGridControl)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mGridView)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mTextEdit)).BeginInit();
      this.SuspendLayout();
      // 
      // mGrpGeneral
      // 
      resources.ApplyResources(this.mGrpGeneral, "gbGeneral");
      this.mGrpGeneral.Controls.Add(this.mLblRange);
      this.mGrpGeneral.Controls.Add(this.mLblSegment);
      this.mGrpGeneral.Controls.Add(this.mLblStore);
      this.mGrpGeneral.Controls.Add(this.mTxtRange);
      this.mGrpGeneral.Controls.Add(this.mTxtSegment);
      this.mGrpGeneral.Controls.Add(this.mTxtStore);
      this.mGrpGeneral.Name = "gbGeneral";
      this.mGrpGeneral.TabStop = false;
      // 
      // mLblRange
      // 
      resources.ApplyResources(this.mLblRange, "lblRange");
      this.mLblRange.AutoEllipsis = true;
      this.mLblRange.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
      this.mLblRange.Name = "lblRange";
      // 
      // mLblSegment
      // 
      resources.ApplyResources(this.mLblSegment, "lblSegment");
      this.mLblSegment.AutoEllipsis = true;
      this.mLblSegment.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
      this.mLblSegment.Name = "lblSegment";
      // 
      // mLblStore
      // 
      resources.ApplyResources(this.mLblStore, "lblStore");
      this.mLblStore.AutoEllipsis = true;
      this.mLblStore.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
      this.mLblStore.Name = "lblStore";
      // 
      // mTxtRange
      // 
      resources.ApplyResources(this.mTxtRange, "label6");
      this.mTxtRange.Name = "label6";
      // 
      // mTxtSegment
      // 
      resources.ApplyResources(this.mTxtSegment, "label3");
      this.mTxtSegment.Name = "label3";
      // 
      // mTxtStore
      // 
      resources.ApplyResources(this.mTxtStore, "label1");
      this.mTxtStore.Name = "label1";
      // 
      // mGrpSignals
      // 
      resources.ApplyResources(this.mGrpSignals, "gbSignals");
      this.mGrpSignals.Controls.Add(this.mGridControl);
      this.mGrpSignals.Name = "gbSignals";
      this.mGrpSignals.TabStop = false;
      // 
      // mGridControl
      // 
      resources.ApplyResources(this.mGridControl, "gridControl");
      this.mGridControl.MainView = this.mGridView;
      this.mGridControl.Name = "gridControl";
      this.mGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.mTextEdit});
      this.mGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.mGridView});
      // 
      // mGridView
      // 
      this.mGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.mColSig,
            this.mColUnit,
            this.mColCom1,
            this.mColCom2});
      this.mGridView.GridControl = this.mGridControl;
      this.mGridView.Name = "gridView";
      this.mGridView.OptionsBehavior.AutoPopulateColumns = false;
      this.mGridView.OptionsBehavior.Editable = false;
      this.mGridView.OptionsCustomization.AllowColumnMoving = false;
      this.mGridView.OptionsCustomization.AllowFilter = false;
      this.mGridView.OptionsCustomization.AllowGroup = false;
      this.mGridView.OptionsCustomization.AllowQuickHideColumns = false;
      this.mGridView.OptionsDetail.AllowZoomDetail = false;
      this.mGridView.OptionsDetail.EnableMasterViewMode = false;
      this.mGridView.OptionsDetail.ShowDetailTabs = false;
      this.mGridView.OptionsDetail.SmartDetailExpand = false;
      this.mGridView.OptionsFilter.AllowColumnMRUFilterList = false;
      this.mGridView.OptionsFilter.AllowFilterEditor = false;
      this.mGridView.OptionsFilter.AllowMRUFilterList = false;
      this.mGridView.OptionsMenu.EnableColumnMenu = false;
      this.mGridView.OptionsMenu.EnableFooterMenu = false;
      this.mGridView.OptionsMenu.EnableGroupPanelMenu = false;
      this.mGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.mGridView.OptionsSelection.EnableAppearanceHideSelection = false;
      this.mGridView.OptionsSelection.UseIndicatorForSelection = false;
      this.mGridView.OptionsView.ShowDetailButtons = false;
      this.mGridView.OptionsView.ShowGroupPanel = false;
      this.mGridView.OptionsView.ShowIndicator = false;
      this.mGridView.OptionsView.ShowPreviewRowLines = DevExpress.Utils.DefaultBoolean.False;
      this.mGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.mColSig, DevExpress.Data.ColumnSortOrder.Ascending)});
      this.mGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridViewCustomDrawCell);
      this.mGridView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gridViewRowStyle);
      this.mGridView.CustomColumnSort += new DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler(this.gridViewCustomColumnSort);
      this.mGridView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridViewCustomUnboundColumnData);
      // 
      // mColSig
      // 
      resources.ApplyResources(this.mColSig, "colSignal");
      this.mColSig.ColumnEdit = this.mTextEdit;
      this.mColSig.FieldName = "Signal";
      this.mColSig.Name = "colSignal";
      this.mColSig.OptionsColumn.AllowEdit = false;
      this.mColSig.OptionsColumn.AllowFocus = false;
      this.mColSig.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
      this.mColSig.UnboundType = DevExpress.Data.UnboundColumnType.String;
      // 
      // mTextEdit
      // 
      this.mTextEdit.Name = "textEdit";
      this.mTextEdit.ReadOnly = true;
      // 
      // mColUnit
      // 
      resources.ApplyResources(this.mColUnit, "colUnit");
      this.mColUnit.ColumnEdit = this.mTextEdit;
      this.mColUnit.FieldName = "Unit";
      this.mColUnit.Name = "colUnit";
      this.mColUnit.OptionsColumn.AllowEdit = false;
      this.mColUnit.OptionsColumn.AllowFocus = false;
      this.mColUnit.UnboundType = DevExpress.Data.UnboundColumnType.String;
      // 
      // mColCom1
      // 
      resources.ApplyResources(this.mColCom1, "colCom1");
      this.mColCom1.ColumnEdit = this.mTextEdit;
      this.mColCom1.FieldName = "Comment1";
      this.mColCom1.Name = "colCom1";
      this.mColCom1.OptionsColumn.AllowEdit = false;
      this.mColCom1.OptionsColumn.AllowFocus = false;
      this.mColCom1.UnboundType = DevExpress.Data.UnboundColumnType.String;
      // 
      // mColCom2
      // 
      resources.ApplyResources(this.mColCom2, "colCom2");
      this.mColCom2.ColumnEdit = this.mTextEdit;
      this.mColCom2.FieldName = "Comment2";
      this.mColCom2.Name = "colCom2";
      this.mColCom2.OptionsColumn.AllowEdit = false;
      this.mColCom2.OptionsColumn.AllowFocus = false;
      this.mColCom2.UnboundType = DevExpress.Data.UnboundColumnType.String;
      // 
      // mBtnOk
      // 
      resources.ApplyResources(this.mBtnOk, "btnOk");
      this.mBtnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.mBtnOk.Name = "btnOk";
      this.mBtnOk.UseVisualStyleBackColor = true;
      // 
      // FormFileInfo
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.mBtnOk);
      this.Controls.Add(this.mGrpSignals);
      this.Controls.Add(this.mGrpGeneral);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormFileInfo";
      this.ShowInTaskbar = false;
      this.mGrpGeneral.ResumeLayout(false);
      this.mGrpGeneral.PerformLayout();
      this.mGrpSignals.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.mGridControl)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mGridView)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mTextEdit)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion

  }
}
