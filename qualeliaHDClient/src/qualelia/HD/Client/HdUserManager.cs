/*
 * Handles a connection's user administration: each member runs one call on the session contract
 * through reader.Call, with the user kind fixed at construction. Add, edit, password and remove
 * changes all pass through Edit, which wraps the user in an HdUserEditCommand carrying one of the
 * four mode numbers. GetAllUsers joins the server's own users with its directory users when the
 * reader reports that feature, and the XML export and import both build on that list. Layout
 * members are not offered and throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;

namespace qualelia.HD.Client
{
    /// <summary>
    /// User administration over a connection's session (IHdUserContract). Changes go to the
    /// server as HdUserEditCommand with the mode AddMode, EditMode, RemoveMode or PasswordMode,
    /// between StartEditUser and StopEditUser.
    /// </summary>
    internal class HdUserManager : IHdUserManager
    {
        /// <summary>
        /// These numbers travel to the server inside HdUserEditCommand to say which change it is.
        /// </summary>
        public const int AddMode = 0;
        public const int EditMode = 1;
        public const int RemoveMode = 2;
        public const int PasswordMode = 3;

        private readonly hdcfck reader;
        private readonly HdUserType type;

        public HdUserManager(hdcfck reader, HdUserType type)
        {
            this.reader = reader;
            this.type = type;
        }

        public bool IsActive()
        {
            return reader.Call(c => c.IsAdminActive());
        }

        public HdUserType UserType => type;

        public int UserVersion => reader.Call(c => c.GetUserVersion(type));

        public bool AllowADUsers => reader.Supports(new List<ReaderFeature> { ReaderFeature.ADUsers });

        public void LoginUser(string userName, string password)
        {
            reader.Call(c => c.LoginUser(type, userName, password));
            // The new name and password are stored on the reader's login info only after the
            // server call has returned.
            reader.UserLoginInfo.UserName = userName;
            reader.UserLoginInfo.Password = password;
        }

        public bool VerifyUser(string userName, string password)
        {
            return reader.Call(c => c.VerifyUser(type, userName, password));
        }

        public HdUser GetCurrentUser()
        {
            return reader.Call(c => c.GetCurrentUser());
        }

        public HdUser[] GetUsers()
        {
            // A null answer becomes an empty array, so callers can iterate without a check.
            return reader.Call(c => c.GetUsers(type)) ?? new HdUser[0];
        }

        /// <summary>
        /// The users of the server and, where it offers them, its Active Directory users.
        /// </summary>
        public HdUser[] GetAllUsers()
        {
            var users = new List<HdUser>(GetUsers());
            if (AllowADUsers)
                users.AddRange(reader.Call(c => c.GetADUserList()) ?? new List<PdaClientADUser>());
            return users.ToArray();
        }

        public bool StartEditUser()
        {
            return reader.Call(c => c.StartEditUser());
        }

        private void Edit(int mode, HdUser user, string password)
        {
            var command = new HdUserEditCommand(mode, user);
            // Edit and remove pass a null password; only add and password changes carry one.
            command.Password = password;
            reader.Call(c => c.EditUser(command));
        }

        public void AddUser(HdUser user, string password)
        {
            Edit(AddMode, user, password);
        }

        public void EditUser(HdUser user)
        {
            Edit(EditMode, user, null);
        }

        public void EditUserPassword(HdUser user, string password)
        {
            Edit(PasswordMode, user, password);
        }

        public void RemoveUser(HdUser user)
        {
            Edit(RemoveMode, user, null);
        }

        public void StopEditUser()
        {
            reader.Call(c => c.StopEditUser());
        }

        public bool HasLayout(string userName)
        {
            throw new NotSupportedException("This client keeps no user layouts");
        }

        public bool GetLayout(IWin32Window owner, string userName, Stream writeStream)
        {
            throw new NotSupportedException("This client keeps no user layouts");
        }

        public bool SetLayout(IWin32Window owner, List<string> userNames, Stream readStream)
        {
            throw new NotSupportedException("This client keeps no user layouts");
        }

        /// <summary>
        /// Writes the users and directory users of the server with their rights, as XML in
        /// ASCII; the server hands out no passwords.
        /// </summary>
        public void GetUsers(IWin32Window owner, Stream writeStream)
        {
            // DataContractSerializer XML of the joined list, ASCII-encoded and indented; disposing
            // the writer flushes it.
            using (var writer = XmlWriter.Create(writeStream, new XmlWriterSettings { Encoding = Encoding.ASCII, Indent = true }))
                new DataContractSerializer(typeof(HdUser[])).WriteObject(writer, GetAllUsers());
        }

        /// <summary>
        /// Gives the users that GetUsers wrote their rights on the server; a user the server
        /// lacks is added, without a password.
        /// </summary>
        public void SetUsers(IWin32Window owner, Stream readStream)
        {
            // Users are matched by encoded name against the server's users and directory users,
            // both read before any change is made.
            var known = new HashSet<string>(GetAllUsers().Select(u => u.GetEncodedName()));
            foreach (var user in (HdUser[])new DataContractSerializer(typeof(HdUser[])).ReadObject(XmlReader.Create(readStream)))
            {
                // Known users are edited without a password, others are added with an empty one.
                // No edit session is opened here, so callers wrap this in StartEditUser and
                // StopEditUser as they do for any other edit.
                if (known.Contains(user.GetEncodedName()))
                    EditUser(user);
                else
                    AddUser(user, string.Empty);
            }
        }
    }
}
