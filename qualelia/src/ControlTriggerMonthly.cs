/*
 * Editor panel for a monthly backup trigger. The constructor turns four placeholder panels into
 * drop-down checked lists for months, days of the month, weekdays and week numbers.
 * CreateCheckedComboBox builds each list, and ReplaceControl swaps it in. Two radio buttons choose
 * day-of-month or week-based scheduling and enable the matching lists. Trigger reads every list
 * into a new BackupTriggerMonthly or pushes one back. It relies on each list's fixed order: an
 * optional "All" item at index 0, followed by items whose position gives the month, day or week
 * number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using qualelia.HD.Common;
using qualelia.HD.Status.Properties;

public class ControlTriggerMonthly : UserControl
{
	/// <summary>
	/// Weekdays in the culture's order; entry k belongs to weekday list item k+1, because item 0 is
	/// "All".
	/// </summary>
	private readonly List<DayOfWeek> dayOfWeeks;
	private readonly CheckedListBoxControl clbCDays;
	private readonly CheckedListBoxControl clbCMonths;
	private readonly CheckedListBoxControl clbCWeekDays;
	private readonly CheckedListBoxControl clbCWeekNumber;

	/// <summary>
	/// Returns a checked list placed in a popup. The owning PopupContainerEdit comes back through
	/// container and is also kept in the list's Tag, which the handlers and rb_CheckedChanged use
	/// to reach it. With findAll, "All" is inserted at the front of items, so the caller's list
	/// changes too.
	/// </summary>
	private static CheckedListBoxControl CreateCheckedComboBox(List<string> items, bool findAll, int dropDownHeight, out PopupContainerEdit container)
	{
		bool hasFindAll = findAll;
		CheckedListBoxControl t = new CheckedListBoxControl();
		t.Dock = DockStyle.Fill;
		t.CheckOnClick = true;
		t.MultiColumn = true;
		if (hasFindAll)
		{
			items.Insert(0, Resources.All);
		}
		var it = t.Items;
		foreach (string s in items)
		{
			it.Add(new CheckedListBoxItem(s));
		}
		// Stops the handler from reacting to the check-state changes it makes itself.
		bool updating = false;
		t.ItemCheck += delegate (object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
		{
			if (updating)
			{
				return;
			}
			if (hasFindAll)
			{
				updating = true;
				// Toggling "All" copies its state to every other item.
				if (e.Index == 0)
				{
					bool v = it[0].CheckState == CheckState.Checked;
					for (int i = 1; i < it.Count; i++)
					{
						it[i].CheckState = v ? CheckState.Checked : CheckState.Unchecked;
					}
				}
				else
				{
					int chkCount = 0;

					for (int i = 1; i < it.Count; i++)
					{
						chkCount += it[i].CheckState == CheckState.Checked ? 1 : 0;
					}
					// Otherwise "All" mirrors the rest: with 12 months, 5 checked gives
					// Indeterminate, 12 gives Checked and 0 gives Unchecked.
					it[0].CheckState = chkCount == 0 ? CheckState.Unchecked : chkCount == it.Count - 1 ? CheckState.Checked : CheckState.Indeterminate;
				}
				updating = false;
			}
			// Shows the checked items, without "All", as comma-separated text in the edit box. The
			// length check leaves an empty selection as an empty string.
			string s = string.Empty;
			for (int i = hasFindAll ? 1 : 0; i < it.Count; i++)
			{
				if (it[i].CheckState == CheckState.Checked)
					s += ", " + it[i];
			}

			if (s.Length > 2)
			{
				s = s.Substring(2);
			}
			((t.Tag as PopupContainerEdit)).EditValue = s;
		};

		t.DrawItem += delegate (object sender, ListBoxDrawItemEventArgs e)
		{
			Control c = (Control)sender;
			e.Appearance.BackColor = c.BackColor;
			e.Appearance.ForeColor = c.ForeColor;
		};

		PopupContainerControl ctrl = new PopupContainerControl();
		ctrl.Height = dropDownHeight;
		ctrl.Controls.Add(t);

		container = new PopupContainerEdit();
		container.Properties.PopupControl = ctrl;
		container.Properties.PopupSizeable = false;
		container.Properties.ShowPopupCloseButton = false;
		container.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
		// Keeps the popup exactly as wide as the edit box.
		container.Resize += delegate (object sender, EventArgs e)
		{
			PopupContainerEdit self = sender as PopupContainerEdit;
			self.Properties.PopupFormWidth = self.Width;
			self.Properties.PopupControl.Width = self.Width;
		};
		t.Tag = container;
		return t;
	}

	/// <summary>
	/// Puts newC in oldC's slot, taking over its bounds, tab order, anchor and dock.
	/// </summary>
	private void ReplaceControl(Control oldC, Control newC)
	{
		newC.Bounds = oldC.Bounds;
		newC.TabIndex = oldC.TabIndex;
		newC.Anchor = oldC.Anchor;
		newC.Dock = oldC.Dock;
		Controls.Remove(oldC);
		Controls.Add(newC);
	}

	public ControlTriggerMonthly()
	{
		InitializeComponent();

		List<string> lst1 = new List<string>(DateTimeFormatInfo.CurrentInfo.MonthNames);
		// Drops empty names, such as the thirteenth MonthNames entry of a twelve-month calendar,
		// so list item i stays month i.
		lst1.RemoveAll(delegate (string s) { return string.IsNullOrEmpty(s); });

		PopupContainerEdit container;
		clbCMonths = CreateCheckedComboBox(lst1, true, 90, out container);
		ReplaceControl(pMonths, container);

		lst1 = new List<string>(Enumerable.Range(1, 31).Select(delegate (int i) { return i.ToString(); }));
		// After "All" at index 0, this becomes item 32 and stands for the last day of the month.
		lst1.Add(Resources.Last);
		clbCDays = CreateCheckedComboBox(lst1, true, 125, out container);
		ReplaceControl(pDays, container);

		lst1 = new List<string>();
		dayOfWeeks = new List<DayOfWeek>();
		string[] strings = DateTimeFormatInfo.CurrentInfo.DayNames;
		int first = (int)DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek;
		for (int i = 0; i < 7; i++)
		{
			// Rotates from the culture's first day. For example, FirstDayOfWeek Monday (1) gives
			// Monday through Saturday, then (1+6)%7 = 0, Sunday.
			dayOfWeeks.Add((DayOfWeek)((first + i) % 7));
			lst1.Add(strings[(int)dayOfWeeks[i]]);
		}

		clbCWeekDays = CreateCheckedComboBox(lst1, true, 90, out container);
		ReplaceControl(pWeekDays, container);

		lst1 = new List<string>() {
			Resources.First,
			Resources.nd,
			Resources.rd,
			Resources.th,
			Resources.Last
		};

		// This list has no "All" item, so item k is week number k+1; the fifth item is Last.
		clbCWeekNumber = CreateCheckedComboBox(lst1, false, 100, out container);
		clbCWeekNumber.MultiColumn = false;
		ReplaceControl(pWeekNumbers, container);
	}

	/// <summary>
	/// Enables the day list only in day mode and both week lists only in week mode; the month list
	/// stays enabled.
	/// </summary>
	void rb_CheckedChanged(object sender, EventArgs e)
	{
		((clbCDays.Tag as Control)).Enabled = rbDay.Checked;
		((clbCWeekDays.Tag as Control)).Enabled = rbWeek.Checked;
		((clbCWeekNumber.Tag as Control)).Enabled = rbWeek.Checked;
	}
	public BackupTrigger Trigger
	{
		get
		{
			BackupTriggerMonthly m = new BackupTriggerMonthly();
			m.UseDays = this.rbDay.Checked;
			m.UseWeeks = this.rbWeek.Checked;

			CheckedListBoxItemCollection items = this.clbCMonths.Items;
			// Index 0 is "All", so item i maps to month i.
			for (int i = 1; i < items.Count; i++)
			{
				m.SetMonthSelected(i, items[i].CheckState == CheckState.Checked);
			}

			items = this.clbCDays.Items;
			for (int i = 1; i < items.Count; i++)
			{
				m.SetMonthDaySelected(i, items[i].CheckState == CheckState.Checked);
			}

			items = this.clbCWeekDays.Items;
			for (int i = 1; i < items.Count; i++)
			{
				// The index is shifted by one because of "All".
				m.SetWeekDaySelected(dayOfWeeks[i - 1], items[i].CheckState == CheckState.Checked);
			}

			items = this.clbCWeekNumber.Items;
			for (int i = 0; i < items.Count; i++)
			{
				// No "All" here, so index 0 maps to week number 1.
				m.SetWeekNumberSelected(i + 1, items[i].CheckState == CheckState.Checked);
			}

			return m;
		}
		set
		{
			BackupTriggerMonthly m = value as BackupTriggerMonthly;
			if (m == null)
				return;

			// A change here raises rb_CheckedChanged, which updates which lists are enabled.
			this.rbDay.Checked = m.UseDays;
			this.rbWeek.Checked = m.UseWeeks;

			var items = this.clbCMonths.Items;
			for (int i = 1; i < items.Count; i++)
			{
				items[i].CheckState = m.IsMonthSelected(i) ? CheckState.Checked : CheckState.Unchecked;
			}
			items = this.clbCDays.Items;
			for (int i = 1; i < items.Count; i++)
			{
				items[i].CheckState = m.IsMonthDaySelected(i) ? CheckState.Checked : CheckState.Unchecked;
			}
			items = this.clbCWeekDays.Items;
			for (int i = 1; i < items.Count; i++)
			{
				items[i].CheckState = m.IsWeekDaySelected(dayOfWeeks[i - 1]) ? CheckState.Checked : CheckState.Unchecked;
			}
			items = this.clbCWeekNumber.Items;
			for (int i = 0; i < items.Count; i++)
			{
				items[i].CheckState = m.IsWeekNumberSelected(i + 1) ? CheckState.Checked : CheckState.Unchecked;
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

	/// <summary>
	/// The four panels only reserve position and layout; the constructor replaces each one with a
	/// drop-down list.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlTriggerMonthly));
		this.label1 = new System.Windows.Forms.Label();
		this.rbDay = new System.Windows.Forms.RadioButton();
		this.rbWeek = new System.Windows.Forms.RadioButton();
		this.pMonths = new System.Windows.Forms.Panel();
		this.pDays = new System.Windows.Forms.Panel();
		this.pWeekDays = new System.Windows.Forms.Panel();
		this.pWeekNumbers = new System.Windows.Forms.Panel();
		this.SuspendLayout();

		resources.ApplyResources(this.label1, "label1");
		this.label1.Name = "label1";

		resources.ApplyResources(this.rbDay, "rbDay");
		this.rbDay.Name = "rbDay";
		this.rbDay.TabStop = true;
		this.rbDay.UseVisualStyleBackColor = true;
		this.rbDay.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);

		resources.ApplyResources(this.rbWeek, "rbWeek");
		this.rbWeek.Name = "rbWeek";
		this.rbWeek.TabStop = true;
		this.rbWeek.UseVisualStyleBackColor = true;
		this.rbWeek.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);

		resources.ApplyResources(this.pMonths, "pMonths");
		this.pMonths.Name = "pMonths";

		resources.ApplyResources(this.pDays, "pDays");
		this.pDays.Name = "pDays";

		resources.ApplyResources(this.pWeekDays, "pWeekDays");
		this.pWeekDays.Name = "pWeekDays";

		resources.ApplyResources(this.pWeekNumbers, "pWeekNumbers");
		this.pWeekNumbers.Name = "pWeekNumbers";

		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.pWeekNumbers);
		this.Controls.Add(this.pWeekDays);
		this.Controls.Add(this.pDays);
		this.Controls.Add(this.pMonths);
		this.Controls.Add(this.rbWeek);
		this.Controls.Add(this.rbDay);
		this.Controls.Add(this.label1);
		this.Name = "ControlTriggerMonthly";
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	private System.ComponentModel.IContainer components;
	private Label label1;
	private RadioButton rbDay;
	private RadioButton rbWeek;
	private Panel pMonths;
	private Panel pDays;
	private Panel pWeekDays;
	private Panel pWeekNumbers;
}
