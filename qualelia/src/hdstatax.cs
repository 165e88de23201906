using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Asks for the TCP port the HD server listens on.
/// </summary>
internal class hdstatax : Form
{
	private readonly NumericUpDown numPort = new NumericUpDown { Minimum = 1, Maximum = 65535, Width = 100 };

	public hdstatax()
	{
		Text = "Port";
		Size = new Size(260, 130);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		StartPosition = FormStartPosition.CenterParent;
		MinimizeBox = MaximizeBox = ShowInTaskbar = false;
		var field = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(8) };
		field.Controls.Add(new Label { Text = "Port:", AutoSize = true, Margin = new Padding(3, 6, 3, 3) });
		field.Controls.Add(numPort);
		var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
		var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
		buttons.Controls.Add(btnCancel);
		buttons.Controls.Add(btnOk);
		Controls.Add(field);
		Controls.Add(buttons);
		AcceptButton = btnOk;
		CancelButton = btnCancel;
	}

	/// <summary>
	/// The port; a value outside 1..65535 shows as the nearest one.
	/// </summary>
	public int hdstatf
	{
		get { return (int)numPort.Value; }
		set { numPort.Value = Math.Max(numPort.Minimum, Math.Min(numPort.Maximum, value)); }
	}
}
