using System.Windows.Forms;

namespace qualelia.HD.Status
{
    partial class FormStoreDetails
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox gbGeneral;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label9;
        private DevExpress.XtraEditors.LabelControl lblName;
        private DevExpress.XtraEditors.LabelControl lblSize;
        private DevExpress.XtraEditors.LabelControl lblTime;
        private DevExpress.XtraEditors.LabelControl lblPath;
        private ToolTip toolTip;
        private CtrlDetails ctrlDetails;
        private System.Windows.Forms.Timer timer;
        private DevExpress.XtraEditors.LabelControl lblSignals;
        private System.Windows.Forms.Label label2;

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormStoreDetails));
            this.gbGeneral = new System.Windows.Forms.GroupBox();
            this.lblSignals = new DevExpress.XtraEditors.LabelControl();
            this.label2 = new System.Windows.Forms.Label();
            this.lblPath = new DevExpress.XtraEditors.LabelControl();
            this.lblTime = new DevExpress.XtraEditors.LabelControl();
            this.lblSize = new DevExpress.XtraEditors.LabelControl();
            this.lblName = new DevExpress.XtraEditors.LabelControl();
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.ctrlDetails = new qualelia.HD.Status.CtrlDetails();
            this.gbGeneral.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbGeneral
            // 
            this.gbGeneral.Controls.Add(this.lblSignals);
            this.gbGeneral.Controls.Add(this.label2);
            this.gbGeneral.Controls.Add(this.lblPath);
            this.gbGeneral.Controls.Add(this.lblTime);
            this.gbGeneral.Controls.Add(this.lblSize);
            this.gbGeneral.Controls.Add(this.lblName);
            this.gbGeneral.Controls.Add(this.label6);
            this.gbGeneral.Controls.Add(this.label9);
            this.gbGeneral.Controls.Add(this.label3);
            this.gbGeneral.Controls.Add(this.label1);
            resources.ApplyResources(this.gbGeneral, "gbGeneral");
            this.gbGeneral.Name = "gbGeneral";
            this.gbGeneral.TabStop = false;
            // 
            // lblSignals
            // 
            resources.ApplyResources(this.lblSignals, "lblSignals");
            this.lblSignals.AutoEllipsis = true;
            this.lblSignals.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.lblSignals.Name = "lblSignals";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // lblPath
            // 
            resources.ApplyResources(this.lblPath, "lblPath");
            this.lblPath.AutoEllipsis = true;
            this.lblPath.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.lblPath.Name = "lblPath";
            // 
            // lblTime
            // 
            resources.ApplyResources(this.lblTime, "lblTime");
            this.lblTime.AutoEllipsis = true;
            this.lblTime.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.lblTime.Name = "lblTime";
            // 
            // lblSize
            // 
            this.lblSize.AutoEllipsis = true;
            resources.ApplyResources(this.lblSize, "lblSize");
            this.lblSize.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.lblSize.Name = "lblSize";
            // 
            // lblName
            // 
            this.lblName.AutoEllipsis = true;
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.lblName.Name = "lblName";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Interval = 2000;
            this.timer.Tick += new System.EventHandler(this.Timer_Tick);
            // 
            // ctrlDetails
            // 
            this.ctrlDetails.AllowDelete = false;
            this.ctrlDetails.AllowReset = false;
            resources.ApplyResources(this.ctrlDetails, "ctrlDetails");
            this.ctrlDetails.Name = "ctrlDetails";
            this.ctrlDetails.Marco = null;
            this.ctrlDetails.DiagnosticMode = false;
            this.ctrlDetails.Store = null;
            // 
            // FormStoreDetails
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ctrlDetails);
            this.Controls.Add(this.gbGeneral);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormStoreDetails";
            this.ShowInTaskbar = false;
            this.gbGeneral.ResumeLayout(false);
            this.gbGeneral.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
