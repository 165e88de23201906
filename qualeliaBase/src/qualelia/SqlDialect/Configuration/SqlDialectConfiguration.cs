using System;
using System.Xml.Linq;

namespace qualelia.SqlDialect.Configuration
{
	/// <summary>
	/// A database connection setting kept as a connection string, which holds the credentials
	/// and so is written only through the hide function.
	/// </summary>
	public class SqlDialectConfiguration : ISqlDialectConfiguration
	{
		public SqlDialectConfiguration(int connectionConfigId, string dbType, string connectionString)
		{
			ConnectionConfigId = connectionConfigId;
			DbType = dbType;
			ConnectionString = connectionString;
		}

		public int ConnectionConfigId { get; }

		public string DbType { get; }

		public string ConnectionString { get; set; }

		/// <summary>
		/// A "Connection" element with the id and db type as attributes.
		/// </summary>
		public string SaveToXml(Func<string, string> hide)
		{
			var element = new XElement("Connection", new XAttribute("Id", ConnectionConfigId), new XAttribute("DbType", DbType ?? string.Empty),
				new XElement("ConnectionString", hide(ConnectionString ?? string.Empty)));
			return element.ToString(SaveOptions.DisableFormatting);
		}

		/// <summary>
		/// Reads an element SaveToXml wrote; a missing id is -1, the connection string is read
		/// back through unhide.
		/// </summary>
		public static SqlDialectConfiguration LoadFromXml(XElement element, Func<string, string> unhide)
		{
			return new SqlDialectConfiguration((int?)element.Attribute("Id") ?? -1, (string)element.Attribute("DbType") ?? string.Empty,
				unhide((string)element.Element("ConnectionString") ?? string.Empty));
		}
	}
}
