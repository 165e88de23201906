using System;

namespace qualelia.SqlDialect.Configuration
{
	/// <summary>
	/// One database connection setting; ConnectionConfigId identifies it among the configured
	/// connections, DbType names the kind of database server.
	/// </summary>
	public interface ISqlDialectConfiguration
	{
		int ConnectionConfigId { get; }

		string DbType { get; }

		/// <summary>
		/// The setting as one XML element; secrets are written through hide.
		/// </summary>
		string SaveToXml(Func<string, string> hide);
	}
}
