using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
	/// <summary>
	/// Outcome of setting a writer configuration: the messages the server found and whether the
	/// configuration may be activated.
	/// </summary>
	[DataContract]
	public class HdWriterReport
	{
		[DataMember]
		public HdWriterOrigin Origin;
		[DataMember]
		public HdStoreId StoreId;
		[DataMember]
		public List<HdValidationMessage> Errors;
		[DataMember]
		public bool Activatable;
		[DataMember]
		public HdWriterTag Tag;

		public HdWriterReport(HdWriterOrigin origin, HdStoreId storeId)
		{
			Origin = origin;
			StoreId = storeId;
			Errors = new List<HdValidationMessage>();
			Activatable = false;
		}
	}

	/// <summary>
	/// Data the server hands a writer with its report and expects back on activation; subclasses
	/// carry what their store type needs.
	/// </summary>
	[Serializable]
	[DataContract]
	[KnownType(typeof(TimePeriodWriterTag))]
	public class HdWriterTag
	{
	}
}
