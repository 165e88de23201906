/*
 * Writer configurations of time and length stores. Each class keeps its signal array, and the time
 * one also its profiles, as serialized private fields set in the constructor. It passes origin,
 * store id, stamp and offline flag on to HdWriterConfig, and answers its store type and signals
 * through the overrides.
 */
using System.Runtime.Serialization;

namespace qualelia.HD.Common
{
	/// <summary>
	/// Writer configuration of a time store: its signals and the aggregation profiles they name.
	/// </summary>
	[DataContract]
	public class TimeWriterConfig : HdWriterConfig
	{
		[DataMember]
		private TimeWriterSignal[] signals;
		[DataMember]
		private HdWriterProfile[] profiles;

		public TimeWriterConfig(HdWriterOrigin origin, HdStoreId storeId, TimeWriterSignal[] signals, HdWriterProfile[] profiles, long originStamp, bool offline)
			: base(origin, storeId, originStamp, offline)
		{
			this.signals = signals;
			this.profiles = profiles;
		}

		public TimeWriterSignal[] Signals
		{
			get { return signals; }
			// Signals can be swapped after construction; Profiles has no setter.
			set { signals = value; }
		}

		public HdWriterProfile[] Profiles
		{
			get { return profiles; }
		}

		public override HdStoreType Type
		{
			get { return HdStoreType.Time; }
		}

		protected override HdWriterSignal[] GetSignals()
		{
			// Hands out the stored array itself, so changes to its elements show in this
			// configuration.
			return signals;
		}
	}

	/// <summary>
	/// Writer configuration of a length store: its signals.
	/// </summary>
	[DataContract]
	public class LengthWriterConfig : HdWriterConfig
	{
		[DataMember]
		private LengthWriterSignal[] signals;

		public LengthWriterConfig(HdWriterOrigin origin, HdStoreId storeId, LengthWriterSignal[] signals, long originStamp, bool offline)
			: base(origin, storeId, originStamp, offline)
		{
			this.signals = signals;
		}

		public LengthWriterSignal[] Signals
		{
			get { return signals; }
			set { signals = value; }
		}

		public override HdStoreType Type
		{
			get { return HdStoreType.Length; }
		}

		protected override HdWriterSignal[] GetSignals()
		{
			return signals;
		}
	}
}
