using System.Runtime.Serialization;

namespace qualelia.SqlDialect.Commands
{
	/// <summary>
	/// A database connection the server is to look into: the connection's db type and its
	/// configuration (as the configuration's SaveToXml writes it), and the database chosen on it.
	/// </summary>
	[DataContract]
	public class DiscoverDatabaseRequest
	{
		[DataMember]
		public string DbType;
		[DataMember]
		public string Configuration;
		[DataMember]
		public string Database;
	}
}
