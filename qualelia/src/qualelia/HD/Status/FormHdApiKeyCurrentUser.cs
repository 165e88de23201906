/*
 * Shows one user's API key in a read-only text box and puts it on the clipboard in either of two
 * ways: the bare key, or indented JSON quick-connect data. That JSON combines the local host name,
 * the port and PEM certificate from the given HdApiInfo, the user name, the key and a protocol
 * version. The constructor must run InitializeComponent first, because tbKey and the title loaded
 * from resources exist only after it.
 */
using qualelia.HD.Common.Status;
using qualelia.HD.Status.Properties;
using qualelia.Icons.Gui.Standard;
using selnoNix.V1;
using System;
using System.Drawing;
using System.Net;
using System.Text;
using System.Text.Json.Serialization;
using System.Text.Json;
using System.Windows.Forms;
using Google.Protobuf.Reflection;

namespace qualelia.HD.Status
{
    public class FormHdApiKeyCurrentUser : Form
    {
        readonly HdApiInfo apiInfo;
        readonly string userName;

        public FormHdApiKeyCurrentUser(HdApiInfo info, string user, string key)
        {
            InitializeComponent();
            InitializeAppearance();
            apiInfo = info;
            userName = user;
            tbKey.Text = key;
            // Puts the user name in place of any "{0}" in the title loaded from resources.
            Text = Text.Replace("{0}", user);
        }

        private void InitializeAppearance()
        {
            btnCopy.Image = Images.Copy(16);
        }

        private void CopyKey(object sender, EventArgs e)
        {
            // Clipboard.SetText throws on an empty string, so an empty key copies nothing.
            if (string.IsNullOrEmpty(tbKey.Text))
            {
                return;
            }
            Clipboard.SetText(tbKey.Text);
        }

        private void CopyQuickConnectData(object sender, EventArgs e)
        {
            // Resolves the machine name through DNS to get its fully qualified host name.
            string host = Dns.GetHostEntry(Dns.GetHostName()).HostName;

            Clipboard.SetText(JsonSerializer.Serialize(new QuickConnectJson()
            {
                Host = host,
                Port = apiInfo.Port,
                Username = userName,
                ApiKey = tbKey.Text,
                TlsServerCertificate = apiInfo.CertificatePem,
                ServerApiVersion = HdApiService.Descriptor.File.GetOptions().GetExtension(SelnoNixExtensions.ProtoVersion)
            }, new JsonSerializerOptions() { WriteIndented = true }));
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnQuickConnectCopy;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.TextBox tbKey;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btClose;
        private System.Windows.Forms.ToolTip toolTip;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// btClose has DialogResult.OK and is both AcceptButton and CancelButton, so Enter and
        /// Escape both close the dialog with OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormHdApiKeyCurrentUser));
            this.btnQuickConnectCopy = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.tbKey = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btClose = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // btnQuickConnectCopy
            // 
            resources.ApplyResources(this.btnQuickConnectCopy, "btnQuickConnectCopy");
            this.btnQuickConnectCopy.BackColor = System.Drawing.SystemColors.Control;
            this.btnQuickConnectCopy.Image = Resources.hdstatfu;
            this.btnQuickConnectCopy.Name = "btnQuickConnectCopy";
            this.toolTip.SetToolTip(this.btnQuickConnectCopy, resources.GetString("btnQuickConnectCopy.ToolTip"));
            this.btnQuickConnectCopy.UseVisualStyleBackColor = false;
            this.btnQuickConnectCopy.Click += new System.EventHandler(this.CopyQuickConnectData);
            // 
            // btnCopy
            // 
            resources.ApplyResources(this.btnCopy, "btnCopy");
            this.btnCopy.BackColor = System.Drawing.SystemColors.Control;
            this.btnCopy.Name = "btnCopy";
            this.toolTip.SetToolTip(this.btnCopy, resources.GetString("btnCopy.ToolTip"));
            this.btnCopy.UseVisualStyleBackColor = false;
            this.btnCopy.Click += new System.EventHandler(this.CopyKey);
            // 
            // tbKey
            // 
            resources.ApplyResources(this.tbKey, "tbKey");
            this.tbKey.Name = "tbKey";
            this.tbKey.ReadOnly = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // btClose
            // 
            resources.ApplyResources(this.btClose, "btClose");
            this.btClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btClose.Name = "btClose";
            this.btClose.UseVisualStyleBackColor = true;
            // 
            // FormHdApiKeyCurrentUser
            // 
            this.AcceptButton = this.btClose;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btClose;
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.btnQuickConnectCopy);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.tbKey);
            this.Controls.Add(this.label3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormHdApiKeyCurrentUser";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
