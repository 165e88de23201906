using System.ComponentModel;

namespace qualelia.HD.Status
{
    internal partial class hdstatad
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(hdstatad));
            this.lblInfoEditable = new System.Windows.Forms.Label();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.lblInfoStatus = new System.Windows.Forms.Label();
            this.picInfoEditable = new System.Windows.Forms.PictureBox();
            this.picInfoStatus = new System.Windows.Forms.PictureBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnlUsers = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.picInfoEditable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInfoStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInfoEditable
            // 
            resources.ApplyResources(this.lblInfoEditable, "lblInfoEditable");
            this.lblInfoEditable.Name = "lblInfoEditable";
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.imageList, "imageList");
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // lblInfoStatus
            // 
            resources.ApplyResources(this.lblInfoStatus, "lblInfoStatus");
            this.lblInfoStatus.Name = "lblInfoStatus";
            // 
            // picInfoEditable
            // 
            resources.ApplyResources(this.picInfoEditable, "picInfoEditable");
            this.picInfoEditable.Name = "picInfoEditable";
            this.picInfoEditable.TabStop = false;
            // 
            // picInfoStatus
            // 
            resources.ApplyResources(this.picInfoStatus, "picInfoStatus");
            this.picInfoStatus.Name = "picInfoStatus";
            this.picInfoStatus.TabStop = false;
            // 
            // pnlUsers
            // 
            resources.ApplyResources(this.pnlUsers, "pnlUsers");
            this.pnlUsers.Name = "pnlUsers";
            // 
            // ControlHdUserManagement
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlUsers);
            this.Controls.Add(this.lblInfoEditable);
            this.Controls.Add(this.lblInfoStatus);
            this.Controls.Add(this.picInfoEditable);
            this.Controls.Add(this.picInfoStatus);
            this.Name = "ControlHdUserManagement";
            ((System.ComponentModel.ISupportInitialize)(this.picInfoEditable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInfoStatus)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblInfoEditable;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Label lblInfoStatus;
        private System.Windows.Forms.PictureBox picInfoEditable;
        private System.Windows.Forms.PictureBox picInfoStatus;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Panel pnlUsers;
    }
}
