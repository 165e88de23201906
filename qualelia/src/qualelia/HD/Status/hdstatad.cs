/*
 * Hosts a UserManagementControl inside pnlUsers and connects it to the nested provider br, which
 * sends login, logout and password changes back to this control so it can rebuild the tree and the
 * labels. hdstata picks a reader through hdstatcf.hdstatag.hdstatz when hdstatn.hdstatd() returns
 * true, hands it to the provider and starts editing; hdstatb undoes this. The isSetUp flag keeps
 * setup from running twice unless forced. OnConnectionChanged drops the reader once it reports a
 * disconnect. UpdateStatus sets the status icon and text and, through UpdateEditableInfo, shows or
 * hides the editable line by moving the panel. The tree's NameMode is read from the registry in
 * the constructor and written back in Dispose.
 */
using qualelia.HD.Status.Properties;
using qualelia.User.Forms;
using System;
using System.Drawing;
using System.Windows.Forms;

using qualelia.HD.Client;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.Icons.Gui.Standard;
using qualelia.User;
using qualelia.User.Forms.Controls;
using qualelia.Utilities;
using qualelia.HD.Client.PlugIn.Status;

namespace qualelia.HD.Status
{
    /// <summary>
    /// Control for qualeliaHD user management.
    /// </summary>
    internal partial class hdstatad : UserControl
    {
        /// <summary>
        /// qualeliaHD IUserProvider used by qualeliaUserManagement.
        /// </summary>
        internal class br : hdcfbn
        {
            /// <summary>
            /// Tag given to the logged-in user's node in OnBeforeFillingTree; hdcff compares
            /// against it to decide whether to build an hdstatw for that node.
            /// </summary>
            public const string tg = "CurrentUser";

            /// <summary>
            /// Back reference that lets provider operations refresh the owning control's tree and
            /// status labels.
            /// </summary>
            private readonly hdstatad control;

            /// <summary>
            /// Create IUserProvider for the user management control.
            /// </summary>
            /// <param name="control">Associated user management control.</param>
            public br(hdstatad control)
            {
                this.control = control;
            }

            /// <summary>
            /// Returns the qualeliaHD user of an IUser, if the IUser is an qualeliaHD user,
            /// </summary>
            public static qualelia.HD.Common.PdaClientUser hdstata(qualelia.User.IUser a)
            {
                // The `as` cast gives null for any IUser that is not an hdcfbn.hdcfa1, and `?.`
                // then returns null instead of throwing.
                var b = a as hdcfbn.hdcfa1;
                return b?.hdcfa;
            }

            public override IUser GetLoggedInUser()
            {
                // With no current user this returns null, so OnBeforeFillingTree adds no node.
                var a = hdstatcf.hdstatag.hdstatak;
                if (a is null)
                {
                    return null;
                }

                // Checked before the general case so that AD users get the hdcfb1 wrapper rather
                // than hdcfa1.
                if (a is PdaClientADUser b)
                {
                    return new hdcfbn.hdcfb1(b);
                }

                return new hdcfbn.hdcfa1(a);
            }

            public override bool LoginUser(IWin32Window owner, string username)
            {
                // An empty or null username falls back to "admin".
                if (string.IsNullOrEmpty(username))
                {
                    username = "admin";
                }

                // Without a connected reader the name goes to ConnectToServer, which already
                // refreshes the tree, so this branch needs no further call.
                if (this.hdcfa is null || !((IHdReader)this.hdcfa).IsConnected())
                {
                    // Set server name from username
                    return control.ConnectToServer(username);
                }
                else if (base.LoginUser(owner, username))
                {
                    // The tree is rebuilt only after a successful base login; on failure it stays
                    // as it was and false is returned.
                    control.RefreshUserManagement();
                    return true;
                }

                return false;
            }

            public override void LogoutUser()
            {
                // The order matters: base logout, rebuild, then hdstatb clears isSetUp, so hdstata
                // with forceUpdate true sets up again and shows any connection error.
                base.LogoutUser();
                control.RefreshUserManagement();
                control.hdstatb();
                control.hdstata(forceUpdate: true);
            }

            protected override void hdcfi(IWin32Window owner, HdUserLoginInfo a)
            {
                // After the base handling, the entered credentials and the Windows-user flag are
                // copied onto the reader's own UserLoginInfo.
                base.hdcfi(owner, a);

                ((IHdReader)this.hdcfa).UserLoginInfo.UseCurrentWindowsUser = a.UseCurrentWindowsUser;
                ((IHdReader)this.hdcfa).UserLoginInfo.UserName = a.UserName;
                ((IHdReader)this.hdcfa).UserLoginInfo.Password = a.Password;
            }

            /// <summary>
            /// Returns whether user management is active on the server.
            /// </summary>
            public bool hdstatb()
            {
                // The null check short-circuits, so with no reader the result is false and the
                // UserManager is never touched.
                return this.hdcfa is not null && ((IHdReader)this.hdcfa).UserManager.IsActive();
            }

            protected override Control hdcff(string tag)
            {
                if (tag == tg)
                {
                    // Only the CurrentUser tag gets an hdstatw; every other tag goes to the base
                    // implementation.
                    return new hdstatw(this);
                }
                else
                {
                    return base.hdcff(tag);
                }
            }

            public override void ChangeUserPassword(qualelia.User.IUser user, string newPassword)
            {
                base.ChangeUserPassword(user, newPassword);
                // Refreshes the labels after a password change.
                control.UpdateStatus();
            }
        }

        ///<summary>
        /// Image representing qualeliaHD user management.
        ///</summary>
        internal Image hdstatm => userManagementControl.ImageList.Images[0];

        readonly UserManagementControl userManagementControl;
        readonly br userProvider;
        /// <summary>
        /// Replaced by hdstata, ConnectToServer and OnConnectionChanged; when one of these assigns
        /// a non-null reader, OnConnectionChanged is subscribed to it.
        /// </summary>
        hdcfck reader;
        /// <summary>
        /// Set by hdstata and cleared by hdstatb; it makes repeated unforced hdstata calls do
        /// nothing.
        /// </summary>
        bool isSetUp;

        ///<summary>
        /// Constructs new ControlHdUserManagement.
        ///</summary>
        public hdstatad()
        {
            InitializeComponent();

            this.userManagementControl = new UserManagementControl
            {
                Dock = DockStyle.Fill
            };
            // The close button is hidden because the control is embedded.
            this.userManagementControl.CloseButton.Visible = false;

            var b = new qualelia.HD.Common.RegistryHelper("Software\\qualelia\\qualeliaHD\\Status\\", false, false);
            // The stored value is read with the current NameMode as the default, so a missing
            // entry leaves it unchanged.
            this.userManagementControl.NameMode = (ADUserNameMode)b.ReadInt("UserManagement", "NameMode", (int)this.userManagementControl.NameMode);

            this.pnlUsers.Controls.Add(this.userManagementControl);

            this.userProvider = new br(this);
            // The control is initialized with a single provider, this control's br instance.
            this.userManagementControl.Initialize(new br[] { this.userProvider });
            // Before each fill the logged-in user's node is added.
            this.userManagementControl.BeforeFillingTree += new EventHandler(this.OnBeforeFillingTree);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.components?.Dispose();
                // Stops editing and detaches the reader before disposal; this does nothing if
                // setup never ran.
                this.hdstatb();
                try
                {
                    var a = new qualelia.HD.Common.RegistryHelper("Software\\qualelia\\qualeliaHD\\Status\\", false, false);
                    a.WriteInt("UserManagement", "NameMode", (int)this.userManagementControl.NameMode);
                }
                catch (Exception)
                {
                    // Do not throw if registry write fails.
                    // Not interesting at shut down
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Setup control for given reader.
        /// Set <paramref name="forceUpdate"/> to force update even if it has been called before.
        /// </summary>
        public void hdstata(bool forceUpdate = false)
        {
            // Returns early unless forced or not yet set up.
            if (!forceUpdate && this.isSetUp)
            {
                return;
            }

            this.isSetUp = true;

            if (((hdstatn)hdstatcf.hdstatag.hdstatai).hdstatd())
            {
                // Connection errors are shown only when forceUpdate is true.
                this.reader = hdstatcf.hdstatag.hdstatz(this, username: null, allowCurrentWindowsUser: true, showConnectionError: forceUpdate);
                if (this.reader is not null)
                {
                    ((IHdReader)this.reader).ConnectionChanged += new Action(this.OnConnectionChanged);
                }
            }
            else
            {
                this.reader = null;
            }

            // The reader, or null, goes to the provider before StartEditing so that the tree fills
            // from it.
            this.userProvider.hdcfa2(this.reader);
            this.userManagementControl.StartEditing();

            this.UpdateStatus();
        }

        /// <summary>
        /// Reset user management control
        /// </summary>
        public void hdstatb()
        {
            if (!this.isSetUp)
            {
                return;
            }

            // The flag is cleared first, then editing stops before the provider loses its reader.
            this.isSetUp = false;
            this.userManagementControl.StopEditing();
            this.userProvider.hdcfa2(null);
        }

        // Handle connection changed
        void OnConnectionChanged()
        {
            // Connection events may come from another thread; the handler posts itself to the UI
            // thread and returns.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(this.OnConnectionChanged));
                return;
            }

            if (this.reader is null)
            {
                return;
            }

            // Only a disconnect is handled. Unsubscribing before clearing the field stops later
            // events from that reader reaching this control.
            if (!((IHdReader)this.reader).IsConnected())
            {
                ((IHdReader)this.reader).ConnectionChanged -= new Action(this.OnConnectionChanged);
                this.reader = null;

                this.userProvider.hdcfa2(null);
                this.userManagementControl.StopEditing();
                this.UpdateStatus();
            }
        }

        bool ConnectToServer(string serverName)
        {
            // The old reader is unsubscribed before it is replaced, so its events no longer reach
            // this handler.
            if (this.reader is not null)
            {
                ((IHdReader)this.reader).ConnectionChanged -= new Action(this.OnConnectionChanged);
            }
            this.reader = hdstatcf.hdstatag.hdstatz(this, serverName, allowCurrentWindowsUser: true, showConnectionError: true);
            if (this.reader is null)
            {
                // On failure the method returns false without refreshing the tree.
                return false;
            }
            ((IHdReader)this.reader).ConnectionChanged += new Action(this.OnConnectionChanged);

            // Passes the new reader to the provider and restarts editing.
            this.RefreshUserManagement();
            return true;
        }

        // Refresh user management control
        void RefreshUserManagement()
        {
            this.userManagementControl.StopEditing();
            hdstatcf.hdstatag.hdstatac();

            this.userProvider.hdcfa2(this.reader);
            this.userManagementControl.StartEditing();

            this.UpdateStatus();
        }

        /// <summary>
        /// Update status/editable message labels for current qualeliaHD connection and user. 
        /// </summary>
        void UpdateStatus()
        {
            // Update connection status
            if (!this.userProvider.IsConnected())
            {
                // Three tiers: not connected gives an error, connected without active user
                // management gives a warning, otherwise info plus the editable line.
                this.picInfoStatus.Image = Images.Error(16);
                this.lblInfoStatus.Text = Resources.hdstatmq;
                this.UpdateEditableInfo(null);
            }
            else if (!this.userProvider.hdstatb())
            {
                this.picInfoStatus.Image = Images.Warning(16);
                this.lblInfoStatus.Text = Resources.hdstatmh;
                this.UpdateEditableInfo(null);
            }
            else
            {
                this.picInfoStatus.Image = Images.Info(16);
                this.lblInfoStatus.Text = Resources.hdstatmi;

                // Sets editable message
                var a = hdstatcf.hdstatag.hdstatak;
                if (a is null)
                {
                    this.UpdateEditableInfo(null);
                }
                else if (a.HasRight(PdaClientUser.ServerFlags.RenameObjects))
                {
                    this.UpdateEditableInfo(string.Format(Resources.hdstatmg, a.UserName), Images.Info(16));
                }
                else
                {
                    this.UpdateEditableInfo(string.Format(Resources.hdstatmj, a.UserName), Images.Warning(16));
                }
            }
        }

        /// <summary>
        /// Update panel for editable information
        /// </summary>
        void UpdateEditableInfo(string label, Image image = null)
        {
            if (string.IsNullOrEmpty(label))
            {
                // Hiding: the panel moves up to the picture's top and grows by the same amount, so
                // its bottom stays fixed. For example, picture at 40 and panel at 70 give a = 30,
                // so the panel's Top becomes 40 and its Height grows by 30.
                var a = this.pnlUsers.Top - this.picInfoEditable.Top;
                if (a == 0)
                {
                    // nothing to do
                    return;
                }

                pnlUsers.Top -= a;
                pnlUsers.Height += a;
            }
            else
            {
                this.picInfoEditable.Image = image;
                this.lblInfoEditable.Text = label;
                // Showing: the panel moves to 5 px below the picture. For example, a picture
                // Bottom of 56 and a panel Top of 40 give a = 21, so the panel's Top becomes 61
                // and its Height shrinks by 21.
                var a = this.picInfoEditable.Bottom + 5 - this.pnlUsers.Top;
                if (a != 0)
                {
                    pnlUsers.Top += a;
                    pnlUsers.Height -= a;
                }
            }
        }

        // Add node for the currently logged-in user
        void OnBeforeFillingTree(object sender, EventArgs e)
        {
            // With no logged-in user, no node is added.
            var a = this.userProvider.GetLoggedInUser();
            if (a is not null)
            {
                // The provider, the user and tag tg are stored on the node so that hdcff can later
                // build its control.
                this.userManagementControl.AddNode(
                    string.Format(Resources.hdstatmf, a.Name),
                    17,
                    this.userProvider,
                    a,
                    default(UserContext),
                    br.tg);
            }
        }
    }
}
