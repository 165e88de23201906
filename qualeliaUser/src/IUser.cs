/*
 * Common user contract: name, type flags, admin and anonymous markers, and two rights.
 */
using System;

namespace qualelia.User
{
	public interface IUser : IComparable<IUser>
	{
		string Name { get; }

		UserType GetUserType();

		bool IsAdmin { get; }

		bool IsAnonymous { get; }

		bool HasUserAdministrationRight { get; }

		bool HasChangePasswordRight { get; }
	}
}
