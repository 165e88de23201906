using System.Windows.Forms;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.User;
using qualelia.User.Forms;

namespace qualelia.HD.Status
{
    internal partial class ControlHdStatus
    {
        /// <summary>
        /// The adapter for the qualelia.User.Forms.UserManagementControl.
        /// </summary>
        internal class HdUserProviderAdapter : hdcdv
        {
            private ControlHdStatus owner;
            public const string CurrentUserKey = "CurrentUser";

            public HdUserProviderAdapter(ControlHdStatus p)
            {
                owner = p;
            }

            /// <summary>
            /// Gets the PDA client user from the user.
            /// </summary>
            /// <param name="user">The qualelia.User user.</param>
            /// <returns>The PDA client user.</returns>
            public static PdaClientUser GetPdaClientUser(IUser user)
            {
                // Returns null for any user that is not an hdca, including a null user.
                var hdUser = user as hdca;
                return hdUser?.hdcaxn;
            }

            /// <summary>
            /// Gets the currently logged-in user.
            /// </summary>
            /// <returns>The current logged-in user.</returns>
            public override IUser GetLoggedInUser()
            {
                var user = hdstatbf.hdstatbic.hdstatbie;
                if (user == null)
                    return null;

                // Active Directory users get their own wrapper, and all other users are wrapped as
                // hdca.
                var adUser = user as PdaClientADUser;
                if (adUser != null)
                {
                    return new hdcb(adUser);
                }
                else
                {
                    return new hdca(user);
                }
            }

            /// <summary>
            /// Logs the user into qualelia Datamanager.
            /// </summary>
            /// <param name="owner">The owner window.</param>
            /// <param name="userName">The user name of the user to log in.</param>
            public override bool LoginUser(IWin32Window owner, string userName)
            {
                // An empty user name falls back to "admin".
                if (string.IsNullOrEmpty(userName))
                    userName = "admin";

                // With no connected reader, the login goes through the owner's TryLogin, which
                // creates a new reader. Otherwise the existing connection is logged in again
                // through the base class.
                if (hdcaxf == null || !hdcaxf.IsConnected())
                {
                    return this.owner.TryLogin(userName);
                }

                if (base.LoginUser(owner, userName))
                {
                    // After a successful login the owner restarts, so the tree and status reflect
                    // the new user's rights.
                    this.owner.Restart();
                    return true;
                }

                return false;
            }

            protected override void hdcdih(IWin32Window owner, HdUserLoginInfo loginInfo)
            {
                base.hdcdih(owner, loginInfo);
                hdcaxf.UserLoginInfo.UseCurrentWindowsUser = loginInfo.UseCurrentWindowsUser;
                hdcaxf.UserLoginInfo.UserName = loginInfo.UserName;
                // The password is only kept when the user chose to save it. Otherwise it is
                // cleared to an empty string.
                hdcaxf.UserLoginInfo.Password = loginInfo.SavePassword ? loginInfo.Password : "";
            }

            /// <summary>
            /// Determines whether the user management of the connected server is active.
            /// </summary>
            public bool IsUserManagementActive()
            {
                return hdcaxf != null && hdcaxf.UserManager.IsActive();
            }

            protected override Control hdcdif(string key)
            {
                // The CurrentUserKey node gets the hdstatn control, and all other keys use the
                // base behavior.
                if (key == CurrentUserKey)
                    return new hdstatn(this);
                return base.hdcdif(key);
            }

            public override void ChangeUserPassword(IUser user, string password)
            {
                base.ChangeUserPassword(user, password);
                // After a password change the status is refreshed, because the logged-in user
                // shown there may have changed.
                owner.UpdateStatus();
            }
        }
    }
}
