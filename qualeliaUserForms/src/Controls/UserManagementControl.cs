/*
 * Shows a tree of user-account providers, each with a local-users branch and a directory branch
 * grouped by domain, and a detail pane for whichever node is selected. Initialize must run before
 * StartEditing, because the provider wrappers it builds are used by every tree rebuild and button
 * handler. StartEditing asks each provider for edit rights and builds the tree. Each selection
 * saves the old pane, loads a pane for the new node, then recomputes button states and read-only
 * mode from the logged-in user's rights. Add, delete, load and save go to the selected node's
 * provider and then patch or rebuild the tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using qualelia.Logging;
using qualelia.User;
using qualelia.User.Forms;
using qualelia.User.Forms.Controls.ObjectPicker;
using qualelia.User.Forms.Properties;

// ReSharper disable NonLocalizedString

namespace qualelia.User.Forms.Controls
{
    public partial class UserManagementControl : UserControl
    {
        /// <summary>
        /// Null until Initialize runs; FillTree, StartEditing, StopEditing and CurrentProviderRef
        /// iterate or search it without a null check.
        /// </summary>
        private List<UserProviderRef> userProviders;
        private UserImageList userImgList;
        /// <summary>
        /// Guards StartEditing and StopEditing so repeated calls don't start or stop providers
        /// twice.
        /// </summary>
        private bool bIsEditing;

		/// <summary>
		/// Control-type keys stored in each node's TreeItemData; a provider root gets its provider
		/// name plus this suffix, so a provider named "Main" yields "MainRoot".
		/// </summary>
		public const string ControlProviderRootSuffix = "Root";
		public const string ControlLocalUserRoot = "LocalUserRoot";
		public const string ControlADConnection = "ADConnection";
		public const string ControlADNotSupported = "ADNotSupported";
		public const string ControlUserRights = "UserRights";
		public const string ControlDomain = "Domain";

        public UserManagementControl()
        {
            InitializeComponent();

            // The designer's image list is replaced by this shared list, so every image index set
            // below and in the node builders refers to it.
            userImgList = new UserImageList();
            var imgList = userImgList.ImageList;

            this.tree.ImageList = imgList;
            // FullPath joins node texts with this separator, and SelectNodeWithFullPath splits on
            // its first character to restore a selection.
            this.tree.PathSeparator = "~";

            this.btAddUser.ImageList = imgList;
            this.btAddUser.ImageIndex = 1;

            this.btDeleteUser.ImageList = imgList;
            this.btDeleteUser.ImageIndex = 2;

			this.btLoad.ImageList = imgList;
			this.btLoad.ImageIndex = 13;

			this.btSave.ImageList = imgList;
			this.btSave.ImageIndex = 14;
        }

        /// <summary>
        /// Calling this again replaces every wrapper, dropping their AllowEditing flags and
        /// RootNode references.
        /// </summary>
        public void Initialize(IEnumerable<IUserProvider> providers)
        {
			userProviders = providers.Select(p => new UserProviderRef(p)).ToList();
        }

		/// <summary>
		/// Lets callers of AddNode pick image indexes from the same list the tree uses.
		/// </summary>
		public ImageList ImageList
        {
            get
            {
                return userImgList.ImageList;
            }
        }

		protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                // The shared image list is not in components, so it is released here explicitly.
                userImgList.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A provider is editable only if its own StartEditing returns true. The tree is rebuilt
        /// afterwards so read-only providers show their marker.
        /// </summary>
        public void StartEditing()
        {
            if (bIsEditing) return;
            bIsEditing = true;

            foreach (var refProv in userProviders)
                refProv.AllowEditing = refProv.Provider.StartEditing(this);

            FillTree();
        }

        /// <summary>
        /// The pane is saved first, while providers are still in edit mode. Only providers that
        /// granted editing are told to stop. The tree is not rebuilt here.
        /// </summary>
        public void StopEditing()
        {
            if (!bIsEditing) return;
            bIsEditing = false;

             // Save potential last change of UserPropertyPane
            CurrentPane?.SaveDataSource();

            foreach (var refProv in userProviders)
            {
                if (refProv.AllowEditing)
                    refProv.Provider.StopEditing();

                refProv.AllowEditing = false;
            }
        }

		#region Tree

        /// <summary>
        /// The detail panel normally holds a single control; its first child is the pane, or null
        /// if that child doesn't implement IUserPropertyPane.
        /// </summary>
        private IUserPropertyPane CurrentPane => splitContainer.Panel2.Controls.Count > 0 ? splitContainer.Panel2.Controls[0] as IUserPropertyPane : null;

		/// <summary>
		/// Null when nothing is selected or the node has no TreeItemData, such as the not-connected
		/// error node.
		/// </summary>
		public IUserProvider CurrentProvider => (tree.SelectedNode?.Tag as TreeItemData)?.Provider;

		/// <summary>
		/// Matches the wrapper by reference; with no current provider no wrapper matches, so the
		/// result is null.
		/// </summary>
		private UserProviderRef CurrentProviderRef
        {
            get
            {
                var prov = CurrentProvider;
                return userProviders.FirstOrDefault(p => p.Provider == prov);
            }
        }

		/// <summary>
		/// UserContext.None when no tagged node is selected.
		/// </summary>
		public UserContext CurrentContext => (tree.SelectedNode?.Tag as TreeItemData)?.Context ?? UserContext.None;

		/// <summary>
		/// Only local and directory user nodes carry an IUser as DataSource; roots, domain and
		/// group-root nodes give null.
		/// </summary>
		public IUser CurrentUser => (tree.SelectedNode?.Tag as TreeItemData)?.DataSource as IUser;

		/// <summary>
		/// Raised by FillTree before and after provider roots are added, so handlers can call
		/// AddNode to put their own top-level nodes first or last.
		/// </summary>
		public event EventHandler BeforeFillingTree;
        public event EventHandler AfterFillingTree;
		
        /// <summary>
        /// Adds at the top level of the tree, not under a provider root.
        /// </summary>
        public Node AddNode(string text, int imageIndex, IUserProvider provider, object dataSource, UserContext context, string ctrlType)
        {
            var node = new Node(text, imageIndex);
            node.Tag = new TreeItemData(provider, dataSource, context, ctrlType);
            
            tree.Nodes.Add(node);

            return node;
        }

		private void FillTree()
        {
            // Saved as a text path because the nodes themselves are discarded by the Clear below.
            string oldSelectionStr = tree.SelectedNode?.FullPath;

            tree.Nodes.Clear();

            foreach (var refProv in userProviders)
                refProv.RootNode = null;

            BeforeFillingTree?.Invoke(this, EventArgs.Empty);

            foreach (var refProv in userProviders)
            {
                refProv.RootNode = CreateNodesForProvider(refProv);
                tree.Nodes.Add(refProv.RootNode);
            }
            AfterFillingTree?.Invoke(this, EventArgs.Empty);

            tree.ExpandAll();
            // Restoring fails when a node's text changed, e.g. a root that gained or lost the
            // read-only suffix; then the default selection below applies.
            SelectNodeWithFullPath(oldSelectionStr);

            // default selection
            if (tree.SelectedNode == null)
            {
                // Falls back first to a top-level user node, then to the first node of any kind.
                // With only provider roots present, the first provider root is chosen.
                tree.SelectedNode = GetFirstUserNode(tree.Nodes);
                if (tree.SelectedNode == null && tree.Nodes.Count > 0)
                    tree.SelectedNode = tree.Nodes[0];
            }
        }

        /// <summary>
        /// Scans only the given collection, not children, so users nested under provider roots are
        /// never found here.
        /// </summary>
        private Node GetFirstUserNode(NodeCollection nodes)
        {
            foreach (Node node in nodes)
            {
                var data = node.Tag as TreeItemData;
                if (data != null && data.DataSource is IUser)
                    return node;
            }

            return null;
        }

		/// <summary>
		/// Builds root, then local-users node at index 0, then directory node at index 1.
		/// AddLocalUser and InsertADUserNode rely on these positions.
		/// </summary>
		private Node CreateNodesForProvider(UserProviderRef prov)
        {
            var provider = prov.Provider;

            var rootNode = new Node(provider.Name, provider.ImageIndex);
            rootNode.Tag = new TreeItemData(provider, provider, UserContext.Provider, provider.Name + ControlProviderRootSuffix);

            if (!provider.IsConnected())
            {
                // The error node has no Tag, so selecting it yields no provider and disables all
                // actions.
                rootNode.Nodes.Add(new Node(Resources.UM_Error_NotConnected, 10));
                return rootNode;
            }

            if (!prov.AllowEditing)
                rootNode.Text += " (" + Resources.UM_ReadOnly + ")";

		    var nodeLocals = new Node(Resources.Node_LocalUsers, 12);
            nodeLocals.Tag = new TreeItemData(provider, null, UserContext.LocalUser, ControlLocalUserRoot);
            rootNode.Nodes.Add(nodeLocals);

            var locUsers = provider.GetUsers();
            if (locUsers != null)
            {
                foreach (var user in locUsers)
                    nodeLocals.Nodes.Add(CreateLocalUserNode(user, provider));
            }

            var adConfig = provider.GetADConnectionConfig();
            var nodeAD = new Node(Resources.Node_ADUsers, 11);
            // The control key depends on whether the provider has a directory connection
            // configuration.
            nodeAD.Tag = new TreeItemData(provider, adConfig, UserContext.ADUser, adConfig != null ? ControlADConnection : ControlADNotSupported);
            rootNode.Nodes.Add(nodeAD);

            var adUsers = provider.GetADUsers();
            if (adUsers != null)
            {
                Node domainNode = null;
                string domain = null;
                foreach (var adUser in adUsers)
                {
                    // A domain node is looked up only when the domain differs (ignoring case) from
                    // the previous user's. For domains A, B, a the third user reuses A's existing
                    // node, since the lookup also ignores case.
                    if (string.Compare(adUser.Domain, domain, true) != 0)
                    {
                        domain = adUser.Domain;
                        domainNode = nodeAD.Nodes.Cast<Node>().FirstOrDefault(n => string.Compare(n.Text, adUser.Domain, true) == 0);
                        if (domainNode == null)
                        {
                            domainNode = CreateDomainNode(adUser.Domain, provider);
                            nodeAD.Nodes.Add(domainNode);
                        }
                    }
                    domainNode.Nodes.Add(CreateADUserNode(adUser, provider));
                }
            }

            return rootNode;
        }

		/// <summary>
		/// The image index depends only on the admin flag.
		/// </summary>
		private Node CreateLocalUserNode(IUser user, IUserProvider provider)
        {
            var imgIdx = user.IsAdmin ? 3 : 0;
            return new Node(user.Name, imgIdx) { Tag = new TreeItemData(provider, user, UserContext.LocalUser, ControlUserRights) };
        }

		private Node CreateDomainNode(string domain, IUserProvider provider)
        {
            return new Node(domain, 15) { Tag = new TreeItemData(provider, domain, UserContext.ADUser, ControlDomain) };
        }

		private Node CreateADUserNode(IADUser user, IUserProvider provider)
        {
            var imgIdx = user.IsGroup ? 7 : 4;
            // The display name is used only in DisplayName mode and only for IADUser2 users with a
            // non-empty one; otherwise the logon name is shown.
            string name = NameMode == ADUserNameMode.DisplayName && user is IADUser2 named && !string.IsNullOrEmpty(named.DisplayName) ? named.DisplayName : user.Name;
            return new Node(name, imgIdx) { Tag = new TreeItemData(provider, user, UserContext.ADUser, ControlUserRights) };
        }

		/// <summary>
		/// Null when the provider is unknown or the tree has not been built yet.
		/// </summary>
		private Node GetRootNodeForProvider(IUserProvider provider)
        {
            var refProv = userProviders.FirstOrDefault(p => p.Provider == provider);

            return refProv?.RootNode;
        }

		private bool SelectNodeWithFullPath(string fullPath)
        {
            if (fullPath == null) return false;

            // E.g. "Main~Local users~bob" splits into three parts matched level by level from the
            // top.
            var parts = fullPath.Split(new char[] { tree.PathSeparator[0] });
            var node = FindNodeWithText(parts, 0, tree.Nodes);
            // A node found but hidden is not selected, and the method reports failure.
            if (node != null && node.Visible)
            {
                tree.SelectedNode = node;
                return true;
            }
            return false;
        }

		/// <summary>
		/// Depth-first, case-sensitive text match. If a branch fails deeper down, later siblings
		/// with the same text are still tried.
		/// </summary>
		private Node FindNodeWithText(string[] parts, int partIndex, NodeCollection nodes)
        {
            var part = parts[partIndex];
            foreach (Node nodeFound in nodes)
            {
                if (nodeFound.Text != part)
                    continue;

                if (partIndex == parts.Length - 1)
                    return nodeFound;

                var node = FindNodeWithText(parts, partIndex + 1, nodeFound.Nodes);
                if (node != null)
                    return node;
            }
            return null;
        }

		#endregion Tree

		#region eventhandling

        private void tree_AfterSelect(TreeControl tc, NodeEventArgs e)
        {
            // save old control

            Control oldControl = null;
            if (splitContainer.Panel2.Controls.Count > 0) 
                oldControl = splitContainer.Panel2.Controls[0];

            var pane = oldControl as IUserPropertyPane;
            // Saves edits of the outgoing pane before it is replaced, so switching nodes doesn't
            // lose input.
            pane?.SaveDataSource();

		    // create new control

            var treeItem = e.Node?.Tag as TreeItemData;
            // Nodes without TreeItemData, and null e.Node, produce no control, so the detail panel
            // ends up empty.
            var newControl = treeItem?.CreateControl();

            var newPane = newControl as IUserPropertyPane;
            newPane?.LoadDataSource(treeItem.DataSource);

		    //show new control

            if (newControl != oldControl)
            {
                if (newControl != null)
                {
                    newControl.Dock = DockStyle.Fill;
                    // The new control is added before the old one is removed, so the panel is
                    // never empty in between.
                    splitContainer.Panel2.Controls.Add(newControl);
                }

                if (oldControl != null)
                    splitContainer.Panel2.Controls.Remove(oldControl);
            }

		    UpdateForCurrentUser();
		}

        /// <summary>
        /// Starts with everything disabled and the pane read-only, then relaxes these only where
        /// the provider, context and logged-in user allow it.
        /// </summary>
        private void UpdateForCurrentUser()
        {
            bool enableAddUser = false;
            bool enableLoad = false;
            bool enableLogin = false;
            bool enableChangePwd = false;
            bool enableDeleteUser = false;
		    bool fAD = false;
            bool fTree = false;
		    bool fPanel = true;

            var refProvider = CurrentProviderRef;
		    var context = CurrentContext;
		    fAD = context == UserContext.ADUser;

            var provName = refProvider?.Provider.Name;

            if (refProvider != null)
            {
                var provider = refProvider.Provider;

                var loggedInUser = provider.GetLoggedInUser();
                var currentUser = CurrentUser;

                bool adSupported = provider.IsADSupported();

		        if (fAD)
		        {
		            btLogin.Text = Resources.UM_LoginAsDomainUser;
                    // In a directory context, login is offered when nobody is logged in or the
                    // provider supports the directory.
                    enableLogin = loggedInUser == null || adSupported; 
		        }
		        else
		        {
		            // With no user selected, the login button names "admin" as the account.
		            var userName = currentUser != null ? currentUser.Name : "admin";
                    btLogin.Text = string.Format(Resources.UM_LoginAs, userName);
                    // A selected anonymous user can be logged in as only when nobody is logged in
                    // yet.
                    enableLogin = loggedInUser == null || (currentUser != null && !currentUser.IsAnonymous);
                }

                // Every change action needs both an editable provider and a logged-in user;
                // otherwise all stay disabled and the pane stays read-only.
                if (refProvider.AllowEditing && loggedInUser != null)
                {
                    if (loggedInUser.HasUserAdministrationRight)
                    {
                        // Admins and anonymous users can't be deleted. Passwords can be changed
                        // only for local, non-anonymous users.
                        enableChangePwd = !fAD && (currentUser != null && !currentUser.IsAnonymous);
                        enableDeleteUser = currentUser != null && !currentUser.IsAdmin && !currentUser.IsAnonymous;

                        if (context == UserContext.LocalUser)
                        {
                            enableAddUser = true;
                        }
                        else if (context == UserContext.ADUser)
                        {
                            enableAddUser = adSupported;
                        }

                        // Load and save both follow this flag, so a user administrator can use
                        // them on any tagged node.
                        enableLoad = context != UserContext.None;

				        // Only a logged-in user with administration rights makes the pane
				        // editable.
				        fPanel = false;
                    }
                    else
                        enableChangePwd = !fAD && (loggedInUser.Name == currentUser?.Name ? loggedInUser.HasChangePasswordRight : false);

		            // With several subscribers, Invoke returns the last handler's result; with
		            // none, layout saving stays disabled.
		            fTree = IsSaveLayoutAllowed?.Invoke(provider, currentUser) ?? false;
                }
            }

            btAddUser.ImageIndex = fAD ? 5 : 1;
			btDeleteUser.ImageIndex = fAD ? 6 : 2;

            this.btAddUser.Enabled = enableAddUser;
            this.btSave.Enabled = enableLoad;
            this.btLoad.Enabled = enableLoad;
            this.btLogin.Enabled = enableLogin;
            this.btChangePwd.Enabled = enableChangePwd;
            this.btDeleteUser.Enabled = enableDeleteUser;

            this.btSaveLayout.Enabled = fTree;

			CurrentPane?.SetReadOnly(fPanel);


            // No provider means empty tooltips; otherwise each tooltip names the provider and
            // doubles as the caption of that action's dialogs.
            if (string.IsNullOrEmpty(provName))
            {
                this.toolTip1.SetToolTip(this.btAddUser, "");
                this.toolTip1.SetToolTip(this.btDeleteUser, "");
                this.toolTip1.SetToolTip(this.btLoad, "");
                this.toolTip1.SetToolTip(this.btSave, "");
            }
            else
            {
                this.toolTip1.SetToolTip(this.btAddUser, string.Format(Resources.UM_Tooltip_AddUser, provName));
                this.toolTip1.SetToolTip(this.btDeleteUser, string.Format(Resources.UM_Tooltip_RemoveUser, provName));
                this.toolTip1.SetToolTip(this.btLoad, string.Format(Resources.UM_Tooltip_LoadUsers, provName));
                this.toolTip1.SetToolTip(this.btSave, string.Format(Resources.UM_Tooltip_SaveUsers, provName));
            }
        }

        private void btAddUser_Click(object sender, EventArgs e)
        {
            // The pane is saved first because adding a user changes the selection and reloads the
            // pane.
            CurrentPane?.SaveDataSource();

            var refProvider = CurrentProviderRef;
            if (refProvider == null) return;

            try
            {
                var context = CurrentContext;

                // The local-user flag is tested first, so a context carrying both flags adds a
                // local user.
                if (context.HasFlag(UserContext.LocalUser))
                {
                    AddLocalUser(refProvider.Provider, refProvider.RootNode);
                }
                else if (context.HasFlag(UserContext.ADUser))
                {
                    AddADUser(refProvider.Provider, refProvider.RootNode);
                }
            }
            catch (Exception ex)
            {
                // Failures from the provider, including a rejected name or password, are shown
                // using the button's tooltip as caption.
                MessageBox.Show(this, ex.Message, toolTip1.GetToolTip(btAddUser), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
		
        private void AddLocalUser(IUserProvider provider, Node providerNode)
        {
            string name;
            string password;
            using (var frm = new AddUserForm())
            {
                if (frm.ShowDialog(this) != DialogResult.OK)
                    return;

                name = frm.UserName;
                password = frm.Password;
            }

            var user = provider.AddUser(name, password); // exception -> no 'OK'
		    var userNode = CreateLocalUserNode(user, provider);

		    // Local users always sit at index 0 under the provider root.
		    var localsNode = providerNode.Nodes[0];
		    // BinarySearch returns the complement of the insertion point when the user is absent.
		    // For users [ann, cal] and new bob it returns ~1, so index is 1 and bob lands between
		    // them. The order comes from the default comparer of the users.
		    var index = ~localsNode.Nodes.Cast<Node>().Select(n => (n.Tag as TreeItemData)?.DataSource as IUser).ToList().BinarySearch(user);

            localsNode.Nodes.Insert(index, userNode);
            tree.SelectedNode = userNode;
        }

		private void AddADUser(IUserProvider provider, Node providerNode)
        {
		    var adConfig = provider.GetADConnectionConfig();
		    // Without a directory connection configuration there is nothing to pick from, so
		    // nothing is added.
		    if (adConfig == null)
		        return;

			using (var dlg = new DirectoryObjectPickerWindow())
            {
                if (adConfig.UseGlobalCatalog)
                {
                    dlg.AllowedScope = ADScope.Scope.TargetComputerJoinedDomain | ADScope.Scope.TargetComputerEnterpriseDomain | ADScope.Scope.GlobalCatalog;
                    dlg.DefaultScope = ADScope.Scope.GlobalCatalog;
                }
                else
                {
                    dlg.AllowedScope = ADScope.Scope.TargetComputerJoinedDomain | ADScope.Scope.TargetComputerEnterpriseDomain;
                    dlg.DefaultScope = ADScope.Scope.TargetComputerJoinedDomain; // setting DefaultScope to groupApplicationContext is senseless since AD elevation would be required
                }
                dlg.AllowedObjects = ADScope.ObjectType.Users | ADScope.ObjectType.Groups;

			    // Several users and groups can be added in one go; each is added to the provider
			    // and the tree separately.
			    dlg.AllowMultiObjectSelection = true;

                // For a configured domain that is not the connected one, the picker is pointed at
                // that domain's controller with the configured credentials.
                if (!adConfig.UseConnectedDomain)
                {
                    dlg.TargetComputerName = ADHelper.GetDomainController(adConfig);
                    dlg.TargetComputerIsDC = false;
                    dlg.UserName = adConfig.User;
                    dlg.Password = adConfig.Password;
                }

                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;

                Node userNode = null;
                foreach (var obj in dlg.SelectedObjects)
                {
                    // Converts the picker's binary SID into its string form for the provider.
                    var sid = new System.Security.Principal.SecurityIdentifier(obj.SID, 0);
                    // Any object whose class name contains "group", ignoring case, is added as a
                    // group.
                    var isGroup = obj.Class.ToLower().Contains("group");

                    // If this throws part way through, objects added earlier stay in the provider
                    // and the tree, and the error reaches btAddUser_Click.
                    var user = provider.AddADUser(obj.Domain, obj.LogonName, sid.ToString(),  isGroup);

                    userNode = CreateADUserNode(user, provider);
                    InsertADUserNode(user, userNode, provider, providerNode);
                }
                // The last added node is selected; if nothing was selected in the picker, the
                // selection is set to null.
                tree.SelectedNode = userNode;
            }
        }
		
        private void InsertADUserNode(IADUser newUser, Node userNode, IUserProvider provider, Node providerNode)
        {
            // The directory node is always at index 1 under the provider root.
            var nodeAD = providerNode.Nodes[1];
            var domainNode = nodeAD.Nodes.Cast<Node>().FirstOrDefault(n => string.Compare(n.Text, newUser.Domain, true) == 0);
            if (domainNode != null)
            {
                // Same complement trick as AddLocalUser: the user is placed in sorted position
                // among the domain's users.
                var index = ~domainNode.Nodes.Cast<Node>().Select(n => (n.Tag as TreeItemData)?.DataSource as IUser).ToList().BinarySearch(newUser);
                domainNode.Nodes.Insert(index, userNode);
            }
            else
            {
                domainNode = CreateDomainNode(newUser.Domain, provider);
                // A new domain node is placed by the default string order of the existing domain
                // texts and gets the user as its only child.
                var index = ~nodeAD.Nodes.Cast<Node>().Select(n => n.Text).ToList().BinarySearch(newUser.Domain);
                nodeAD.Nodes.Insert(index, domainNode);
                domainNode.Nodes.Add(userNode);
            }
        }
		
        private void btDeleteUser_Click(object sender, EventArgs e)
        {
            CurrentPane?.SaveDataSource();

            var curUser = this.CurrentUser;
            if (curUser == null)
                return;

            // Admins are refused with a message before any confirmation is asked.
            if (curUser.IsAdmin)
            {
                MessageBox.Show(this, string.Format(Resources.UM_CannotDeleteAdmin, curUser.Name), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The No button is the default, so pressing Enter doesn't delete.
            if (MessageBox.Show(this, string.Format(Resources.UM_WarningDeleteUser, curUser.Name), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2)
                != DialogResult.Yes)
                return;

	        try
	        {
	            // The provider removes the user first; the node is removed only if that succeeds.
	            CurrentProvider.RemoveUser(curUser);

		        var parent = tree.SelectedNode.Parent;
		        tree.SelectedNode.Remove();

		        // A directory user's parent is its domain node, which is dropped once empty; the
		        // local-users node is kept even when empty.
		        if (curUser is IADUser && parent.Nodes.Count == 0)
		            parent.Remove();
	        }
	        catch (Exception ex)
	        {
                MessageBox.Show(this, ex.Message, toolTip1.GetToolTip(btDeleteUser), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btLoad_Click(object sender, EventArgs e)
        {
            var provider = this.CurrentProvider;
            if (provider == null)
                return;

            // Providers without a file extension don't support files, so the button does nothing
            // for them.
            if (provider.FileExtension == null)
                return;


            string filename = null;
            using (var dlg = new OpenFileDialog())
            {
                dlg.Title = toolTip1.GetToolTip(btLoad);
                dlg.DefaultExt = provider.FileExtension;
                dlg.Filter = string.Format(Resources.UM_UserFile_Filter, provider.Name, provider.FileExtension);
                dlg.Multiselect = false;
                dlg.CheckFileExists = true;

                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;

                filename = dlg.FileName;
            }

            // Loading replaces the provider's users, so the user confirms with No as the default.
            if (MessageBox.Show(this, string.Format(Resources.UM_WarningLoadUsers, filename), toolTip1.GetToolTip(btLoad),
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2)
                != DialogResult.Yes)
                return;

            try
            {
                using (new WaitCursor())
                {
                    provider.LoadUsersFromFile(this, filename);
                }
                // The whole tree is rebuilt because any user may have changed; FillTree then tries
                // to keep the previous selection.
                FillTree();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, toolTip1.GetToolTip(btLoad), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btSave_Click(object sender, EventArgs e)
        {
            // The pane is saved first so the file includes edits not yet committed.
            CurrentPane?.SaveDataSource();

            var provider = this.CurrentProvider;
            if (provider == null)
                return;

            if (provider.FileExtension == null)
                return;


            string filename = null;
            using (var dlg = new SaveFileDialog())
            {
                dlg.Title = toolTip1.GetToolTip(btSave);
                dlg.DefaultExt = provider.FileExtension;
                dlg.Filter = string.Format(Resources.UM_UserFile_Filter, provider.Name, provider.FileExtension);
                dlg.OverwritePrompt = true;
                // The suggested name is the connected server plus the extension, e.g. server
                // "alpha" with extension "usr" gives "alpha.usr".
                dlg.FileName = provider.ConnectedServer + "." + provider.FileExtension;

                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;

                filename = dlg.FileName;
            }

            try
            {
                using (new WaitCursor())
                {
                    provider.SaveUsersToFile(this, filename);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, toolTip1.GetToolTip(btSave), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btLogin_Click(object sender, EventArgs e)
        {
            CurrentPane?.SaveDataSource();

            var provider = this.CurrentProvider;
            if (provider == null)
                return;

            // Stays empty for nodes that are neither users nor domains, such as provider roots,
            // leaving the account choice to the provider.
            string userName = "";

            // Local Context
            var user = this.CurrentUser;
		    if (user != null)
		    {
		        // Only a selected user is checked by the provider before login; domain and other
		        // nodes skip this check.
		        if (!provider.IsLoginAllowed(this, user))
		            return;

                var adUser = user as IADUser;
                // Local users give "bob", directory users "DOM\bob" and directory groups "DOM\"
                // with the member name left open.
                userName = adUser != null ? (adUser.Domain + "\\" + (adUser.IsGroup ? "" : adUser.Name)) : user.Name;
            }
            else
            {
                // Domain Context
                var domainName = (tree.SelectedNode?.Tag as TreeItemData)?.DataSource as string;
                if (domainName != null)
                    userName = domainName + "\\";
            }

            using (new WaitCursor())
            {
                // Buttons are refreshed only after a successful login, since the logged-in user
                // drives every enable state.
                if (provider.LoginUser(this, userName))
                    UpdateForCurrentUser();
            }
        }

        private void btChangePwd_Click(object sender, EventArgs e)
        {
            CurrentPane?.SaveDataSource();

            var curUser = this.CurrentUser;
            var provider = this.CurrentProvider;
            if (curUser == null || provider == null)
                return;

            // The dialog's result is ignored and the tree is not refreshed afterwards.
            using (var frm = new ChangePasswordForm(curUser, provider))
            {
                frm.ShowDialog(this);
            }
        }

        #endregion eventhandling

        /// <summary>
        /// Per-provider state: AllowEditing holds the result of StartEditing, and RootNode is the
        /// provider's subtree from the last FillTree, used by the add operations.
        /// </summary>
        private class UserProviderRef
        {
			public UserProviderRef(IUserProvider provider)
			{
				Provider = provider;
			}

			public IUserProvider Provider { get; }
			public bool AllowEditing;
			public Node RootNode;
		}

        /// <summary>
        /// The layout and close buttons have no handlers here; the host wires them, and the
        /// designer gives the close button DialogResult.Cancel.
        /// </summary>
        public Button SaveLayoutButton => btSaveLayout;
        public Button CloseButton => btClose;

        /// <summary>
        /// Asked only when the provider is editable and someone is logged in; decides whether the
        /// layout-save button is enabled.
        /// </summary>
        public event Func<IUserProvider, IUser, bool> IsSaveLayoutAllowed;
        /// <summary>
        /// How directory users are named in the tree; takes effect when the tree is filled.
        /// </summary>
        public ADUserNameMode NameMode { get; set; }
        /// <summary>
        /// Reads and writes the split position between tree and detail panel directly.
        /// </summary>
        public int SplitterDistance { get { return splitContainer.SplitterDistance; } set { splitContainer.SplitterDistance = value; } }
    }
}
