using System.Resources;

namespace qualelia.HD.Status
{
    partial class FormSupportData
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSupportData));
            this.udDiagnostic = new System.Windows.Forms.NumericUpDown();
            this.comboDiagnostic = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.cbDiagnosticData = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbWindowsLogs = new System.Windows.Forms.CheckBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.udDiagnostic)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // udDiagnostic
            // 
            resources.ApplyResources(this.udDiagnostic, "udDiagnostic");
            this.udDiagnostic.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udDiagnostic.Name = "udDiagnostic";
            this.udDiagnostic.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // comboDiagnostic
            // 
            this.comboDiagnostic.FormattingEnabled = true;
            this.comboDiagnostic.Items.AddRange(new object[] {
            resources.GetString("comboDiagnostic.Items"),
            resources.GetString("comboDiagnostic.Items1"),
            resources.GetString("comboDiagnostic.Items2")});
            resources.ApplyResources(this.comboDiagnostic, "comboDiagnostic");
            this.comboDiagnostic.Name = "comboDiagnostic";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // cbDiagnosticData
            // 
            resources.ApplyResources(this.cbDiagnosticData, "cbDiagnosticData");
            this.cbDiagnosticData.Checked = true;
            this.cbDiagnosticData.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDiagnosticData.Name = "cbDiagnosticData";
            this.cbDiagnosticData.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.comboDiagnostic);
            this.panel1.Controls.Add(this.udDiagnostic);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // cbWindowsLogs
            // 
            resources.ApplyResources(this.cbWindowsLogs, "cbWindowsLogs");
            this.cbWindowsLogs.Checked = true;
            this.cbWindowsLogs.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbWindowsLogs.Name = "cbWindowsLogs";
            this.cbWindowsLogs.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // FormSupportData
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.cbWindowsLogs);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.cbDiagnosticData);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormSupportData";
            ((System.ComponentModel.ISupportInitialize)(this.udDiagnostic)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.NumericUpDown udDiagnostic;
        private System.Windows.Forms.ComboBox comboDiagnostic;
        private System.Windows.Forms.CheckBox cbDiagnosticData;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox cbWindowsLogs;
        private System.Windows.Forms.Button buttonCancel;
    }
}
