using System.Collections.Generic;
using System.Runtime.Serialization;
using qualelia.HD.Common.Query;

namespace qualelia.HD.Common
{
	/// <summary>
	/// What a query asks of the server.
	/// </summary>
	public enum HdQueryType
	{
		HdDataAndMetaData = 0,
	}

	/// <summary>
	/// One query of a MultiHdQuery: the signal it concerns.
	/// </summary>
	[DataContract]
	public class HdQuery
	{
		[DataMember]
		public SignalExpression HdSignal;
	}

	/// <summary>
	/// A named group of queries over one time range, like MultiEventQuery for the newer query
	/// model.
	/// </summary>
	[DataContract]
	public class MultiHdQuery
	{
		[DataMember]
		public string Name;
		[DataMember]
		public string Group;
		[DataMember]
		public HdQueryType Type;
		[DataMember]
		public QueryRange Range;
		[DataMember]
		public List<HdQuery> Queries;

		public MultiHdQuery(string name, string group, HdQueryType type)
		{
			Name = name;
			Group = group;
			Type = type;
			Queries = new List<HdQuery>();
		}
	}
}
