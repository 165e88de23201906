/*
 * Shows a read-only dialog for one stored segment: store name, segment id in hex, its time range
 * and a grid of its signals. The grid is bound to the segment's signal list, and every column is
 * unbound, so gridView_CustomUnboundColumnData supplies the cell text. gridView_SortColumn orders
 * the signal column with the shared comparer. The draw and style handlers add a type icon and bold
 * the row whose id matches the one passed in. On load the matching row is scrolled into view, and
 * on first activation an empty grid raises a warning.
 */
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.Utility;
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using EventArgs = System.EventArgs;

namespace qualelia.HD.Status.Forms
{
    public partial class FileInfoForm : Form
    {
        #region Fields

        /// <summary>
        /// A signal's type value indexes ImageIndices, whose entry then indexes ImageList; see
        /// gridView_CustomDrawCell.
        /// </summary>
        private static readonly int[] ImageIndices = StatusImages.ImageIndices;
        private static readonly ImageList ImageList = StatusImages.Images;
        private static readonly System.Collections.Generic.IComparer<HdSegmentFileInfo.SignalInfo> Comparer = new PdaSignalComparer();

        private readonly HdSegmentFileInfo fileInfo;
        private readonly Font fontBold;
        private readonly string signalId;

        private bool isActivated;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The public constructor chains here, so the designer controls exist before any of its
        /// data is filled in.
        /// </summary>
        private FileInfoForm()
        {
            InitializeComponent();
            LoadResources();

            hdstatcw.hdstatc(this, "HdSv_HDManager_HD_store_Segment_detail");
        }

        /// <summary>
        /// DataSource is assigned last, after fileInfo, because every grid handler reads
        /// fileInfo.Signals to produce its cells.
        /// </summary>
        public FileInfoForm(HdSegmentFileInfo info, string signalId) : this()
        {
            this.signalId = signalId;
            fontBold = new Font(gridView.Appearance.Row.Font, FontStyle.Bold);
            fileInfo = info;
            lblStore.Text = info.StoreName;
            // Eight upper-case hex digits, so 255 shows as 000000FF.
            lblSegment.Text = info.SegmentId.ToString("X8");

            // If the range is not valid, lblRange keeps its designer text.
            if (info.Range.IsValid())
            {
                string format = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                format += " " + CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
                #region ms template
                // Adds milliseconds after the culture's long time pattern, giving times such as
                // 14:05:09.123.
                format += ".fff";
                #endregion ms

                lblRange.Text = info.Range.StartTimeLocal.ToString(format) + " -> " + info.Range.StopTimeLocal.ToString(format);
            }

            gridControl.DataSource = info.Signals;
        }

        #endregion Constructors

        #region Methods

        private void LoadResources()
        {
            Icon = Icons.Gui.Standard.Ico.Info();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Makes the grid bind and build its rows now, so RowCount and the row handles are
            // valid before the form is shown.
            gridControl.ForceInitialize();

            if (gridView.RowCount != 0)
            {
                // FindIndex gives a list index and GetRowHandle maps it to the row in the sorted
                // view; with no match (-1) nothing is scrolled.
                int index = fileInfo.Signals.FindIndex(HasSignalId);
                if (index >= 0)
                {
                    gridView.MakeRowVisible(gridView.GetRowHandle(index), true);
                }
            }

            base.OnLoad(e);
        }

        protected override void OnActivated(EventArgs e)
        {
            // Activation recurs each time the form regains focus, and this flag limits the
            // empty-grid warning to the first one.
            bool firstTime = !isActivated;
            isActivated = true;

            if (firstTime && gridView.RowCount == 0)
            {
                MessageBox.Show(this, string.Format(Properties.Resources.hdstatjw, lblStore.Text, lblSegment.Text), Properties.Resources.hdstatex, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            base.OnActivated(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            // The bold font is created in the constructor and belongs to this form.
            fontBold.Dispose();

            base.OnClosed(e);
        }

        private void gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Negative handles do not map to a signal, and only the signal column gets an icon.
            if (e.RowHandle < 0 || e.Column != colSignal) return; // for 1st column only
            // Row handles follow the sorted order, so they are mapped back to the source index
            // before Signals is read.
            var sig = fileInfo.Signals[gridView.GetDataSourceRowIndex(e.RowHandle)];
            Image icon = ImageList.Images[ImageIndices[(int)sig.Type]];
            Rectangle r = e.Bounds;

            e.Appearance.DrawBackground(e.Cache, r);
            // The icon sits 2 px from the left, centred vertically: a 20 px cell with a 16 px icon
            // gives a 2 px top offset. The text then starts the icon width plus 4 px further
            // right.
            e.Graphics.DrawImageUnscaled(icon, r.X + 2, r.Y + (r.Height - icon.Height) / 2);
            r.X += icon.Width + 4;
            r.Width -= icon.Width + 4;
            e.Appearance.DrawString(e.Cache, e.DisplayText, r);
            // Handled keeps the grid from drawing its default cell over this one.
            e.Handled = true;
        }

        private void gridView_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (!e.IsGetData) return;
            // An out-of-range index leaves e.Value unset instead of throwing.
            if (e.ListSourceRowIndex < 0 || e.ListSourceRowIndex >= fileInfo.Signals.Count) return;
            var sig = fileInfo.Signals[e.ListSourceRowIndex];

            if (e.Column == colSignal)
            {
                // Event signals show only their name; others are prefixed by the id, so id A1 with
                // name Speed shows "A1 Speed".
                if (sig.Type == LogicalType.Event)
                {
                    e.Value = sig.Text.Name;
                }
                else
                {
                    e.Value = sig.SignalId + " " + sig.Text.Name;
                }
            }
            else if (e.Column == colUnit)
            {
                e.Value = sig.Text.Unit;
            }
            else if (e.Column == colCom1)
            {
                e.Value = sig.Text.Comment1;
            }
            else if (e.Column == colCom2)
            {
                e.Value = sig.Text.Comment2;
            }
        }

        private void gridView_RowStyle(object sender, RowStyleEventArgs e)
        {
            if (e.RowHandle < 0) return;
            var sig = fileInfo.Signals[gridView.GetDataSourceRowIndex(e.RowHandle)];
            // Only the row whose SignalId equals the id given to the constructor is drawn bold.
            e.Appearance.Font = sig.SignalId == signalId ? fontBold : e.Appearance.Font;
        }

        private void gridView_SortColumn(object sender, CustomColumnSortEventArgs e)
        {
            // Other columns keep the grid's default ordering.
            if (e.Column != colSignal) return;

            var signal1 = fileInfo.Signals[e.ListSourceRowIndex1];
            var signal2 = fileInfo.Signals[e.ListSourceRowIndex2];

            // The comparer sees the source items, so the order does not depend on the displayed
            // text.
            e.Result = Comparer.Compare(signal1, signal2);
            e.Handled = true;
        }

        #endregion Methods
    }
}
