namespace qualelia.HD.Client
{
	partial class FormBackupManual
	{
		private System.ComponentModel.IContainer components = null;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBackupManual));
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.pnlCompletion = new System.Windows.Forms.Panel();
			this.cbCompletion = new System.Windows.Forms.CheckBox();
			this.ctrlTask = new BackupTaskControl();
			this.pnlCompletion.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Name = "btnOk";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// pnlCompletion
			// 
			this.pnlCompletion.Controls.Add(this.cbCompletion);
			this.pnlCompletion.Controls.Add(this.btnCancel);
			this.pnlCompletion.Controls.Add(this.btnOk);
			resources.ApplyResources(this.pnlCompletion, "pnlCompletion");
			this.pnlCompletion.Name = "pnlCompletion";
			// 
			// cbCompletion
			// 
			resources.ApplyResources(this.cbCompletion, "cbCompletion");
			this.cbCompletion.Checked = true;
			this.cbCompletion.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbCompletion.Name = "cbCompletion";
			this.cbCompletion.UseVisualStyleBackColor = true;
			// 
			// ctrlTask
			// 
			resources.ApplyResources(this.ctrlTask, "ctrlTask");
			this.ctrlTask.IsManual = true;
			this.ctrlTask.Name = "ctrlTask";
			this.ctrlTask.TitleIndex = 0;
			this.ctrlTask.Title = "";
			this.ctrlTask.TaskChanged += new System.EventHandler(this.ctrlTask_EnabledChanged);
			// 
			// FormBackupManual
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ctrlTask);
			this.Controls.Add(this.pnlCompletion);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormBackupManual";
			this.ShowInTaskbar = false;
			this.pnlCompletion.ResumeLayout(false);
			this.pnlCompletion.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private BackupTaskControl ctrlTask;
		private System.Windows.Forms.Panel pnlCompletion;
		private System.Windows.Forms.CheckBox cbCompletion;
	}
}
