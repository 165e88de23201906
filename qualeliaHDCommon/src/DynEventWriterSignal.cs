using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
	/// <summary>
	/// Writer side of a dynamic event signal; SourceId names the source the events come from.
	/// </summary>
	[DataContract]
	public class DynEventWriterSignal : HdWriterSignal
	{
		[DataMember]
		private string sourceId;

		public DynEventWriterSignal(string id, string sourceId)
			: base(id)
		{
			this.sourceId = sourceId;
		}

		public string SourceId
		{
			get { return sourceId; }
		}

		public override LogicalType TypeLogical
		{
			get { return LogicalType.DynEvent; }
		}

		public override bool Equals(HdWriterSignal other)
		{
			DynEventWriterSignal o = other as DynEventWriterSignal;
			return o != null && o.sourceId == sourceId && base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
