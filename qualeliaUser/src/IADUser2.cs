/*
 * Extends the Active Directory user contract with a display name.
 */
using System;

namespace qualelia.User
{
	public interface IADUser2 : IADUser, IUser, IComparable<IUser>
	{
		string DisplayName { get; }
	}
}
