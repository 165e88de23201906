/*
 * Editor panel for a weekly backup trigger, with a week-interval spinner and seven day check
 * boxes. The constructor relabels the check boxes in the culture's week order and records in
 * dayOfWeeks which DayOfWeek each one shows. Trigger uses that pairing to read and write a
 * BackupTriggerWeekly, ignoring other trigger types and null.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using qualelia.HD.Common;

public class ControlTriggerWeekly : UserControl
{
	private readonly CheckBox[] checkboxes;
	private readonly DayOfWeek[] dayOfWeeks;
	private System.ComponentModel.IContainer components;
	private Label label2;
	private NumericUpDown udWeeks;
	private Label label1;
	private CheckBox cbSun;
	private CheckBox cbMon;
	private CheckBox cbWe;
	private CheckBox cbTu;
	private CheckBox cbSa;
	private CheckBox cbFr;
	private CheckBox cbTh;

	public ControlTriggerWeekly()
	{
		InitializeComponent();
		dayOfWeeks = new DayOfWeek[7];
		checkboxes = new CheckBox[] { cbSun, cbMon, cbTu, cbWe, cbTh, cbFr, cbSa };
		string[] strings = DateTimeFormatInfo.CurrentInfo.DayNames;
		int first = (int)DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek;
		for (int i = 0; i < 7; i++)
		{
			dayOfWeeks[i] = (DayOfWeek)((first + i) % 7);
			// Slot i shows dayOfWeeks[i], so under a Monday-first culture cbSun displays and
			// stores Monday.
			checkboxes[i].Text = strings[(int)dayOfWeeks[i]];
		}
	}

	public BackupTrigger Trigger
	{
		get
		{
			BackupTriggerWeekly weekly = new BackupTriggerWeekly();
			weekly.Period = (int)udWeeks.Value;
			for (int i = 0; i < 7; i++)
			{
				weekly.SetDaySelected(dayOfWeeks[i], checkboxes[i].Checked);
			}
			return weekly;
		}
		set
		{
			BackupTriggerWeekly td = value as BackupTriggerWeekly;
			if (td == null)
				return;
			// Clamped into 1–99, so Period 150 shows as 99 and 0 as 1.
			udWeeks.Value = Math.Max(udWeeks.Minimum, Math.Min(udWeeks.Maximum, td.Period));

			for (int i = 0; i < 7; i++)
			{
				checkboxes[i].Checked = td.IsDaySelected(dayOfWeeks[i]);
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
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlTriggerWeekly));
		this.label2 = new System.Windows.Forms.Label();
		this.udWeeks = new System.Windows.Forms.NumericUpDown();
		this.label1 = new System.Windows.Forms.Label();
		this.cbSun = new System.Windows.Forms.CheckBox();
		this.cbMon = new System.Windows.Forms.CheckBox();
		this.cbWe = new System.Windows.Forms.CheckBox();
		this.cbTu = new System.Windows.Forms.CheckBox();
		this.cbSa = new System.Windows.Forms.CheckBox();
		this.cbFr = new System.Windows.Forms.CheckBox();
		this.cbTh = new System.Windows.Forms.CheckBox();
		((System.ComponentModel.ISupportInitialize)(this.udWeeks)).BeginInit();
		this.SuspendLayout();

		resources.ApplyResources(this.label2, "label2");
		this.label2.Name = "label2";

		resources.ApplyResources(this.udWeeks, "udWeeks");
		this.udWeeks.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
		this.udWeeks.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
		this.udWeeks.Name = "udWeeks";
		this.udWeeks.Value = new decimal(new int[] { 1, 0, 0, 0 });

		resources.ApplyResources(this.label1, "label1");
		this.label1.Name = "label1";

		resources.ApplyResources(this.cbSun, "cb1");
		this.cbSun.Name = "cb1";
		this.cbSun.UseVisualStyleBackColor = true;

		resources.ApplyResources(this.cbMon, "cb2");
		this.cbMon.Name = "cb2";
		this.cbMon.UseVisualStyleBackColor = true;

		resources.ApplyResources(this.cbWe, "cb4");
		this.cbWe.Name = "cb4";
		this.cbWe.UseVisualStyleBackColor = true;

		resources.ApplyResources(this.cbTu, "cb3");
		this.cbTu.Name = "cb3";
		this.cbTu.UseVisualStyleBackColor = true;

		resources.ApplyResources(this.cbSa, "cb7");
		this.cbSa.Name = "cb7";
		this.cbSa.UseVisualStyleBackColor = true;

		resources.ApplyResources(this.cbFr, "cb6");
		this.cbFr.Name = "cb6";
		this.cbFr.UseVisualStyleBackColor = true;

		resources.ApplyResources(this.cbTh, "cb5");
		this.cbTh.Name = "cb5";
		this.cbTh.UseVisualStyleBackColor = true;

		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.cbSa);
		this.Controls.Add(this.cbFr);
		this.Controls.Add(this.cbTh);
		this.Controls.Add(this.cbWe);
		this.Controls.Add(this.cbTu);
		this.Controls.Add(this.cbMon);
		this.Controls.Add(this.cbSun);
		this.Controls.Add(this.label2);
		this.Controls.Add(this.udWeeks);
		this.Controls.Add(this.label1);
		this.Name = "ControlTriggerWeekly";
		((System.ComponentModel.ISupportInitialize)(this.udWeeks)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
