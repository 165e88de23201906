using System;
using System.Windows.Forms;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.HD.Status.Properties;
using qualelia.User;
using qualelia.User.Forms;
using qualelia.User.Forms.Controls;

namespace qualelia.HD.Status
{
    internal partial class ControlHdStatus : UserControl
    {
        /// <summary>
        /// The table for users and rights management.
        /// </summary>
        private UserManagementControl userManagementControl;

        /// <summary>
        /// The control that connects to the qualelia Datamanager.
        /// </summary>
        private HdUserProviderAdapter userProvider;

        /// <summary>
        /// An interface to read the qualelia Datamanager.
        /// </summary>
        private IHdReader hdReader;

        /// <summary>
        /// The value indicating whether this instance is started and initialized.
        /// </summary>
        private bool isStarted;

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlHdStatus"/> class.
        /// </summary>
        public ControlHdStatus()
        {
            // Embeds the user management table with its save-layout and close buttons hidden,
            // because this control sits in a settings panel and not in a dialog of its own.
            InitializeComponent();
            userManagementControl = new UserManagementControl();
            userManagementControl.Dock = DockStyle.Fill;
            userManagementControl.SaveLayoutButton.Visible = false;
            userManagementControl.CloseButton.Visible = false;
            pnlUsers.Controls.Add(userManagementControl);
            userProvider = new HdUserProviderAdapter(this);
            userManagementControl.Initialize(new IUserProvider[] { userProvider });
            userManagementControl.BeforeFillingTree += UserManagementControl_BeforeFillingTree;
        }

        /// <summary>
        /// Stop runs only when disposing, so finalization never touches the embedded controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                Stop();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets the first image of the image list of the user management tree.
        /// </summary>
        internal System.Drawing.Image UserImage => userManagementControl.ImageList.Images[0];

        /// <summary>
        /// Starts this instance, namely connects to the qualelia Datamanager.
        /// </summary>
        public void Start()
        {
            // Start can be called more than once; only the first call after construction or Stop
            // connects.
            if (isStarted)
                return;
            isStarted = true;

            // When this check fails, no reader is created and the provider is set to null, so
            // UpdateStatus shows the disconnected state.
            if (hdstatbf.hdstatbic.hdstatmh.hdstatdu())
            {
                hdReader = hdstatbf.hdstatbic.hdstatbhx(this, null, true, false);
                // A null reader gets no handler, so connection changes are only tracked once a
                // reader exists.
                if (hdReader != null)
                    hdReader.ConnectionChanged += OnConnectionChanged;
            }
            else
            {
                hdReader = null;
            }

            // The provider has to get the reader before StartEditing, because the tree is filled
            // from that provider.
            userProvider.hdcaxk(hdReader);
            userManagementControl.StartEditing();
            UpdateStatus();
        }

        /// <summary>
        /// Stops this instance, namely disconnects from the qualelia Datamanager.
        /// </summary>
        public void Stop()
        {
            // Stop does nothing unless the control was started, which lets Dispose call it safely
            // after an explicit Stop.
            if (!isStarted)
                return;
            isStarted = false;

            userManagementControl.StopEditing();
            userProvider.hdcaxk(null);
        }

        /// <summary>
        /// Handles the ConnectionChanged event of the reader object.
        /// </summary>
        private void OnConnectionChanged()
        {
            // The event can be raised on a non-UI thread, so handling is moved to the UI thread
            // before any control is touched.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(OnConnectionChanged));
                return;
            }
            if (hdReader == null)
                return;
            // Only a disconnect is handled. The handler is removed and the reader dropped, so a
            // later reconnect has to go through login, which creates a new reader.
            if (!hdReader.IsConnected())
            {
                hdReader.ConnectionChanged -= OnConnectionChanged;
                hdReader = null;
                userProvider.hdcaxk(null);
                userManagementControl.StopEditing();
                UpdateStatus();
            }
        }

        /// <summary>
        /// Tries to connect to the qualelia Datamanager with logging in using the specified userName.
        /// </summary>
        /// <param name="userName">The user name of the user to try to login to DM.</param>
        /// <returns><c>true</c> if login succeeded.</returns>
        private bool TryLogin(string userName)
        {
            // This replaces hdReader, moving the ConnectionChanged handler from the previous reader
            // to the new one.
            if (hdReader != null)
                hdReader.ConnectionChanged -= OnConnectionChanged;
            hdReader = hdstatbf.hdstatbic.hdstatbhx(this, userName, true, true);
            if (hdReader == null)
                return false;
            hdReader.ConnectionChanged += OnConnectionChanged;

            Restart();
            return true;
        }

        /// <summary>
        /// Restarts this instance after (re)connecting to qualelia Datamanager.
        /// </summary>
        private void Restart()
        {
            // Editing is stopped before the provider changes, so the tree never shows a mix of old
            // and new server data.
            userManagementControl.StopEditing();
            hdstatbf.hdstatbic.hdstatbia();
            userProvider.hdcaxk(hdReader);
            userManagementControl.StartEditing();
            UpdateStatus();
        }

        /// <summary>
        /// Updates (toggles) the displayed status (connected (+read access), connected (+write access), disconnected).
        /// </summary>
        private void UpdateStatus()
        {
            // Status has three levels: disconnected, connected without active user management, and
            // connected with it. Only the last one shows the editable-rights line.
            if (!userProvider.IsConnected())
            {
                picInfoStatus.Image = Resources.hdstatbpg;
                lblInfoStatus.Text = Resources.hdstatbul;
                ShowEditableInfo(null, null);
                return;
            }

            if (!userProvider.IsUserManagementActive())
            {
                picInfoStatus.Image = Resources.hdstatbqw;
                lblInfoStatus.Text = Resources.hdstatbub;
                ShowEditableInfo(null, null);
                return;
            }

            picInfoStatus.Image = Resources.hdstatbpt;
            lblInfoStatus.Text = Resources.hdstatbuc;

            var user = hdstatbf.hdstatbic.hdstatbie;
            if (user.HasRight(PdaClientUser.ServerFlags.ServerConfigure))
            {
                ShowEditableInfo(string.Format(Resources.hdstatbua, user.UserName), Resources.hdstatbpt);
            }
            else
            {
                ShowEditableInfo(string.Format(Resources.hdstatbud, user.UserName), Resources.hdstatbqw);
            }
        }

        /// <summary>
        /// A null or empty text hides the editable-rights line by moving the user panel up to the
        /// row of its picture. Any other text shows the line and puts the panel 5 pixels below that
        /// picture. The panel's height changes by the same amount, so its bottom edge stays fixed.
        /// </summary>
        private void ShowEditableInfo(string text, System.Drawing.Image image)
        {
            if (string.IsNullOrEmpty(text))
            {
                // For example, with the panel at 60 and the picture at 40, delta is 20, so the
                // panel moves to 40 and grows by 20.
                var delta = pnlUsers.Top - picInfoEditable.Top;
                if (delta == 0)
                    return;
                pnlUsers.Top -= delta;
                pnlUsers.Height += delta;
            }
            else
            {
                picInfoEditable.Image = image;
                lblInfoEditable.Text = text;

                // For example, with the picture bottom at 56 and the panel at 40, offset is 21, so
                // the panel moves to 61 and shrinks by 21.
                var offset = picInfoEditable.Bottom + 5 - pnlUsers.Top;
                if (offset == 0)
                    return;
                pnlUsers.Top += offset;
                pnlUsers.Height -= offset;
            }
        }

        private void UserManagementControl_BeforeFillingTree(object sender, EventArgs e)
        {
            var loggedInUser = userProvider.GetLoggedInUser();
            if (loggedInUser != null)
            {
                // Adds a tree node for the logged-in user, keyed with CurrentUserKey, so hdcdif
                // can return the custom detail control for it.
                userManagementControl.AddNode(string.Format(Resources.hdstatbtz, loggedInUser.Name), 17,
                    userProvider, loggedInUser, UserContext.CurrentWindowsUser, HdUserProviderAdapter.CurrentUserKey);
            }
        }
    }
}
