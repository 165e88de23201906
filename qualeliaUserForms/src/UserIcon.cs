using System.Drawing;
using qualelia.User.Forms.Properties;

namespace qualelia.User.Forms
{
    /// <summary> An iconprovider for the usermanagement icon. </summary>
    public static class UserIcon
    {
        /// <summary> Gets the icon. </summary>
        public static Icon Icon { get { return Resources.UserManagementIcon; } }
    }
}
