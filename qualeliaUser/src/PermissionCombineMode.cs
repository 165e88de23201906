/*
 * Names three ways of combining permission values; no logic is attached here.
 */
namespace qualelia.User
{
	public enum PermissionCombineMode
	{
		First,
		MinExcludingZero,
		SameNonZero
	}
}
