using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace qualelia.User.Forms
{
	/// <summary>
	/// A server whose users and rights the user management control shows and edits: its local
	/// users, its directory users and groups, the logged-in user and the directory connection.
	/// </summary>
	public interface IUserProvider
	{
		string Name { get; }

		int ImageIndex { get; }

		/// <summary>
		/// Name of the connected server; it names the file a user list is saved to.
		/// </summary>
		string ConnectedServer { get; }

		/// <summary>
		/// Extension of user list files, or null when the provider cannot load or save users.
		/// </summary>
		string FileExtension { get; }

		/// <summary>
		/// Raised when the directory connection changes, so cached group lists are dropped.
		/// </summary>
		event EventHandler ADConnectionChanged;

		bool IsConnected();

		bool IsADSupported();

		/// <summary>
		/// Returns whether the provider lets this owner edit; StopEditing follows only then.
		/// </summary>
		bool StartEditing(IWin32Window owner);

		void StopEditing();

		IUser GetLoggedInUser();

		bool IsLoginAllowed(IWin32Window owner, IUser user);

		bool LoginUser(IWin32Window owner, string userName);

		IEnumerable<IUser> GetUsers();

		IEnumerable<IADUser> GetADUsers();

		IUser AddUser(string name, string password);

		IADUser AddADUser(string domain, string name, string sid, bool isGroup);

		void RemoveUser(IUser user);

		void ChangeUserPassword(IUser user, string password);

		void LoadUsersFromFile(IWin32Window owner, string fileName);

		void SaveUsersToFile(IWin32Window owner, string fileName);

		IADConnectionConfig GetADConnectionConfig();

		void SetADConnectionConfig(IADConnectionConfig config);

		bool TestADConnection(IADConnectionConfig config, out string status);

		/// <summary>
		/// SIDs of the groups the directory user belongs to, or null when they cannot be read.
		/// </summary>
		List<string> GetADGroupsForUser(IADUser user);

		/// <summary>
		/// Creates the pane for a tree node, by the control type the node names.
		/// </summary>
		Control GetControl(string ctrlType);
	}
}
