/*
 * Editor panel for an hourly backup trigger: Trigger builds a new BackupTriggerHourly from the
 * hour spinner and, when set, loads only a BackupTriggerHourly, ignoring other types and null.
 */
using System;
using System.Windows.Forms;
using qualelia.HD.Common;

public class ControlTriggerHourly : UserControl
{
	private System.ComponentModel.IContainer components;
	private Label label1;
	private NumericUpDown udHours;
	private Label label2;

	public ControlTriggerHourly()
	{
		InitializeComponent();
	}

	public BackupTrigger Trigger
	{
		get
		{
			return new BackupTriggerHourly() { Period = (int)udHours.Value };
		}
		set
		{
			BackupTriggerHourly td = value as BackupTriggerHourly;
			if (td != null)
			{
				// Clamped into 1–999, so an out-of-range Period such as 1500 shows as 999 instead
				// of being assigned directly to NumericUpDown.Value.
				udHours.Value = Math.Max(udHours.Minimum, Math.Min(udHours.Maximum, td.Period));
			}
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlTriggerHourly));
		this.label1 = new System.Windows.Forms.Label();
		this.udHours = new System.Windows.Forms.NumericUpDown();
		this.label2 = new System.Windows.Forms.Label();
		((System.ComponentModel.ISupportInitialize)(this.udHours)).BeginInit();
		this.SuspendLayout();

		resources.ApplyResources(this.label1, "label1");
		this.label1.Name = "label1";

		resources.ApplyResources(this.udHours, "udHours");
		this.udHours.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
		this.udHours.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
		this.udHours.Name = "udHours";
		this.udHours.Value = new decimal(new int[] { 1, 0, 0, 0 });

		resources.ApplyResources(this.label2, "label2");
		this.label2.Name = "label2";

		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.label2);
		this.Controls.Add(this.udHours);
		this.Controls.Add(this.label1);
		this.Name = "ControlTriggerHourly";
		((System.ComponentModel.ISupportInitialize)(this.udHours)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
