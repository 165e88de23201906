using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace qualelia.HD.Status
{
	partial class hdstatcn : UserControl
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
			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(hdstatcn));
			this.storeConfigTree = new hdcfcd();
			this.SuspendLayout();
			// 
			// storeConfigTree
			// 
			resources.ApplyResources(this.storeConfigTree, "storeConfigTree");
			this.storeConfigTree.Name = "storeConfigTree";
			this.storeConfigTree.hdcfb2 += new System.EventHandler(this.storeConfigTree_NodeConfigurationModified);
			// 
			// hdstatcn
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.storeConfigTree);
			this.Name = "ControlStoreMigrationConfiguration";
			this.ResumeLayout(false);
		}

		private hdcfcd storeConfigTree;
	}
}
