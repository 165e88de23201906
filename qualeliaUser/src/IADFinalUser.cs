/*
 * An Active Directory user that also exposes a MemberOf list of strings.
 */
using System;
using System.Collections.Generic;

namespace qualelia.User
{
	public interface IADFinalUser : IADUser, IUser, IComparable<IUser>
	{
		List<string> MemberOf { get; }
	}
}
