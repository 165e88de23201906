using System;
using System.Windows.Forms;
using qualelia.Logging;

namespace qualelia.Mail.Forms
{
    /// <summary>
    /// The log of a test the server runs for an editor, one report a line. Reports come on the
    /// thread of the status client's events.
    /// </summary>
    internal class TestLogBox : TextBox
    {
        public TestLogBox()
        {
            Multiline = true;
            ReadOnly = true;
            ScrollBars = ScrollBars.Vertical;
            Dock = DockStyle.Fill;
        }

        public void Add(Level level, string message, bool sameLine)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<Level, string, bool>(Add), level, message, sameLine);
                return;
            }
            if (!sameLine && TextLength > 0)
            {
                AppendText(Environment.NewLine);
            }
            AppendText(level == Level.Info ? message : level + ": " + message);
        }
    }

    internal static class MailLayout
    {
        /// <summary>
        /// A table of the controls, each beside its label and as wide as the table allows.
        /// </summary>
        public static TableLayoutPanel Fields(params (string label, Control control)[] rows)
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Padding = new Padding(4) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            foreach (var row in rows)
            {
                table.Controls.Add(new Label { Text = row.label, AutoSize = true, Anchor = AnchorStyles.Left });
                row.control.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                table.Controls.Add(row.control);
            }
            return table;
        }
    }
}
