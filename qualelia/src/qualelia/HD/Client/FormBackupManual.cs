/*
 * Dialog for setting up a one-off backup task that is edited in the embedded task control. OK
 * stays enabled only while the task has a non-empty directory and at least one store name.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

using qualelia.Logging;
using qualelia.HD.Common;

namespace qualelia.HD.Client
{
	public partial class FormBackupManual : Form
    {
        private static BackupTask m_tLastSetup;

		public FormBackupManual()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			if (m_tLastSetup != null)
				Task = m_tLastSetup;
		}

		#region Public properties
		
		public string Title
		{
			set { ctrlTask.Title = value; }
		}

		public int TitleIndex
		{
			set { ctrlTask.TitleIndex = value; }
		}

		public BackupTask Task
		{
			get { return ctrlTask.Task; }
			set { ctrlTask.Task = value; }
		}
		
		public bool m_bWaitDone
		{
			get { return cbCompletion.Checked; }
		}
		#endregion

		#region Event handlers
		private void btnOk_Click(object sender, EventArgs e)
		{
			// Kept in a static field so the next instance of this dialog starts from this task
			// when it loads.
			m_tLastSetup = this.Task;
			DialogResult = DialogResult.OK;
		}

		private void ctrlTask_EnabledChanged(object sender, EventArgs e)
		{
			btnOk.Enabled = Task.UncPath.Dir.Length > 0 && Task.StoreNames.Count > 0;
		}
		#endregion
	}
}
