/*
 * Shows server log entries in a grid, newest first. The owner calls hdstatb to poll the server: it
 * asks for entries from the last held timestamp onward, appends the unseen ones to m_allrows (the
 * grid's data source) and trims the oldest in blocks of a hundred. Cell and row events paint a
 * level icon from m_images and highlight the focused row. Toolbar buttons open the log folder or
 * file through the shell, or open a settings dialog after a permission check.
 */
using qualelia.HD.Common;
using qualelia.HD.Status.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using System.Drawing.Imaging;

namespace qualelia.HD.Status
{
    /// <summary> Control for the status log </summary>
    public class hdstatae : UserControl
    {
        public hdstatae()
        {
            InitializeComponent();

            // important: after initializecomponents!
            InitTexts();

            // Indexed directly by HdLogEntry.Type: types 1, 2 and 4 get icons, while 0 and 3 get
            // none and their cells stay empty.
            m_images = new Image[]
            {
                null,
                qualelia.Icons.Gui.Standard.Images.Error(16),
                qualelia.Icons.Gui.Standard.Images.Warning(16),
                null,
                qualelia.Icons.Gui.Standard.Images.Info(16),
            };

            timestampEdit.DisplayFormat.FormatString = "G";
            timestampEdit.DisplayFormat.FormatType = FormatType.DateTime;
            timestampEdit.EditFormat.FormatType = FormatType.DateTime;
            timestampEdit.EditFormat.FormatString = "G";
            timestampEdit.Mask.EditMask = "G";

            // List<T> raises no change events, so hdstatb brackets its edits with
            // BeginDataUpdate/EndDataUpdate to make the grid reload after each batch.
            gridLog.DataSource = m_allrows;
        }

        private void InitTexts()
        {
            btnOpenLogDir.Image = Icons.Gui.All.Images.FolderOpen(16);
            btnOpenLogFile.Image = qualelia.Icons.Gui.All.Images.FileDocumentOutline(16);
            btnOpenLogSettings.Image = qualelia.Icons.Gui.All.Images.ToolboxService(16);

            imagesTrigger.Images.Add(qualelia.Icons.Gui.Standard.Images.Error(16));
            imagesTrigger.Images.Add(qualelia.Icons.Gui.Standard.Images.Warning(16));
            imagesTrigger.Images.Add(qualelia.Icons.Gui.Standard.Images.Info(16));
        }

        /// <summary>
        /// gets new log messages from server and adds them to the grid
        /// </summary>
        public void hdstatb()
        {
            HdLogEntry last;
            // With an empty list, a sentinel with DateTime.MinValue asks the server for everything
            // and lets any real entry pass the check below.
            if (m_allrows.Count == 0)
                last = new HdLogEntry(0, DateTime.MinValue, string.Empty, string.Empty, 0);
            else
                last = m_allrows[m_allrows.Count - 1];

            // Entries stamped exactly at last.Stamp may come back again, so they are filtered
            // below.
            List<HdLogEntry> receivedrows = hdstatcf.hdstatag.hdstatai.hdstatad(last.Stamp);

            if (receivedrows != null && receivedrows.Count > 0)
            {
                viewLog.BeginDataUpdate();

                foreach (HdLogEntry le in receivedrows)
                {
                    // A row is added only if it is newer than the last one added; the same stamp
                    // needs a higher Counter. Example: with last at T/5, T/5 is skipped, T/6 is
                    // added, then T+1/0 is added.
                    if (le.Stamp != last.Stamp || le.Counter > last.Counter)
                    {
                        m_allrows.Add(le);
                        last = le;
                    }
                }

                // Removes whole hundreds of the oldest rows so that 1001 to 1100 remain. Example:
                // 1150 rows gives (149/100)*100 = 100 removed, leaving 1050.
                if (m_allrows.Count > 1100)
                    m_allrows.RemoveRange(0, (m_allrows.Count - 1001) / 100 * 100);

                viewLog.EndDataUpdate();
            }
        }

        private void viewLog_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            // The view's own focused-row appearance is disabled, so the focused row is coloured
            // here. Negative handles (filter row) are skipped, and HighPriority lets these colours
            // override the others.
            if (e.RowHandle >= 0 && e.RowHandle == viewLog.FocusedRowHandle)
            {
                e.Appearance.BackColor = System.Drawing.SystemColors.Highlight;
                e.Appearance.ForeColor = System.Drawing.SystemColors.HighlightText;
                e.HighPriority = true;
            }
        }

        private void viewLog_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (e.Column != colLogLevel || e.RowHandle < 0)
                return;

            // Set before the early return, so a type without an icon leaves the cell blank rather
            // than showing the number.
            e.Handled = true; //no normal text printing! We'll handle that ourselves

            // The view sorts by stamp descending, so the row handle must be mapped back to the
            // list index.
            int typeNum = m_allrows[viewLog.GetDataSourceRowIndex(e.RowHandle)].Type;
            Image image = m_images[typeNum];
            if (image == null)
                return;

            //center horizontally
            int leftX = e.Bounds.X + (e.Bounds.Width - image.Width) / 2;

            //start from top
            int topY = e.Bounds.Y;

            // The image is clipped to the cell. Example: a 40 px wide cell and a 16 px icon give
            // leftX = X + 12 and width 16.
            int wid = Math.Min(e.Bounds.Width, image.Width);
            int hei = Math.Min(e.Bounds.Height, image.Height);

            var imageRec = new Rectangle(leftX, topY, wid, hei);

            e.Graphics.DrawImage(image, imageRec);
        }

        /// <summary>
        /// Any failure to start the path is shown to the user in an error box instead of being
        /// thrown.
        /// </summary>
        private void CallProcess(string docName)
        {
            try
            {
                Process.Start(new ProcessStartInfo(docName));
            }
            catch (Exception e1)
            {
                MessageBox.Show(this, e1.Message, Resources.hdstatej, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnOpenLogDir_Click(object sender, EventArgs e)
        {
            CallProcess(Path.Combine(DirHelper.DataDir, "Log\\"));
        }

        private void btnOpenLogFile_Click(object sender, EventArgs e)
        {
            CallProcess(Path.Combine(DirHelper.DataDir, "Log\\hdServerLog.txt"));
        }

        private void btnOpenLogSettings_Click(object sender, EventArgs e)
        {
            // Stops silently unless hdstatab grants AllowChangeSettings for this control.
            if (!hdstatcf.hdstatag.hdstatab(this, PdaClientUser.ServerFlags.AllowChangeSettings, out _))
                return;

            // The using block disposes the modal dialog once it closes.
            using (var loggerSettings = new hdstatbe(hdstatcf.hdstatag.hdstatai))
                loggerSettings.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Generated code

        /// <summary>
        /// The view is read-only, sorted by colLogStamp descending, and shows an auto-filter row.
        /// colLogLevel binds to Type, colLogStamp to Stamp and colLogMessage to Message.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(hdstatae));
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnOpenLogFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.btnOpenLogDir = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.btnOpenLogSettings = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.gridLog = new hdstatci();
            this.viewLog = new hdstatck();
            this.colLogLevel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.logLevelEdit = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imagesTrigger = new System.Windows.Forms.ImageList(this.components);
            this.colLogStamp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.timestampEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.colLogMessage = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
            this.toolStrip2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.logLevelEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timestampEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timestampEdit.CalendarTimeProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.DisplayFormat.FormatString = "G";
            this.repositoryItemTextEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.repositoryItemTextEdit1.Name = "stampEditLog";
            // 
            // repositoryItemMemoEdit1
            // 
            this.repositoryItemMemoEdit1.Name = "memoEditLog";
            this.repositoryItemMemoEdit1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // toolStrip2
            // 
            resources.ApplyResources(this.toolStrip2, "toolStrip2");
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator3,
            this.btnOpenLogFile,
            this.toolStripSeparator7,
            this.btnOpenLogDir,
            this.toolStripSeparator8,
            this.btnOpenLogSettings,
            this.toolStripSeparator9});
            this.toolStrip2.Name = "toolStrip2";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // btnOpenLogFile
            // 
            resources.ApplyResources(this.btnOpenLogFile, "btnOpenLogFile");
            this.btnOpenLogFile.Name = "btnOpenLogFile";
            this.btnOpenLogFile.Click += new System.EventHandler(this.btnOpenLogFile_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // btnOpenLogDir
            // 
            resources.ApplyResources(this.btnOpenLogDir, "btnOpenLogDir");
            this.btnOpenLogDir.Name = "btnOpenLogDir";
            this.btnOpenLogDir.Click += new System.EventHandler(this.btnOpenLogDir_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // btnOpenLogSettings
            // 
            resources.ApplyResources(this.btnOpenLogSettings, "btnOpenLogSettings");
            this.btnOpenLogSettings.Name = "btnOpenLogSettings";
            this.btnOpenLogSettings.Click += new System.EventHandler(this.btnOpenLogSettings_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // gridLog
            // 
            resources.ApplyResources(this.gridLog, "gridLog");
            this.gridLog.MainView = this.viewLog;
            this.gridLog.Name = "gridLog";
            this.gridLog.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.logLevelEdit,
            this.timestampEdit});
            this.gridLog.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewLog});
            // 
            // viewLog
            // 
            this.viewLog.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.viewLog.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colLogLevel,
            this.colLogStamp,
            this.colLogMessage});
            this.viewLog.GridControl = this.gridLog;
            this.viewLog.Name = "viewLog";
            this.viewLog.OptionsBehavior.AutoPopulateColumns = false;
            this.viewLog.OptionsBehavior.AutoSelectAllInEditor = false;
            this.viewLog.OptionsBehavior.AutoUpdateTotalSummary = false;
            this.viewLog.OptionsBehavior.Editable = false;
            this.viewLog.OptionsBehavior.SmartVertScrollBar = false;
            this.viewLog.OptionsCustomization.AllowColumnMoving = false;
            this.viewLog.OptionsCustomization.AllowFilter = false;
            this.viewLog.OptionsCustomization.AllowGroup = false;
            this.viewLog.OptionsDetail.AllowZoomDetail = false;
            this.viewLog.OptionsDetail.EnableMasterViewMode = false;
            this.viewLog.OptionsDetail.ShowDetailTabs = false;
            this.viewLog.OptionsDetail.SmartDetailExpand = false;
            this.viewLog.OptionsFilter.AllowColumnMRUFilterList = false;
            this.viewLog.OptionsFilter.AllowFilterEditor = false;
            this.viewLog.OptionsFilter.AllowMRUFilterList = false;
            this.viewLog.OptionsMenu.EnableColumnMenu = false;
            this.viewLog.OptionsMenu.EnableFooterMenu = false;
            this.viewLog.OptionsMenu.EnableGroupPanelMenu = false;
            this.viewLog.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.viewLog.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.viewLog.OptionsSelection.UseIndicatorForSelection = false;
            this.viewLog.OptionsView.RowAutoHeight = true;
            this.viewLog.OptionsView.ShowAutoFilterRow = true;
            this.viewLog.OptionsView.ShowDetailButtons = false;
            this.viewLog.OptionsView.ShowGroupPanel = false;
            this.viewLog.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.viewLog.OptionsView.ShowIndicator = false;
            this.viewLog.OptionsView.ShowPreviewRowLines = DevExpress.Utils.DefaultBoolean.False;
            this.viewLog.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.viewLog.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colLogStamp, DevExpress.Data.ColumnSortOrder.Descending)});
            this.viewLog.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.viewLog_CustomDrawCell);
            this.viewLog.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.viewLog_RowStyle);
            // 
            // colLogLevel
            // 
            resources.ApplyResources(this.colLogLevel, "colLogLevel");
            this.colLogLevel.ColumnEdit = this.logLevelEdit;
            this.colLogLevel.FieldName = "Type";
            this.colLogLevel.Name = "colLogLevel";
            this.colLogLevel.OptionsColumn.AllowEdit = false;
            this.colLogLevel.OptionsColumn.AllowFocus = false;
            // 
            // logLevelEdit
            // 
            resources.ApplyResources(this.logLevelEdit, "logLevelEdit");
            this.logLevelEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("logLevelEdit.Buttons"))))});
            this.logLevelEdit.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("logLevelEdit.Items"), resources.GetObject("logLevelEdit.Items1"), ((int)(resources.GetObject("logLevelEdit.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("logLevelEdit.Items3"), resources.GetObject("logLevelEdit.Items4"), ((int)(resources.GetObject("logLevelEdit.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("logLevelEdit.Items6"), resources.GetObject("logLevelEdit.Items7"), ((int)(resources.GetObject("logLevelEdit.Items8"))))});
            this.logLevelEdit.LargeImages = this.imagesTrigger;
            this.logLevelEdit.Name = "logLevelEdit";
            this.logLevelEdit.SmallImages = this.imagesTrigger;
            // 
            // imagesTrigger
            // 
            this.imagesTrigger.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.imagesTrigger, "imagesTrigger");
            this.imagesTrigger.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // colLogStamp
            // 
            this.colLogStamp.AppearanceCell.Options.UseTextOptions = true;
            this.colLogStamp.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colLogStamp.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            resources.ApplyResources(this.colLogStamp, "colLogStamp");
            this.colLogStamp.ColumnEdit = this.timestampEdit;
            this.colLogStamp.FieldName = "Stamp";
            this.colLogStamp.Name = "colLogStamp";
            this.colLogStamp.OptionsColumn.AllowFocus = false;
            // 
            // timestampEdit
            // 
            this.timestampEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("timestampEdit.Buttons"))))});
            this.timestampEdit.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
            this.timestampEdit.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("timestampEdit.CalendarTimeProperties.Buttons"))))});
            this.timestampEdit.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
            this.timestampEdit.HighlightHolidays = false;
            this.timestampEdit.HighlightTodayCell = DevExpress.Utils.DefaultBoolean.True;
            this.timestampEdit.Name = "timestampEdit";
            this.timestampEdit.ShowMonthNavigationButtons = DevExpress.Utils.DefaultBoolean.True;
            this.timestampEdit.ShowOk = DevExpress.Utils.DefaultBoolean.True;
            this.timestampEdit.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            // 
            // colLogMessage
            // 
            resources.ApplyResources(this.colLogMessage, "colLogMessage");
            this.colLogMessage.ColumnEdit = this.repositoryItemMemoEdit1;
            this.colLogMessage.FieldName = "Message";
            this.colLogMessage.Name = "colLogMessage";
            this.colLogMessage.OptionsColumn.AllowFocus = false;
            // 
            // ControlLog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridLog);
            this.Controls.Add(this.toolStrip2);
            this.Name = "ControlLog";
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.logLevelEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timestampEdit.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timestampEdit)).EndInit();
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Per-Type icons drawn in the level column; filled once in the constructor.
        /// </summary>
        private readonly Image[] m_images;
        /// <summary>
        /// Oldest entry first, in arrival order; hdstatb reads its last element as the polling
        /// position.
        /// </summary>
        private readonly List<HdLogEntry> m_allrows = new List<HdLogEntry>();
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton btnOpenLogFile;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton btnOpenLogDir;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton btnOpenLogSettings;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private DevExpress.XtraGrid.GridControl gridLog;
        private DevExpress.XtraGrid.Views.Grid.GridView viewLog;
        private DevExpress.XtraGrid.Columns.GridColumn colLogLevel;
        private DevExpress.XtraGrid.Columns.GridColumn colLogStamp;
        private DevExpress.XtraGrid.Columns.GridColumn colLogMessage;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox logLevelEdit;
        private System.Windows.Forms.ImageList imagesTrigger;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit timestampEdit;

        #endregion
    }
}
