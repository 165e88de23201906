/*
 * Settings ADConnection reads to choose domain, catalog use and bind credentials.
 */
namespace qualelia.User
{
	public interface IADConnectionConfig
	{
		bool UseConnectedDomain { get; set; }

		bool UseGlobalCatalog { get; set; }

		string Domain { get; set; }

		string User { get; set; }

		string Password { get; set; }
	}
}
