using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Status.Properties;

namespace qualelia.HD.Status
{
    partial class ControlValidate
    {
        private IContainer components;
        private SplitContainer split1;
        private GroupBox gbSelection;
        private GridControl gridSelect;
        private GridView gridView;
        private GridColumn colSelectA;
        private RepositoryItemCheckEdit radioEdit;
        private GridColumn colSelectB;
        private GridColumn colPath;
        private RepositoryItemTextEdit textEdit;
        private GridColumn colRange;
        private RepositoryItemTextEdit rangeEdit;
        private GridColumn colPalette;
        private SplitContainer split2;
        private GroupBox gbTimeline;
        private SplitContainer split3;
        private GroupBox gbTreeA;
        private GroupBox gbDetailsB;
        private HdPdaTree treeA;
        private HdPdaTree treeB;
        private TimelineControl timeline;
        private GridColumn colDescription;
        private Label lblWarningMultipleSources;
        private Label imgWarning;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ControlValidate));
            split1 = new SplitContainer();
            gbSelection = new GroupBox();
            gridSelect = new GridControl();
            gridView = new GridView();
            colPath = new GridColumn();
            textEdit = new RepositoryItemTextEdit();
            colRange = new GridColumn();
            rangeEdit = new RepositoryItemTextEdit();
            colPalette = new GridColumn();
            colSelectA = new GridColumn();
            radioEdit = new RepositoryItemCheckEdit();
            colSelectB = new GridColumn();
            colDescription = new GridColumn();
            split2 = new SplitContainer();
            gbTimeline = new GroupBox();
            timeline = new TimelineControl();
            split3 = new SplitContainer();
            gbTreeA = new GroupBox();
            treeA = new HdPdaTree();
            gbDetailsB = new GroupBox();
            treeB = new HdPdaTree();
            lblWarningMultipleSources = new Label();
            imgWarning = new Label();
            ((ISupportInitialize)split1).BeginInit();
            split1.Panel1.SuspendLayout();
            split1.Panel2.SuspendLayout();
            split1.SuspendLayout();
            gbSelection.SuspendLayout();
            ((ISupportInitialize)gridSelect).BeginInit();
            ((ISupportInitialize)gridView).BeginInit();
            ((ISupportInitialize)textEdit).BeginInit();
            ((ISupportInitialize)rangeEdit).BeginInit();
            ((ISupportInitialize)radioEdit).BeginInit();
            ((ISupportInitialize)split2).BeginInit();
            split2.Panel1.SuspendLayout();
            split2.Panel2.SuspendLayout();
            split2.SuspendLayout();
            gbTimeline.SuspendLayout();
            ((ISupportInitialize)split3).BeginInit();
            split3.Panel1.SuspendLayout();
            split3.Panel2.SuspendLayout();
            split3.SuspendLayout();
            gbTreeA.SuspendLayout();
            gbDetailsB.SuspendLayout();
            SuspendLayout();
            // 
            // split1
            // 
            resources.ApplyResources(split1, "split1");
            split1.Name = "split1";
            split1.Panel1.Controls.Add(imgWarning);
            split1.Panel1.Controls.Add(lblWarningMultipleSources);
            split1.Panel1.Controls.Add(gbSelection);
            split1.Panel2.Controls.Add(split2);
            // 
            // gbSelection
            // 
            resources.ApplyResources(gbSelection, "gbSelection");
            gbSelection.Controls.Add(gridSelect);
            gbSelection.Name = "gbSelection";
            gbSelection.TabStop = false;
            // 
            // gridSelect
            // 
            resources.ApplyResources(gridSelect, "gridSelect");
            gridSelect.MainView = gridView;
            gridSelect.Name = "gridSelect";
            gridSelect.RepositoryItems.AddRange(new RepositoryItem[] { radioEdit, textEdit, rangeEdit });
            gridSelect.ViewCollection.AddRange(new BaseView[] { gridView });
            // 
            // gridView
            // 
            gridView.Columns.AddRange(new GridColumn[] { colPath, colRange, colPalette, colSelectA, colSelectB, colDescription });
            gridView.FocusRectStyle = DrawFocusRectStyle.None;
            gridView.GridControl = gridSelect;
            gridView.GroupCount = 1;
            resources.ApplyResources(gridView, "viewSelect");
            gridView.Name = "viewSelect";
            gridView.OptionsBehavior.AutoExpandAllGroups = true;
            gridView.OptionsCustomization.AllowFilter = false;
            gridView.OptionsCustomization.AllowGroup = false;
            gridView.OptionsFilter.AllowColumnMRUFilterList = false;
            gridView.OptionsFilter.AllowFilterEditor = false;
            gridView.OptionsFilter.AllowMRUFilterList = false;
            gridView.OptionsMenu.EnableColumnMenu = false;
            gridView.OptionsMenu.EnableFooterMenu = false;
            gridView.OptionsMenu.EnableGroupPanelMenu = false;
            gridView.OptionsNavigation.AutoMoveRowFocus = false;
            gridView.OptionsNavigation.UseTabKey = false;
            gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            gridView.OptionsSelection.EnableAppearanceHideSelection = false;
            gridView.OptionsSelection.UseIndicatorForSelection = false;
            gridView.OptionsView.ShowDetailButtons = false;
            gridView.OptionsView.ShowGroupPanel = false;
            gridView.OptionsView.ShowIndicator = false;
            gridView.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(colDescription, ColumnSortOrder.Ascending) });
            gridView.CustomDrawCell += OnCustomDrawCell;
            gridView.EndSorting += OnGridSorted;
            gridView.CustomColumnDisplayText += OnCustomColumnDisplayText;
            // 
            // colPath
            // 
            resources.ApplyResources(colPath, "colPath");
            colPath.ColumnEdit = textEdit;
            colPath.FieldName = "Path";
            colPath.Name = "colPath";
            colPath.OptionsColumn.AllowEdit = false;
            colPath.OptionsColumn.AllowSort = DefaultBoolean.True;
            // 
            // textEdit
            // 
            resources.ApplyResources(textEdit, "textEdit");
            textEdit.Name = "textEdit";
            // 
            // colRange
            // 
            resources.ApplyResources(colRange, "colRange");
            colRange.ColumnEdit = rangeEdit;
            colRange.FieldName = "Range";
            colRange.Name = "colRange";
            colRange.OptionsColumn.AllowEdit = false;
            colRange.OptionsColumn.AllowSort = DefaultBoolean.True;
            // 
            // rangeEdit
            // 
            rangeEdit.DisplayFormat.FormatString = "G";
            rangeEdit.DisplayFormat.FormatType = FormatType.DateTime;
            rangeEdit.Name = "rangeEdit";
            // 
            // colPalette
            // 
            resources.ApplyResources(colPalette, "colColor");
            colPalette.FieldName = "Color";
            colPalette.Name = "colColor";
            colPalette.OptionsColumn.AllowSort = DefaultBoolean.False;
            // 
            // colSelectA
            // 
            resources.ApplyResources(colSelectA, "colA");
            colSelectA.ColumnEdit = radioEdit;
            colSelectA.FieldName = "SelectA";
            colSelectA.Name = "colA";
            colSelectA.OptionsColumn.AllowSort = DefaultBoolean.False;
            // 
            // radioEdit
            // 
            radioEdit.CheckStyle = CheckStyles.Radio;
            radioEdit.Name = "radioEdit";
            radioEdit.CheckedChanged += OnFocusedRowChanged;
            // 
            // colSelectB
            // 
            resources.ApplyResources(colSelectB, "colB");
            colSelectB.ColumnEdit = radioEdit;
            colSelectB.FieldName = "SelectB";
            colSelectB.Name = "colB";
            colSelectB.OptionsColumn.AllowSort = DefaultBoolean.False;
            // 
            // colDescription
            // 
            resources.ApplyResources(colDescription, "colGroup");
            colDescription.ColumnEdit = textEdit;
            colDescription.FieldName = "Group";
            colDescription.Name = "colGroup";
            colDescription.OptionsColumn.AllowEdit = false;
            colDescription.OptionsColumn.AllowSort = DefaultBoolean.False;
            colDescription.OptionsColumn.ShowCaption = false;
            // 
            // split2
            // 
            resources.ApplyResources(split2, "split2");
            split2.Name = "split2";
            split2.Panel1.Controls.Add(gbTimeline);
            split2.Panel2.Controls.Add(split3);
            // 
            // gbTimeline
            // 
            gbTimeline.Controls.Add(timeline);
            resources.ApplyResources(gbTimeline, "gbTimeline");
            gbTimeline.Name = "gbTimeline";
            gbTimeline.TabStop = false;
            // 
            // timeline
            // 
            resources.ApplyResources(timeline, "ctrlTimeline");
            timeline.LabelFont = new Font("Arial", 7f);
            timeline.Rows = new TimelineControl.Row[0];
            timeline.Name = "ctrlTimeline";
            timeline.StartTime = new DateTime(2021, 1, 26, 11, 43, 16, 338);
            timeline.ScrollOffset = 0;
            // 
            // split3
            // 
            resources.ApplyResources(split3, "split3");
            split3.Name = "split3";
            split3.Panel1.Controls.Add(gbTreeA);
            split3.Panel2.Controls.Add(gbDetailsB);
            // 
            // gbTreeA
            // 
            gbTreeA.Controls.Add(treeA);
            resources.ApplyResources(gbTreeA, "gbTreeA");
            gbTreeA.Name = "gbTreeA";
            gbTreeA.TabStop = false;
            // 
            // treeA
            // 
            treeA.AggregateOptions = HdTreeAggregateOptions.All;
            treeA.AllowDrag = false;
            treeA.AttachedSignalFilter = true;
            treeA.ContextOptions = HdTreeContextOptions.Copy;
            resources.ApplyResources(treeA, "treeA");
            treeA.HighlightColor = Color.Red;
            treeA.LocationNameFilter = null;
            treeA.LogicalFilter = HdTreeLogicalFilter.All;
            treeA.Mode = HdTreeMode.Default;
            treeA.MultiSelect = true;
            treeA.Name = "treeA";
            treeA.SelectedSignalId = null;
            treeA.ShowAsterisks = false;
            treeA.ShowAttachments = true;
            treeA.ShowCheckboxes = false;
            treeA.StoreNameFilters = (List<string>)resources.GetObject("treeA.StoreNameFilters");
            treeA.StoreTypeFilter = HdTreeTypeFilter.All;
            treeA.WriteStatusFilter = HdTreeWriteFilter.None;
            // 
            // gbDetailsB
            // 
            gbDetailsB.Controls.Add(treeB);
            resources.ApplyResources(gbDetailsB, "gbDetailsB");
            gbDetailsB.Name = "gbDetailsB";
            gbDetailsB.TabStop = false;
            // 
            // treeB
            // 
            treeB.AggregateOptions = HdTreeAggregateOptions.All;
            treeB.AllowDrag = false;
            treeB.AttachedSignalFilter = true;
            treeB.ContextOptions = HdTreeContextOptions.Copy;
            resources.ApplyResources(treeB, "treeB");
            treeB.HighlightColor = Color.Red;
            treeB.LocationNameFilter = null;
            treeB.LogicalFilter = HdTreeLogicalFilter.All;
            treeB.Mode = HdTreeMode.Default;
            treeB.MultiSelect = true;
            treeB.Name = "treeB";
            treeB.SelectedSignalId = null;
            treeB.ShowAsterisks = false;
            treeB.ShowAttachments = true;
            treeB.ShowCheckboxes = false;
            treeB.StoreNameFilters = (List<string>)resources.GetObject("treeB.StoreNameFilters");
            treeB.StoreTypeFilter = HdTreeTypeFilter.All;
            treeB.WriteStatusFilter = HdTreeWriteFilter.None;
            // 
            // lblWarningMultipleSources
            // 
            resources.ApplyResources(lblWarningMultipleSources, "WarningMultipleSources");
            lblWarningMultipleSources.Name = "WarningMultipleSources";
            // 
            // imgWarning
            // 
            imgWarning.Image = Resources.hdstatbqw;
            resources.ApplyResources(imgWarning, "imgWarning");
            imgWarning.Name = "imgWarning";
            // 
            // ControlValidate
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(split1);
            Name = "ControlValidate";
            split1.Panel1.ResumeLayout(false);
            split1.Panel1.PerformLayout();
            split1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)split1).EndInit();
            split1.ResumeLayout(false);
            gbSelection.ResumeLayout(false);
            ((ISupportInitialize)gridSelect).EndInit();
            ((ISupportInitialize)gridView).EndInit();
            ((ISupportInitialize)textEdit).EndInit();
            ((ISupportInitialize)rangeEdit).EndInit();
            ((ISupportInitialize)radioEdit).EndInit();
            split2.Panel1.ResumeLayout(false);
            split2.Panel2.ResumeLayout(false);
            ((ISupportInitialize)split2).EndInit();
            split2.ResumeLayout(false);
            gbTimeline.ResumeLayout(false);
            split3.Panel1.ResumeLayout(false);
            split3.Panel2.ResumeLayout(false);
            ((ISupportInitialize)split3).EndInit();
            split3.ResumeLayout(false);
            gbTreeA.ResumeLayout(false);
            gbDetailsB.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
