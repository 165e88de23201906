/*
 * User type flags; Standard 28 is Local | ADUser | ADGroup, and All 31 is every flag.
 */
using System;

namespace qualelia.User
{
	[Flags]
	public enum UserType
	{
		None = 0,
		Admin = 1,
		Anonymous = 2,
		Local = 4,
		ADUser = 8,
		ADGroup = 16,
		Standard = 28,
		All = 31
	}
}
