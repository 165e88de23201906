using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace qualelia.SqlDialect.Configuration
{
	/// <summary>
	/// The database connection settings of the stores, by ConnectionConfigId, as the store
	/// service passes them in XML: a root element holding one "Connection" element each.
	/// </summary>
	public class SqlConfigurationCollection
	{
		private readonly Dictionary<int, ISqlDialectConfiguration> configurations = new Dictionary<int, ISqlDialectConfiguration>();

		public IEnumerable<ISqlDialectConfiguration> Configurations
		{
			get { return configurations.Values; }
		}

		/// <summary>
		/// A setting with the id of one already held replaces it.
		/// </summary>
		public void AddConfiguration(ISqlDialectConfiguration configuration)
		{
			configurations[configuration.ConnectionConfigId] = configuration;
		}

		/// <summary>
		/// Adds the settings of the XML (any root element); secrets are read through unhide.
		/// </summary>
		public void LoadFromXml(string xml, Func<string, string> unhide)
		{
			foreach (XElement element in XElement.Parse(xml).Elements("Connection"))
				AddConfiguration(SqlDialectConfiguration.LoadFromXml(element, unhide));
		}

		/// <summary>
		/// All settings under a root element of the given name; secrets are written through hide.
		/// </summary>
		public string SaveToXml(Func<string, string> hide, string root)
		{
			var element = new XElement(root, configurations.Values.Select(c => XElement.Parse(c.SaveToXml(hide))));
			return element.ToString(SaveOptions.DisableFormatting);
		}
	}
}
