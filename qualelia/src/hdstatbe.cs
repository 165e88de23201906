using System;
using System.Drawing;
using System.Windows.Forms;
using qualelia.HD.Common;
using qualelia.HD.Status;
using qualelia.HD.Status.Properties;

/// <summary>
/// Log settings of the HD server: how many log files it keeps, plain and zipped. They are saved
/// in the server configuration (hdGeneral.cfg), which the server then reads again.
/// </summary>
internal class hdstatbe : Form
{
	private readonly hdstatm server;
	private readonly NumericUpDown numLogFiles = new NumericUpDown { Minimum = 1, Maximum = 10000 };
	private readonly NumericUpDown numZippedLogFiles = new NumericUpDown { Minimum = 0, Maximum = 10000 };

	public hdstatbe(hdstatm server)
	{
		this.server = server;
		Text = "Log";
		Size = new Size(320, 150);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		StartPosition = FormStartPosition.CenterParent;
		MinimizeBox = MaximizeBox = ShowInTaskbar = false;
		var fields = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Padding = new Padding(8) };
		fields.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		fields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
		fields.Controls.Add(new Label { Text = "Log files:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
		fields.Controls.Add(numLogFiles, 1, 0);
		fields.Controls.Add(new Label { Text = "Zipped log files:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
		fields.Controls.Add(numZippedLogFiles, 1, 1);
		var btnOk = new Button { Text = "OK" };
		var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
		buttons.Controls.Add(btnCancel);
		buttons.Controls.Add(btnOk);
		Controls.Add(fields);
		Controls.Add(buttons);
		AcceptButton = btnOk;
		CancelButton = btnCancel;
		btnOk.Click += OnOkClick;

		var config = new HdServerConfig();
		numLogFiles.Value = Math.Max(numLogFiles.Minimum, Math.Min(numLogFiles.Maximum, config.maxLogFiles));
		numZippedLogFiles.Value = Math.Max(numZippedLogFiles.Minimum, Math.Min(numZippedLogFiles.Maximum, config.maxZippedLogFiles));
	}

	/// <summary>
	/// Saves the settings and has the server read its configuration again; the dialog stays open
	/// when that fails.
	/// </summary>
	private void OnOkClick(object sender, EventArgs e)
	{
		var config = new HdServerConfig();
		config.maxLogFiles = (int)numLogFiles.Value;
		config.maxZippedLogFiles = (int)numZippedLogFiles.Value;
		config.SaveToXml();
		hdstatcf.hdstatag.hdstatr();
		string error;
		using (var configClient = new HdConfigClient(((hdstatn)server).hdstatd, ((hdstatn)server).hdstatc))
		{
			error = configClient.ReloadServerConfig();
		}
		if (!string.IsNullOrEmpty(error))
		{
			MessageBox.Show(this, Resources.ErrorApplyServerConfig + "\n" + error, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			return;
		}
		DialogResult = DialogResult.OK;
	}
}
