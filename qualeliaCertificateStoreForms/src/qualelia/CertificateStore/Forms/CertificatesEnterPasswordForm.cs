/*
 * Builds a fixed password dialog whose texts and layout come from its resource file. An optional
 * minimum length gates the OK button through a TextChanged handler, a hold-to-reveal button
 * unmasks the text while pressed, and OK or Cancel set DialogResult to end the modal dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using qualelia.Icons.Gui.All;
using qualelia.Icons.Gui.Standard;
using Ico = qualelia.Icons.Gui.All.Ico;
using Org.BouncyCastle.X509;

namespace qualelia.CertificateStore.Forms
{
    /// <summary>
    /// Modal password prompt. The caller reads Password after the dialog returns OK.
    /// </summary>
    internal class CertificatesEnterPasswordForm : Form
    {
        private readonly int minPassLength;

        private IContainer components;
        private Label label1;
        private TextBox tbPassword;
        private Button btCancel;
        private Button btShowPassword;
        private Button btOK;

        /// <summary>
        /// With this constructor minPassLength stays 0, so OK is always enabled.
        /// </summary>
        public CertificatesEnterPasswordForm()
        {
            InitializeComponent();
            Icon = Ico.Certificate();
            btShowPassword.Image = qualelia.Icons.Gui.Standard.Images.Visible(16);
        }

        public CertificatesEnterPasswordForm(int minimumPasswordLength)
           :this()
        {
            minPassLength = minimumPasswordLength;
            // Sets the state before any typing. With a minimum of 8, OK stays disabled until 8
            // characters are entered.
            btOK.Enabled = tbPassword.Text.Length >= minPassLength;
            // Keeps OK in step with every edit, so deleting back below the minimum disables it
            // again.
            tbPassword.TextChanged += (s, e) => btOK.Enabled = tbPassword.Text.Length >= minPassLength;
        }

        /// <summary>
        /// Only ForExportWithNewPassword asks for at least one character; every other mode accepts
        /// an empty password.
        /// </summary>
        public CertificatesEnterPasswordForm(CertificatesEnterPasswordMode mode)
            : this(mode == CertificatesEnterPasswordMode.ForExportWithNewPassword ? 1 : 0)
        {
        }
        public string Password => tbPassword.Text;

        /// <summary>
        /// The password is shown in plain text only while the button is held down.
        /// </summary>
        private void btShowPassword_MouseDown(object sender, MouseEventArgs e)
        {
            tbPassword.UseSystemPasswordChar = false;
        }

        private void btShowPassword_MouseUp(object sender, MouseEventArgs e)
        {
            tbPassword.UseSystemPasswordChar = true;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // Assigning DialogResult on a form shown modally closes it and returns this value to
            // the caller.
            DialogResult = DialogResult.OK;
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// ApplyResources sets each control's text, position and size from resources. AcceptButton
        /// and CancelButton bind Enter and Escape to OK and Cancel, and Enter does nothing while OK
        /// is disabled.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(CertificatesEnterPasswordForm));
            label1 = new Label();
            tbPassword = new TextBox();
            btCancel = new Button();
            btShowPassword = new Button();
            btOK = new Button();
            SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // tbPassword
            // 
            resources.ApplyResources(tbPassword, "tbPassword");
            tbPassword.Name = "tbPassword";
            tbPassword.UseSystemPasswordChar = true;
            // 
            // btCancel
            // 
            resources.ApplyResources(btCancel, "btCancel");
            btCancel.DialogResult = DialogResult.Cancel;
            btCancel.Name = "btCancel";
            btCancel.UseVisualStyleBackColor = true;
            btCancel.Click += btCancel_Click;
            // 
            // btShowPassword
            // 
            resources.ApplyResources(btShowPassword, "btShowPassword");
            btShowPassword.Name = "btShowPassword";
            btShowPassword.UseVisualStyleBackColor = true;
            btShowPassword.MouseDown += btShowPassword_MouseDown;
            btShowPassword.MouseUp += btShowPassword_MouseUp;
            // 
            // btOK
            // 
            resources.ApplyResources(btOK, "btOK");
            btOK.Name = "btOK";
            btOK.UseVisualStyleBackColor = true;
            btOK.Click += btOK_Click;
            // 
            // CertificatesEnterPasswordForm
            // 
            AcceptButton = btOK;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btCancel;
            Controls.Add(btOK);
            Controls.Add(btShowPassword);
            Controls.Add(btCancel);
            Controls.Add(tbPassword);
            Controls.Add(label1);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CertificatesEnterPasswordForm";
            ShowInTaskbar = false;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
