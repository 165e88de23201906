using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
	/// <summary>
	/// A range along the length axis. Like TimeRangeUtc.Invalid, Invalid has its start above its
	/// stop.
	/// </summary>
	[DataContract]
	public struct LengthRange
	{
		[DataMember]
		public long Start;
		[DataMember]
		public long Stop;

		public static readonly LengthRange Invalid = new LengthRange(long.MaxValue, long.MinValue);

		public LengthRange(long start, long stop)
		{
			Start = start;
			Stop = stop;
		}
	}
}
