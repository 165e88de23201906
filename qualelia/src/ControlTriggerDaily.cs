/*
 * Editor panel for a daily backup trigger: Trigger reads the day spinner into a new
 * BackupTriggerDaily and, when set, loads only a BackupTriggerDaily, ignoring other trigger types
 * and null.
 */
using System;
using System.Windows.Forms;
using qualelia.HD.Common;

public class ControlTriggerDaily : UserControl
{
	private System.ComponentModel.IContainer components;
	private Label label1;
	private NumericUpDown udDays;
	private Label label2;
	public ControlTriggerDaily()
	{
		InitializeComponent();
	}

	public BackupTrigger Trigger
	{
		get
		{
			return new BackupTriggerDaily() { Period = (int)udDays.Value };
		}
		set
		{
			BackupTriggerDaily td = value as BackupTriggerDaily;
			if (td != null)
			{
				// Clamped into 1–999, so Period 0 shows as 1 and 1500 as 999.
				udDays.Value = Math.Max(udDays.Minimum, Math.Min(udDays.Maximum, td.Period));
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
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlTriggerDaily));
		this.label1 = new System.Windows.Forms.Label();
		this.udDays = new System.Windows.Forms.NumericUpDown();
		this.label2 = new System.Windows.Forms.Label();
		((System.ComponentModel.ISupportInitialize)(this.udDays)).BeginInit();
		this.SuspendLayout();

		resources.ApplyResources(this.label1, "label1");
		this.label1.Name = "label1";

		resources.ApplyResources(this.udDays, "udDays");
		this.udDays.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
		this.udDays.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
		this.udDays.Name = "udDays";
		this.udDays.Value = new decimal(new int[] { 1, 0, 0, 0 });

		resources.ApplyResources(this.label2, "label2");
		this.label2.Name = "label2";

		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.label2);
		this.Controls.Add(this.udDays);
		this.Controls.Add(this.label1);
		this.Name = "ControlTriggerDaily";
		((System.ComponentModel.ISupportInitialize)(this.udDays)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

}
