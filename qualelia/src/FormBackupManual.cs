/*
 * Collects settings for a manual backup through the embedded ctrlTask control, passing server
 * name, port and task straight through to it. The task confirmed with OK is kept in a static field
 * and given back to ctrlTask when the next instance loads. OK is enabled only while the task has a
 * non-empty directory and at least one store name.
 */
using System;
using System.Windows.Forms;
using qualelia.HD.Common;
using qualelia.Icons.Gui.All;
using qualelia.User.Forms;
using qualelia.HD.Status;

public class FormBackupManual : System.Windows.Forms.Form
{
    /// <summary>
    /// Shared by every instance of the dialog. It stays null until OK is first clicked, so on first
    /// use the control keeps its own task.
    /// </summary>
    private static BackupTask lastTask;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.Button btnCancel;
    private hdstatu ctrlTask;
    private System.Windows.Forms.Panel pnlCompletion;
    private System.Windows.Forms.CheckBox cbCompletion;
    public FormBackupManual()
    {
        this.InitializeComponent();
        Icon = Ico.DatabaseNew();
        hdstatcw.hdstatc(this, "HdSv_Backup_manually");
    }

    public string ServerName
    {
        set
        {
            this.ctrlTask.hdstataz = value;
        }
    }

    public int ServerPort
    {
        set
        {
            this.ctrlTask.hdstatba = value;
        }
    }

    public BackupTask Task
    {
        get
        {
            return this.ctrlTask.hdstatbc;
        }
        set
        {
            this.ctrlTask.hdstatbc = value;
        }
    }

    /// <summary>
    /// This starts as true, because InitializeComponent checks the box.
    /// </summary>
    public bool WaitForCompletion
    {
        get
        {
            return this.cbCompletion.Checked;
        }
    }

    protected override void OnLoad(System.EventArgs a)
    {
        base.OnLoad(a);
        if ((object)lastTask != null)
        {
            this.Task = lastTask;
        }
    }

    private void btnOk_Click(object a, System.EventArgs b)
    {
        // Store last task for next time
        lastTask = this.Task;
        // Setting this closes the modal dialog with an OK result.
        DialogResult = System.Windows.Forms.DialogResult.OK;
    }

    private void ctrlTask_Changed(object a, System.EventArgs b)
    {
        this.btnOk.Enabled = this.Task.UncPath.Dir.Length > 0 && this.Task.StoreNames.Count > 0;
    }

    protected override void Dispose(bool a)
    {
        if (a && components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(a);
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager a = new System.ComponentModel.ComponentResourceManager(typeof(FormBackupManual));
        btnOk = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        this.pnlCompletion = new System.Windows.Forms.Panel();
        this.cbCompletion = new System.Windows.Forms.CheckBox();
        this.ctrlTask = new hdstatu();
        this.pnlCompletion.SuspendLayout();
        this.SuspendLayout();
        // 
        // btnOk
        // 
        a.ApplyResources(btnOk, "btnOk");
        btnOk.Name = "btnOk";
        btnOk.UseVisualStyleBackColor = true;
        btnOk.Click += new System.EventHandler(this.btnOk_Click);
        // 
        // btnCancel
        // 
        a.ApplyResources(this.btnCancel, "btnCancel");
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        // 
        // pnlCompletion
        // 
        this.pnlCompletion.Controls.Add(this.cbCompletion);
        this.pnlCompletion.Controls.Add(this.btnCancel);
        this.pnlCompletion.Controls.Add(btnOk);
        a.ApplyResources(this.pnlCompletion, "pnlCompletion");
        this.pnlCompletion.Name = "pnlCompletion";
        // 
        // cbCompletion
        // 
        a.ApplyResources(this.cbCompletion, "cbCompletion");
        this.cbCompletion.Checked = true;
        this.cbCompletion.CheckState = System.Windows.Forms.CheckState.Checked;
        this.cbCompletion.Name = "cbCompletion";
        this.cbCompletion.UseVisualStyleBackColor = true;
        // 
        // ctrlTask
        // 
        a.ApplyResources(this.ctrlTask, "ctrlTask");
        this.ctrlTask.hdstatbb = true;
        this.ctrlTask.Name = "ctrlTask";
        this.ctrlTask.hdstatba = 0;
        this.ctrlTask.hdstataz = "";
        this.ctrlTask.hdstata += new System.EventHandler(this.ctrlTask_Changed);
        // 
        // FormBackupManual
        // 
        a.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.ctrlTask);
        this.Controls.Add(this.pnlCompletion);
        MaximizeBox = false;
        MinimizeBox = false;
        this.Name = "FormBackupManual";
        ShowInTaskbar = false;
        this.pnlCompletion.ResumeLayout(false);
        this.pnlCompletion.PerformLayout();
        this.ResumeLayout(false);
    }
}
