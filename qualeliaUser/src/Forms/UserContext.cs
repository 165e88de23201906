/*
 * User context flags; Provider's value 3 has the same bits as LocalUser | ADUser.
 */
using System;

namespace qualelia.User.Forms
{
	[Flags]
	public enum UserContext
	{
		None = 0,
		LocalUser = 1,
		ADUser = 2,
		Provider = 3
	}
}
