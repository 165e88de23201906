namespace qualelia.SqlDialect.Configuration
{
	/// <summary>
	/// One database connection setting; ConnectionConfigId identifies it among the configured
	/// connections.
	/// </summary>
	public interface ISqlDialectConfiguration
	{
		int ConnectionConfigId { get; }
	}
}
