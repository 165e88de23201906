using System.Runtime.Serialization;
using ProtoBuf;

namespace qualelia.HD.Common
{
	/// <summary>
	/// Base of the payloads sent with IHdWriterContract.Write; the ProtoInclude tags let the
	/// protobuf-net serializer of that operation carry each kind.
	/// </summary>
	[DataContract]
	[ProtoContract]
	[KnownType(typeof(TimeWriterData))]
	[KnownType(typeof(LengthWriterData))]
	[KnownType(typeof(EventWriterData))]
	[KnownType(typeof(AlarmEventWriterData))]
	[ProtoInclude(100, typeof(TimeWriterData))]
	[ProtoInclude(101, typeof(LengthWriterData))]
	[ProtoInclude(102, typeof(EventWriterData))]
	[ProtoInclude(103, typeof(AlarmEventWriterData))]
	public abstract class HdWriterData
	{
		/// <summary>
		/// Estimated payload size in bytes.
		/// </summary>
		public abstract int ByteSize { get; }

		/// <summary>
		/// A readable summary for the log: the payload kind and its size.
		/// </summary>
		public virtual string DumpDebugInfo()
		{
			return GetType().Name + ": " + ByteSize + " bytes";
		}
	}
}
