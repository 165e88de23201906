/*
 * Permission scopes numbered in hundreds, with related stores at 300 to 302.
 */
namespace qualelia.User
{
	public enum PermissionScope
	{
		PdaServer = 100,
		HdServer = 200,
		HdStore = 300,
		HdStoreWithTimePeriods = 301,
		TimePeriodStore = 302,
		PdaClient = 400
	}
}
