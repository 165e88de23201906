/*
 * Login settings: the current-Windows-user choice, name and password, and whether saving is
 * allowed.
 */
namespace qualelia.User
{
	public interface IUserLoginInfo
	{
		bool UseCurrentWindowsUser { get; set; }

		string UserName { get; set; }

		string Password { get; set; }

		bool SavePassword { get; set; }

		bool AllowSavePassword { get; }

		bool AllowCurrentWindowsUser { get; }
	}
}
