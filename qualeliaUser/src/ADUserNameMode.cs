namespace qualelia.User
{
	/// <summary>
	/// How the user management shows a directory user: by its logon name or by its display name.
	/// </summary>
	public enum ADUserNameMode
	{
		LogonName = 0,
		DisplayName = 1,
	}
}
