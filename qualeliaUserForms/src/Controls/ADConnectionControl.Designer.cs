namespace qualelia.User.Forms.Controls
{
    partial class ADConnectionControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ADConnectionControl));
            this.tbUser = new System.Windows.Forms.TextBox();
            this.tbDomain = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btTestConn = new System.Windows.Forms.Button();
            this.ckGlobalCatalog = new System.Windows.Forms.CheckBox();
            this.tbPassDummy = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.rbOtherDomain = new System.Windows.Forms.RadioButton();
            this.rbConnectedDomain = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbUser
            // 
            resources.ApplyResources(this.tbUser, "tbUser");
            this.tbUser.Name = "tbUser";
            this.tbUser.TextChanged += new System.EventHandler(this.OnSettingChanged);
            // 
            // tbDomain
            // 
            resources.ApplyResources(this.tbDomain, "tbDomain");
            this.tbDomain.Name = "tbDomain";
            this.tbDomain.TextChanged += new System.EventHandler(this.OnSettingChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.btTestConn);
            this.groupBox1.Controls.Add(this.ckGlobalCatalog);
            this.groupBox1.Controls.Add(this.tbPassDummy);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbUser);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.rbOtherDomain);
            this.groupBox1.Controls.Add(this.rbConnectedDomain);
            this.groupBox1.Controls.Add(this.tbDomain);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btTestConn
            // 
            resources.ApplyResources(this.btTestConn, "btTestConn");
            this.btTestConn.Name = "btTestConn";
            this.btTestConn.UseVisualStyleBackColor = true;
            this.btTestConn.Click += new System.EventHandler(this.btTestConn_Click);
            // 
            // ckGlobalCatalog
            // 
            resources.ApplyResources(this.ckGlobalCatalog, "ckGlobalCatalog");
            this.ckGlobalCatalog.Name = "ckGlobalCatalog";
            this.ckGlobalCatalog.UseVisualStyleBackColor = true;
            this.ckGlobalCatalog.CheckedChanged += new System.EventHandler(this.OnSettingChanged);
            // 
            // tbPassDummy
            // 
            resources.ApplyResources(this.tbPassDummy, "tbPassDummy");
            this.tbPassDummy.Name = "tbPassDummy";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // rbOtherDomain
            // 
            resources.ApplyResources(this.rbOtherDomain, "rbOtherDomain");
            this.rbOtherDomain.Name = "rbOtherDomain";
            this.rbOtherDomain.TabStop = true;
            this.rbOtherDomain.UseVisualStyleBackColor = true;
            this.rbOtherDomain.CheckedChanged += new System.EventHandler(this.OnSettingChanged);
            // 
            // rbConnectedDomain
            // 
            resources.ApplyResources(this.rbConnectedDomain, "rbConnectedDomain");
            this.rbConnectedDomain.Name = "rbConnectedDomain";
            this.rbConnectedDomain.TabStop = true;
            this.rbConnectedDomain.UseVisualStyleBackColor = true;
            this.rbConnectedDomain.CheckedChanged += new System.EventHandler(this.OnSettingChanged);
            // 
            // ADConnectionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.groupBox1);
            this.Name = "ADConnectionControl";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TextBox tbUser;
        private System.Windows.Forms.TextBox tbDomain;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbOtherDomain;
        private System.Windows.Forms.RadioButton rbConnectedDomain;
        private System.Windows.Forms.Button btTestConn;
        private System.Windows.Forms.CheckBox ckGlobalCatalog;
        private System.Windows.Forms.TextBox tbPassDummy;
        private System.Windows.Forms.Label label3;
    }
}
