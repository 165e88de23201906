/*
 * Shows a caller-supplied control in a dialog, above a Close button, in a two-row table. The first
 * row takes all spare height and the second fits the button. However the form closes, it asks
 * hdstatcf.hdstatag.hdstataj to update certificates.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

public class CertificatesManager : Form {

	private IContainer components;

	private TableLayoutPanel tableLayoutPanel;

	private Button btnClose;

	public CertificatesManager(Control control) {
		InitializeComponent();
		InitializeIcon();
		// Filling its cell lets the control grow with the form, since row 0 takes the spare
		// height.
		control.Dock = DockStyle.Fill;
		// The row styles of the designer's layout settings, which Mono cannot read from the .resx.
		tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
		tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		tableLayoutPanel.Controls.Add(control, 0, 0);
	}

	private void InitializeIcon() {
		Icon = qualelia.Icons.Gui.All.Ico.Certificate();
	}

	private void btnClose_Click(object sender, EventArgs e) {
		Close();
	}

	private void CertificatesManager_FormClosing(object sender, FormClosingEventArgs e) {
		// With no hdstataj object, nothing is called and closing goes on.
		hdstatcf.hdstatag.hdstataj?.UpdateCertificates();
	}

	protected override void Dispose(bool disposing) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent() {
		ComponentResourceManager resources = new ComponentResourceManager(typeof(CertificatesManager));
		this.tableLayoutPanel = new TableLayoutPanel();
		this.btnClose = new Button();
		this.tableLayoutPanel.SuspendLayout();
		this.SuspendLayout();
		resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel1");
		this.tableLayoutPanel.Controls.Add(this.btnClose, 0, 1);
		this.tableLayoutPanel.Name = "tableLayoutPanel1";
		resources.ApplyResources(this.btnClose, "button1");
		this.btnClose.Name = "button1";
		this.btnClose.UseVisualStyleBackColor = true;
		this.btnClose.Click += new EventHandler(this.btnClose_Click);
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add(this.tableLayoutPanel);
		this.Name = "CertificatesManager";
		this.FormClosing += new FormClosingEventHandler(this.CertificatesManager_FormClosing);
		this.tableLayoutPanel.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
