namespace qualelia.CertificateStore.Forms
{
	partial class CertificatesGenerateForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CertificatesGenerateForm));
			this.tbCertName = new System.Windows.Forms.TextBox();
			this.tbAppUri = new System.Windows.Forms.TextBox();
			this.numLifeTime = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.cbCertAlgorithm = new System.Windows.Forms.ComboBox();
			this.btOk = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.label6 = new System.Windows.Forms.Label();
			this.pnlGeneral = new System.Windows.Forms.Panel();
			this.gbGeneral = new System.Windows.Forms.GroupBox();
			this.pnlAdvanced = new System.Windows.Forms.Panel();
			this.gbAdvanced = new System.Windows.Forms.GroupBox();
			this.btRemoveSAN = new System.Windows.Forms.Button();
			this.btAddSAN = new System.Windows.Forms.Button();
			this.label14 = new System.Windows.Forms.Label();
			this.tbSANValue = new System.Windows.Forms.TextBox();
			this.cbSANType = new System.Windows.Forms.ComboBox();
			this.label13 = new System.Windows.Forms.Label();
			this.lbSANs = new System.Windows.Forms.ListBox();
			this.label12 = new System.Windows.Forms.Label();
			this.tbDNCountry = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.tbDNState = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.tbDNLoc = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.tbDNOrgUnit = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.tbDNOrg = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.pnlAdvancedNotSupported = new System.Windows.Forms.Panel();
			this.lbAdvNotSupported = new System.Windows.Forms.Label();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.tbPassword = new qualelia.CertificateStore.Forms.Utility.PasswordEditWithConfirmation();
			((System.ComponentModel.ISupportInitialize)(this.numLifeTime)).BeginInit();
			this.pnlGeneral.SuspendLayout();
			this.gbGeneral.SuspendLayout();
			this.pnlAdvanced.SuspendLayout();
			this.gbAdvanced.SuspendLayout();
			this.pnlAdvancedNotSupported.SuspendLayout();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbCertName
			// 
			resources.ApplyResources(this.tbCertName, "tbCertName");
			this.tbCertName.Name = "tbCertName";
			// 
			// tbAppUri
			// 
			resources.ApplyResources(this.tbAppUri, "tbAppUri");
			this.tbAppUri.Name = "tbAppUri";
			this.tbAppUri.Leave += new System.EventHandler(this.TbAppUri_Leave);
			// 
			// numLifeTime
			// 
			resources.ApplyResources(this.numLifeTime, "numLifeTime");
			this.numLifeTime.Maximum = new decimal(new int[] { 240, 0, 0, 0 });
			this.numLifeTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numLifeTime.Name = "numLifeTime";
			this.numLifeTime.Value = new decimal(new int[] { 1, 0, 0, 0 });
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
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// cbCertAlgorithm
			// 
			this.cbCertAlgorithm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCertAlgorithm.FormattingEnabled = true;
			resources.ApplyResources(this.cbCertAlgorithm, "cbCertAlgorithm");
			this.cbCertAlgorithm.Name = "cbCertAlgorithm";
			// 
			// btOk
			// 
			resources.ApplyResources(this.btOk, "btOk");
			this.btOk.Name = "btOk";
			this.btOk.UseVisualStyleBackColor = true;
			this.btOk.Click += new System.EventHandler(this.OnOK);
			// 
			// btCancel
			// 
			resources.ApplyResources(this.btCancel, "btCancel");
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Name = "btCancel";
			this.btCancel.UseVisualStyleBackColor = true;
			this.btCancel.Click += new System.EventHandler(this.OnCancel);
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// pnlGeneral
			// 
			this.pnlGeneral.Controls.Add(this.gbGeneral);
			resources.ApplyResources(this.pnlGeneral, "pnlGeneral");
			this.pnlGeneral.Name = "pnlGeneral";
			// 
			// gbGeneral
			// 
			this.gbGeneral.Controls.Add(this.tbCertName);
			this.gbGeneral.Controls.Add(this.cbCertAlgorithm);
			this.gbGeneral.Controls.Add(this.tbAppUri);
			this.gbGeneral.Controls.Add(this.label5);
			this.gbGeneral.Controls.Add(this.numLifeTime);
			this.gbGeneral.Controls.Add(this.label4);
			this.gbGeneral.Controls.Add(this.label1);
			this.gbGeneral.Controls.Add(this.label3);
			this.gbGeneral.Controls.Add(this.tbPassword);
			this.gbGeneral.Controls.Add(this.label6);
			this.gbGeneral.Controls.Add(this.label2);
			resources.ApplyResources(this.gbGeneral, "gbGeneral");
			this.gbGeneral.Name = "gbGeneral";
			this.gbGeneral.TabStop = false;
			// 
			// pnlAdvanced
			// 
			this.pnlAdvanced.Controls.Add(this.gbAdvanced);
			resources.ApplyResources(this.pnlAdvanced, "pnlAdvanced");
			this.pnlAdvanced.Name = "pnlAdvanced";
			// 
			// gbAdvanced
			// 
			this.gbAdvanced.Controls.Add(this.btRemoveSAN);
			this.gbAdvanced.Controls.Add(this.btAddSAN);
			this.gbAdvanced.Controls.Add(this.label14);
			this.gbAdvanced.Controls.Add(this.tbSANValue);
			this.gbAdvanced.Controls.Add(this.cbSANType);
			this.gbAdvanced.Controls.Add(this.label13);
			this.gbAdvanced.Controls.Add(this.lbSANs);
			this.gbAdvanced.Controls.Add(this.label12);
			this.gbAdvanced.Controls.Add(this.tbDNCountry);
			this.gbAdvanced.Controls.Add(this.label11);
			this.gbAdvanced.Controls.Add(this.tbDNState);
			this.gbAdvanced.Controls.Add(this.label10);
			this.gbAdvanced.Controls.Add(this.tbDNLoc);
			this.gbAdvanced.Controls.Add(this.label9);
			this.gbAdvanced.Controls.Add(this.tbDNOrgUnit);
			this.gbAdvanced.Controls.Add(this.label8);
			this.gbAdvanced.Controls.Add(this.tbDNOrg);
			this.gbAdvanced.Controls.Add(this.label7);
			resources.ApplyResources(this.gbAdvanced, "gbAdvanced");
			this.gbAdvanced.Name = "gbAdvanced";
			this.gbAdvanced.TabStop = false;
			// 
			// btRemoveSAN
			// 
			resources.ApplyResources(this.btRemoveSAN, "btRemoveSAN");
			this.btRemoveSAN.Name = "btRemoveSAN";
			this.btRemoveSAN.UseVisualStyleBackColor = true;
			this.btRemoveSAN.Click += new System.EventHandler(this.btRemoveSAN_Click);
			// 
			// btAddSAN
			// 
			resources.ApplyResources(this.btAddSAN, "btAddSAN");
			this.btAddSAN.Name = "btAddSAN";
			this.btAddSAN.UseVisualStyleBackColor = true;
			this.btAddSAN.Click += new System.EventHandler(this.btAddSAN_Click);
			// 
			// label14
			// 
			resources.ApplyResources(this.label14, "label14");
			this.label14.Name = "label14";
			// 
			// tbSANValue
			// 
			resources.ApplyResources(this.tbSANValue, "tbSANValue");
			this.tbSANValue.Name = "tbSANValue";
			this.tbSANValue.TextChanged += new System.EventHandler(this.tbSANValue_TextChanged);
			// 
			// cbSANType
			// 
			resources.ApplyResources(this.cbSANType, "cbSANType");
			this.cbSANType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSANType.FormattingEnabled = true;
			this.cbSANType.Name = "cbSANType";
			this.cbSANType.SelectedIndexChanged += new System.EventHandler(this.cbSANType_SelectedIndexChanged);
			// 
			// label13
			// 
			resources.ApplyResources(this.label13, "label13");
			this.label13.Name = "label13";
			// 
			// lbSANs
			// 
			resources.ApplyResources(this.lbSANs, "lbSANs");
			this.lbSANs.FormattingEnabled = true;
			this.lbSANs.Name = "lbSANs";
			this.lbSANs.SelectedIndexChanged += new System.EventHandler(this.lbSANs_SelectedIndexChanged);
			// 
			// label12
			// 
			resources.ApplyResources(this.label12, "label12");
			this.label12.Name = "label12";
			// 
			// tbDNCountry
			// 
			resources.ApplyResources(this.tbDNCountry, "tbDNCountry");
			this.tbDNCountry.Name = "tbDNCountry";
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			// 
			// tbDNState
			// 
			resources.ApplyResources(this.tbDNState, "tbDNState");
			this.tbDNState.Name = "tbDNState";
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// tbDNLoc
			// 
			resources.ApplyResources(this.tbDNLoc, "tbDNLoc");
			this.tbDNLoc.Name = "tbDNLoc";
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// tbDNOrgUnit
			// 
			resources.ApplyResources(this.tbDNOrgUnit, "tbDNOrgUnit");
			this.tbDNOrgUnit.Name = "tbDNOrgUnit";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// tbDNOrg
			// 
			resources.ApplyResources(this.tbDNOrg, "tbDNOrg");
			this.tbDNOrg.Name = "tbDNOrg";
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// pnlAdvancedNotSupported
			// 
			this.pnlAdvancedNotSupported.Controls.Add(this.lbAdvNotSupported);
			resources.ApplyResources(this.pnlAdvancedNotSupported, "pnlAdvancedNotSupported");
			this.pnlAdvancedNotSupported.Name = "pnlAdvancedNotSupported";
			// 
			// lbAdvNotSupported
			// 
			resources.ApplyResources(this.lbAdvNotSupported, "lbAdvNotSupported");
			this.lbAdvNotSupported.Name = "lbAdvNotSupported";
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btOk);
			this.pnlButtons.Controls.Add(this.btCancel);
			resources.ApplyResources(this.pnlButtons, "pnlButtons");
			this.pnlButtons.Name = "pnlButtons";
			// 
			// tbPassword
			// 
			resources.ApplyResources(this.tbPassword, "tbPassword");
			this.tbPassword.Name = "tbPassword";
			this.tbPassword.Password = "";
			this.tbPassword.ReadOnly = false;
			this.tbPassword.Tooltip = null;
			this.tbPassword.ValidatePasswordEvent += new qualelia.CertificateStore.Forms.Utility.ValidatePasswordDelegate(this.TbPassword_ValidatePasswordEvent);
			// 
			// CertificatesGenerateForm
			// 
			this.AcceptButton = this.btOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btCancel;
			this.Controls.Add(this.pnlAdvanced);
			this.Controls.Add(this.pnlButtons);
			this.Controls.Add(this.pnlAdvancedNotSupported);
			this.Controls.Add(this.pnlGeneral);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CertificatesGenerateForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			((System.ComponentModel.ISupportInitialize)(this.numLifeTime)).EndInit();
			this.pnlGeneral.ResumeLayout(false);
			this.gbGeneral.ResumeLayout(false);
			this.gbGeneral.PerformLayout();
			this.pnlAdvanced.ResumeLayout(false);
			this.gbAdvanced.ResumeLayout(false);
			this.gbAdvanced.PerformLayout();
			this.pnlAdvancedNotSupported.ResumeLayout(false);
			this.pnlAdvancedNotSupported.PerformLayout();
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.TextBox tbCertName;
		private System.Windows.Forms.TextBox tbAppUri;
		private System.Windows.Forms.NumericUpDown numLifeTime;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox cbCertAlgorithm;
		private System.Windows.Forms.Button btOk;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Panel pnlGeneral;
		private System.Windows.Forms.Panel pnlAdvanced;
		private System.Windows.Forms.Panel pnlAdvancedNotSupported;
		private System.Windows.Forms.Panel pnlButtons;
		private qualelia.CertificateStore.Forms.Utility.PasswordEditWithConfirmation tbPassword;
		private System.Windows.Forms.Label lbAdvNotSupported;
		private System.Windows.Forms.GroupBox gbGeneral;
		private System.Windows.Forms.GroupBox gbAdvanced;
		private System.Windows.Forms.TextBox tbDNCountry;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox tbDNState;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox tbDNLoc;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox tbDNOrgUnit;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox tbDNOrg;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ListBox lbSANs;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TextBox tbSANValue;
		private System.Windows.Forms.ComboBox cbSANType;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Button btAddSAN;
		private System.Windows.Forms.Button btRemoveSAN;
	}
}
