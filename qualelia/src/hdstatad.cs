/*
 * Modal dialog that asks for a user name and a password. The caller shows it, checks for
 * DialogResult.OK and then reads UserName and Password. Enter is mapped to OK and Escape to
 * Cancel, through AcceptButton and CancelButton.
 */
using System;
using System.Windows.Forms;
using qualelia.HD.Common;

public class hdstatad :Form
{
    #region Windows-Designer-Code
    private System.Windows.Forms.Button btOk;
    private System.Windows.Forms.Button btCancel;
    private System.Windows.Forms.TextBox tbPassword;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.TextBox tbUserName;
    private System.Windows.Forms.Label label1;
    private System.ComponentModel.Container components;
    #endregion
    #region Methods
    public hdstatad() {
        /// Required for Windows Form Designer support:
        InitializeComponent();
    }

    /// <summary>
    /// Clean up used ressources
    /// </summary>
    protected override void Dispose( bool disposing )
    {
        if( disposing )
        {
            if( components != null )
                components.Dispose();
        }
        base.Dispose( disposing );
    }
    #endregion
    #region System.ComponentModel

    //NOTE: The following procedure is required by the Windows Form Designer
    //It can be modified using the Windows Form Designer.  
    //Do not modify it using the code editor.
    private void InitializeComponent() {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(hdstatad));
        this.btOk = new System.Windows.Forms.Button();
        this.btCancel = new System.Windows.Forms.Button();
        this.tbPassword = new System.Windows.Forms.TextBox();
        this.label2 = new System.Windows.Forms.Label();
        this.tbUserName = new System.Windows.Forms.TextBox();
        this.label1 = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // btOk
        // 
        resources.ApplyResources(this.btOk, "btOk");
        this.btOk.Name = "btOk";
        this.btOk.Click += new System.EventHandler(this.btOk_Click);
        // 
        // btCancel
        // 
        this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        resources.ApplyResources(this.btCancel, "btCancel");
        this.btCancel.Name = "btCancel";
        this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
        // 
        // tbPassword
        // 
        resources.ApplyResources(this.tbPassword, "tbPassword");
        this.tbPassword.Name = "tbPassword";
        // 
        // label2
        // 
        resources.ApplyResources(this.label2, "label2");
        this.label2.Name = "label2";
        // 
        // tbUserName
        // 
        resources.ApplyResources(this.tbUserName, "tbUserName");
        this.tbUserName.Name = "tbUserName";
        // 
        // label1
        // 
        resources.ApplyResources(this.label1, "label1");
        this.label1.Name = "label1";
        // 
        // FormAddUser
        // 
        this.AcceptButton = this.btOk;
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btCancel;
        this.Controls.Add(this.tbUserName);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.tbPassword);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.btCancel);
        this.Controls.Add(this.btOk);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FormAddUser";
        this.ShowInTaskbar = false;
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion
    #region Methods

    void btOk_Click(Object sender, EventArgs e)
    {
        // Setting DialogResult on a modal form closes it and makes ShowDialog return this value.
        DialogResult = DialogResult.OK;
    }

    void btCancel_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
    }
    #endregion
    #region Properties

    public string UserName
    {
        get
        {
            // The name is trimmed, so " bob " becomes "bob". The password below is returned
            // exactly as typed, spaces included.
            return tbUserName.Text.Trim();
        }
    }

    public string Password
    {
        get
        {
            return tbPassword.Text;
        }
    }
    #endregion
}
