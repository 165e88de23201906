using System.Runtime.Serialization;

namespace qualelia.SqlDialect.Tables
{
	/// <summary>
	/// A table or column name as the database knows it.
	/// </summary>
	[DataContract]
	public class SqlIdentifier
	{
		[DataMember]
		public string Name;

		public SqlIdentifier(string name)
		{
			Name = name;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
