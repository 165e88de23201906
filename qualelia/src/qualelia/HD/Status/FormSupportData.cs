/*
 * Dialog that collects options for gathering support data: two check boxes, plus a look-back
 * period made from a count and a unit chosen in a combo box. SupportOptions packs these into an
 * HdSupportOptions, and the time range is recomputed on every read relative to the current UTC
 * time.
 */
using qualelia.HD.Common;
using System;
using System.Windows.Forms;

namespace qualelia.HD.Status
{
    internal partial class FormSupportData : Form
    {
        public FormSupportData()
        {
            InitializeComponent();

            // Overrides the designer's start value of 1 with 3 and selects the first unit, so the
            // dialog opens with a period of three units.
            this.udDiagnostic.Value = 3;
            this.comboDiagnostic.SelectedIndex = 0;
        }

        public bool DiagnosticWindowsLogs
        {
            get { return this.cbWindowsLogs.Checked; }
        }

        public bool DiagnosticWriterData
        {
            get { return this.cbDiagnosticData.Checked; }
        }

        public TimeRangeUtc DiagnosticTimeRange
        {
            get
            {
                // The count is first converted to ticks as days; unit index 1 multiplies by 7,
                // index 2 by 30, and any other index keeps days. Example: count 3 with index 1
                // gives 21 days, so the range runs from 21 days ago until now.
                long days = TimeSpan.FromDays((Double)udDiagnostic.Value).Ticks;
                if (this.comboDiagnostic.SelectedIndex == 1)
                {
                    days *= 7;
                }
                else if (this.comboDiagnostic.SelectedIndex == 2)
                {
                    days *= 30;
                }
                // UtcNow is read twice, so the end can lie a few ticks after the instant the start
                // was measured from.
                return new TimeRangeUtc(DateTime.UtcNow.Ticks - days, DateTime.UtcNow.Ticks, true);
            }
        }

        public HdSupportOptions SupportOptions
        {
            get
            {
                return new HdSupportOptions()
                {
                    DiagnosticRange = DiagnosticTimeRange,
                    WindowsLogs = DiagnosticWindowsLogs,
                    DiagnosticData = DiagnosticWriterData
                };
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
