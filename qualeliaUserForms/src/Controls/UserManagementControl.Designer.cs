namespace qualelia.User.Forms.Controls
{
    partial class UserManagementControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Button btDeleteUser;
        private System.Windows.Forms.Button btLogin;
        private System.Windows.Forms.Button btChangePwd;
        private System.Windows.Forms.Button btAddUser;
        private Crownwood.DotNetMagic.Controls.TreeControl tree;
        private System.Windows.Forms.Button btSave;
        private System.Windows.Forms.Button btLoad;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.Button btSaveLayout;
        private System.Windows.Forms.Button btClose;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserManagementControl));
            this.imageList = new System.Windows.Forms.ImageList();
            this.btDeleteUser = new System.Windows.Forms.Button();
            this.btLogin = new System.Windows.Forms.Button();
            this.btChangePwd = new System.Windows.Forms.Button();
            this.btAddUser = new System.Windows.Forms.Button();
            this.tree = new Crownwood.DotNetMagic.Controls.TreeControl();
            this.btSave = new System.Windows.Forms.Button();
            this.btLoad = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.btSaveLayout = new System.Windows.Forms.Button();
            this.btClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.imageList, "imageList");
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btDeleteUser
            // 
            resources.ApplyResources(this.btDeleteUser, "btDeleteUser");
            this.btDeleteUser.ImageList = this.imageList;
            this.btDeleteUser.Name = "btDeleteUser";
            this.toolTip1.SetToolTip(this.btDeleteUser, resources.GetString("btDeleteUser.ToolTip"));
            this.btDeleteUser.Click += new System.EventHandler(this.btDeleteUser_Click);
            // 
            // btLogin
            // 
            resources.ApplyResources(this.btLogin, "btLogin");
            this.btLogin.Name = "btLogin";
            this.btLogin.Click += new System.EventHandler(this.btLogin_Click);
            // 
            // btChangePwd
            // 
            resources.ApplyResources(this.btChangePwd, "btChangePwd");
            this.btChangePwd.Name = "btChangePwd";
            this.btChangePwd.Click += new System.EventHandler(this.btChangePwd_Click);
            // 
            // btAddUser
            // 
            resources.ApplyResources(this.btAddUser, "btAddUser");
            this.btAddUser.ImageList = this.imageList;
            this.btAddUser.Name = "btAddUser";
            this.toolTip1.SetToolTip(this.btAddUser, resources.GetString("btAddUser.ToolTip"));
            this.btAddUser.Click += new System.EventHandler(this.btAddUser_Click);
            // 
            // tree
            // 
            this.tree.AutoEdit = false;
            resources.ApplyResources(this.tree, "tree");
            this.tree.DoubleClickExpand = Crownwood.DotNetMagic.Controls.ClickExpandAction.None;
            this.tree.FocusNode = null;
            this.tree.HideLineNodes = null;
            this.tree.HotBackColor = System.Drawing.Color.Empty;
            this.tree.HotForeColor = System.Drawing.Color.Empty;
            this.tree.HotTrack = false;
            this.tree.ImageList = this.imageList;
            this.tree.LabelEdit = false;
            this.tree.Name = "tree";
            this.tree.SelectedNode = null;
            this.tree.SelectedNoFocusBackColor = System.Drawing.SystemColors.Highlight;
            this.tree.SelectMode = Crownwood.DotNetMagic.Controls.SelectMode.Single;
            this.tree.SelectOnGotFocus = true;
            this.tree.AfterSelect += new Crownwood.DotNetMagic.Controls.NodeEventHandler(this.tree_AfterSelect);
            // 
            // btSave
            // 
            resources.ApplyResources(this.btSave, "btSave");
            this.btSave.ImageList = this.imageList;
            this.btSave.Name = "btSave";
            this.toolTip1.SetToolTip(this.btSave, resources.GetString("btSave.ToolTip"));
            this.btSave.Click += new System.EventHandler(this.btSave_Click);
            // 
            // btLoad
            // 
            resources.ApplyResources(this.btLoad, "btLoad");
            this.btLoad.ImageList = this.imageList;
            this.btLoad.Name = "btLoad";
            this.toolTip1.SetToolTip(this.btLoad, resources.GetString("btLoad.ToolTip"));
            this.btLoad.Click += new System.EventHandler(this.btLoad_Click);
            // 
            // splitContainer
            // 
            resources.ApplyResources(this.splitContainer, "splitContainer");
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.tree);
            // 
            // btSaveLayout
            // 
            resources.ApplyResources(this.btSaveLayout, "btSaveLayout");
            this.btSaveLayout.Name = "btSaveLayout";
            this.btSaveLayout.UseVisualStyleBackColor = true;
            // 
            // btClose
            // 
            resources.ApplyResources(this.btClose, "btClose");
            this.btClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btClose.Name = "btClose";
            // 
            // UserManagementControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btSaveLayout);
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.btDeleteUser);
            this.Controls.Add(this.btLogin);
            this.Controls.Add(this.btChangePwd);
            this.Controls.Add(this.btAddUser);
            this.Controls.Add(this.btSave);
            this.Controls.Add(this.btLoad);
            this.Controls.Add(this.splitContainer);
            this.Name = "UserManagementControl";
            this.splitContainer.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
