/*
 * Shows one store or backup in a details window: labels with matching tooltips for name, size,
 * time, path and signal count, an embedded details control that receives the manager, store and
 * reader, and a timeline of the store's ranges. The store constructor does the shared setup, and
 * the backup constructor chains to it before overriding size and time. For a store, a 2-second
 * timer re-reads the values while the window is open. Timeline ranges are fetched on a worker
 * thread and handed back through the captured UI context, and events from the details control are
 * forwarded to this form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.HD.Status.Properties;
using qualelia.Icons.Gui.Standard;

namespace qualelia.HD.Status
{
	partial class hdstatbq : Form
	{
		private IContainer components;
		private hdstatm aho;
		private GroupBox gbGeneral;
		private Label label1;
		private Label label3;
		private Label label6;
		private Label label9;
		private LabelControl lblName;
		private LabelControl lblTime;
		private LabelControl lblSize;
		private LabelControl lblPath;
		private ToolTip toolTip;
		private hdstatah ctrlDetails;
		private Timer refreshTimer;
		private LabelControl lblSignals;
		private Label label2;
		private GroupBox gbTimeline;
		private hdcfaq ctrlTimeline;
		/// <summary>
		/// Captured in LoadTimeline on the UI thread before the worker starts, because FillTimeline
		/// posts its UI update to it.
		/// </summary>
		private System.Threading.SynchronizationContext uiContext;


		/// <summary>
		/// Re-raised with the details control's own sender and arguments each time that control
		/// raises its hdstata.
		/// </summary>
		public event EventHandler hdstata;

		public hdstatbq()
		{
			InitializeComponent();
			SetIcon();
		}

		/// <summary>
		/// Backup view: a backup does not grow, so polling stops and size and time come from the
		/// backup itself.
		/// </summary>
		public hdstatbq(hdstatm manager, BackupInfo backup, IHdReader reader) : this(manager, new HdStoreInfo(backup), reader)
		{
			// Already running here, because InitializeComponent enables it during the chained
			// constructor.
			refreshTimer.Stop();

			// Bytes to GiB, rounded up to one decimal: 1610612736 bytes is 1.5, and 1181116006
			// bytes (1.1000000001) shows as 1.2.
			var gb = backup.Size/Math.Pow(1024, 3);
			lblSize.Text = string.Format("{0} {1}", (Math.Ceiling(gb*10)/10).ToString("0.#"), Resources.hdstatfh);
			lblTime.Text = backup.RangeRaw.ToString();
			toolTip.SetToolTip(lblSize, lblSize.Text);
			toolTip.SetToolTip(lblTime, lblTime.Text);

			ctrlDetails.hdstataj = false;
			ctrlDetails.ard = false;
		}

		public hdstatbq(hdstatm manager, HdStoreInfo store, IHdReader reader) : this()
		{
			// Both manager and store are required; the reader may be null.
			if (manager == null || store == null)
				throw new ArgumentNullException();
			aho = manager;

			lblName.Text = store.Name;
			lblSize.Text = store.SizeText;
			lblTime.Text = store.TimeText;
			lblPath.Text = store.UncPath.Dir;
			lblSignals.Text = store.SignalCount.ToString();

			toolTip.SetToolTip(lblName, lblName.Text);
			toolTip.SetToolTip(lblPath, lblPath.Text);
			toolTip.SetToolTip(lblSize, lblSize.Text);
			toolTip.SetToolTip(lblTime, lblTime.Text);
			toolTip.SetToolTip(lblSignals, lblSignals.Text);

			// IsSameStore and FillTimeline read the store back from ctrlDetails.hdstatan, so it
			// must be assigned before LoadTimeline runs.
			ctrlDetails.hdstatak = manager;
			ctrlDetails.hdstatan = store;
			ctrlDetails.hdstatal = reader;

			// Holding Shift while the form opens turns on the extra detail options.
			ctrlDetails.hdstatag = ModifierKeys == Keys.Shift;
			ctrlDetails.ard = ModifierKeys == Keys.Shift;

			ctrlDetails.hdstata += OnDetailsChanged;
			ctrlDetails.hdcfac += OnHelpTopicChanged;
			LoadTimeline();
		}

		private void SetIcon()
		{
			Icon = Icons.Gui.Standard.Ico.Info();
		}

		private void OnDetailsChanged(object sender, EventArgs e)
		{
			hdstata?.Invoke(sender, e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// KeyPreview is set in InitializeComponent, so the form sees Escape even when a child
			// control has focus.
			if (e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				Close();
			}

			base.OnKeyDown(e);
		}

		/// <summary>
		/// Every 2 s re-reads the store list and updates size, time and signal count; any failure
		/// is swallowed so polling never breaks the form.
		/// </summary>
		private void refreshTimer_Tick(object sender, EventArgs e)
		{
			try
			{
				var stores = aho.hdstatf(true, false, false);
				if (stores == null)
					return;
				// When no store matches, for example after it is removed, the labels keep their
				// last values.
				var store = stores.Find(IsSameStore);
				if (store == null)
					return;
				lblSize.Text = store.SizeText;
				lblTime.Text = store.TimeText;
				lblSignals.Text = store.SignalCount.ToString();
			}
			catch
			{
			}
		}

		private void FormStoreDetails_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Drops the manager reference so the details control stops using it after close.
			ctrlDetails.hdstatak = null;
		}

		private void OnHelpTopicChanged(object sender, hdcfcl cfcl)
		{
			hdstatcw.hdstatc(this, cfcl.hdcfb);
		}

		private void LoadTimeline()
		{
			if (ctrlTimeline == null)
				return;
			// Range loading runs off the UI thread so the form opens without waiting.
			uiContext = System.Threading.SynchronizationContext.Current;
			Task.Run(FillTimeline);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			// Only a wheel turned over the timeline zooms; elsewhere the event just passes to the
			// base handler.
			if (ctrlTimeline.ClientRectangle.Contains(ctrlTimeline.PointToClient(Cursor.Position)))
			{
				// Zooms around the mouse's relative x position: wheel down scales by 0.75, up by
				// 1.25.
				ctrlTimeline.hdcfq((0.0 + e.X)/Width, e.Delta < 0 ? 0.75 : 1.25);
				// Marks the wheel consumed so the form does not scroll as well.
				if (e is HandledMouseEventArgs handledArgs)
					handledArgs.Handled = true;
			}
			base.OnMouseWheel(e);
		}

		protected override void Dispose(bool disposing)
		{
			// Detached before disposal so the details control holds no handler into this form.
			ctrlDetails.hdstata -= OnDetailsChanged;
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();

			var resources = new ComponentResourceManager(typeof(hdstatbq));
			gbGeneral = new GroupBox();
			lblSignals = new LabelControl();
			label2 = new Label();
			lblPath = new LabelControl();
			lblTime = new LabelControl();
			lblSize = new LabelControl();
			lblName = new LabelControl();
			label6 = new Label();
			label9 = new Label();
			label3 = new Label();
			label1 = new Label();
			toolTip = new ToolTip(components);
			refreshTimer = new Timer(components);
			ctrlDetails = new hdstatah();
			gbTimeline = new GroupBox();
			ctrlTimeline = new hdcfaq();
			gbGeneral.SuspendLayout();
			gbTimeline.SuspendLayout();
			SuspendLayout();
			// 
			// gbGeneral
			// 
			gbGeneral.Controls.Add(lblSignals);
			gbGeneral.Controls.Add(label2);
			gbGeneral.Controls.Add(lblPath);
			gbGeneral.Controls.Add(lblTime);
			gbGeneral.Controls.Add(lblSize);
			gbGeneral.Controls.Add(lblName);
			gbGeneral.Controls.Add(label6);
			gbGeneral.Controls.Add(label9);
			gbGeneral.Controls.Add(label3);
			gbGeneral.Controls.Add(label1);
			resources.ApplyResources(gbGeneral, "gbGeneral");
			gbGeneral.Name = "gbGeneral";
			gbGeneral.TabStop = false;
			// 
			// lblSignals
			// 
			resources.ApplyResources(lblSignals, "lblSignals");
			lblSignals.AutoEllipsis = true;
			lblSignals.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			lblSignals.Name = "lblSignals";
			// 
			// label2
			// 
			resources.ApplyResources(label2, "label2");
			label2.Name = "label2";
			// 
			// lblPath
			// 
			resources.ApplyResources(lblPath, "lblPath");
			lblPath.AutoEllipsis = true;
			lblPath.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			lblPath.Name = "lblPath";
			// 
			// lblTime
			// 
			resources.ApplyResources(lblTime, "lblTime");
			lblTime.AutoEllipsis = true;
			lblTime.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			lblTime.Name = "lblTime";
			// 
			// lblSize
			// 
			lblSize.AutoEllipsis = true;
			resources.ApplyResources(lblSize, "lblSize");
			lblSize.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			lblSize.Name = "lblSize";
			// 
			// lblName
			// 
			lblName.AutoEllipsis = true;
			resources.ApplyResources(lblName, "lblName");
			lblName.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			lblName.Name = "lblName";
			// 
			// label6
			// 
			resources.ApplyResources(label6, "label6");
			label6.Name = "label6";
			// 
			// label9
			// 
			resources.ApplyResources(label9, "label9");
			label9.Name = "label9";
			// 
			// label3
			// 
			resources.ApplyResources(label3, "label3");
			label3.Name = "label3";
			// 
			// label1
			// 
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			// 
			// refreshTimer
			// 
			refreshTimer.Enabled = true;
			refreshTimer.Interval = 2000;
			refreshTimer.Tick += refreshTimer_Tick;
			// 
			// ctrlDetails
			// 
			ctrlDetails.hdstatam = false;
			ctrlDetails.hdstatai = false;
			resources.ApplyResources(ctrlDetails, "ctrlDetails");
			ctrlDetails.Name = "ctrlDetails";
			ctrlDetails.hdstatao = null;
			ctrlDetails.hdstatag = false;
			ctrlDetails.ard = false;
			ctrlDetails.hdstatan = null;
			// 
			// gbTimeline
			// 
			gbTimeline.Controls.Add(ctrlTimeline);
			resources.ApplyResources(gbTimeline, "gbTimeline");
			gbTimeline.Name = "gbTimeline";
			gbTimeline.TabStop = false;
			// 
			// ctrlTimeline
			// 
			resources.ApplyResources(ctrlTimeline, "ctrlTimeline");
			ctrlTimeline.hdcfas = new Font("Arial", 7F);
			ctrlTimeline.hdcfap = new hdcfaq.hdcfa[0];
			ctrlTimeline.Name = "ctrlTimeline";
			ctrlTimeline.hdcfam = 0;
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(ctrlDetails);
			Controls.Add(gbTimeline);
			Controls.Add(gbGeneral);
			KeyPreview = true;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FormStoreDetails";
			ShowInTaskbar = false;
			FormClosing += FormStoreDetails_FormClosing;
			gbGeneral.ResumeLayout(false);
			gbGeneral.PerformLayout();
			gbTimeline.ResumeLayout(false);
			ResumeLayout(false);
		}

		/// <summary>
		/// Stores are matched by UNC path, not by name.
		/// </summary>
		private bool IsSameStore(HdStoreInfo other)
		{
			// Compares against the store given to the details control in the constructor.
			return other.UncPath == ctrlDetails.hdstatan.UncPath;
		}

		/// <summary>
		/// Loads the ranges on a worker thread and assigns the timeline items on the UI thread.
		/// </summary>
		private void FillTimeline()
		{
			var store = ctrlDetails.hdstatan;
			// Runs on the worker thread started by LoadTimeline, so no control is touched until
			// the Post below.
			var ranges = aho.hdstataa(store.UncPath, true);
			uiContext.Post(_ =>
			{
				var item = new hdcfaq.hdcfa(ctrlTimeline, ranges)
				{
					hdcfr = Color.DarkBlue,
					hdcfq = false,
					hdcfp = string.Empty
				};
				// Each load replaces the whole item list with this single item.
				ctrlTimeline.hdcfap = new[]
							{
								item
							};
				ctrlTimeline.hdcfo();
				// Repaints the control so the new ranges appear without waiting for another
				// redraw.
				ctrlTimeline.Invalidate();
			}, null);
		}
	}
}
