/*
 * A fixed dialog gathers support-package options: two check boxes, both checked at start, and a
 * count with a unit choice that is turned into a UTC range ending at the time it is read. hdstatl
 * bundles all three into HdSupportOptions. The OK and Cancel buttons only set DialogResult, so the
 * caller reads these properties after the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using qualelia.HD.Common;
using qualelia.HD.Status.Properties;

namespace qualelia.HD.Status
{
	class hdstatbr : Form
	{
		private readonly IContainer components;
		private NumericUpDown udDiagnostic;
		private ComboBox comboDiagnostic;
		private Button btnOk;
		private CheckBox cbDiagnosticData;
		private Panel panel1;
		private CheckBox cbWindowsLogs;
		private Button buttonCancel;

		public hdstatbr()
		{
			InitializeComponent();
			udDiagnostic.Value = 3;
			comboDiagnostic.SelectedIndex = 0;

			hdstatcw.hdstatc(this, @"HdSv_Support_file");
		}

		public bool hdstati => cbWindowsLogs.Checked;

		public bool hdstatj => cbDiagnosticData.Checked;

		public TimeRangeUtc hdstatk
		{
			get {
				// With count 3 and unit index 1 the range is 3 × 7 = 21 days; index 0, or any
				// index other than 1 and 2, keeps plain days.
				var days = TimeSpan.FromDays((double)udDiagnostic.Value).Ticks;
				if (comboDiagnostic.SelectedIndex == 1)
					days *= 7;
				else if (comboDiagnostic.SelectedIndex == 2)
					days *= 30;

				// The range is rebuilt on each read, so it ends at the moment hdstatk or hdstatl
				// is read.
				return new TimeRangeUtc(DateTime.UtcNow.Ticks - days, DateTime.UtcNow.Ticks, true);
			}
		}

		public HdSupportOptions hdstatl => new HdSupportOptions {DiagnosticRange = hdstatk, WindowsLogs = hdstati, DiagnosticData = hdstatj};

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(hdstatbr));
			udDiagnostic = new NumericUpDown();
			comboDiagnostic = new ComboBox();
			btnOk = new Button();
			cbDiagnosticData = new CheckBox();
			panel1 = new Panel();
			cbWindowsLogs = new CheckBox();
			buttonCancel = new Button();
			((ISupportInitialize)udDiagnostic).BeginInit();
			panel1.SuspendLayout();
			SuspendLayout();
			// 
			// udDiagnostic
			// 
			resources.ApplyResources(udDiagnostic, "udDiagnostic");
			udDiagnostic.Minimum = new decimal(new[] {1, 0, 0, 0});
			udDiagnostic.Name = "udDiagnostic";
			udDiagnostic.Value = new decimal(new[] {1, 0, 0, 0});

			comboDiagnostic.FormattingEnabled = true;
			comboDiagnostic.Items.AddRange(new object[] {
			resources.GetString("comboDiagnostic.Items"),
			resources.GetString("comboDiagnostic.Items1"),
			resources.GetString("comboDiagnostic.Items2")});
			resources.ApplyResources(comboDiagnostic, "comboDiagnostic");
			comboDiagnostic.Name = "comboDiagnostic";

			resources.ApplyResources(btnOk, "btnOk");
			btnOk.DialogResult = DialogResult.OK;
			btnOk.Name = "btnOk";
			btnOk.UseVisualStyleBackColor = true;
			// 
			// cbDiagnosticData
			// 
			resources.ApplyResources(cbDiagnosticData, "cbDiagnosticData");
			cbDiagnosticData.Checked = true;
			cbDiagnosticData.CheckState = CheckState.Checked;
			cbDiagnosticData.Name = "cbDiagnosticData";
			cbDiagnosticData.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			panel1.Controls.Add(comboDiagnostic);
			panel1.Controls.Add(udDiagnostic);
			resources.ApplyResources(panel1, "panel1");
			panel1.Name = "panel1";
			// 
			// cbWindowsLogs
			// 
			resources.ApplyResources(cbWindowsLogs, "cbWindowsLogs");
			cbWindowsLogs.Checked = true;
			cbWindowsLogs.CheckState = CheckState.Checked;
			cbWindowsLogs.Name = "cbWindowsLogs";
			cbWindowsLogs.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			resources.ApplyResources(buttonCancel, "buttonCancel");
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Name = "buttonCancel";
			buttonCancel.UseVisualStyleBackColor = true;
			// 
			// FormSupportData
			// 
			AcceptButton = btnOk;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			ControlBox = false;
			Controls.Add(buttonCancel);
			Controls.Add(cbWindowsLogs);
			Controls.Add(panel1);
			Controls.Add(cbDiagnosticData);
			Controls.Add(btnOk);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			Name = "FormSupportData";
			((ISupportInitialize)udDiagnostic).EndInit();
			panel1.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
