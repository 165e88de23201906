using System.Windows.Forms;

namespace qualelia.HD.Client.Interfaces
{
    /// <summary>
    ///   Specifies which user to login as.
    /// </summary>
    public class HdUserLoginInfo
    {
        /// <summary>
        /// Login settings passed into Login and SetLoginInfo; string fields are never null, since
        /// null becomes "".
        /// </summary>
        private bool useCurrentWindowsUser;
        private string userName;
        private string password;
        private bool savePassword;
        private IWin32Window parent;
        private bool allowSavePassword;
        private bool allowCurrentWindowsUser;

        public HdUserLoginInfo()
        {
            this.parent = null;
            this.useCurrentWindowsUser = false;
            this.userName = "";
            this.password = "";
            this.savePassword = false;
            // Both options are allowed by default; the user or server may restrict them later.
            this.allowSavePassword = true;
            this.allowCurrentWindowsUser = true;
        }

        /// <summary>
        /// Copy constructor; a null source leaves the defaults from the parameterless constructor.
        /// </summary>
        public HdUserLoginInfo(HdUserLoginInfo info) : this()
        {
            if (info == null)
                return;
            // Parent window is copied as a reference, not duplicated.
            this.parent = info.parent;
            this.useCurrentWindowsUser = info.useCurrentWindowsUser;
            this.userName = info.userName;
            this.password = info.password;
            this.savePassword = info.savePassword;
            this.allowSavePassword = info.allowSavePassword;
            this.allowCurrentWindowsUser = info.allowCurrentWindowsUser;
        }

        /// <summary>
        ///   Use the current winnt user to login.
        ///   Only works when the server supports it.
        ///   Only has meaning in Login and SetLoginInfo calls.
        ///   This setting will be adjusted to the result of the Login and GetLoginInfo calls.
        /// </summary>
        public bool UseCurrentWindowsUser
        {
            get { return this.useCurrentWindowsUser; }
            set { this.useCurrentWindowsUser = value; }
        }

        /// <summary>
        ///   The user name.
        ///   This value will be ignored when using the current winnt user.
        ///   Only has meaning in Login and SetLoginInfo calls.
        ///   This setting will be adjusted to the result of the Login and GetLoginInfo calls.
        /// </summary>
        public string UserName
        {
            get { return this.userName; }
            set { this.userName = value ?? ""; }
        }

        /// <summary>
        ///   The password.
        ///   This value will be ignored when using the current winnt user.
        ///   Only has meaning in Login and SetLoginInfo calls.
        ///   This setting will be adjusted to the result of the Login and GetLoginInfo calls.
        /// </summary>
        public string Password
        {
            get { return this.password; }
            set { this.password = value ?? ""; }
        }

        /// <summary>
        ///   Save the password.
        ///   A cleared password is also saved as the new password.
        ///   This value will be ignored when using the current winnt user.
        ///   Only has meaning in Login call.
        ///   This setting will not be adjusted by the Login call.
        /// </summary>
        public bool SavePassword
        {
            get { return this.savePassword; }
            set { this.savePassword = value; }
        }

        /// <summary>
        ///   The parent window to use for modal window calls.
        ///   Only has meaning in Login and SetLoginInfo calls.
        ///   This setting will not be adjusted by the Login nor GetLoginInfo calls.
        /// </summary>
        public IWin32Window Parent
        {
            get { return this.parent; }
            set { this.parent = value; }
        }

        /// <summary>
        ///   Allow the user to enable save password option.
        ///   When false the save password option is disabled.
        ///   If password saving is restricted server side then this is property is ignored.
        ///   Only has meaning in Login and SetLoginInfo calls.
        ///   This setting will not be adjusted by the Login nor GetLoginInfo calls.
        /// </summary>
        public bool AllowSavePassword
        {
            get { return this.allowSavePassword; }
            set { this.allowSavePassword = value; }
        }

        /// <summary>
        ///   Allow the user to enable current winnt user option.
        ///   When false the current winnt user option is disabled.
        ///   If the current winnt user option is restricted server side then this is property is ignored.
        ///   Only has meaning in Login and SetLoginInfo calls.
        ///   This setting will not be adjusted by the Login nor GetLoginInfo calls.
        /// </summary>
        public bool AllowCurrentWindowsUser
        {
            get { return this.allowCurrentWindowsUser; }
            set { this.allowCurrentWindowsUser = value; }
        }
    }
}
