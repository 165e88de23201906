/*
 * A user from Active Directory with a domain, a SID and a group marker.
 */
using System;

namespace qualelia.User
{
	public interface IADUser : IUser, IComparable<IUser>
	{
		string Domain { get; }

		string Sid { get; }

		bool IsGroup { get; }
	}
}
