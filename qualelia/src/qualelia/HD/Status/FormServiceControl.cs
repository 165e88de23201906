/*
 * Starts or stops the service named qualeliaHdService on a thread-pool thread. Meanwhile a timer
 * moves a progress bar forward, and status messages from an event are shown in a label. OnLoad
 * starts the timer, queues ControlService and subscribes to the event. OnClosing stops the timer
 * and unsubscribes. progress.Maximum (120000) is used as a millisecond count, both as the progress
 * range and as the timeout for waiting on the service.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace qualelia.HD.Status
{
    internal class FormServiceControl : System.Windows.Forms.Form
    {
        /// <summary>
        /// True starts the service and false stops it.
        /// </summary>
        private readonly bool _start;
        private IContainer components;
        private ProgressBar progress;
        private System.Windows.Forms.Timer timer1;
        private Label lblStatus;

        public FormServiceControl(bool start)
        {
            _start = start;
            InitializeComponent();
            lblStatus.Text = "";
            Text = start
                ? qualelia.HD.Status.Properties.Resources.hdstatkl
                : qualelia.HD.Status.Properties.Resources.hdstatko;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            timer1.Start();
            ThreadPool.QueueUserWorkItem(ControlService);
            hdstatcf.hdstatag.hdstatai.StatusMessageEvent += OnServiceState;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            timer1.Stop();
            hdstatcf.hdstatag.hdstatai.StatusMessageEvent -= OnServiceState;
        }

        private void OnServiceState(string state)
        {
            // The event may fire on another thread. BeginInvoke moves the update to the UI thread
            // without blocking the thread that raised it.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(OnServiceState), state);
                return;
            }
            lblStatus.Text = state;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Each tick adds 1000, so after 120 one-second ticks the bar reaches Maximum, the same
            // point as the wait timeout.
            progress.Increment(timer1.Interval);
        }

        private void ControlService(object _)
        {
            System.ServiceProcess.ServiceController sc;
            try
            {
                sc = new System.ServiceProcess.ServiceController("qualeliaHdService");
            }
            catch { sc = null; }
            if (sc != null)
            {
                try
                {
                    if (_start)
                    {
                        sc.Start();
                        DateTime start = DateTime.UtcNow;
                        sc.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running,
                            TimeSpan.FromMilliseconds(progress.Maximum));
                        // wait a little after the service has started
                        while ((DateTime.UtcNow - start).Duration() < TimeSpan.FromSeconds(5))
                            Thread.Sleep(250);
                    }
                    else
                    {
                        // Stop is sent only when the service is neither stopped nor already
                        // stopping.
                        if (sc.Status != System.ServiceProcess.ServiceControllerStatus.Stopped && sc.Status != System.ServiceProcess.ServiceControllerStatus.StopPending)
                        {
                            sc.Stop();
                            sc.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped,
                                TimeSpan.FromMilliseconds(progress.Maximum));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The error box is shown on the UI thread through Invoke and blocks this
                    // worker until it is dismissed.
                    Invoke(new Func<IWin32Window, string, string, MessageBoxButtons, MessageBoxIcon, DialogResult>(MessageBox.Show),
                        this, ex.Message, qualelia.HD.Status.Properties.Resources.hdstatkd, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    sc.Close();
                }
                // This runs after both success and failure, once the controller has been closed.
                Invoke(new Action(Close));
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
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormServiceControl));
            progress = new ProgressBar();
            timer1 = new System.Windows.Forms.Timer(components);
            lblStatus = new Label();
            SuspendLayout();
            // progress
            resources.ApplyResources(progress, "progress");
            progress.Maximum = 120000;
            progress.Name = "progress";
            progress.Step = 1000;
            // timer1
            timer1.Interval = 1000;
            timer1.Tick += new EventHandler(timer1_Tick);
            // lblStatus
            resources.ApplyResources(lblStatus, "lblStatus");
            lblStatus.AutoEllipsis = true;
            lblStatus.Name = "lblStatus";
            // FormServiceControl
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            ControlBox = false;
            Controls.Add(lblStatus);
            Controls.Add(progress);
            Cursor = Cursors.WaitCursor;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormServiceControl";
            ShowIcon = false;
            ShowInTaskbar = false;
            TopMost = true;
            ResumeLayout(false);
        }
    }
}
