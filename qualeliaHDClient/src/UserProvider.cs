using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Windows.Forms;
using qualelia.HD.Client;
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;
using qualelia.User;
using qualelia.User.Forms;
using qualelia.User.Forms.Controls;

/// <summary>
/// The users of an HD server for the user management control: the connection (hdcfa) is set by
/// the program with hdcfa2, its users come from the connection's user manager and are edited
/// between StartEditing and StopEditing. In the compiled client a nested type, the connection
/// property and its setter all bear the name hdcfa, which C# does not allow: the user wrappers
/// are hdcfa1 and hdcfb1, the setter hdcfa2.
/// </summary>
public class hdcfbn : IUserProvider
{
	/// <summary>
	/// A user of the server (hdcfa) as the user management control shows it.
	/// </summary>
	public class hdcfa1 : IUser
	{
		public hdcfa1(PdaClientUser user)
		{
			hdcfa = user;
		}

		public PdaClientUser hdcfa { get; }

		public virtual string Name => hdcfa.UserName;

		public virtual UserType GetUserType()
		{
			return hdcfa.IsAdmin ? UserType.Admin : IsAnonymous ? UserType.Anonymous : UserType.Local;
		}

		public bool IsAdmin => hdcfa.IsAdmin;

		public bool IsAnonymous => "anonymous".Equals(hdcfa.UserName, StringComparison.OrdinalIgnoreCase);

		public bool HasUserAdministrationRight => hdcfa.HasRight(PdaClientUser.ServerFlags.Administrator);

		/// <summary>
		/// Local users that log in with a password may change it.
		/// </summary>
		public virtual bool HasChangePasswordRight => !IsAnonymous;

		public int CompareTo(IUser other)
		{
			return string.Compare(Name, other?.Name, StringComparison.OrdinalIgnoreCase);
		}
	}

	/// <summary>
	/// A directory user or group of the server.
	/// </summary>
	public class hdcfb1 : hdcfa1, IADUser
	{
		public hdcfb1(PdaClientADUser user)
			: base(user)
		{
		}

		private PdaClientADUser AdUser => (PdaClientADUser)hdcfa;

		public override string Name => AdUser.Name;
		public string Domain => AdUser.Domain;
		public string Sid => AdUser.Sid;
		public bool IsGroup => AdUser.IsGroup;
		public override bool HasChangePasswordRight => false;

		public override UserType GetUserType()
		{
			return IsGroup ? UserType.ADGroup : UserType.ADUser;
		}
	}

	/// <summary>
	/// The connection whose users are shown; null when none.
	/// </summary>
	public hdcfck hdcfa { get; private set; }

	/// <summary>
	/// Sets the connection whose users are shown (null: none).
	/// </summary>
	public void hdcfa2(hdcfck reader)
	{
		hdcfa = reader;
	}

	private IHdUserManager Users => hdcfa.UserManager;

	public string Name => "qualeliaHD " + (hdcfa?.ServerHost ?? string.Empty);

	public int ImageIndex => UserImageList.ImageHd;

	public string ConnectedServer => hdcfa?.ServerHost;

	/// <summary>
	/// Users files are ASCII text (the user forms' users file filter names *.ascii).
	/// </summary>
	public string FileExtension => "ascii";

	public event EventHandler ADConnectionChanged;

	public bool IsConnected()
	{
		return hdcfa != null && hdcfa.IsConnected();
	}

	public bool IsADSupported()
	{
		return IsConnected() && Users.AllowADUsers;
	}

	/// <summary>
	/// Editing needs user administration on the server and the server's edit lock.
	/// </summary>
	public bool StartEditing(IWin32Window owner)
	{
		return IsConnected() && Users.IsActive() && Users.StartEditUser();
	}

	public void StopEditing()
	{
		if (IsConnected())
			Users.StopEditUser();
	}

	private static hdcfa1 Wrap(HdUser user)
	{
		var ad = user as PdaClientADUser;
		if (ad != null)
			return new hdcfb1(ad);
		var pda = user as PdaClientUser;
		return pda == null ? null : new hdcfa1(pda);
	}

	public virtual IUser GetLoggedInUser()
	{
		return IsConnected() ? Wrap(Users.GetCurrentUser()) : null;
	}

	public bool IsLoginAllowed(IWin32Window owner, IUser user)
	{
		return IsConnected();
	}

	/// <summary>
	/// Asks for the password of the user (the login dialog) and logs the connection in as it.
	/// </summary>
	public virtual bool LoginUser(IWin32Window owner, string userName)
	{
		var info = new HdUserLoginInfo(hdcfa.UserLoginInfo) { UserName = userName, Password = string.Empty, UseCurrentWindowsUser = false, Parent = owner };
		using (var form = new HdLoginForm(info, hdcfa.ServerHost))
		{
			if (form.ShowDialog(owner) != DialogResult.OK)
				return false;
		}
		try
		{
			hdcfi(owner, info);
			return true;
		}
		catch (FaultException ex)
		{
			MessageBox.Show(owner, ex.Message, hdcfa.ServerHost, MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}
	}

	/// <summary>
	/// Logs the connection in with the login details: the current Windows user or the name and
	/// password given.
	/// </summary>
	protected virtual void hdcfi(IWin32Window owner, HdUserLoginInfo a)
	{
		if (a.UseCurrentWindowsUser)
			Users.LoginUser(ADHelper.EncodeCurrentWindowsUserName(), string.Empty);
		else
			Users.LoginUser(ADHelper.EncodeName(a.UserName), a.Password);
	}

	/// <summary>
	/// Ends the user's session on the server.
	/// </summary>
	public virtual void LogoutUser()
	{
		hdcfa?.Disconnect();
	}

	public IEnumerable<IUser> GetUsers()
	{
		return IsConnected() ? Users.GetUsers().Where(u => !(u is PdaClientADUser)).Select(Wrap).Where(u => u != null).ToList() : null;
	}

	/// <summary>
	/// The directory users and groups of the server; null when it has none.
	/// </summary>
	public List<PdaClientADUser> hdcfb()
	{
		return IsADSupported() ? Users.GetAllUsers().OfType<PdaClientADUser>().ToList() : null;
	}

	public IEnumerable<IADUser> GetADUsers()
	{
		return hdcfb()?.OrderBy(u => u.Domain, StringComparer.OrdinalIgnoreCase).Select(u => (IADUser)new hdcfb1(u)).ToList();
	}

	public IUser AddUser(string name, string password)
	{
		var user = new PdaClientUser(name);
		Users.AddUser(user, password);
		return new hdcfa1(user);
	}

	public IADUser AddADUser(string domain, string name, string sid, bool isGroup)
	{
		var user = new PdaClientADUser(domain, name, sid, isGroup);
		Users.AddUser(user, string.Empty);
		return new hdcfb1(user);
	}

	public void RemoveUser(IUser user)
	{
		Users.RemoveUser(((hdcfa1)user).hdcfa);
	}

	/// <summary>
	/// Saves a changed user (its rights) on the server.
	/// </summary>
	internal void EditUser(PdaClientUser user)
	{
		Users.EditUser(user);
	}

	public virtual void ChangeUserPassword(IUser user, string newPassword)
	{
		Users.EditUserPassword(((hdcfa1)user).hdcfa, newPassword);
	}

	public void LoadUsersFromFile(IWin32Window owner, string fileName)
	{
		using (var stream = File.OpenRead(fileName))
			Users.SetUsers(owner, stream);
	}

	public void SaveUsersToFile(IWin32Window owner, string fileName)
	{
		using (var stream = File.Create(fileName))
			Users.GetUsers(owner, stream);
	}

	/// <summary>
	/// The server's directory settings, which this client also asks for the groups of directory
	/// users; none when the server has no directory users.
	/// </summary>
	public IADConnectionConfig GetADConnectionConfig()
	{
		return IsADSupported() ? hdcfa.Call(c => c.GetADConnectionConfig()) : null;
	}

	public void SetADConnectionConfig(IADConnectionConfig config)
	{
		hdcfa.Call(c => c.SetADConnectionConfig((ADConnectionConfig)config));
		ADConnectionChanged?.Invoke(this, EventArgs.Empty);
	}

	public bool TestADConnection(IADConnectionConfig config, out string status)
	{
		return new ADConnection(config).TestConnection(out status);
	}

	public List<string> GetADGroupsForUser(IADUser user)
	{
		try
		{
			return new ADConnection(GetADConnectionConfig()).GetGroupsForUser(user.Sid);
		}
		catch (Exception)
		{
			return null;
		}
	}

	public Control GetControl(string ctrlType)
	{
		return hdcff(ctrlType);
	}

	/// <summary>
	/// The pane of a tree node: the rights of a user or the directory connection.
	/// </summary>
	protected virtual Control hdcff(string tag)
	{
		if (tag == UserManagementControl.ControlUserRights)
			return new hdcfbk(this);
		if (tag == UserManagementControl.ControlADConnection)
			return new ADConnectionControl(this);
		return null;
	}
}

/// <summary>
/// The rights of an HD server user: its server rights (PdaClientUser.ServerFlags) and, per
/// store right, whether it covers all stores. A user's rights are packed into one value, the
/// server rights in the low bits and the store rights from bit 16 on. For a directory user the
/// final value combines its own rights with those of its groups. Every user type but the
/// anonymous user can be given rights, directory groups too.
/// </summary>
public class hdcfbk : UserRightsControl
{
	private const int StoreRightShift = 16;

	protected readonly hdcfbn hdcfd;

	public hdcfbk(hdcfbn owner)
		: base(owner)
	{
		hdcfd = owner;
	}

	protected override void CreatePermissions()
	{
		permissions = new List<Permission>();
		foreach (var flag in Enum.GetValues(typeof(PdaClientUser.ServerFlags)).Cast<PdaClientUser.ServerFlags>().Distinct())
			if (flag != PdaClientUser.ServerFlags.None)
				permissions.Add(new Permission(PermissionScope.HdServer, (int)flag, 0, flag.ToString(), editableFilter: UserType.Admin | UserType.Standard));
		foreach (PdaClientUser.StoreFlags right in Enum.GetValues(typeof(PdaClientUser.StoreFlags)))
			permissions.Add(new Permission(PermissionScope.HdStore, 1 << (StoreRightShift + (int)right), 0, right + " (all stores)", editableFilter: UserType.Admin | UserType.Standard));
	}

	private static int Pack(PdaClientUser user)
	{
		int value = (int)user.ServerRights;
		foreach (var right in user.StoreRights)
			if (right.StoreRange == PdaClientUser.HdStoreRight.StoreRightRange.AllStores)
				value |= 1 << (StoreRightShift + (int)right.StoreRight);
		return value;
	}

	private static void Unpack(int value, PdaClientUser user)
	{
		user.ServerRights = (PdaClientUser.ServerFlags)(value & ((1 << StoreRightShift) - 1));
		foreach (var right in user.StoreRights)
			right.StoreRange = (value & (1 << (StoreRightShift + (int)right.StoreRight))) != 0
				? PdaClientUser.HdStoreRight.StoreRightRange.AllStores : PdaClientUser.HdStoreRight.StoreRightRange.RestrictedToSelectedStores;
	}

	private static PdaClientUser ServerUser(IUser user)
	{
		return (user as hdcfbn.hdcfa1)?.hdcfa;
	}

	protected override void LoadPermissions(IUser user)
	{
		PdaClientUser pda = ServerUser(user);
		int value = pda == null ? 0 : Pack(pda);
		foreach (var perm in permissions)
			perm.SetPermission(value);
	}

	/// <summary>
	/// Writes the changed rights into the user and saves it on the server.
	/// </summary>
	protected override void SavePermissions(IUser user)
	{
		PdaClientUser pda = ServerUser(user);
		if (pda == null)
			return;
		int value = Pack(pda);
		foreach (var perm in permissions)
			perm.GetPermission(ref value);
		if (value == Pack(pda))
			return;
		Unpack(value, pda);
		hdcfd.EditUser(pda);
	}

	/// <summary>
	/// The directory users and groups of the server whose SIDs are given.
	/// </summary>
	protected virtual List<PdaClientUser> hdcfh(List<string> names)
	{
		var users = hdcfd.hdcfb() ?? new List<PdaClientADUser>();
		return users.Where(u => names.Contains(u.Sid)).Cast<PdaClientUser>().ToList();
	}

	protected override void CalculateFinalValue(List<string> groupSids)
	{
		List<PdaClientUser> sources = hdcfh(groupSids);
		foreach (var perm in permissions)
		{
			perm.ClearFinalPermission(null);
			foreach (var source in sources)
				perm.UpdateFinalPermission(Pack(source), source.UserName);
		}
		gridView.LayoutChanged();
	}

	protected override string SerializeRights()
	{
		int value = 0;
		foreach (var perm in permissions)
			perm.GetPermission(ref value);
		return value.ToString();
	}

	protected override bool DeserializeRights(string rights)
	{
		PdaClientUser pda = ServerUser(user);
		int value;
		if (pda == null || !int.TryParse(rights, out value))
			return false;
		Unpack(value, pda);
		hdcfd.EditUser(pda);
		return true;
	}
}
