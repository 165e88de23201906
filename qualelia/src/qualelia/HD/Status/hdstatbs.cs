/*
 * A progress dialog starts a support job on the manager when it loads and shows its updates. It
 * subscribes to the manager's progress, completion and connection events before starting the job,
 * and unsubscribes when it closes. A successful completion stores the message and closes the
 * dialog with OK. A failure, a lost connection or an exception while starting turns the display
 * red and swaps the button to the hdstathx text. After that swap the button closes the dialog;
 * before it, the button aborts the job.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace qualelia.HD.Status
{
	partial class hdstatbs : Form
	{
		private readonly qualelia.HD.Common.HdSupportOptions options;
		/// <summary>
		/// The same manager is also cast to hdstatn to reach its connection event and its
		/// connection check.
		/// </summary>
		private readonly hdstatm ahx;
		private string result;
		/// <summary>
		/// succeeded decides the result when the swapped button is pressed; aborted makes the
		/// progress and completion handlers ignore callbacks that arrive after the user cancels.
		/// </summary>
		private bool succeeded, aborted;
		private readonly System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lbStep;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ProgressBar progress;
		private System.Windows.Forms.Button btAbort;

		public hdstatbs(hdstatm manager, qualelia.HD.Common.HdSupportOptions supportOptions)
		{
			InitializeComponent();
			ahx = manager;
			options = supportOptions;
		}

		/// <summary>
		/// Holds the completion message only after a successful finish; otherwise it stays null.
		/// </summary>
		public string hdstatk => result;

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			try {
				ahx.ReportProgressEvent += OnProgress;
				ahx.CompletedEvent += OnFinished;
				((hdstatn)ahx).hdstata += OnConnectionChanged;
				ahx.hdstatbi(options);
			}
			catch (Exception ex) {
				// If starting the job fails, the error is shown in the still-open dialog instead
				// of being thrown to the caller.
				ShowError(ex.Message);
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);

			ahx.ReportProgressEvent -= OnProgress;
			ahx.CompletedEvent -= OnFinished;
			((hdstatn)ahx).hdstata -= OnConnectionChanged;
		}

		private void btAbort_Click(object sender, EventArgs e)
		{
			// The button text tells the two modes apart: any text other than hdstathx means the
			// job is still running, so a press counts as an abort.
			if (btAbort.Text != qualelia.HD.Status.Properties.Resources.hdstathx)
			{
				aborted = true;
				DialogResult = DialogResult.Cancel;
			}
			else
				DialogResult = succeeded ? DialogResult.OK : DialogResult.Cancel;
		}

		private void OnProgress(int percentage, string text)
		{
			if (aborted)
				return;
			if (InvokeRequired) {
				// BeginInvoke queues the update on the UI thread without blocking the calling
				// thread, and the handler runs again there.
				BeginInvoke(new Action<int, string>(OnProgress), percentage, text);
				return;
			}

			lbStep.Text = text ?? string.Empty;
			// Clamped to the bar's range, so 130 with a maximum of 100 shows 100 and -5 with a
			// minimum of 0 shows 0.
			progress.Value = Math.Max(progress.Minimum, Math.Min(progress.Maximum, percentage));
		}

		private void OnFinished(string message, bool success)
		{
			if (aborted)
				return;
			if (InvokeRequired) {
				BeginInvoke(new Action<string, bool>(OnFinished), message, success);
				return;
			}

			succeeded = success;
			if (success)
			{
				result = message;
				DialogResult = DialogResult.OK;
			}
			else
				ShowError(message ?? "Unknown error");
		}

		private void OnConnectionChanged()
		{
			if (InvokeRequired) {
				BeginInvoke(new Action(OnConnectionChanged));
				return;
			}

			// The error appears only when the connection check returns false; regaining a
			// connection clears nothing.
			if (!((hdstatn)ahx).hdstatd())
				ShowError(qualelia.HD.Status.Properties.Resources.hdstatcy);
		}

		private void ShowError(string cause)
		{
			progress.Value = progress.Maximum;
			progress.ForeColor = System.Drawing.Color.Red;
			lbStep.Text = cause;
			lbStep.ForeColor = System.Drawing.Color.Red;
			btAbort.Text = qualelia.HD.Status.Properties.Resources.hdstathx;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(hdstatbs));
			this.lbStep = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.progress = new System.Windows.Forms.ProgressBar();
			this.btAbort = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbStep
			// 
			resources.ApplyResources(this.lbStep, "lbStep");
			this.lbStep.Name = "lbStep";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// progress
			// 
			resources.ApplyResources(this.progress, "progress");
			this.progress.Name = "progress";
			this.progress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			// 
			// btAbort
			// 
			resources.ApplyResources(this.btAbort, "btAbort");
			this.btAbort.Name = "btAbort";
			this.btAbort.UseVisualStyleBackColor = true;
			this.btAbort.Click += new System.EventHandler(this.btAbort_Click);
			// 
			// FormSupportProgress
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add(this.btAbort);
			this.Controls.Add(this.lbStep);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.progress);
			this.Name = "FormSupportProgress";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
