/*
 * A dialog edits system metadata. On construction it loads the stored data from XML and hands it
 * to the embedded control. On OK it writes the control's values back, saves the XML and then asks
 * the server to reload its configuration. Each failure shows an error box and keeps the dialog
 * open.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using qualelia.HD.Status.Properties;
using qualelia.Icons.Gui.All;
using qualelia.Utilities.Forms.SystemInfo;

namespace qualelia.HD.Status
{
	class hdstatbt : Form
	{
		private readonly IContainer components;
		private Panel panel1;
		private Button btnOk;
		private Button btnCancel;
		private SystemInfoControl systemInfoControl;

		public hdstatbt()
		{
			InitializeComponent();
			Icon = Icons.Gui.All.Ico.CircleInfoBlueFilledWhite();

			hdstata();
			hdstatcw.hdstatc(this, @"HdSv_Connections_SysInfo");
		}

		public void hdstata()
		{
			// Loads from XML before the control reads SystemInformation, so the control starts
			// with the stored values.
			hdstatcf.hdstatag.hdstatan.LoadFromXml();
			systemInfoControl.LoadSystemMetaData(hdstatcf.hdstatag.hdstatam.Host, hdstatcf.hdstatag.hdstatan.SystemInformation);
		}

		public bool hdstatb(out string error)
		{
			// Runs before SaveToXml, so whatever the control writes back is included in the saved
			// file.
			systemInfoControl.SaveSystemMetaData();
			return hdstatcf.hdstatag.hdstatan.SaveToXml(out error);
		}

		private static bool UpdateServer(out string error)
		{
			error = string.Empty;
			// The client is built from two values read from hdstatai and is disposed when the
			// using block ends.
			using (var updater = new HdConfigClient(((hdstatn)hdstatcf.hdstatag.hdstatai).hdstatd,
				((hdstatn)hdstatcf.hdstatag.hdstatai).hdstatc))
			{
				error = updater.ReloadServerConfig();
			}

			// A null or empty reply from ReloadServerConfig counts as success.
			return string.IsNullOrEmpty(error);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			if (!hdstatb(out var saveError))
			{
				MessageBox.Show(
					qualelia.HD.Status.Properties.Resources.hdstatjq + "\n" +
					saveError, qualelia.HD.Status.Properties.Resources.hdstatlu,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Setting None cancels the close that btnOk's OK result would otherwise cause, so
				// the edits stay on screen and the server is not contacted.
				DialogResult = DialogResult.None;
				return;
			}

			var updated = UpdateServer(out var error);
			if (updated)
				MessageBox.Show(
					qualelia.HD.Status.Properties.Resources.hdstatjr,
					qualelia.HD.Status.Properties.Resources.hdstatlu, MessageBoxButtons.OK,
					MessageBoxIcon.Information);
			else
			{
				MessageBox.Show(
					qualelia.HD.Status.Properties.Resources.hdstatjp + "\n" + error,
					qualelia.HD.Status.Properties.Resources.hdstatlu, MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				// The XML is already saved here; only the server reload failed, and the dialog
				// stays open so the user can try again.
				DialogResult = DialogResult.None;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(hdstatbt));
			this.panel1 = new Panel();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.systemInfoControl = new SystemInfoControl();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnOk);
			this.panel1.Controls.Add(this.btnCancel);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Name = "btnOk";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			resources.ApplyResources(this.systemInfoControl, "label1");
			this.systemInfoControl.Name = "label1";
			// 
			// FormSystemInformation
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(this.systemInfoControl);
			Controls.Add(this.panel1);
			Name = "FormSystemInformation";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
