/*
 * User administration on the server: log in and verify, list users, add, edit and remove them
 * alongside StartEditUser and StopEditUser, and move layouts and user lists through streams with
 * an owner window.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using qualelia.HD.Common;

namespace qualelia.HD.Client.Interfaces
{
    public interface IHdUserManager
    {
        bool IsActive();
        HdUserType UserType { get; }
        int UserVersion { get; }
        bool AllowADUsers { get; }
        void LoginUser(string userName, string password);
        bool VerifyUser(string userName, string password);
        HdUser GetCurrentUser();
        HdUser[] GetUsers();
        HdUser[] GetAllUsers();
        bool StartEditUser();
        void AddUser(HdUser user, string password);
        void EditUser(HdUser user);
        void EditUserPassword(HdUser user, string password);
        void RemoveUser(HdUser user);
        void StopEditUser();

        bool HasLayout(string userName);
        bool GetLayout(IWin32Window owner, string userName, Stream writeStream);
        bool SetLayout(IWin32Window owner, List<string> userNames, Stream readStream);

        /// <summary>
        /// This GetUsers overload writes to a stream, unlike the overload that returns an array.
        /// </summary>
        void GetUsers(IWin32Window owner, Stream writeStream);
        void SetUsers(IWin32Window owner, Stream readStream);
    }
}
